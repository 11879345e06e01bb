/*
 * Moves this camera after each frame's updates to track the "Player"-tagged transform. For the
 * first TimerZ seconds (1 by default) it snaps to the target plus the xFix/yFix offset. After
 * that, Global.CameraType 1 moves toward that offset point at MovingSpeed units per second, type 2
 * eases toward the unoffset target, and any other type keeps snapping. Any exception is logged
 * rather than thrown.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour
{
    private float MovingSpeed = 15;
    private float MovingSpeed2 = 1;
    [SerializeField] private float xMax;
    [SerializeField] private float yMax;
    [SerializeField] private float xFix;

    [SerializeField] private float yFix = 2;

    [SerializeField] private float xMin;
    [SerializeField] private float yMin;

    public Transform target;
    private float TimerZ = 1;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void LateUpdate()
    {
        
        try
        {
            if (Global.CameraType == 1 && TimerZ < 0)
            {
                transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(target.position.x + xFix, target.position.y + yFix, transform.position.z), MovingSpeed * Time.deltaTime);
            }
            else if (Global.CameraType == 2 && TimerZ < 0)
            {
                // Lerp with t = MovingSpeed2 * deltaTime closes a frame-rate-dependent share of
                // the gap: at 60 fps that is about 1/60 of the remaining distance per frame.
                transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y, transform.position.z), MovingSpeed2 * Time.deltaTime);
            }
            else
            {
                transform.position = new Vector3(target.position.x + xFix, target.position.y + yFix, transform.position.z);

                TimerZ -= Time.deltaTime;
            }

        }
        catch(System.Exception e){ Debug.Log(e.Message); }
    }


}
