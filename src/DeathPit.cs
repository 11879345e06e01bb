/*
 * Returns anything that falls in to PitPoint. Update keeps searching for a "ResPoint"-tagged
 * transform until one exists. On entry, the object named "Player" or "Zark" is moved to PitPoint
 * and that class's RecieveDamage(1) is called, and anything tagged "Enemy" is destroyed.
 */
using UnityEngine;

public class DeathPit : MonoBehaviour
{
    public Transform PitPoint;


    void Update()
    {
        if (PitPoint == null)
        {
            try { PitPoint = GameObject.FindGameObjectWithTag("ResPoint").transform; }
            catch { }
        }
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == GameObject.Find("Player"))
        {
            collider.gameObject.transform.position = PitPoint.position;
            Player.RecieveDamage(1);
        }
        if (collider.gameObject == GameObject.Find("Zark"))
        {
            collider.gameObject.transform.position = PitPoint.position;
            Zark.RecieveDamage(1);
        }
        if (collider.gameObject.CompareTag("Enemy"))
        {
            Debug.Log("ss");
            Destroy(collider.gameObject);
        }
    }
}
