/*
 * Holds public sensing state and probes for an enemy. Start caches the object named "Player" as
 * target, gets this object's own components, and sets facing from the sign of localScale.x. Each
 * probe tests circles around its check transforms with Physics2D.OverlapCircleAll and returns true
 * on the first matching collider. It returns false when no check matches or the check array is
 * empty.
 */
using UnityEngine;

public class Enemies : MonoBehaviour
{
    public Transform[] PlayerDChecks;

    public Transform[] GroundChecks;
    public Transform[] GroundCornerChecks;
    public LayerMask whatIsGround;

    public GameObject MovingPlatform;
    public Rigidbody2D MovingPlatform_rigidbody;

    public bool IsGrounded;
    public bool IsCornerGrounded;
    public bool IsMovingPlatform;

    public Transform _transform;

    public MoveState _moveStateEnemy;
    public DirectionState _directionState;

    public GameObject target;
    public LayerMask whatIsPlayer;
    public Animator _animatorController;
    public Rigidbody2D _rigidbody;
    public float _walkTime;


    [Header("Speeds")]
    public float WalkSpeed=5;
    public float AttackSpeed=10;


    public float JumpForce=500;
    public float PlayerDRadius = 0.25f;
    public float groundRadius = 0.2f;
    public float groundCornerRadius = 0.2f;
    public float MovingPlatformRadius = 0.2f;

    public enum MoveState
    {
        Idle,
        Attack,
        Walk
    };

    public enum DirectionState
    {
        Right,
        Left
    };

    void Start()
    {
        target = GameObject.Find("Player");
        _animatorController = GetComponent<Animator>();
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody2D>();

        // A positive x scale means facing right; zero or a negative scale counts as left.
        _directionState = transform.localScale.x > 0 ? DirectionState.Right : DirectionState.Left;
    }

    public bool isPlayerD()
    {
        foreach (Transform check in PlayerDChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, PlayerDRadius, whatIsPlayer);
            for (int i = 0; i < colliders.Length; i++)
            {
                // Matches by identity with the cached target, so other objects on whatIsPlayer
                // never count.
                if (colliders[i].gameObject == target) { return true; }
            }
        }
        return false;
    }

    public bool isGrounded()
    {
        foreach (Transform check in GroundChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, groundRadius, whatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                // Any collider on whatIsGround counts as ground unless it belongs to this enemy's
                // own object.
                if (colliders[i].gameObject != gameObject) { return true; }
            }
        }
        return false;
    }

    public bool isCornerGrounded()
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
    /// Reuses the GroundChecks points with MovingPlatformRadius. On the first collider tagged
    /// "MovingPlatform" it caches that object and its Rigidbody2D; both fields keep their previous
    /// values when it returns false.
    /// </summary>
    public bool isMovingPlatform()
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
}
