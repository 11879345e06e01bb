/*
 * Forwards input to a Zark each frame while it is alive: the horizontal axis, the Jump and Fire
 * buttons, and the Z key. The X key flips the global BW flag that other scripts read, ends any
 * open dialogue and SL, and starts a cooldown before the next flip.
 */
using UnityEngine;

public class ZarkKeyboardController : MonoBehaviour
{
    public Zark Zark;
    private bool BW;
    private float TimerS;

    // Start is called before the first frame update
    void Start()
    {
        Zark = Zark == null ? GetComponent<Zark>() : Zark;

        if (Zark == null)
        {
            Debug.LogError("Zark not set to controller");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (TimerS > 0)
        {
            TimerS -= Time.deltaTime;
        }
        if (Zark != null && !Zark.Death)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                Zark.MoveRight();
            }

            if (Input.GetAxis("Horizontal") < 0) { 
                Zark.MoveLeft();
            }

            if (Input.GetButtonDown("Jump"))
            {
                Zark.Jump();
            }

            if (Input.GetButtonDown("Fire"))
            {
                Zark.ShotAttack();
            }

            if (Input.GetKeyDown(KeyCode.Z))
            {
                Zark.GetDialogueActivate();
            }

            // TimerS is the cooldown and counts down at the top of Update, so another flip is
            // allowed 1.5 s later. The private BW starts false, so the first press sets Global.BW
            // true whatever its earlier value.
            if (Input.GetKeyDown(KeyCode.X) && TimerS <= 0)
            {
                BW = !BW;
                Debug.Log(BW);
                Global.BW = BW;
                TimerS = 1.5f;
                FindObjectOfType<DialogueManager>().EndDialogue();
                FindObjectOfType<SLManager>().EndSL();
            }
        }
    }
}
