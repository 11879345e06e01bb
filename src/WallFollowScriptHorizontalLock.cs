/*
 * Runs in LateUpdate and keeps this object at the fixed x xFix and at the camera follow target's y
 * plus yFix. The target is fetched again each frame from the Main Camera's
 * CameraFollowScriptHorizontalLock. Once TimerZ has dropped below zero (about one second outside a
 * boss room) and Global.CameraType is 1, the object glides toward that point at MovingSpeed
 * instead of snapping. Being in a boss room snaps it again and resets TimerZ to 1. An exception
 * inside the try, such as a null target, is only logged, and the position is left unchanged for
 * that frame.
 */
using System;
using UnityEngine;

public class WallFollowScriptHorizontalLock : MonoBehaviour
{
    private float MovingSpeed = 1f;
    [SerializeField]
    private float xMax;
    [SerializeField]
    private float yMax;
    [SerializeField]
    private float xFix;
    [SerializeField]
    private float yFix;
    [SerializeField]
    private float xMin;
    [SerializeField]
    private float yMin;
    private Transform target;
    private float TimerZ = 1;

    // Start is called before the first frame update
    private void Start()
    {

    }

    // Update is called once per frame
    private void LateUpdate()
    {
        target = GameObject.Find("Main Camera").GetComponent<CameraFollowScriptHorizontalLock>().target;
        try
        {
            if (Global.CameraType == 1 && TimerZ < 0 && !Global.BossRoom)
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(xFix, target.position.y + yFix, transform.position.z), MovingSpeed* Time.deltaTime);
            }
            else
            {
                transform.position = new Vector3(xFix, target.position.y + yFix, transform.position.z);
                if (Global.BossRoom)
                {
                    TimerZ = 1;
                }
                else
                {
                    TimerZ -= Time.deltaTime;
                }
            }
            
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
}
