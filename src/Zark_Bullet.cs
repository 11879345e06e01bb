/*
 * Moves horizontally at MovingSpeed for 5 seconds, then destroys itself. It calls
 * Player.RecieveDamage(1) whenever it enters a trigger contact with the object named Player.
 */
using UnityEngine;

public class Zark_Bullet : MonoBehaviour
{
    private GameObject target;
    public float MovingSpeed = 4;
    private Rigidbody2D _rigidbody;
    private float ang;
    private int minus;
    private float TimerE;

    // Start is called before the first frame update
    void Start()
    {
        try
        {
            target = GameObject.Find("Player");
        }
        catch
        {
            Destroy(gameObject);
        }
        _rigidbody = GetComponent<Rigidbody2D>();
        TimerE = 5;
    }

    // Update is called once per frame
    void Update()
    {
        if (TimerE > 0)
        {
            // The direction comes from the rotation quaternion's z component. A 180 degree spin
            // about z gives z = 1 and travel toward negative x; no rotation gives z = 0 and travel
            // toward positive x. The point 70 units away only sets the direction.
            if (transform.rotation.z > 0)
            {
                minus = -1;
            }
            else
            {
                minus = 1;
            }
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + 70 * minus, transform.position.y, transform.position.z), MovingSpeed * Time.deltaTime);
            TimerE -= Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Compares against a fresh lookup by name on each contact instead of the target found in
        // Start.
        if (collider.gameObject == GameObject.Find("Player"))
        {
            Player.RecieveDamage(1);
        }
    }
}
