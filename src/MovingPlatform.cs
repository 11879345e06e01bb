/*
 * Moves a Rigidbody2D platform along waypoint transforms by setting its velocity each physics
 * step. FixedUpdate recomputes the velocity toward PlatformPoints[D] through MovingS and detects
 * arrival with overlap circles at the check transforms. On arrival it advances D by mode: WithBack
 * runs back and forth, WithTimer also pauses at each end, Loop returns to the first point,
 * WithPlatformTeleport jumps there, and Once stops. D, IsEnd, TimerS and Active carry this state
 * between steps.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    float MovingSpeedFixed;
    float CoordX;
    float CoordY;

    /// <summary>
    /// Distance to the target measured when D last changed; Dynamic mode compares the current
    /// distance against it.
    /// </summary>
    float OriginalPath;
    float Path;
    float Fixer;
    /// <summary>
    /// Remaining wait at an end point in WithTimer mode; the platform is held still while it is
    /// above 0.
    /// </summary>
    float TimerS;

    [Header("Speeds")]
    public float MovingSpeed = 3f;
    /// <summary>
    /// Last target index seen by MovingS. Starting at -1 forces OriginalPath to be measured on the
    /// first call.
    /// </summary>
    float DSaver = -1;

    [SerializeField] float TimerConst = 5f;
    [SerializeField] float checkRadius = .2f;

    [SerializeField] int StartFrom = 0;

    float minusX; float minusY;

    /// <summary>
    /// Transforms on the platform whose circles are tested against the target point's collider on
    /// the whatIsPoint layer.
    /// </summary>
    [SerializeField]private Transform[] PlatformPointChecks;
    [SerializeField] private Transform[] PlatformPoints;

    [SerializeField] private LayerMask whatIsPoint;
    private bool IsPlatformPoint;

    [SerializeField] private bool Active = true;

    private Rigidbody2D _rigidbody;

    /// <summary>
    /// N is the last index of PlatformPoints and D the index of the current target.
    /// </summary>
    private int N;
    private int D;

    /// <summary>
    /// False while stepping toward higher indexes and true while stepping back; only the WithBack
    /// and WithTimer branches set it to true.
    /// </summary>
    private bool IsEnd;


    enum PlatformMode { WithBack, WithTimer, WithPlatformTeleport, Loop, Once }
    [SerializeField] PlatformMode _platformMode;

    enum PlatformMovingMode { Stable, Dynamic }
    [SerializeField] PlatformMovingMode _platformMovingMode;

    void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();

        // PlatformPoints needs at least one point, and StartFrom must be a valid index into it.
        N = PlatformPoints.Length - 1;
        D = StartFrom;

        IsEnd = false;
        MovingS();
    }

    private void FixedUpdate()
    {
        // This step's velocity is computed before D can change below, so a new target takes effect
        // on the next step.
        MovingS();
        IsPlatformPoint = isPlatformPoint();
        if (IsPlatformPoint == true)
        {
            if (IsEnd == false)
            {
                if (D < N)
                {
                    // Only the end points set TimerS. In WithTimer mode the waits therefore happen
                    // at the two ends, and intermediate points are passed at once.
                    if (_platformMode == PlatformMode.WithTimer && TimerS > 0)
                    {
                        TimerS -= Time.deltaTime;
                    }
                    else
                    {
                        D++;
                    }
                }
                else
                {
                    if (_platformMode == PlatformMode.WithBack || _platformMode == PlatformMode.WithTimer)
                    {
                        IsEnd = true;
                        // In WithTimer mode D stays on the end point, and the backward branch
                        // counts TimerS down before stepping back. WithBack steps back
                        // immediately.
                        if (_platformMode == PlatformMode.WithTimer)
                        {
                             TimerS = TimerConst;
                        }
                        else
                        {
                            D--; 
                        }
                    }
                    else if (_platformMode == PlatformMode.Loop)
                    {
                        // Loop heads straight from the last point to the first;
                        // WithPlatformTeleport moves the transform there instead.
                        D = 0;
                    }
                    else if (_platformMode == PlatformMode.WithPlatformTeleport)
                    {
                        D = 0;
                        transform.position = new Vector3(PlatformPoints[D].position.x, PlatformPoints[D].position.y, transform.position.z);
                    }
                    else if (_platformMode == PlatformMode.Once)
                    {
                        // From here on Active stays false, so velocity is zero every step.
                        Active = false;
                    }
                }
            }
            else
            {
                if (D > 0)
                {
                    if (_platformMode == PlatformMode.WithTimer && TimerS > 0)
                    {
                        TimerS -= Time.deltaTime;
                    }
                    else
                    {
                        D--;
                    }
                }
                else
                {
                    if (_platformMode == PlatformMode.WithBack || _platformMode == PlatformMode.WithTimer)
                    {
                        IsEnd = false;
                        if (_platformMode == PlatformMode.WithTimer)
                        {
                            TimerS = TimerConst;
                        }
                        else
                        {
                            D++;
                        }
                    }
                    else
                    {
                        if (_platformMode == PlatformMode.Loop)
                        {
                            D = N;
                        }
                        if (_platformMode == PlatformMode.Once)
                        {
                            Active = false;
                        }
                    }
                }
            }                        
        }
        // Velocity is zero during a wait or after Once has ended.
        if (TimerS <= 0 && Active == true)
        {
            _rigidbody.velocity = new Vector2(CoordX, CoordY);
        }
        else
        {
            _rigidbody.velocity = new Vector2(0, 0);
        }
    }

    private bool isPlatformPoint()
    {
        // Arrival counts only when a check circle overlaps the current target's own object, not
        // just any object on the layer.
        foreach(Transform x in PlatformPointChecks)
        {           
            Collider2D[] colliders = Physics2D.OverlapCircleAll(x.position, checkRadius, whatIsPoint);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject == PlatformPoints[D].gameObject)
                {             
                    return true;
                }
            }
        }
        return false;
    }

    private void MovingS()
    {
        CoordX = PlatformPoints[D].position.x - transform.position.x;
        CoordY = PlatformPoints[D].position.y - transform.position.y;

        // A zero offset counts as positive for the sign.
        if (CoordX < 0) 
        {
            minusX = -1;
        }
        else
        {
            minusX = 1;
        }

        if (CoordY < 0)
        {
            minusY = -1;
        }
        else
        {
            minusY = 1;
        }

        // OriginalPath is re-measured only when the target index changes, so it holds the leg's
        // starting length.
        if (DSaver != D)
        {
            DSaver = D;
            OriginalPath = Mathf.Sqrt(CoordX * CoordX + CoordY * CoordY);
        }
        Path = Mathf.Sqrt(CoordX * CoordX + CoordY * CoordY);        

        if (_platformMovingMode == PlatformMovingMode.Stable)
        {
            MovingSpeedFixed = MovingSpeed;
        }
        else
        {
            // Dynamic mode with OriginalPath 10 and MovingSpeed 3: beyond 6.25 the speed is
            // 3·5/Path, so 1.5 at 10 and 2.14 at 7. Below 1.25 it is 3·Path/1.25, so 2.4 at 1 and
            // 0 at 0. In between it is the full 3.
            if (Path > 1.25f * (0.5f * OriginalPath))
            {
                MovingSpeedFixed = MovingSpeed * (OriginalPath * 0.5f / Path);
            }
            else if (Path < 0.25f * (0.5f * OriginalPath))
            {
                MovingSpeedFixed = MovingSpeed / ((OriginalPath * 0.25f * 0.5f / Path));
            }
            else
            {
                MovingSpeedFixed = MovingSpeed;
            }
        }

        // The axis with the larger offset gets the full speed, and the other is scaled to keep the
        // direction. An offset of (4, 2) at speed 3 gives velocity (3, 1.5), so diagonal moves run
        // faster than MovingSpeed, up to √2 times.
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
}
