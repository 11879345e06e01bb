/*
 * Controls a ship that scrolls on its own. Every physics step it pushes the body upward at
 * ForwardSpeed and steers sideways from the Horizontal axis unless a wall check blocks that side.
 * Outside a dash it fires a Wave0 bullet each time the attack timer runs out. Every 25 points in
 * Global.points adds a dash charge, and holding Vertical above 0.7 spends one to speed up and
 * clear enemies near ChargePoint. Damage, healing and respawn arrive through static wrappers that
 * find the object tagged Player and call its instance methods.
 */
using UnityEngine;

public class PlayerShip : Player
{
    private float ang;
    private float TimerS;
    private float TimerInv;
    private float TimerAt;
    public bool Death;
    public GameObject Dialogue;
    [SerializeField]
    private Transform Bullet_Particle_Cluster;
    [SerializeField]
    private GameObject deadMenu;
    private bool invulnerable;
    [SerializeField]
    private GameObject DaEnd;

    [SerializeField]
    private int lives;
    public override int Lives
    {
        get { return lives; }
        // Values above maxlives are dropped with no change, while any lower value, negatives
        // included, is stored and both bars are redrawn. Example: with maxlives 3 and 2 lives,
        // healing 2 asks for 4, so the count stays at 2.
        set { if (value < maxlives + 1) { lives = value; livesbar.Refresh();livesbarempty.Refresh(); } }
    }
    [SerializeField]
    private AudioClip getHit;
    [SerializeField]
    private AudioSource AudSour; 
    [SerializeField]
    private LivesBar livesbar;
    [SerializeField]
    private LivesBarEmpty livesbarempty;

    [Header("Speeds")]
    [SerializeField]
    private float WalkSpeed = 10f;
    [SerializeField]
    public float ForwardSpeed = 10f;
    [SerializeField]
    public float ForwardSpeedSet = 10f;
    [SerializeField]
    private float JumpForce = 700f;
    private bool Att = true;
    private float _walkCooldown = 0.2f;

    /// <summary>
    /// MoveRight and MoveLeft only reset the walk cooldown; direction comes from the Horizontal
    /// axis in FixedUpdate.
    /// </summary>
    public void MoveRight()
    {
        _walkTime = _walkCooldown;
    }

    public void MoveLeft()
    {
        _walkTime = _walkCooldown;
    }

    public void Jump()
    {
        jump = true;
    }

    private float TimerCharge;
    private float TimerUseCharge;
    [SerializeField]
    private float SetTimerCharge = 2;
    [SerializeField]
    private float SetTimerUseCharge = 5;
    public SpriteRenderer ChargeInd;
    /// <summary>
    /// Charges is indexed by CurrentCharges, so it needs MaxCharges + 1 sprites, from 0 up to
    /// MaxCharges.
    /// </summary>
    public Sprite[] Charges;
    public int MaxCharges = 3;
    public int CurrentCharges;
    public int PointBefore;

    public SpriteRenderer Thruster;
    public Sprite[] Thrust;

    [SerializeField]
    float ChargeRadius = 0.5f;
    [SerializeField]
    Transform[] ChargePoint;
    [SerializeField]
    LayerMask whatIsEnemy;

    bool AttAlready = false;
    /// <summary>
    /// Re-arms the attack timer and spawns Wave0 at ShotSpawn, turned 90 degrees about z. Wave0
    /// must carry a Ship_Bullet component. Its MovingSpeed adds the ship's ForwardSpeed, and TimerE
    /// gets AttackRange / Wave0MovingSpeed, which is 10 / 4 = 2.5 with the defaults.
    /// </summary>
    public void ShotAttack()
    {
        TimerAt = SetAttackTimer;
        ang = 90;

        GameObject bullet = Instantiate(Wave0, new Vector3(ShotSpawn.transform.position.x, ShotSpawn.transform.position.y,
        ShotSpawn.transform.position.z), Quaternion.AngleAxis(ang, Vector3.forward));
        bullet.GetComponent<Ship_Bullet>().MovingSpeed = Wave0MovingSpeed + ForwardSpeed;
        bullet.GetComponent<Ship_Bullet>().Bullet_Damage = Wave0Damage;
        bullet.GetComponent<Ship_Bullet>().TimerE = AttackRange/ Wave0MovingSpeed;
    }

    /// <summary>
    /// Each static wrapper looks up the object tagged Player on every call. Because
    /// FindGameObjectWithTag skips inactive objects, these calls find nothing once Die has switched
    /// the ship off.
    /// </summary>
    public static void BMIdleAfterAttack()
    {
        PlayerShip plr = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerShip>();
        plr.BMIdleAfterAttack0();
    }
    public override void BMIdleAfterAttack0()
    {
        AttAlready = false;
    }

