/*
 * Player character logic. The keyboard controller calls the public move, jump, shot and dialogue
 * methods, which only set flags, facing and animations. FixedUpdate does the physics: ground, wall
 * and moving-platform probes, velocity from the Horizontal axis, the jump impulse, fall shaping,
 * and the attack, dialogue and invulnerability countdowns. Static wrappers find the object tagged
 * Player and forward damage, healing, respawn and attack-end calls to its Zark component. Lives
 * changes go through the overridden property, which refreshes both lives bars. ResPoint is moved
 * to safe grounded spots once per second.
 */
using UnityEngine;


public class Zark : Player
{
    /// <summary>
    /// The state gates which animation may start: Jump blocks the walk animation, and Attack keeps
    /// Idle from interrupting until the attack ends.
    /// </summary>
    private enum MoveState
    {
        Idle,
        Attack,
        Walk,
        Jump
    }

    private enum DirectionState
    {
        Right,
        Left
    }

    public override int Lives
    {
        get
        {
            return lives;
        }
        set {
            // Values above maxlives are rejected rather than clamped, while values at or below
            // zero are accepted. For example, with maxlives 5 and lives 4, healing by 2 tries to
            // set 6 and leaves lives at 4.
            if (value < maxlives + 1)
            {
                lives = value;
                livesbar.Refresh();
                livesbarempty.Refresh();
            }
        }
    }

    [SerializeField]
    private Transform Bullet_Particle_Cluster;
    private MoveState _moveStatePlayer;
    private DirectionState _directionState;
    private Transform _transform;
    private Rigidbody2D _rigidbody;
    private SpriteRenderer _spriterenderer;
    private Animator _animatorController;
    /// <summary>
    /// Seconds left before a grounded Zark falls back to Idle. Each move call refills it to
    /// _walkCooldown, and FixedUpdate drains it.
    /// </summary>
    private float _walkTime;
    public GameObject Wave0;
    public GameObject ShotSpawn;
    private float ang;
    private float flipY;
    private float TimerS;
    /// <summary>
    /// Invulnerability countdown started by an accepted hit; invulnerable is cleared once it runs
    /// out.
    /// </summary>
    private float TimerInv;
    /// <summary>
    /// Attack lockout. AttAlready is cleared when this reaches zero even if BMIdleAfterAttack0
    /// never runs, so another shot is possible 0.2 s after the last.
    /// </summary>
    private float TimerAt;
    private GameObject target;
    private GameObject MovingPlatform;
    private Rigidbody2D MovingPlatform_rigidbody;
    [SerializeField]
    private Transform[] GroundChecks;
    [SerializeField]
    private Transform[] WallChecks;
    [SerializeField]
    private LayerMask whatIsGround;
    [SerializeField]
    private LayerMask whatIsWall;
    [SerializeField]
    private LayerMask whatIsEnemy;
    private bool IsGrounded;
    private bool IsWall;
    private bool IsMovingPlatform;
    private bool jump;
    public bool Death;
    /// <summary>
    /// While true, the respawn point is left where it is and the check is retried after 1 second.
    /// </summary>
    public bool unsafezone;
    public float TimerResPoint;
    public GameObject ResPoint;

    [Header("Speeds")]
    [SerializeField]
    private float WalkSpeed = 10f;
    [SerializeField]
    private float JumpForce = 700f;

    [SerializeField]
    private float fallmultiplier = 2.5f;
    [SerializeField]
    private float lowjumpmultiplier = 2f;
    [SerializeField]
    private float JumpAdjustConst = .25f;
    public float Wave0MovingSpeed = 4f;
    [SerializeField]
    private float SetTimer = .04f;
    [SerializeField]
    private float SetInvTimer = 1f;

    //Private
    private bool Att = true;
    private float _walkCooldown = .2f;
    [SerializeField]
    private float groundRadius = .2f;
    [SerializeField]
    private float wallRadius = .2f;
    [SerializeField]
    private float PlayerAttackRadius = 1f;
    [SerializeField]
    private float MovingPlatformRadius = .2f;
    public GameObject Dialogue;
    [SerializeField]
    private GameObject deadMenu;
    private bool invulnerable;
    [SerializeField]
    private int lives;
    private LivesBar livesbar;
    private LivesBarEmpty livesbarempty;
    private bool AttAlready;
    [SerializeField]
    private AudioClip getHit;
    [SerializeField]
    private AudioSource AudSour;

