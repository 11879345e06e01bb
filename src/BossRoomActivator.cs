/*
 * Sets Global.BossRoom when the Player-tagged object enters this trigger, then destroys itself so
 * it fires once.
 */
using UnityEngine;

public class BossRoomActivator : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == GameObject.FindWithTag("Player"))
        {
            Global.BossRoom = true;
            Destroy(gameObject);
        }
    }
}
