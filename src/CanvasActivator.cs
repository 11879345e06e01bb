/*
 * Each frame, toggles CanvasA once when an object tagged "CanvasReactivator" appears (i goes 1 to
 * 0) or disappears (i goes 0 to 1). Because i starts at 0, the first frame with no such object
 * toggles CanvasA.
 */
using UnityEngine;

public class CanvasActivator : MonoBehaviour
{
    [SerializeField] private GameObject CanvasA;
    int i;
    void Start()
    {
        
    }

    void Update()
    {
        if (GameObject.FindWithTag("CanvasReactivator") != null)
        {
            if (i == 1)
            {
                i = 0;
                CanvasA.SetActive(!CanvasA.activeSelf);
            }
        }
        else 
        {
            if (i == 0)
            {
                i = 1;
                CanvasA.SetActive(!CanvasA.activeSelf);
            }
        }
    }
}
