/*
 * A boss bullet that aims once, at spawn, at where the player is then: it turns to face that
 * point, takes a velocity from MovingS and adds the player's ForwardSpeed to its y. Each frame it
 * mirrors its sprite and drops a trail particle. After five seconds it leaves a cluster and
 * destroys itself, and touching the player deals Damage and removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss_0_Bullet : MonoBehaviour
{
    public float MovingSpeed = 6f;
    public int Damage = 1;


    private GameObject target;

    private float ang;

    private float tx;
    private float ty;

    private float CoordX;
    private float CoordY;
    private float minusX;
    private float minusY;

    private float Path;
    private float Fixer;
    private float MovingSpeedFixed;

    private float TimerS;
    private float TimerE;

    [SerializeField] private Transform Bullet_Particle;
    [SerializeField] private Transform Bullet_Particle_Cluster;
    private Rigidbody2D _rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        // Any failure during setup, such as no Player-tagged object, destroys the bullet at once.
        try
        {
            target = GameObject.FindWithTag("Player");

            tx = target.transform.position.x;
            ty = target.transform.position.y;

            Vector3 vectorToTarget = target.transform.position - transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);


            _rigidbody = GetComponent<Rigidbody2D>();
            TimerE = 5f;
            MovingS();


            // Out shot repairer
            _rigidbody.velocity = new Vector2(CoordX, CoordY + target.GetComponent<PlayerShip>().ForwardSpeed);
        }
        catch
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    { 
        // Negating the x scale every frame flips the sprite back and forth each frame.
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        if (TimerE > 0)
        {
            if (Bullet_Particle != null)
            {
                Instantiate(Bullet_Particle, transform.position, Quaternion.identity);
            }
            TimerE -= Time.deltaTime;
        } else
        {
            if (Bullet_Particle_Cluster != null)
            {
                Instantiate(Bullet_Particle_Cluster, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Scales the offset to the target so its larger axis equals MovingSpeed and the direction is
    /// kept. Example with speed 6 and offset (1, -2): y is larger, so CoordY = -6 and CoordX = -6 *
    /// (1 / -2) = 3, giving (3, -6). Diagonal shots therefore go faster than MovingSpeed, up to
    /// about 1.41 times. A zero offset on both axes falls into the second branch and flies straight
    /// up.
    /// </summary>
    private void MovingS()
    {
        CoordX = tx - transform.position.x;
        CoordY = ty - transform.position.y;

        if (CoordX < 0) minusX = -1;
        else minusX = 1;

        if (CoordY < 0) minusY = -1;
        else minusY = 1;

        Path = Mathf.Sqrt(CoordX * CoordX + CoordY * CoordY);

        MovingSpeedFixed = MovingSpeed;


        if (CoordX != 0 && CoordY != 0)
        {
            Fixer = CoordX / CoordY;
            if (CoordX * minusX > CoordY * minusY)
            {
                CoordX = MovingSpeedFixed * minusX;
                CoordY = CoordX / Fixer;
            }
            else
            {
                CoordY = MovingSpeedFixed * minusY;
                CoordX = CoordY * Fixer;
            }
        }
        else if (CoordX == 0)
        {
            CoordY = MovingSpeedFixed * minusY;
        }
        else
        {
            CoordX = MovingSpeedFixed * minusX;
        }
    }


    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == target)
        {
            PlayerShip playerShip = collider.GetComponent<PlayerShip>();
            playerShip.RecieveDamage0(Damage);

            Destroy(gameObject);
        }
    }
}
