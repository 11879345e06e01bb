/*
 * Moves a Rigidbody2D through the PlatformPoints waypoints. Distances are measured from
 * locktransformObject, not from this object's pivot. Arrival is detected by overlap circles at
 * PlatformPointChecks, and D moves along the path as PlatformMode directs, including WithTeleport,
 * which jumps back to the first point. In Dynamic moving mode, the speed depends on how much of
 * the current leg is left.
 */
using UnityEngine;

public class MenuMaskMove : MonoBehaviour
{// работает как движущая платформа, но основа их разная, ибо разные фишки
    [Header("Speeds")]
    public float MovingSpeed = 3f;
    /// <summary>
    /// The speed used for this step: MovingSpeed itself, or its Dynamic adjustment.
    /// </summary>
    float MovingSpeedFixed;

    float CoordX;
    float CoordY;
    /// <summary>
    /// OriginalPath is the length of the current leg, taken when D first differs from DSaver. Path
    /// is the distance still left on this step.
    /// </summary>
    float OriginalPath;
    float Path;
    float Fixer;
    float TimerS;
    [SerializeField]
    float TimerConst = 5f;
    [SerializeField]
    int StartFrom;

    float minusX;
    float minusY;
    [SerializeField]
    Transform[] PlatformPointChecks;
    [SerializeField]
    Transform[] PlatformPoints;
    [SerializeField]
    LayerMask whatIsPoint;
    [SerializeField]
    float checkRadius = 0.2f;
    bool IsPlatformPoint;


    Rigidbody2D _rigidbody;
    [SerializeField]
    GameObject locktransformObject;


    enum PlatformMode
    {
        WithBack, WithTimer, WithTeleport, Loop, Once
    }
    int N;
    int D;
    /// <summary>
    /// DSaver starts at -1, so the first MovingS call always records OriginalPath.
    /// </summary>
    float DSaver = -1;
    bool IsEnd;
    [SerializeField]
    PlatformMode _platformMode;
    enum PlatformMovingMode
    {
        Stable, Dynamic
    }
    [SerializeField]
    PlatformMovingMode _platformMovingMode;
    [SerializeField]
    bool Active = true;

    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        // PlatformPoints needs at least one entry, and StartFrom must lie in 0..N.
        N = PlatformPoints.Length - 1; 
        D = StartFrom; 
        IsEnd = false; 
        MovingS();
    }

    private void FixedUpdate()
    {
        MovingS();

        IsPlatformPoint = isPlatformPoint();
        if (IsPlatformPoint)
        {
            if (!IsEnd)
            {
                if (D < N)
                {
                    // Only the end points arm TimerS, so middle points cause no pause.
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
                    // At the last point, WithBack turns round at once, and WithTimer arms
                    // TimerConst seconds of pause before heading back.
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
                        if (_platformMode == PlatformMode.WithTeleport)
                        {
                            D = 0;
                            // Keeps the offset between this object and locktransformObject, so
                            // that locktransformObject lands on the first point. Example: with the
                            // lock at (10, 0), this object at (12, 1) and point 0 at (0, 0), the
                            // new position is (2, 1).
                            transform.position = new Vector3(PlatformPoints[D].position.x + transform.position.x - locktransformObject.transform.position.x, PlatformPoints[D].position.y + transform.position.y - locktransformObject.transform.position.y, transform.position.z);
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
                // IsEnd marks the backward walk, which counts D down to 0.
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
        foreach (var i in PlatformPointChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(i.position, checkRadius, whatIsPoint);
            for (int z = 0; z < colliders.Length; z++)
            {
                // Only the collider of the current target point counts.
                if (colliders[z].gameObject == PlatformPoints[D].gameObject)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void MovingS()
    {
        // Offsets are measured from locktransformObject, so arrival is judged by where that object
        // is, while the velocity is applied to this body.
        CoordX = PlatformPoints[D].position.x - locktransformObject.transform.position.x;
        CoordY = PlatformPoints[D].position.y - locktransformObject.transform.position.y;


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


        // The leg length is recorded once per new value of D, from wherever locktransformObject is
        // at that moment.
        if (DSaver != D)
        {
            DSaver = D;
            OriginalPath = Mathf.Sqrt((CoordX * CoordX) + (CoordY * CoordY));
        }
        Path = Mathf.Sqrt((CoordX * CoordX) + (CoordY * CoordY));
        if (_platformMovingMode == PlatformMovingMode.Stable)
            MovingSpeedFixed = MovingSpeed;
        else
        {
            // In Dynamic mode, let h be half of OriginalPath. With more than 1.25h left, the speed
            // is MovingSpeed·h/Path; with less than 0.25h left, it is MovingSpeed·Path/(0.25h);
            // otherwise it is the full speed. Example: with a leg of 8 and speed 3, h is 4. At
            // Path 8 the speed is 1.5, at Path 6 it is 2, from Path 5 down to 1 it is 3, and at
            // Path 0.5 it is 1.5 again.
            if (Path > 1.25f * (0.5f * OriginalPath))
            {
                MovingSpeedFixed = MovingSpeed * (OriginalPath * 0.5f / Path);
            }
            else
            if (Path < 0.25f * (0.5f * OriginalPath))
            {
                MovingSpeedFixed = MovingSpeed / (OriginalPath * 0.25f * 0.5f / Path);
            }
            else
            {
                MovingSpeedFixed = MovingSpeed;
            }
        }
        // Same scaling as before: the larger offset component becomes ±MovingSpeedFixed and the
        // other keeps the ratio Fixer. Example: an offset of (-6, 3) at speed 2 gives (-2, 1).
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