    /// <summary>
    /// Flips the sprite by negating localScale.x only when the facing changes, which keeps the
    /// scale sign and _directionState in step. The walk animation and timer are skipped while
    /// airborne, so the jump animation keeps playing.
    /// </summary>
    public void MoveRight()
    {
        if (_directionState == DirectionState.Left)
        {
            // Flip
            _transform.localScale = new Vector3(-_transform.localScale.x, _transform.localScale.y, _transform.localScale.z);
            _directionState = DirectionState.Right;
        }

        if (_moveStatePlayer != MoveState.Jump)
        {
            _walkTime = _walkCooldown;
            _moveStatePlayer = MoveState.Walk;
            _animatorController.Play("Zark_Walk");
        }
    }

    public void MoveLeft()
    {
        if (_directionState == DirectionState.Right)
        {
            // Flip
            _transform.localScale = new Vector3(-_transform.localScale.x, _transform.localScale.y, _transform.localScale.z);
            _directionState = DirectionState.Left;
        }

        if (_moveStatePlayer != MoveState.Jump)
        {
            _walkTime = _walkCooldown;
            _moveStatePlayer = MoveState.Walk;
            _animatorController.Play("Zark_Walk");
        }
    }

    /// <summary>
    /// Only records the request. HandleMovement applies it on the next physics step that finds Zark
    /// grounded, so a press made in the air stays pending and fires on landing.
    /// </summary>
    public void Jump()
    {
        jump = true;
    }

    public void ShotAttack()
    {
        // AttAlready blocks a new shot until BMIdleAfterAttack0 runs or TimerAt runs out.
        if (!AttAlready)
        {
            // Att alternates between the two hand-attack animations on successive shots.
            if (Att == true)
            {
                _moveStatePlayer = MoveState.Attack;
                _animatorController.Play("Zark_Hand_Attack_0");
                AttAlready = true;
                TimerAt = .2f;
                Att = false;
            }
            else
            {
                _moveStatePlayer = MoveState.Attack;
                _animatorController.Play("Zark_Hand_Attack_1");
                AttAlready = true;
                TimerAt = .2f;
                Att = true;
            }
            
            
            // Facing left gives a 180 degree rotation about z, whose quaternion z component is 1,
            // and Zark_Wave reads z > 0 as travel toward negative x. Facing right gives 0 degrees,
            // z = 0, and travel toward positive x.
            if (_directionState == DirectionState.Left)
            {
                ang = 180;
                flipY = -1;
            }
            else
            {
                ang = 0;
                flipY = 1;
            }
            // The wave spawns at ShotSpawn's x and z but at Zark's own y.
            GameObject newWave0 = Instantiate(Wave0, new Vector3(ShotSpawn.transform.position.x, _transform.position.y, ShotSpawn.transform.position.z), Quaternion.AngleAxis(ang, Vector3.forward));
            newWave0.GetComponent<Zark_Wave>().MovingSpeed = Wave0MovingSpeed;
            // Flipping the Y scale by flipY keeps the wave sprite upright after the 180 degree
            // rotation.
            newWave0.transform.localScale = new Vector3(newWave0.transform.localScale.x, newWave0.transform.localScale.y * flipY, newWave0.transform.localScale.z);
        }
    }

    /// <summary>
    /// Static entry point that resets the attack state. It needs an active object tagged Player
    /// that carries a Zark component.
    /// </summary>
    public static void BMIdleAfterAttack()
    {
        Zark sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Zark>();
        sp.BMIdleAfterAttack0();
    }

    public override void BMIdleAfterAttack0()
    {
        _moveStatePlayer = MoveState.Idle;
        AttAlready = false;
    }

    /// <summary>
    /// Leaves Attack untouched so an attack animation is not cut short. It plays Zark_Idle only on
    /// a change into Idle, not on every call.
    /// </summary>
    void Idle()
    {
        if (_moveStatePlayer != MoveState.Attack && _moveStatePlayer != MoveState.Idle)
        {
            _moveStatePlayer = MoveState.Idle;
            _animatorController.Play("Zark_Idle");
        }
    }

    void Start()
    {
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _animatorController = GetComponent<Animator>();
        // Facing is taken from the sign of the starting x scale, so an instance placed with a
        // negative x scale starts facing left.
        _directionState = transform.localScale.x > 0 ? DirectionState.Right : DirectionState.Left;
        _spriterenderer = GetComponent<SpriteRenderer>();
        lives = maxlives;
        livesbar = FindObjectOfType<LivesBar>();
        livesbar.Refresh();
        livesbarempty = FindObjectOfType<LivesBarEmpty>();
        livesbarempty.Refresh();
        deadMenu = GameObject.FindGameObjectWithTag("DeadMenu");
        // FindGameObjectWithTag finds only active objects, so the menu must be active at load to
        // be found. The toggle then hides it.
        deadMenu.SetActive(!deadMenu.activeSelf);
        Dialogue = GameObject.FindGameObjectWithTag("Dialogue");
        TimerResPoint = 0;
    }

