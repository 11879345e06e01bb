/*
 * Moves a Rigidbody2D platform along the Points waypoints. Each physics step MovingS aims a
 * velocity at Points[D], and when one of the PointChecks circles touches that waypoint, D moves on
 * by the mode: Once stops at the last point by clearing Active, Loop wraps around, WithBack goes
 * back and forth, and WithTimer does the same with a TimerConst pause at each end. In Dynamic
 * moving mode the speed depends on how much of the current leg remains.
 */
using UnityEngine;

public class MainMenuSides : MonoBehaviour
{

    private enum PlatformMovingMode
    {
        Stable,
        Dynamic
    }

    private enum PlatformMode
    {
        WithBack,
        WithTimer,
        Loop,
        Once
    }

    [Header("Speeds")]
    public float MovingSpeed = 3f;

    private float MovingSpeedFixed;

    private float CoordX;
    private float CoordY;

    private float OriginalPath;
    private float Path;
    private float Fixer;

    //Time
    private float TimerS;
    [SerializeField] private float TimerConst = 5f;

    // Если стартуем с 3 точки
    [SerializeField] private int StartFrom;

    private float minusX;
    private float minusY;

    // Помощь в проверке что являемся точкой платформы
    [SerializeField] private Transform[] PointChecks;
    [SerializeField] private Transform[] Points;

    [SerializeField] private float checkRadius = 0.2f;
    [SerializeField] private LayerMask whatIsPoint;

    // Дополнительные переменные
    private bool IsPlatformPoint;

    [SerializeField] private PlatformMode _platformMode = PlatformMode.Once;
    [SerializeField] private PlatformMovingMode _platformMovingMode = PlatformMovingMode.Dynamic;

    private Rigidbody2D _rigidbody;

    private int N;
    private int D;
    /// <summary>
    /// Index for which OriginalPath was last measured; -1 makes the first MovingS call measure it.
    /// </summary>
    private float DSaver = -1;
    public bool Active;
    /// <summary>
    /// True on the return leg, from the last point back toward index 0.
    /// </summary>
    private bool IsEnd;

    // Start is called before the first frame update
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();

        N = Points.Length - 1;
        
        D = StartFrom;
        IsEnd = false;
        MovingS();
    }

    // Физика
    void FixedUpdate()
    {
        // Velocity is computed before the waypoint check, so a new D only takes effect on the next
        // step.
        MovingS();

        IsPlatformPoint = isPlatformPoint();
        if (IsPlatformPoint)
        {
            if (!IsEnd)
            {
                if (D < N)
                {
                    if (_platformMode == PlatformMode.WithTimer && TimerS > 0)
                    {
                        TimerS -= Time.deltaTime;
                    }
                    else
                        D++;
                }
                else
                {
                    // At the last point WithBack turns around at once, while WithTimer starts a
                    // TimerConst pause and decrements D only when the pause ends on a later step.
                    if (_platformMode == PlatformMode.WithBack || _platformMode == PlatformMode.WithTimer)
                    {
                        IsEnd = true;
                        if (_platformMode == PlatformMode.WithTimer)
                            TimerS = TimerConst;
                        else
                            D--;
                    }
                    else
                    {
                        if (_platformMode == PlatformMode.Loop)
                            D = 0;
                        if (_platformMode == PlatformMode.Once)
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
                        D--;
                }
                else
                {
                    if (_platformMode == PlatformMode.WithBack || _platformMode == PlatformMode.WithTimer)
                    {
                        IsEnd = false;
                        if (_platformMode == PlatformMode.WithTimer)
                            TimerS = TimerConst;
                        else
                            D++;
                    }
                    else if (_platformMode == PlatformMode.Loop)
                    {
                        D = N;
                    }
                }
            }
        }
        // TimerS starts at 0, so the platform moves from the first step; during a pause it is held
        // still.
        if (TimerS <= 0 && Active)
        {
            _rigidbody.velocity = new Vector2(CoordX, CoordY);
        }
        else
        {
            _rigidbody.velocity = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// Counts only a collider on whatIsPoint layers that belongs to Points[D] itself, so that
    /// waypoint needs such a collider.
    /// </summary>
    private bool isPlatformPoint()
    {
        foreach (Transform Check in PointChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(Check.position, checkRadius, whatIsPoint);
            for (int i = 0; i < colliders.Length; ++i)
            {
                if (colliders[i].gameObject == Points[D].gameObject)
                    return true;
            }
        }
        return false;
    }

    private void MovingS()
    {
        CoordX = Points[D].position.x - transform.position.x;
        CoordY = Points[D].position.y - transform.position.y;

        if (CoordX < 0) minusX = -1;
        else minusX = 1;

        if (CoordY < 0) minusY = -1;
        else minusY = 1;

        if (DSaver != D)
        {
            DSaver = D;
            OriginalPath = Mathf.Sqrt(CoordX * CoordX + CoordY * CoordY);
        }
        Path = Mathf.Sqrt(CoordX * CoordX + CoordY * CoordY);

        if (_platformMovingMode != PlatformMovingMode.Dynamic)
        {
            MovingSpeedFixed = MovingSpeed;
        }
        else
        {
            // Dynamic speed works from half the leg: with OriginalPath 10 and MovingSpeed 3,
            // beyond 6.25 units left the speed is 3 * 5 / Path (1.5 at the start), below 1.25 it
            // is 3 * Path / 1.25 (1.2 at 0.5 units), and full speed in between.
            if (Path > (1.25f * (OriginalPath *0.5f)))
            {
                MovingSpeedFixed = MovingSpeed * (OriginalPath * 0.5f / Path);
            } else if (Path < (0.25f * (OriginalPath * 0.5f)))
            {
                MovingSpeedFixed = MovingSpeed / (OriginalPath * 0.25f * 0.5f / Path);
            }
            else MovingSpeedFixed = MovingSpeed;
        }

        // Same axis scaling as the boss bullet: the larger axis gets MovingSpeedFixed and the
        // other keeps the ratio, so diagonal legs run faster. If the platform sits exactly on the
        // waypoint, both offsets are zero and the second branch sends it upward.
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
