using UnityEngine;

/// <summary>
/// The hero tagged Player, Zark in the platform level and PlayerShip in the ship level. The static
/// helpers find the object tagged Player and call its own members.
/// </summary>
public abstract class Player : MonoBehaviour
{
    /// <summary>
    /// Also sets the starting lives in Start and the value restored by respawn and full heal.
    /// </summary>
    [SerializeField]
    public int maxlives = 4;
    public bool GetDialogue;

    public abstract int Lives { get; set; }

    public abstract void RecieveDamage0(int dm);

    public abstract void BMIdleAfterAttack0();

    public abstract void Respawn(bool tr);

    public static void RecieveDamage(int dm)
    {
        Player sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        sp.RecieveDamage0(dm);
    }

    public static void BMIdleAfterAttack()
    {
        Player sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        sp.BMIdleAfterAttack0();
    }

    public static void Respawn0(bool tr)
    {
        Player sp = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        sp.Respawn(tr);
    }
}
