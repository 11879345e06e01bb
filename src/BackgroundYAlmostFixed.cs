/*
 * Keeps a background object trailing the camera's follow target every late frame, set back by a
 * fifth of the target's x and a tenth of its y so it moves slower than the target. It snaps into
 * place until a one-second countdown runs out, then glides at MovingSpeed when Global.CameraType
 * is 1 and no boss room is active.
 */
using UnityEngine;

public class BackgroundYAlmostFixed : MonoBehaviour
{
    [SerializeField] private float xMax;
    [SerializeField] private float yMax;

    [SerializeField] private float xFix;
    [SerializeField] private float yFix = 1;

    [SerializeField] private float xMin;
    [SerializeField] private float yMin;

    private float MovingSpeed = 15f;
    private float TimerZ = 1f;

    // References
    private Transform target;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        target = GameObject.Find("Main Camera").GetComponent<CameraFollowScript>().target;
        try
        {
            // Example: a target at (10, 20) gives xFix 2 and yFix 2, so the background aims at (8,
            // 18).
            xFix = target.position.x / 5;
            yFix = target.position.y / 10;

            if (Global.CameraType == 1 && TimerZ < 0 && !Global.BossRoom)
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x - xFix, target.position.y - yFix, transform.position.z), MovingSpeed * Time.deltaTime);
            else
            {
                transform.position = new Vector3(target.position.x - xFix, target.position.y - yFix, transform.position.z);
                // A boss room holds TimerZ at 1, so once it ends the background snaps for about
                // another second before it glides again.
                if (Global.BossRoom)
                    TimerZ = 1f;
                else
                    TimerZ -= Time.deltaTime;
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
}
