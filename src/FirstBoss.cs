using UnityEngine;

/// <summary>
/// The platform level's boss. A pressed BossButton takes Damage from it through its own
/// BossDamageReceiver, which refreshes the boss bars, scores and kills it.
/// </summary>
public class FirstBoss : MonoBehaviour
{
    [SerializeField] private int Damage = 1;

    public void getDamage()
    {
        GetComponent<BossDamageReceiver>().Receive(Damage);
    }
}