    void Update()
    {
        // Applies the global sound level to this character's audio source every frame.
        AudSour.volume = Global.sound;
    }

    void FixedUpdate()
    {
        // The probes run first because HandleMovement reads IsGrounded, IsWall and the platform
        // rigidbody cached by isMovingPlatform.
        IsGrounded = isGrounded();
        if (IsGrounded)
        {
            if (_animatorController.GetCurrentAnimatorStateInfo(0).IsName("Zark_Jump"))
            {
                _animatorController.Play("Zark_Idle");
            }
        }
        IsWall = isWall();
        IsMovingPlatform = isMovingPlatform();
        // The axis is read directly here for velocity; the controller's MoveRight and MoveLeft
        // only handle facing and animation.
        var horizontal = Input.GetAxis("Horizontal");
        if (IsMovingPlatform)
        {
            // Adds the platform's horizontal velocity so Zark rides along with it.
            HandleMovement(horizontal, MovingPlatform_rigidbody.velocity.x);
        }
        else
        {
            HandleMovement(horizontal, 0);
        }
        _walkTime -= Time.deltaTime;

        // Once walk input has stopped refilling _walkTime for the default 0.2 s, a grounded Zark
        // returns to Idle.
        if (_walkTime <= 0 && IsGrounded)
        {
            Idle();
        }
        if (TimerAt > 0)
        {
            TimerAt -= Time.deltaTime;
        }
        else
        {
            AttAlready = false;
        }

        // GetDialogue stays true while TimerS is positive. GetDialogueActivate sets TimerS to
        // SetTimer (0.04 s by default), which is about two physics steps at the default 0.02 s
        // step.
        if (TimerS > 0)
        {
             GetDialogue = true;
             TimerS -= Time.deltaTime;
        }
        else
        {
            GetDialogue = false;
        }

        if (TimerInv > 0)
        {
            TimerInv -= Time.deltaTime;
        }
        else
        {
            invulnerable = false;
        }

        // Tints the sprite to (1, 0.5, 0.5) for the whole invulnerability window and resets it to
        // white otherwise, every step.
        if (invulnerable)
        {
            _spriterenderer.color = new Color(1f, 0.5f, 0.5f, 1);
        }
        else
        {
            _spriterenderer.color = new Color(1f, 1f, 1f, 1);
        }

        if (_rigidbody.velocity.y < -25)
        {
            _rigidbody.velocity = new Vector2(_rigidbody.velocity.x, -25);
        }
        else if (_rigidbody.velocity.y < 0)
        {
            // Falling speed is capped at 25 units per second. Below that cap, a fall adds
            // (fallmultiplier - 1) times Physics2D gravity on top of the body's own gravity each
            // step; with the default 2.5 that is 1.5 extra g.
            _rigidbody.velocity = new Vector2(_rigidbody.velocity.x, _rigidbody.velocity.y + Physics2D.gravity.y * (fallmultiplier - 1) * Time.deltaTime);
        }
        else if (_rigidbody.velocity.y > 0 && !Input.GetButton("Jump"))
        {
            // Releasing Jump while rising multiplies the upward speed by 1 + g *
            // (lowjumpmultiplier - 1) * dt each step. With g = -9.81, the default 2 and a 0.02 s
            // step, a speed of 10 becomes about 8.04.
            _rigidbody.velocity = new Vector2(_rigidbody.velocity.x, _rigidbody.velocity.y + _rigidbody.velocity.y * Physics2D.gravity.y * (lowjumpmultiplier-1) * Time.deltaTime);
        }
        // ResPoint is looked up until one exists. After that, once per second, it is moved 0.5
        // above Zark if he is grounded, outside an unsafe zone and the game runs at timeScale 1.
        if (ResPoint == null)
        {
            try
            {
                ResPoint = GameObject.FindGameObjectWithTag("ResPoint");
            }
            catch
            {

            }
        }
        else if (TimerResPoint > 0)
        {
            TimerResPoint -= Time.deltaTime;
        }
        else
        {
            if (unsafezone)
            {
                TimerResPoint = 1f;
            }
            if (!unsafezone && Time.timeScale == 1 && IsGrounded)
            {
                ResPoint.transform.position = new Vector3(_transform.position.x, _transform.position.y + .5f, _transform.position.z);
                TimerResPoint = 1;
            }
        }
    }

