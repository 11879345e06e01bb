/*
 * While active, sets this object's vertical velocity to the player's ForwardSpeed every physics
 * step and keeps its horizontal velocity, so it travels along with the player ship.
 */
using UnityEngine;

public class FlyWithPlayerShip : MonoBehaviour
{
    public bool active = false;
    private Rigidbody2D _rigidbody;

    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    // Movement
    private void FixedUpdate()
    {
        if (active)
        {
            _rigidbody.velocity = new Vector2(_rigidbody.velocity.x,target.GetComponent<PlayerShip>().ForwardSpeed);
        }

    }
}
