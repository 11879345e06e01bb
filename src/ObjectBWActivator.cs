/*
 * Swaps two groups of objects whenever Global.BW changes, toggling every object in both arrays. BW
 * records the last state acted on, so each change is handled in one frame only.
 */
using UnityEngine;

public class ObjectBWActivator : MonoBehaviour
{
    [SerializeField] GameObject[] BWObjects;
    [SerializeField] GameObject[] NotBWObjects;
    bool BW;

    void Start()
    {
        
    }

    void Update()
    {
        if (Global.BW)
        {
            if (BW == false)
            {
                foreach(GameObject x in BWObjects)
                {
                    // Each object flips rather than being set, so the result depends on its state
                    // at the time. Two changes return every object to where it started.
                    x.SetActive(!x.activeSelf);
                }

                foreach (GameObject x in NotBWObjects)
                {
                    x.SetActive(!x.activeSelf);
                }

                BW = true;
            }           
        }
        else
        {          
            if (BW)
            {
                foreach (GameObject x in BWObjects)
                {
                    x.SetActive(!x.activeSelf);
                }

                foreach (GameObject x in NotBWObjects)
                {
                    x.SetActive(!x.activeSelf);
                }
                
                BW = false;
            }
        }             
    }
}
