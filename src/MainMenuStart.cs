/*
 * Drives a Rigidbody2D along the waypoints in Points. Each physics step it steers toward
 * Points[D], and it moves D on when a PointChecks circle overlaps that waypoint's own collider.
 * PlatformMode decides what happens at the ends: turn back at once, pause TimerConst seconds and
 * then turn back, jump to the first point, or stop. While D is 1, every entry in Sides is set
 * active.
 */
using UnityEngine;

public class MainMenuStart : MonoBehaviour
{
    [Header("Speeds")]
    public float MovingSpeed = 3f;

    float CoordX;
    float CoordY;
    float Fixer;
    float TimerS;
    [SerializeField]
    float TimerConst = 5f;
    [SerializeField]
    int StartFrom;

    float minusX;
    float minusY;
    // работает как движущая платформа, но основа их разная, ибо разные фишки
    [SerializeField]
    Transform[] PointChecks;
    [SerializeField]
    Transform[] Points;
    [SerializeField]
    LayerMask whatIsPoint;
    [SerializeField]
    float checkRadius = 0.2f;
    bool IsPlatformPoint;


    Rigidbody2D _rigidbody;

    enum PlatformMode
    {
        WithBack, WithTimer, Loop, Once
    }
    /// <summary>
    /// N is the last waypoint index, D is the index currently steered toward, and IsEnd is true
    /// while walking the path backward.
    /// </summary>
    int N;
    int D;
    [SerializeField]
    MainMenuSides[] Sides;

    bool IsEnd;
    [SerializeField]
    PlatformMode _platformMode;
    [SerializeField]
    bool Active = true;

    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        // Points needs at least one entry, and StartFrom must lie in 0..N or the lookup of
        // Points[D] throws.
        N = Points.Length - 1; 
        D = StartFrom; 
        IsEnd = false; 
        MovingS();
    }

    private void FixedUpdate()
    {
        // The velocity is worked out before D may change, so on the step where D moves on, the
        // body still uses the old target. The new target takes effect on the next step.
        MovingS();

        IsPlatformPoint = isPlatformPoint();
        if (IsPlatformPoint)
        {
            if (!IsEnd)
            {
                if (D < N)
                {
                    // TimerS is only armed at the ends of the path, so the middle points are
                    // passed without waiting.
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
                    // At the last point, WithBack turns round at once and WithTimer arms the pause
                    // and turns round after it. Loop jumps to index 0, and Once stops the body for
                    // good.
                    if (_platformMode == PlatformMode.WithBack || _platformMode == PlatformMode.WithTimer)
                    {
                        IsEnd = true;
                        if (_platformMode == PlatformMode.WithTimer)
                        {
                            TimerS = TimerConst;

                        }
                        else
                        {
                            D--;
                        }
                    }
                    else
                    {
                        if (_platformMode == PlatformMode.Loop)
                        {
                            D = 0;
                        }
                        if (_platformMode == PlatformMode.Once)
                        {
                            Active = false;
                        }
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

                    }


                }
            }

        }
        // This runs on every step while D is 1, not just once.
        if (D == 1)
        {
            foreach (var i in Sides){
                i.Active = true;
            }

        }

        // A positive TimerS means an end pause is running, so the body is held still.
        if (TimerS <= 0 && Active)
            _rigidbody.velocity = new Vector2(CoordX, CoordY);
        else
        {
            _rigidbody.velocity = new Vector2(0,0);
        }
    }

    bool isPlatformPoint()
    {
        foreach (var i in PointChecks)
        {
            // Only the current target's collider counts; other points on the whatIsPoint layers
            // are passed over.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(i.position, checkRadius, whatIsPoint);
            for (int z = 0; z < colliders.Length; z++)
            {
                if (colliders[z].gameObject == Points[D].gameObject)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Scales the offset to Points[D] so that its larger component equals MovingSpeed, keeping the
    /// direction. Example: an offset of (4, 2) at speed 3 gives Fixer 2, CoordX 3 and CoordY 1.5.
    /// If one component is zero, only the other is set to ±MovingSpeed. If both are zero, the
    /// CoordX == 0 branch gives a velocity of (0, MovingSpeed).
    /// </summary>
    void MovingS()
    {
        CoordX = Points[D].position.x - transform.position.x;
        CoordY = Points[D].position.y - transform.position.y;

        if (CoordX < 0)
        {
            minusX = -1f;
        }
        else
        {
            minusX = 1;
        }
        if (CoordY < 0)
        {
            minusY = -1f;
        }
        else
        {
            minusY = 1;
        }
        if (CoordX != 0 && CoordY != 0)
        {
            Fixer = CoordX / CoordY;
            if (CoordX * minusX > CoordY * minusY)
            {
                CoordX = MovingSpeed * minusX;
                CoordY = CoordX / Fixer;
            }
            else
            {
                CoordY = MovingSpeed * minusY;
                CoordX = CoordY * Fixer;
            }
        }
        else if (CoordX == 0)
        {
            CoordY = MovingSpeed * minusY;

        }

        else
        {
            CoordX = MovingSpeed * minusX;
        }
    }

}
