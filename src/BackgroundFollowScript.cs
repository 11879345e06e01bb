/*
 * Moves this background in each LateUpdate to the main camera's target plus the xFix, yFix offset,
 * keeping its own z. With Global.CameraType 1 it snaps to that spot until TimerZ runs below zero,
 * and after that it glides there at MovingSpeed units per second. In a boss room it snaps and
 * TimerZ is reset to one second, so gliding starts again only a second after leaving.
 */
using UnityEngine;

public class BackgroundFollowScript : MonoBehaviour
{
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
    Transform target;
    float MovingSpeed = 15;
    float TimerZ = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void LateUpdate()
    {
        
        // The target is read from the camera's CameraFollowScript every frame, so a new camera
        // target is followed at once. This lookup sits outside the try block.
        target = GameObject.Find("Main Camera").GetComponent<CameraFollowScript>().target;
        try
        {
            if (Global.CameraType == 1){
                // A negative TimerZ alone is not enough: inside a boss room it always snaps.
                if(TimerZ < 0 && !Global.BossRoom)
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x+xFix, target.position.y+yFix, transform.position.z), MovingSpeed*Time.deltaTime);
                else{
                    transform.position = new Vector3(target.position.x+xFix, target.position.y+yFix, transform.position.z);
                    if (Global.BossRoom)
                    {
                        TimerZ = 1f;
                    }
                    else
                    {
                        TimerZ -= Time.deltaTime;
                    }
                }
                    
            }
            else{
                transform.position = new Vector3(target.position.x+xFix, target.position.y+yFix, transform.position.z);
                   if (Global.BossRoom)
                    {
                        TimerZ = 1f;
                    }
                    else
                    {
                        TimerZ -= Time.deltaTime;
                    }
            }
            
        }
        catch (System.Exception t)
        {
           
            // A null target is only logged, and the position stays unchanged for that frame.
            Debug.Log(t.Message);
        }
    }

   
}
