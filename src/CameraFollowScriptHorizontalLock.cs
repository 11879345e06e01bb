using UnityEngine;

/// <summary>
/// The ship level's camera: x stays at xFix, y follows the target plus yFix.
/// </summary>
public class CameraFollowScriptHorizontalLock : MonoBehaviour
{
    [SerializeField] private float xFix;
    [SerializeField] private float yFix = 2;

    public Transform target;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void LateUpdate()
    {
        transform.position = new Vector3(xFix, target.position.y + yFix, transform.position.z);
    }
}
