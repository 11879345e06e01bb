/*
 * Deals Damage on every physics step while the object tagged "Player" at Start overlaps any
 * PlayerDChecks circle and Active is true. Each step it first tries Player.RecieveDamage; if that
 * throws, it tries Zark.RecieveDamage instead, and a second exception is swallowed.
 */
using UnityEngine;

public class BigSpike : MonoBehaviour
{
    bool IsPlayerD;
    GameObject target;
    [SerializeField] private LayerMask whatIsPlayer;
    [SerializeField] private Transform[] PlayerDChecks;
    [SerializeField] private int Damage=2;   
    [SerializeField]
    private float PlayerDRadius = 0.25f;

    public bool Active=true;
    void Start()
    {
        // The target is looked up once here, so isPlayerD matches only this exact object by
        // identity, not any collider on whatIsPlayer.
        target = GameObject.FindGameObjectWithTag("Player");
    }

    private void FixedUpdate()
    {
        IsPlayerD = isPlayerD();
        if (IsPlayerD && Active)
        {
            try
            {
                Player.RecieveDamage(Damage);
            }
            catch
            {
                try
                {
                    Zark.RecieveDamage(Damage);
                }
                catch { }
            }
        }
    }
    private bool isPlayerD()
    {
        foreach (Transform check in PlayerDChecks)
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(check.position, PlayerDRadius, whatIsPlayer);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject == target) { return true; }
            }
        }
        return false;
    }

}
