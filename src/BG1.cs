using UnityEngine;

public class BG1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The rotation is per frame, so how fast it turns depends on the frame rate.
        transform.Rotate(new Vector3(0, 0, 0.5f));
    }
}
