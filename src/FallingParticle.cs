using UnityEngine;

/// <summary>
/// A particle of ParticleGenerator. It falls at MovingSpeed units a second and goes once it is
/// Distance below S, the generator that made it.
/// </summary>
public class FallingParticle : MonoBehaviour
{
    public GameObject S;
    [SerializeField] private float MovingSpeed = 1f;
    [SerializeField] private float Distance = 10f;

    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y - MovingSpeed * Time.deltaTime, transform.position.z);
        if (S.transform.position.y - transform.position.y >= Distance)
        {
            Destroy(gameObject);
        }
    }
}
