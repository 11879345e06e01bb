/*
 * Pushes whatever rests on the belt sideways. On each physics step while Active, isPlatformPoint
 * looks for another collider on whatIsPoint near a check point and caches that object and its
 * Rigidbody2D. FixedUpdate then sets that body's horizontal velocity according to _convdir. The sA
 * flag starts the work or idle animation only when Active changes, not on every step.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour
{
    [SerializeField] private Transform[] ConveyorChecks;
    [SerializeField] private LayerMask whatIsPoint;
    bool IsPlatformPoint;
    GameObject ObjectOnBelt;
    Rigidbody2D _rigidbody;
    private bool IsEnd;
    [SerializeField] private ConveyorDir _convdir;
    [Header("Speeds")]
    public float MovingSpeed=3;

    [SerializeField] private float checkRadius = 0.2f;
    bool sA; private Animator _animatorController;
    public bool Active = true;

    private enum ConveyorDir
    {
        Left, Right
    }
    void Start()
    {
        _animatorController = GetComponent<Animator>();
    }
    void FixedUpdate()
    {
        if (Active) { 
            IsPlatformPoint = isPlatformPoint();
            if (IsPlatformPoint)
            {
                if (_convdir == ConveyorDir.Right)
                {

                    // A "Player"-tagged body gets MovingSpeed added to its current x velocity: a
                    // player already moving at 2 with MovingSpeed 3 ends at 5. Any other body gets
                    // exactly MovingSpeed.
                    if (ObjectOnBelt.CompareTag("Player"))
                    {
                        _rigidbody.velocity = new Vector2(_rigidbody.velocity.x + MovingSpeed, _rigidbody.velocity.y);
                    }
                    else
                    {
                        _rigidbody.velocity = new Vector2(MovingSpeed, _rigidbody.velocity.y);
                    }
                }
                else
                {
                    if (ObjectOnBelt.CompareTag("Player"))
                    {
                        _rigidbody.velocity = new Vector2(_rigidbody.velocity.x - MovingSpeed, _rigidbody.velocity.y);
                    }
                    else
                    {
                        _rigidbody.velocity = new Vector2(-MovingSpeed, _rigidbody.velocity.y);
                    }

                }

            }
            if (!sA) { _animatorController.Play("ConveyorWork");sA = true; }
        }
        else
        { if (sA){ _animatorController.Play("ConveyorIdle"); sA = false; } }
    }
    bool isPlatformPoint()
    {
        foreach (Transform check in ConveyorChecks)
        {
            
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, checkRadius, whatIsPoint);
            
            for (int i = 0; i < colliders.Length; i++)
            {
                // The belt's own collider is skipped, and only the first other collider found is
                // used. The cached object and body keep their last values when nothing is found,
                // but FixedUpdate reads them only after a true result.
                if (colliders[i].gameObject != gameObject)
                {
                    ObjectOnBelt = colliders[i].gameObject;
                    _rigidbody = ObjectOnBelt.GetComponent<Rigidbody2D>();
                    return true;
                }
            }
        }
        return false;
    }

}
