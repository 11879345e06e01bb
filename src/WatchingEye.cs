using UnityEngine;

public class WatchingEye : MonoBehaviour
{
    private GameObject target;
    private float ang;

    // Start is called before the first frame update
    void Start()
    {
        try
        {
            target = GameObject.Find("Player");
        }
        catch
        {

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Tracking runs only in the boss room. The aim angle gets a 45 degree offset before the
        // rotation about Z is applied.
        if (Global.BossRoom)
        {
            var vector = target.transform.position - transform.position;
            float ang = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg + 45;
            transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
        }
    }
}
