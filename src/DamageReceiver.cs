/*
 * Gives an object health starting at maxlives. Receive subtracts damage, adds point for each hit
 * it survives and calls Die at zero or below. Die spawns Death rotated by ang, destroys the object
 * and adds twice point unless Global.pointsLock is set.
 */
using UnityEngine;

public class DamageReceiver : MonoBehaviour
{
    [SerializeField] private GameObject Death;
    [SerializeField] private int maxlives = 1;
    [SerializeField] private int point = 1;

    [SerializeField] private float ang;
    [SerializeField] private int lives;

    public int Lives
    {
        get { return lives; }

        set
        {
            // Values above maxlives are dropped, so lives can't be raised past the maximum.
            if (value < (maxlives + 1))
            {
                lives = value;
            }
        }
    }
    public void Receive(int dmg)
    {
        Lives -= dmg;
        if (Lives <= 0)
        {
            Die();
        }
        else
        {
            Global.points += point;
        }
    }
    
    void Start()
    {
        lives = maxlives;
    }

    void Die()
    {
        if (Death != null)
        {
            Instantiate(Death, transform.position, Quaternion.AngleAxis(ang, Vector3.forward));
        }
        Destroy(gameObject);
        if (!Global.pointsLock)
        {
            Global.points += point * 2;
        }
    }
}
