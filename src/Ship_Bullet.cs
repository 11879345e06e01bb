/*
 * Moves a projectile upward at MovingSpeed while TimerE counts down, then destroys it. TimerE is
 * public and defaults to zero, so a bullet whose TimerE was never given a value is destroyed on
 * its first Update. On every physics step it probes circles of AttackRadius around each
 * AttackChecks point on the whatIsEnemy layers. It damages the first collider tagged Enemy or
 * EnemyBoss through that object's DamageReceiver or BossDamageReceiver. LastHit stops a surviving
 * bullet from hitting the same object twice in a row.
 */
using UnityEngine;

public class Ship_Bullet : MonoBehaviour
{
    
    private GameObject target;
    [SerializeField]
    private Transform[] AttackChecks;
    [SerializeField]
    private float AttackRadius = 0.5f;
    [SerializeField]
    private LayerMask whatIsEnemy;
    public float MovingSpeed = 4;
    public int Bullet_Damage = 1;
    public bool DestroyAfterDamage = true;
    private Rigidbody2D _rigidbody;
    public float TimerE;
    private GameObject LastHit;
    // Start is called before the first frame update
    void Start()
    {
        try
        {
            target = GameObject.Find("Player");
        }
        catch
        {
            Destroy(gameObject);
        }
        _rigidbody = GetComponent<Rigidbody2D>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (TimerE > 0)
        {
            // MoveTowards caps each step at MovingSpeed * deltaTime, so at speed 4 and a 0.02 s
            // frame the bullet rises 0.08 units. The point 70 units above serves only as the
            // direction.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y + 70, transform.position.z), MovingSpeed * Time.deltaTime);
            TimerE -= Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        isEnemy();
    }


    /// <summary>
    /// Stops at the first tagged enemy or boss found, so at most one object is damaged per physics
    /// step even when several overlap. Colliders with other tags are passed over. FixedUpdate
    /// discards the returned bool.
    /// </summary>
    private bool isEnemy()
    {
        foreach (Transform AttackCheck in AttackChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(AttackCheck.position, AttackRadius, whatIsEnemy);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject.CompareTag("Enemy"))
                {
                    target = colliders[i].gameObject;
                    // LastHit holds the last object damaged. A bullet that survives its hit will
                    // not damage the same enemy again on the following steps.
                    if (LastHit != target)
                    {
                        target.GetComponent<DamageReceiver>().Receive(Bullet_Damage);
                        LastHit = target;
                        if (DestroyAfterDamage)
                        {
                            // Destroy only takes effect after the current frame, so execution
                            // still reaches the return below.
                            Destroy(gameObject);
                        }
                    }
                    
                    // Returns even when LastHit matched, so an already-hit enemy still inside the
                    // circle stops the scan of further colliders for this step.
                    return true;
                }
                else if (colliders[i].gameObject.CompareTag("EnemyBoss"))
                {
                    target = colliders[i].gameObject;
                    if (LastHit != target)
                    {
                        target.GetComponent<BossDamageReceiver>().Receive(Bullet_Damage);
                        LastHit = target;
                        if (DestroyAfterDamage)
                        {
                            Destroy(gameObject);
                        }
                    }

                    return true;
                }
            }
        }
        return false;
    }
}
