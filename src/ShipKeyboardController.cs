/*
 * Reads Unity input each frame and forwards it to a PlayerShip. The horizontal axis goes to
 * MoveRight or MoveLeft, the Jump and Fire button presses go to Jump and ShotAttack, and the Z key
 * goes to GetDialogueActivate. All input is ignored while no ship is bound or while the ship
 * reports Death.
 */
using UnityEngine;

public class ShipKeyboardController : MonoBehaviour
{
    public PlayerShip PlayerShip;
    private bool BW;
    private float TimerS;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps a ship assigned in the Inspector and falls back to a PlayerShip on the same
        // GameObject only when none was set.
        PlayerShip = PlayerShip == null ? GetComponent<PlayerShip>() : PlayerShip;

        if (PlayerShip == null)
        {
            Debug.LogError("PlayerShip not set to controller");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (TimerS > 0)
        {
            TimerS -= Time.deltaTime;
        }
        if (PlayerShip != null && !PlayerShip.Death)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                PlayerShip.MoveRight();
            }

            if (Input.GetAxis("Horizontal") < 0) { 
                PlayerShip.MoveLeft();
            }

            if (Input.GetButtonDown("Jump"))
            {
                PlayerShip.Jump();
            }

            if (Input.GetButtonDown("Fire"))
            {
                PlayerShip.ShotAttack();
            }

            if (Input.GetKeyDown(KeyCode.Z))
            {
                PlayerShip.GetDialogueActivate();
            }
            
        }
    }
}
