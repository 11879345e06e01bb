using UnityEngine;

public class SawOnStick : MonoBehaviour
{
    [SerializeField]
    private float speed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // The rotation is applied once per physics step, so its speed depends on the fixed
        // timestep.
        transform.Rotate(new Vector3(0, 0, speed));
    }
   
}