    /// <summary>
    /// Horizontal velocity is overwritten only when no wall is detected, so pushing into a wall
    /// keeps the previous horizontal velocity. Clearing IsGrounded after the jump force makes the
    /// checks below treat Zark as airborne in this same step, which skips Idle and starts the jump
    /// animation.
    /// </summary>
    private void HandleMovement(float horizontal, float horizontalMovingPlatform)
    {
        if (!IsWall)
        {
            _rigidbody.velocity = new Vector2(horizontal * WalkSpeed + horizontalMovingPlatform, _rigidbody.velocity.y);
        }
        if (IsGrounded && jump)
        {
            IsGrounded = false;
            jump = false;
            _rigidbody.AddForce(new Vector2(0f, JumpForce));
        }
        if (IsGrounded && horizontal == 0)
        {
            Idle();
        }
        if (!IsGrounded && _moveStatePlayer != MoveState.Jump)
        {
            _moveStatePlayer = MoveState.Jump;
            _animatorController.Play("Zark_Jump");
        }
    }

    /// <summary>
    /// Any collider on whatIsGround within groundRadius of any check point counts, except colliders
    /// on Zark's own GameObject.
    /// </summary>
    private bool isGrounded()
    {
        foreach (Transform groundCheck in GroundChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(groundCheck.position, groundRadius, whatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject != gameObject)
                {
                    return true;
                }
            }
        }

        return false;
    }
    private bool isWall()
    {
        foreach (Transform wallCheck in WallChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(wallCheck.position, wallRadius, whatIsWall);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject != gameObject)
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Uses the same check points and layers as isGrounded but its own radius, and counts only
    /// colliders tagged MovingPlatform. It caches that platform's Rigidbody2D for FixedUpdate.
    /// </summary>
    private bool isMovingPlatform()
    {
        foreach (Transform groundCheck in GroundChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(groundCheck.position, MovingPlatformRadius, whatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject.CompareTag("MovingPlatform"))
                {
                    MovingPlatform = colliders[i].gameObject;
                    MovingPlatform_rigidbody = MovingPlatform.GetComponent<Rigidbody2D>();
                    return true;
                }
            }
        }

        return false;
    }

    public static void RecieveDamage(int dm)
    {
        Zark sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Zark>();
        sp.RecieveDamage0(dm);

    }

    /// <summary>
    /// Hits are ignored during invulnerability, but the death check still runs on every call. Each
    /// accepted hit plays the hit sound, subtracts dm through Lives and starts SetInvTimer seconds
    /// (1 by default) of invulnerability.
    /// </summary>
    public override void RecieveDamage0(int dm)
    {
        if (!invulnerable)
        {
            AudSour.clip = getHit;
            AudSour.Play();
            Lives -= dm;
            invulnerable = true;
            TimerInv = SetInvTimer;
        }
        if (Lives <= 0)
        {
            Die();
        }
    }

    public static void RecieveDamageFromLava()
    {
        Zark sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Zark>();
        sp.RecieveDamageFromLava0();
    }

    /// <summary>
    /// Lava kills outright, without checking invulnerability.
    /// </summary>
    public void RecieveDamageFromLava0()
    {
        AudSour.clip = getHit;
        AudSour.Play();
        Lives = 0;
        Die();
    }

    public static void RecieveHP(int l)
    {
        Zark sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Zark>();
        sp.RecieveHP0(l);
    }

    public void RecieveHP0(int l)
    {
        Lives += l;
    }
    public static void RecieveHPMax()
    {
        Zark sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Zark>();
        sp.RecieveHPMax0();
    }

    public void RecieveHPMax0()
    {
        Lives = maxlives;
    }

    /// <summary>
    /// The menus are toggled, not set, so their final state depends on their state before the call.
    /// Deactivating the GameObject stops its Update and FixedUpdate until something re-enables it.
    /// </summary>
    private void Die()
    {
        deadMenu.SetActive(!deadMenu.activeSelf);
        Dialogue.SetActive(!Dialogue.activeSelf);
        _animatorController.Play("Death");
        Death = true;
        gameObject.SetActive(!gameObject.activeSelf);
    }

    public static void HPSet0(int i)
    {
        Zark sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Zark>();
        sp.HPSet(i);
    }

    public void HPSet(int i)
    {
        Lives = i;
    }

    public void GetDialogueActivate()
    {
        TimerS = SetTimer;
    }

    public static void Respawn0(bool tr)
    {
        Zark sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Zark>();
        sp.Respawn(tr);
    }
    /// <summary>
    /// Restores full lives and clears the death, invulnerability and attack flags, but does not
    /// move Zark or reactivate the object. When tr is false it also toggles the dialogue object,
    /// undoing the toggle made by Die.
    /// </summary>
    public override void Respawn(bool tr)
    {
        Lives = maxlives;
        invulnerable = false;
        Death = false;
        AttAlready = false;
        _animatorController.Play("Zark_Idle");
        if (!tr)
        {
            Dialogue.SetActive(!Dialogue.activeSelf);
        }
    }
}