    [SerializeField]
    private float fallmultiplier = 2.5f;
    [SerializeField]
    private float lowjumpmultiplier = 2f;
    [SerializeField]
    private float JumpAdjustConst = 0.25f;
    public GameObject Wave0;
    public GameObject ShotSpawn;
    public float Wave0MovingSpeed=4f;
    public int Wave0Damage = 4;
    [SerializeField]
    float SetTimer = 0.04f;
    [SerializeField]
    float SetInvTimer = 1f;
    [SerializeField]
    float SetAttackTimer = 0.2f;
    [SerializeField]
    float AttackRange = 10f;

    private Transform _transform;
    private Rigidbody2D _rigidbody;
    private SpriteRenderer _spriterenderer;
    private float _walkTime;
    private GameObject target;
    [SerializeField]
    private Transform[] WallChecksLeft;
    [SerializeField]
    private Transform[] WallChecksRight;
    [SerializeField]
    private LayerMask whatIsWall;
    private bool IsWallLeft;
    private bool IsWallRight;
    private bool jump;
    [SerializeField]
    float TimerEnd = 4;
    public bool unsafezone;
    /// <summary>
    /// A hit during invulnerability costs no lives, but the zero-lives check still runs. Each
    /// accepted hit plays getHit and starts SetInvTimer seconds of invulnerability, which
    /// FixedUpdate counts down.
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

    public static void RecieveDamage(int dm)
    {
        PlayerShip plr = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerShip>();
        plr.RecieveDamage0(dm);
    }

    public static void RecieveHP(int l)
    {
        PlayerShip plr = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerShip>();
        plr.RecieveHP0(l);
    }
    public void RecieveHP0(int l)
    {
        Lives += l;
    }

    public static void RecieveHPMax()
    {
        PlayerShip plr = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerShip>();
        plr.RecieveHPMax0();
    }
    public void RecieveHPMax0()
    {
        Lives = maxlives;
    }

    /// <summary>
    /// Clears the global boss-room and BW flags. It then toggles, rather than sets, the active
    /// state of the dead menu, the dialogue and this object, so each call flips all three.
    /// </summary>
    private void Die()
    {
        Global.BossRoom = false;
        Global.BW = false;
        deadMenu.SetActive(!deadMenu.activeSelf);
        this.Dialogue.SetActive(!this.Dialogue.activeSelf);
        Death = true;
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }

    public static void HPSet0(int i)
    {
        PlayerShip plr = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerShip>();
        plr.HPSet(i);
    }

    public void HPSet(int i)
    {
        Lives = i;
    }

    public void GetDialogueActivate()
    {
        TimerS = SetTimer;
    }

    [SerializeField]
    private float MovingPlatformRadius = 0.2f;
    /// <summary>
    /// Lives start full, and both bars are looked up by type, replacing any inspector references.
    /// The DeadMenu-tagged object must be active to be found, and it is then toggled, which hides
    /// it until Die toggles it back.
    /// </summary>
    private void Start()
    {
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _spriterenderer = GetComponent<SpriteRenderer>();
        lives = maxlives;
        livesbar = FindObjectOfType<LivesBar>();
        livesbar.Refresh();
        livesbarempty = FindObjectOfType<LivesBarEmpty>();
        livesbarempty.Refresh();
        deadMenu = GameObject.FindGameObjectWithTag("DeadMenu");
        deadMenu.SetActive(!deadMenu.activeSelf);
        Dialogue = GameObject.FindGameObjectWithTag("Dialogue");
    }
    private void Update()
    {
        // Volume follows Global.sound every frame.
        AudSour.volume = Global.sound;
    }
    private void FixedUpdate()
    {
        // Once Global.DaEnd is set, DaEnd is shown after TimerEnd seconds of physics time, 4 by
        // default.
        if (Global.DaEnd)
        {
            if (TimerEnd > 0){
                TimerEnd -= Time.deltaTime;
            }
            else{
                DaEnd.SetActive(true);
            }
        }
        // Each 25-point threshold adds one charge, up to MaxCharges. PointBefore moves on even
        // when the charges are full, so points scored at the cap give no later charge. Example:
        // with PointBefore at 50 and 80 points, one charge is added and PointBefore becomes 75. At
        // most one threshold is crossed per step.
        if (PointBefore+25 <= Global.points){
            if (CurrentCharges != MaxCharges){
                CurrentCharges +=1;
                ChargeInd.sprite = Charges[CurrentCharges];
            }
            PointBefore = PointBefore+25;
        }
        var vertical = Input.GetAxis("Vertical");
        // The indicator is tinted green while the dash cooldown runs.
        if (TimerUseCharge > 0){
            ChargeInd.color = new Color(0f,1f,0f,0.5f);
            TimerUseCharge -= Time.deltaTime;
        }
        else{
            ChargeInd.color = new Color(1f,1f,1f,1f);
        }
        // Outside a dash, the forward speed returns to ForwardSpeedSet and a shot fires whenever
        // TimerAt reaches zero. During a dash, firing stops, and each step removes at most one
        // enemy or enemy bullet at ChargePoint.
        if (TimerCharge <= 0) {
            ForwardSpeed = ForwardSpeedSet;
            Thruster.sprite = Thrust[0];
            if (TimerAt <= 0)
            {
                ShotAttack();
            }
            else
            {
                TimerAt -= Time.deltaTime;
            }
        }
        else
        {
            isChargeOnEnemy();
            TimerCharge -= Time.deltaTime;
        }
        // A dash needs the stick above 0.7, no running cooldown or dash, and at least one stored
        // charge. It multiplies the forward speed by 1.75, so 10 becomes 17.5, and lasts
        // SetTimerCharge seconds. It also blocks the next dash for SetTimerUseCharge seconds,
        // counted from the same start.
        if (vertical > 0.7f)
        {
            if (TimerUseCharge <= 0 && TimerCharge <= 0 && CurrentCharges != 0) {
                CurrentCharges -= 1;
                ChargeInd.sprite = Charges[CurrentCharges];
                ForwardSpeed = ForwardSpeedSet*1.75f;
                TimerUseCharge = SetTimerUseCharge;
                TimerCharge = SetTimerCharge;
                Thruster.sprite = Thrust[1];
            
            }
        }
        
        
        livesbarempty.Refresh();

        livesbar.Refresh();
        IsWallLeft = isWallLeft();
        IsWallRight = isWallRight();
        // Vertical velocity is overwritten with ForwardSpeed on every step, so gravity and hits
        // never build up vertical speed. HandleMovement then sets the horizontal part.
        _rigidbody.velocity = new Vector2(_rigidbody.velocity.x, ForwardSpeed);
        var horizontal = Input.GetAxis("Horizontal");
        HandleMovement(horizontal);
        _walkTime -= Time.deltaTime;
        // GetDialogue stays true for SetTimer seconds after each GetDialogueActivate call.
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
        // The green tint shows the invulnerability window after a hit.
        if (invulnerable)
        {
            _spriterenderer.color = new Color(0.5f, 1f, 0.5f, 1f);
        }
        else
        {
            _spriterenderer.color = new Color(1f, 1f, 1f, 1f);
        }

    }

