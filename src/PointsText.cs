/*
 * Resets Global.points to zero when this starts, then writes the current score into Info every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsText : SaveDataSourse
{
    public Text Info;
    private void Start()
    {
        Global.points = 0;
        Info.text = Global.points.ToString();
    }

    private void Update()
    {
        Info.text = Global.points.ToString();
    }
}
