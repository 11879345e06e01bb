/*
 * Controls an enemy that wanders at random, charges while the cached player is inside its trigger,
 * and damages the player through its check circles. FixedUpdate first refreshes every sensor. It
 * then either drives a charge along the current facing or, when not charging, rolls a random turn
 * that may start a step left or right. Trigger enter and exit set IsPlayer, which chooses between
 * these branches.
 */
using UnityEngine;

public class Enemy0 : MonoBehaviour
{
    private bool IsPlayer;

    private bool IsPlayerD;
    [SerializeField] private Transform[] PlayerDChecks;

    [SerializeField] private Transform[] GroundChecks;
    [SerializeField] private Transform[] GroundCornerChecks;
    [SerializeField] private LayerMask whatIsGround;

    private GameObject MovingPlatform;
    private Rigidbody2D MovingPlatform_rigidbody;

    private bool IsGrounded;
    private bool IsCornerGrounded;
    private bool IsMovingPlatform;

    private Transform _transform;
    private int turn;

    private MoveState _moveStateEnemy;
    private DirectionState _directionState;

    private GameObject target;
    [SerializeField] private LayerMask whatIsPlayer;
    private Animator _animatorController;
    private Rigidbody2D _rigidbody;

    [SerializeField] private Collider2D AttackCollider;
    private float _walkTime;


    [Header("Speeds")]
    [SerializeField] private float WalkSpeed=5;
    [SerializeField] private float AttackSpeed=10;


    [SerializeField] private float PlayerDRadius = 0.25f;
    [SerializeField] private float groundRadius = 0.2f;
    [SerializeField] private float groundCornerRadius = 0.2f;
    [SerializeField] private float MovingPlatformRadius = 0.2f;

    private enum MoveState
    {
        Idle,
        Attack,
        Walk
    };

    private enum DirectionState
    {
        Right,
        Left
    };
    /// <summary>
    /// Faces right by negating localScale.x if needed, then sets x velocity only when the corner
    /// check finds ground. On a moving platform the platform's x velocity is added: WalkSpeed 5 on
    /// a platform at -2 gives 3, and with no corner ground the enemy rides at -2. Off a platform
    /// with no corner ground, velocity is left unchanged. The Attack state is never overwritten.
    /// </summary>
    public void MoveRight()
    {
        if (_directionState == DirectionState.Left)
        {
            _transform.localScale = new Vector3(-_transform.localScale.x, _transform.localScale.y, _transform.localScale.z);
            _directionState = DirectionState.Right;
        }
        IsCornerGrounded = isCornerGrounded();
        if (IsMovingPlatform)
        {
            if (IsCornerGrounded)
            {
                _rigidbody.velocity = new Vector2(WalkSpeed + MovingPlatform_rigidbody.velocity.x, _rigidbody.velocity.y);
            }
            else
            {
                _rigidbody.velocity = new Vector2(MovingPlatform_rigidbody.velocity.x, _rigidbody.velocity.y);
            }
        }
        else
        {
            if (IsCornerGrounded)
            {
                _rigidbody.velocity = new Vector2(WalkSpeed, _rigidbody.velocity.y);
            }
        } 

        if (_moveStateEnemy != MoveState.Attack)
        {
            _moveStateEnemy = MoveState.Walk;
        }
    }

    /// <summary>
    /// Mirrors MoveRight with WalkSpeed negated: WalkSpeed 5 on a platform moving at 2 gives -5 + 2
    /// = -3.
    /// </summary>
    public void MoveLeft()
    {
        if (_directionState == DirectionState.Right)
        {
            _transform.localScale = new Vector3(-_transform.localScale.x, _transform.localScale.y, _transform.localScale.z);
            _directionState = DirectionState.Left;
        }
        IsCornerGrounded = isCornerGrounded();
        if (IsMovingPlatform)
        {
            if (IsCornerGrounded)
            {
                _rigidbody.velocity = new Vector2(WalkSpeed * -1 + MovingPlatform_rigidbody.velocity.x, _rigidbody.velocity.y);
            }
            else
            {
                _rigidbody.velocity = new Vector2(MovingPlatform_rigidbody.velocity.x, _rigidbody.velocity.y);
            }
        }
        else
        {
            if (IsCornerGrounded)
            {
                _rigidbody.velocity = new Vector2(WalkSpeed * -1, _rigidbody.velocity.y);
            }
        }

        if (_moveStateEnemy != MoveState.Attack)
        {
            _moveStateEnemy = MoveState.Walk;
        }
    }

