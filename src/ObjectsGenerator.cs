/*
 * While Active, spawns a random prefab from Objects beside this object after each randomised
 * interval. Every NButton-th spawn is BossButton instead, which resets the count.
 */
using UnityEngine;

public class ObjectsGenerator : MonoBehaviour
{
    [SerializeField] GameObject[] Objects;
    [SerializeField] GameObject BossButton;
    [SerializeField] float TimerL;
    [SerializeField] float GenerateTime = 5f;
    [SerializeField] int NButton = 5;
    int N;
    public bool Active;

    void Start()
    {
        N = 0;
    }

    void Update()
    {
        if (Active)
        {
            if (TimerL <= 0)
            {
                // Random.Range(10, 100) gives 10–99, so R1 runs from -0.8 to 0.98. With
                // GenerateTime 5, the next spawn comes after 4.02 to 5.8 seconds.
                float R1 = Random.Range(10, 100) / 50f - 1;
                // N counts the ordinary spawns. With NButton 5, four random objects come out, then
                // the button; with NButton 1, every spawn is the button.
                if (N != NButton - 1)
                {
                    int R = Random.Range(0, Objects.Length);
                    Instantiate(Objects[R], new Vector3(transform.position.x + 0.1f, transform.position.y, transform.position.z + 0.01f), Quaternion.identity);
                    N += 1;
                }
                else
                {
                    Instantiate(BossButton, new Vector3(transform.position.x + 0.1f, transform.position.y, transform.position.z + 0.01f), Quaternion.identity);
                    N = 0;
                }
               
                TimerL = GenerateTime - R1;
            }
            else
            {
                TimerL -= Time.deltaTime;
            }
        }      
    }
}
