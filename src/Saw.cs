/*
 * Spins by speed degrees about z each physics step. On trigger contact it passes 1 to
 * Player.RecieveDamage or Zark.RecieveDamage for the objects named Player or Zark, and it destroys
 * anything tagged Enemy.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    [SerializeField]
    private float speed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        transform.Rotate(new Vector3(0, 0, speed));
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == GameObject.Find("Player")){
            Player.RecieveDamage(1);
        }
        if (collider.gameObject == GameObject.Find("Zark")){
            Zark.RecieveDamage(1);
        }
        if (collider.gameObject.CompareTag("Enemy")){
            Debug.Log("ss");
            Destroy(collider.gameObject);
        }
    }
}
