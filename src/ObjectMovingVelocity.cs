using UnityEngine;

/// <summary>
/// Sets a constant velocity on nrig on every physics step, which overrides any force or collision
/// result.
/// </summary>
public class ObjectMovingVelocity : MonoBehaviour
{
    public Rigidbody2D nrig;
    public float VelSpeedX = 1f;
    public float VelSpeedY = 1f;

    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        nrig.velocity = new Vector2(VelSpeedX, VelSpeedY);
    }
}
