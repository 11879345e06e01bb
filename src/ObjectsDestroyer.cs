/*
 * Destroys each object in its GO list. The static entry point finds the instance by the object
 * name ObjectsDestroyer. LoaderHelper calls it before loading when a DeadMenu-tagged object
 * exists.
 */
using UnityEngine;

public class ObjectsDestroyer : MonoBehaviour
{
    [SerializeField] GameObject[] GO;

    public static void DestroyGObjects0()
    {
        ObjectsDestroyer OD = GameObject.Find("ObjectsDestroyer").GetComponent<ObjectsDestroyer>();
        OD.DestroyGObjects();
    }

    public void DestroyGObjects()
    {
        foreach (GameObject x in GO)
        {
            Destroy(x);
        }
    }
}
