/*
 * When the object named Player enters this trigger, every object in BackgroundChangerON is
 * activated and every object in BackgroundChangerOFF is deactivated. Other colliders are ignored.
 */
using UnityEngine;

public class BackgroundChanger : MonoBehaviour
{
    [SerializeField]
    private GameObject[] BackgroundChangerON;
    [SerializeField]
    private GameObject[] BackgroundChangerOFF;

    
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == GameObject.Find("Player")){
            foreach(var i in BackgroundChangerON){
                i.SetActive(true);
            }
            foreach(var i in BackgroundChangerOFF){
                i.SetActive(false);
            }
        }
    }
}
