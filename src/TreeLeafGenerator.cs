using UnityEngine;

public class TreeLeafGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject Leaf;
    private float TimerL;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (TimerL <= 0)
        {
            // The integer Range gives 10..99, so integer division by 50 yields 0 or 1, and rt ends
            // up as -1 or 0.
            float rt = UnityEngine.Random.Range(10, 100) / 50 - 1f;
            Instantiate(Leaf, new Vector3(transform.position.x + rt, transform.position.y + 3.5f + rt, transform.position.z), Quaternion.identity);
            // With rt of -1 or 0, the next leaf comes after 4 or 3 seconds.
            TimerL = 3 - rt;
        }
        else
        {
            TimerL -= Time.deltaTime;
        }
    }
}
