/*
 * Projectile spawned by Zark's ShotAttack, which sets MovingSpeed and the rotation that picks its
 * direction. It moves horizontally for 5 seconds, then destroys itself, and calls
 * Player.RecieveDamage(1) on trigger contact with the object named Player.
 */
using UnityEngine;

public class Zark_Wave : MonoBehaviour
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
            // A 180 degree spin about z (Zark facing left) gives quaternion z = 1 and travel
            // toward negative x. No rotation gives z = 0 and travel toward positive x. MoveTowards
            // caps each step at MovingSpeed * deltaTime.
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
