/*
 * Spawns falling particles at random offsets around this object, alternating between Particle0 and
 * Particle1. Each spawned particle gets this generator's object as its S. TimerL starts at 0, so
 * the first particle appears on the first frame.
 */
using UnityEngine;

public class ParticleGenerator : MonoBehaviour
{
    [SerializeField] GameObject Particle0;
    [SerializeField] GameObject Particle1;

    float TimerL;
    bool r;

    void Start()
    {

    }

    void Update()
    {
        if (TimerL <= 0)
        {
            // One R1, from -0.8 to 0.98, sets both the horizontal offset and the next interval 2 -
            // R1. An offset of 0.5 therefore means the next spawn comes after 1.5 seconds.
            float R1 = Random.Range(10, 100) / 50f - 1;
            if (r == false)
            {
                GameObject part = Instantiate(Particle0, new Vector3(transform.position.x + R1, transform.position.y, transform.position.z), Quaternion.identity);
                r = true;
                part.GetComponent<FallingParticle>().S = gameObject;
            }
            else
            {
                GameObject part = Instantiate(Particle1, new Vector3(transform.position.x + R1, transform.position.y, transform.position.z), Quaternion.identity);
                r = false;
                part.GetComponent<FallingParticle>().S = gameObject;
            }

            TimerL = 2 - R1;
        }
        else
        {
            TimerL -= Time.deltaTime;
        }
    }
}
