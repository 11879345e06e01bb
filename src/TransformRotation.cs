using UnityEngine;


public class TransformRotation : MonoBehaviour
{
    public float ang2;
    public bool RandAng = true;
    public bool Rotation = true;

    // Start is called before the first frame update
    void Start()
    {
        if (RandAng)
        {
            // The integer Range gives a starting angle of 0 to 359 whole degrees.
            float randAng1 = UnityEngine.Random.Range(0, 360);
            transform.Rotate(new Vector3(0, 0, randAng1));
        }

        // The spin is -5.00 to 4.99 degrees per frame, so the spin rate depends on frame rate.
        ang2 = Random.Range(-500, 500) / 100f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Rotation)
        {
            transform.Rotate(new Vector3(0, 0, ang2));
        }
    }
}
