using UnityEngine;

public class SaveDataSourse : MonoBehaviour
{
    /// <summary>
    /// One save slot as it is written to Saves/save N.sv.
    /// </summary>
    [System.Serializable]
    public class SaveStat
    {
        public float x, y;
        public int location, health, SavedPoints;
        public bool BW;
    }
}
