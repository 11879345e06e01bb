/*
 * Destroys its own object once TimerS seconds have counted down; the destroy happens in the first
 * frame after the timer reaches zero.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    [SerializeField] float TimerS = 1f;

    void Start()
    {

    }

    void Update()
    {
        if (TimerS <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            TimerS -= Time.deltaTime;
        }
    }
}