    void Start()
    {
        target = GameObject.Find("Player");
        _animatorController = GetComponent<Animator>();
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody2D>();

        _directionState = transform.localScale.x > 0 ? DirectionState.Right : DirectionState.Left;
    }

    private bool isPlayerD()
    {
        foreach (Transform check in PlayerDChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, PlayerDRadius, whatIsPlayer);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject == target) { return true; }
            }
        }
        return false;
    }

    private void FixedUpdate()
    {
        // All sensors are refreshed before use, so MoveLeft and MoveRight read a
        // MovingPlatform_rigidbody that is current for this step.
        IsPlayerD = isPlayerD();
        IsCornerGrounded = isCornerGrounded();
        IsGrounded = isGrounded();
        IsMovingPlatform = isMovingPlatform();

        if (IsPlayerD)
        {
            // One point of damage is applied on every physics step that the target overlaps a
            // check circle.
            Player.RecieveDamage(1);
        }

        // Random.Range(0, 100) yields 0 to 99, and % 75 folds 75 to 99 onto 0 to 24. So turn is 1
        // (from 1 or 76) or 2 (from 2 or 77), each with chance 2 in 100.
        turn = Random.Range(0, 100) % 75;
        // While charging, x velocity is set to plus or minus AttackSpeed by facing, and the attack
        // animation starts only on first entering Attack.
        if (IsPlayer)
        {
            if (_directionState == DirectionState.Right)
            {
                _rigidbody.velocity = new Vector2(AttackSpeed, _rigidbody.velocity.y);
            }
            if (_directionState == DirectionState.Left)
            {
                _rigidbody.velocity = new Vector2(-AttackSpeed, _rigidbody.velocity.y);
            }
            if (_moveStateEnemy != MoveState.Attack)
            {
                _animatorController.Play("Enemy_0_Attack");
                _moveStateEnemy = MoveState.Attack;
            }
        }
        else
        {
            // Any non-Idle state plays "Enemy_0_Attack2", sets Idle, then calls Idle, which also
            // plays "Enemy_0_Idle". Because the move methods set Walk, this branch repeats on the
            // step after each move.
            if (_moveStateEnemy != MoveState.Idle) { _animatorController.Play("Enemy_0_Attack2"); _moveStateEnemy = MoveState.Idle; Idle(); }
            if(turn == 1) { MoveLeft(); }
            if(turn == 2) { MoveRight(); }

            // With no ground ahead on a moving platform, the enemy is carried at the platform's x
            // velocity, replacing any walk velocity set earlier in this step.
            if (!IsCornerGrounded && IsMovingPlatform)
            {
                _rigidbody.velocity = new Vector2(MovingPlatform_rigidbody.velocity.x, _rigidbody.velocity.y);
            }
        }

        // Nothing here raises _walkTime above 0, so Idle runs on every step; Idle changes nothing
        // while the state is Attack.
        _walkTime -= Time.deltaTime;
        if (_walkTime <= 0) { Idle(); }
    }

    /// <summary>
    /// Switches to Idle and plays the idle animation unless the enemy is charging; only the
    /// non-charging branch of FixedUpdate leaves Attack.
    /// </summary>
    private void Idle()
    {
        if (_moveStateEnemy != MoveState.Attack)
        {
            _moveStateEnemy = MoveState.Idle;
            _animatorController.Play("Enemy_0_Idle");
        }
    }

    private bool isGrounded()
    {
        foreach (Transform check in GroundChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, groundRadius, whatIsGround);            
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject != gameObject) { return true; }
            }
        }
        return false;
    }

    private bool isCornerGrounded()
    {
        foreach (Transform check in GroundCornerChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, groundCornerRadius, whatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject != gameObject) { return true; }
            }
        }
        return false;
    }

    /// <summary>
    /// Caches the first "MovingPlatform"-tagged collider near a GroundChecks point, along with its
    /// Rigidbody2D; the cache keeps its last value when nothing is found.
    /// </summary>
    private bool isMovingPlatform()
    {
        foreach (Transform check in GroundChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, MovingPlatformRadius, whatIsGround);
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

    /// <summary>
    /// Only the cached target counts: entering sets IsPlayer and exiting clears it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == target)
        {
            IsPlayer = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject == target)
        {
            IsPlayer = false;
        }
    }
}
