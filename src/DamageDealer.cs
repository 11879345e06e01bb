/*
 * Deals Damage to the Player-tagged object, found once in Start, each time it enters this object's
 * trigger; the dealer itself stays.
 */
using UnityEngine;

public class DamageDealer : MonoBehaviour
{
    public int Damage = 1;

    // References
    private GameObject target;
    
    // Начальная установка
    void Start()
    {
        target = GameObject.FindWithTag("Player");
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == target)
        {
            PlayerShip playerShip = collider.GetComponent<PlayerShip>();
            playerShip.RecieveDamage0(Damage);
        }
    }
}
