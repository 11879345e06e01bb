/*
 * Shows the player's maximum lives as up to ten slot objects, the first ten children of this
 * object. Awake finds the Player or PlayerShip component on the object tagged Player. Refresh
 * switches each slot on when its index is below maxlives.
 */
using UnityEngine;

public class LivesBarEmpty : MonoBehaviour
{
    public GameObject character;
    public Player characterP;
    public PlayerShip characterZ;

    Transform[] hearts = new Transform[10];

    private void Awake()
    {
        character = GameObject.FindGameObjectWithTag("Player");
        try
        {
            characterP = character.GetComponent<Player>();
            characterZ = character.GetComponent<PlayerShip>();
        }
        catch
        {
        }
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i] = transform.GetChild(i);
        }  
    }

    public void Refresh()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            try
            {
                // With maxlives = 5, slots 0–4 show and 5–9 hide. If reading the Player's maxlives
                // throws, the PlayerShip's value is used; if that throws too, the slot is left
                // unchanged.
                if (i < characterP.maxlives)
                {
                    hearts[i].gameObject.SetActive(true);
                }
                else
                {
                    hearts[i].gameObject.SetActive(false);
                }
            }
            catch
            {
                try
                {
                    if (i < characterZ.maxlives)
                    {
                        hearts[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        hearts[i].gameObject.SetActive(false);
                    }
                }
                catch { }
            }            
        }
    }
}
