/*
 * Places this background at the fixed x xFix and at a y worked out from the camera target's
 * height. The offset yFix2 is shifted by 100 whenever the target is above dot or below dot2, and
 * that shift repeats every frame the condition holds.
 */
using UnityEngine;

public class BackgroundFollowScriptHorizontalLock : MonoBehaviour
{
    [SerializeField]
    private float xMax;
    [SerializeField]
    private float yMax;
    [SerializeField]
    private GameObject dot;
    [SerializeField]
    private GameObject dot2;
    [SerializeField]
    private float xFix;
    float yFix;
    float yFix2;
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
        
        target = GameObject.Find("Main Camera").GetComponent<CameraFollowScriptHorizontalLock>().target;
        try
        {
            if (dot.transform.position.y < target.position.y){
                yFix2 -= 100;
            }
            if (dot2.transform.position.y > target.position.y){
                yFix2 += 100;
            }
            // Example: with yFix2 at 0 and the target at y = 3, yFix is 10 and the background sits
            // at y = -7. It therefore moves about -2.33 units per unit of target height, and each
            // 100 taken from yFix2 lifts it by 100.
            yFix = target.position.y/0.3f + yFix2;
            transform.position = new Vector3(xFix, target.position.y-yFix, transform.position.z);
            if (Global.BossRoom)
            {
                TimerZ = 1f;
            }
            else
            {
                TimerZ -= Time.deltaTime;
            }
        }
        catch (System.Exception t)
        {
           
            Debug.Log(t.Message);
        }
    }

   
}
