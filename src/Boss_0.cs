/*
 * Runs a boss fight from FixedUpdate while Global.BossRoom is set. Three countdowns drive it: the
 * teleport timer moves the boss one unit left or right of the player's x, the asteroid timer
 * spawns a random AsteroidField prefab at x 0 on the boss's row, and the bullet timer fires a
 * random Bullets prefab from the boss. Overlap circles sense player bullets on either side and
 * push the boss away for half a second, and HandleMovement turns a blocked direction into a
 * four-unit jump off the wall. Each Zapp effect gets FlyWithPlayerShip so it keeps pace with the
 * player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss_0 : MonoBehaviour
{

    private Rigidbody2D _rigidbody;

    public float MovingSpeed = 6f;
    
    //Check if near a wall
    [SerializeField] private Transform[] WallChecksLeft;
    [SerializeField] private Transform[] WallChecksRight;

    [SerializeField] private Transform[] BulletChecksLeft;
    [SerializeField] private Transform[] BulletChecksRight;
    [SerializeField] private Transform[] BulletChecks;

    /// <summary>
    /// One prefab is picked at random per shot, so the array needs at least one entry by the time
    /// the bullet timer fires; AsteroidField is used the same way.
    /// </summary>
    [SerializeField] private GameObject[] Bullets;
    [SerializeField] private GameObject Zapp;
    [SerializeField] private GameObject[] AsteroidField;

    //Side of movement
    [SerializeField] private float horizontal;

    //For smooth side change
    private float TimerM = 0f;

    //Am I near wall
    [SerializeField] private bool IsWallLeft;
    [SerializeField] private bool IsWallRight;

    /// <summary>
    /// Set each step from the left and right bullet checks; a hit on one side pushes the boss
    /// toward the other.
    /// </summary>
    private bool IsBulletLeft;
    private bool IsBulletRight;

    private bool IsBullet;

    // Pixel checker
    [SerializeField] private float wallRadius = 0.2f;
    [SerializeField] private float BulletRadius = 0.2f;

    //What i check
    [SerializeField] private LayerMask whatIsWall;
    [SerializeField] private LayerMask whatIsBullet;

    // Bullet time
    [SerializeField] private float BulletTimer = 0.5f;
    private float TimerB = 0.5f;

    [SerializeField] private float AsteroidTimer = 4f;
    private float TimerA = 4f;

    /// <summary>
    /// Teleport countdown; it starts at 4 whatever TeleportTimer holds, and is reset to
    /// TeleportTimer after each teleport or dodge.
    /// </summary>
    private float TimerMS = 4f;
    [SerializeField] private float TeleportTimer = 4f;
    public int Damage = 1;

    private float ang;

    // References
    private GameObject target;

// Start is called before the first frame update
void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        TimerB = BulletTimer;
        target = GameObject.FindWithTag("Player");
        TimerA = AsteroidTimer;
    }

    private void FixedUpdate()
    {
        if (Global.BossRoom)
        {
            Global.BW = true;
            // TimerM is the dodge window; once it runs out the boss stops moving sideways until a
            // dodge or teleport sets a direction again.
            if (TimerM <= 0)
            {
                horizontal = 0;
            }
            if (TimerMS <= 0)
            {
                // Random.Range with ints excludes the upper bound, so this yields 0 or 1, and 0
                // becomes -1: the boss lands one unit left or right of the player.
                horizontal = UnityEngine.Random.Range(0, 2);
                if (horizontal != 1)
                {
                    horizontal = -1;
                }
                GameObject Clone1 = Instantiate(Zapp, transform.position, Quaternion.identity);
                Clone1.AddComponent<FlyWithPlayerShip>();
                Clone1.GetComponent<FlyWithPlayerShip>().active = true;
                // Only x changes, so the boss keeps its own height; one Zapp marks the old spot
                // and one the new.
                transform.position = new Vector3(target.transform.position.x + horizontal, transform.position.y, transform.position.z);
                GameObject Clone = Instantiate(Zapp, transform.position, Quaternion.identity);
                Clone.AddComponent<FlyWithPlayerShip>();
                Clone.GetComponent<FlyWithPlayerShip>().active = true;
                TimerMS = TeleportTimer;
            }

            if (TimerA <= 0)
            {
                TimerA = AsteroidTimer;
                int AsteroidIndex = UnityEngine.Random.Range(0, AsteroidField.Length);

                Instantiate(AsteroidField[AsteroidIndex], new Vector3(0, transform.position.y, transform.position.z), Quaternion.identity);
            }
            // With the default AsteroidTimer of 4 the first field appears about four seconds into
            // the boss room.
            TimerA -= Time.deltaTime;

            TimerM -= Time.deltaTime;
            TimerMS -= Time.deltaTime;
            // Movement uses the wall flags from the previous step, since they are refreshed just
            // after this call.
            HandleMovement(horizontal);
            // The boss needs its own FlyWithPlayerShip: it sets the vertical velocity each step,
            // while HandleMovement only sets the horizontal part.
            gameObject.GetComponent<FlyWithPlayerShip>().active = true;
            IsWallLeft = isWallLeft();
            IsWallRight = isWallRight();
            IsBulletLeft = isBulletLeft();
            IsBulletRight = isBulletRight();

            // A dodge also postpones the teleport by a full TeleportTimer. With bullets on both
            // sides the left check runs last, so the boss ends up moving right.
            if (IsBulletRight)
            {
                horizontal = -1f;
                HandleMovement(horizontal);
                TimerM = 0.5f;
                TimerMS = TeleportTimer;
            }

            if (IsBulletLeft)
            {
                horizontal = 1f;
                HandleMovement(horizontal);
                TimerM = 0.5f;
                TimerMS = TeleportTimer;
            }

            TimerB -= Time.deltaTime;
            if (TimerB <= 0)
            {
                TimerB = BulletTimer;
                int BulletIndex = UnityEngine.Random.Range(0, Bullets.Length);

                Instantiate(Bullets[BulletIndex], transform.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// The parameter hides the field, so direction flips made here don't change the stored
    /// horizontal. Velocity is set only on x and keeps y. With direction 0 and a wall flag set, no
    /// branch matches and the previous velocity stays.
    /// </summary>
    private void HandleMovement(float horizontal)
    {
        if (!IsWallLeft && !IsWallRight)
        {
            _rigidbody.velocity = new Vector2(horizontal * MovingSpeed, _rigidbody.velocity.y);
        }
        else
        {
            if (!IsWallLeft && horizontal < 0)
                _rigidbody.velocity = new Vector2(horizontal * MovingSpeed, _rigidbody.velocity.y);
            else if (IsWallLeft && horizontal < 0)
            {
                // Blocked on the left while moving left: leave a Zapp, jump 4 units right, leave
                // another Zapp and reverse direction.
                GameObject Clone3 = Instantiate(Zapp, transform.position, Quaternion.identity);
                Clone3.AddComponent<FlyWithPlayerShip>();
                Clone3.GetComponent<FlyWithPlayerShip>().active = true;
                // After this jump IsWallLeft is still true until the next step; the recursive call
                // then runs with a positive direction and goes down the right-wall branches. With a
                // wall on the right too it is not made, since it would jump back and call here again.
                transform.position = new Vector3(transform.position.x + 4, transform.position.y, transform.position.z);
                GameObject Clone4 = Instantiate(Zapp, transform.position, Quaternion.identity);
                Clone4.AddComponent<FlyWithPlayerShip>();
                Clone4.GetComponent<FlyWithPlayerShip>().active = true;
                horizontal *= -1;
                if (!IsWallRight)
                    HandleMovement(horizontal);
            }

            // This also runs with the already flipped direction: after a left-wall jump the
            // direction is positive here, so the rightward velocity is set again, or, with a wall
            // on the right too, the boss jumps 4 units back left in the same call.
            if (!IsWallRight && horizontal > 0)
                _rigidbody.velocity = new Vector2(horizontal * MovingSpeed, _rigidbody.velocity.y);
            else if (IsWallRight && horizontal > 0)
            {
                GameObject Clone5 = Instantiate(Zapp, transform.position, Quaternion.identity);
                Clone5.AddComponent<FlyWithPlayerShip>();
                Clone5.GetComponent<FlyWithPlayerShip>().active = true;
                transform.position = new Vector3(transform.position.x - 4, transform.position.y, transform.position.z);
                GameObject Clone6 = Instantiate(Zapp, transform.position, Quaternion.identity);
                Clone6.AddComponent<FlyWithPlayerShip>();
                Clone6.GetComponent<FlyWithPlayerShip>().active = true;
                horizontal *= -1;
                if (!IsWallLeft)
                    HandleMovement(horizontal);
            }
        }
    }

    /// <summary>
    /// True as soon as any collider on whatIsWall within wallRadius of any left check point belongs
    /// to another object; an empty check array gives false. isWallRight mirrors it on the right
    /// points.
    /// </summary>
    private bool isWallLeft()
    {
        foreach (Transform CheckL in WallChecksLeft)
        {
            Collider2D[] collidersL = Physics2D.OverlapCircleAll(CheckL.position, wallRadius, whatIsWall);

            for (int i = 0; i < collidersL.Length; ++i) // for each colliders
            {
                if (collidersL[i].gameObject != gameObject)
                    return true;
            }
        }
        return false;
    }

    private bool isWallRight()
    {
        foreach (Transform CheckR in WallChecksRight)
        {
            Collider2D[] collidersR = Physics2D.OverlapCircleAll(CheckR.position, wallRadius, whatIsWall);

            for (int i = 0; i < collidersR.Length; ++i) // for each colliders
            {
                if (collidersR[i].gameObject != gameObject)
                    return true;
            }
        }
        return false;
    }

    private bool isBullet()
    {
        foreach (Transform CheckB in BulletChecks)
        {
            Collider2D[] CollidersB = Physics2D.OverlapCircleAll(CheckB.position, BulletRadius, whatIsBullet);

            for (int i = 0; i < CollidersB.Length; ++i) // for each colliders
            {
                if (CollidersB[i].gameObject.CompareTag("PlayerBullet"))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only colliders that are on whatIsBullet and tagged PlayerBullet count; any such hit within
    /// BulletRadius of a left check point returns true. isBulletRight mirrors it on the right
    /// points.
    /// </summary>
    private bool isBulletLeft()
    {
        foreach (Transform CheckL in BulletChecksLeft)
        {
            Collider2D[] CollidersB = Physics2D.OverlapCircleAll(CheckL.position, BulletRadius, whatIsBullet);

            for (int i = 0; i < CollidersB.Length; ++i) // for each colliders
            {
                if (CollidersB[i].gameObject.CompareTag("PlayerBullet"))
                    return true;
            }
        }
        return false;
    }

    private bool isBulletRight()
    {
        foreach (Transform CheckR in BulletChecksRight)
        {
            Collider2D[] CollidersB = Physics2D.OverlapCircleAll(CheckR.position, BulletRadius, whatIsBullet);

            for (int i = 0; i < CollidersB.Length; ++i) // for each colliders
            {
                if (CollidersB[i].gameObject.CompareTag("PlayerBullet"))
                    return true;
            }
        }
        return false;
    }
}