    /// <summary>
    /// Refills lives and clears the death and invulnerability flags, but does not reactivate this
    /// object or touch the dead menu. When tr is false, the dialogue is toggled back, reversing the
    /// toggle made in Die.
    /// </summary>
    public override void Respawn(bool tr)
    {
        Lives = maxlives;
        invulnerable = false;
        Death = false;
        AttAlready = false;
        if (!tr){
            this.Dialogue.SetActive(!this.Dialogue.activeSelf);
        }
    }

    public static void Respawn0(bool tr)
    {
        PlayerShip plr = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerShip>();
        plr.Respawn(tr);
    }


    /// <summary>
    /// With no wall touching, the input sets horizontal velocity directly. Next to one wall, only
    /// movement away from it is applied, and zero input leaves the earlier horizontal velocity in
    /// place. With walls on both sides, no branch applies.
    /// </summary>
    private void HandleMovement(float horizontal)
    {
        
        if (!IsWallLeft && !IsWallRight)
        {
            _rigidbody.velocity = new Vector2(horizontal * WalkSpeed, _rigidbody.velocity.y);
        }
        else
        {
            if (!IsWallLeft && horizontal < 0)
            {
                _rigidbody.velocity = new Vector2(horizontal * WalkSpeed, _rigidbody.velocity.y);
            }
            if (!IsWallRight && horizontal > 0)
            {
                _rigidbody.velocity = new Vector2(horizontal * WalkSpeed, _rigidbody.velocity.y);
            }
        }
    }
    private bool isWallLeft()
    {
        foreach (var i in WallChecksLeft)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(i.position, wallRadius, whatIsWall);
            for (int z = 0; z < colliders.Length; z++)
            {

                // Any collider on the whatIsWall layers other than the ship itself counts as a
                // wall on that side.
                if (colliders[z].gameObject != gameObject)
                {
                    return true;
                }
            }
        }
        return false;
    }
    private bool isWallRight()
    {
        foreach (var i in WallChecksRight)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(i.position, wallRadius, whatIsWall);
            for (int z = 0; z < colliders.Length; z++)
            {

                if (colliders[z].gameObject != gameObject)
                {
                    return true;
                }
            }
        }
        return false;
    }
    [SerializeField]
    private float wallRadius = 0.2f;
    [SerializeField]
    private float PlayerAttackRadius = 1f;

    /// <summary>
    /// Destroys the first object tagged Enemy or EnemyBullet that it finds and stops there, so at
    /// most one object goes per call. Colliders with other tags on the whatIsEnemy layers are
    /// ignored.
    /// </summary>
    private bool isChargeOnEnemy(){
        foreach (var i in ChargePoint)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(i.position, ChargeRadius, whatIsEnemy);
            for (int z = 0; z < colliders.Length; z++)
            {
                if (colliders[z].gameObject.CompareTag("Enemy"))
                {
                    Destroy(colliders[z].gameObject);
                    return true;
                }
                if (colliders[z].gameObject.CompareTag("EnemyBullet"))
                {
                    Destroy(colliders[z].gameObject);
                    return true;
                }
            }
        }
        return false;
    }
}
