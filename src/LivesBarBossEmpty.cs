/*
 * Shows the boss's maximum lives as 41 slot objects, the first 41 children here. The number of
 * visible slots follows the maxlives of the first BossDamageReceiver found at Awake.
 */
using UnityEngine;

public class LivesBarBossEmpty : MonoBehaviour
{
    BossDamageReceiver boss;

    Transform[] hearts = new Transform[41];

    private void Awake()
    {
        boss = FindObjectOfType<BossDamageReceiver>();
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i] = transform.GetChild(i);
        }
    }

    public void Refresh()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            // Slots below maxlives stay visible. Refresh must run again after maxlives changes, or
            // the display keeps the old count.
            if (i < boss.maxlives)
            {
                hearts[i].gameObject.SetActive(true);
            }
            else
            {
                hearts[i].gameObject.SetActive(false);
            }
        }
    }
}
