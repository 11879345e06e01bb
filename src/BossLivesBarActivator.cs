/*
 * Polls Global.BossRoom each frame and acts only when it differs from Active: it records the new
 * value and toggles every LivesBarBoss object. Toggling inverts activeSelf, so what the bars show
 * depends on their starting state in the scene.
 */
using UnityEngine;

public class BossLivesBarActivator : MonoBehaviour
{
    [SerializeField] private bool Active;
    [SerializeField] private GameObject[] LivesBarBoss;
    void Start()
    {
        
    }

    void Update()
    {
        if (Global.BossRoom && !Active)
        {
            Active = true;
            foreach (GameObject go in LivesBarBoss) {                
                go.SetActive(!go.activeSelf);
            }
        }
        else if (!Global.BossRoom && Active)
        {
            Active = false;
            foreach (GameObject go in LivesBarBoss)
            {
                go.SetActive(!go.activeSelf);
            }
        }

    }
}
