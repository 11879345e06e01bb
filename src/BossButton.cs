/*
 * Calls getDamage on the FirstBoss in the scene the first time the object named "Player" enters
 * this trigger. It then latches inactive and swaps the renderer to sprite s, so later contacts do
 * nothing.
 */
using UnityEngine;

public class BossButton : MonoBehaviour
{
    FirstBoss boss;
    [SerializeField] private Sprite s;
    [SerializeField] private SpriteRenderer sr;
    bool inactive;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject == GameObject.Find("Player") && !inactive)
        {
            boss = FindObjectOfType<FirstBoss>();
            boss.getDamage();
            inactive = true;
            sr.sprite = s;
        }
    }
    void Start()
    {
        
    }

    void Update()
    {        
    }
}
