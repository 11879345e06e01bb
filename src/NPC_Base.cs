/*
 * Runs a dialogue with the player while the object named Player stands inside this NPC's trigger.
 * Trigger events keep IsPlayer current. Update shows a mark, starts the dialogue when the Player's
 * GetDialogue is true, and advances one sentence per later press. TimerS spaces the presses apart,
 * and leaving the trigger closes any open dialogue.
 */
using UnityEngine;

public class NPC_Base : MonoBehaviour
{
    float TimerS;
    bool IsPlayer;
    bool IsPlayerInDialogue;

    GameObject target;

    [SerializeField] Animator DialogueMarkAnimator;
    [SerializeField] float SetTimer = 0.1f;

    public int ElementsInDialogue;
    [SerializeField] DialogueTrigger dialogueTrigger;
    Player PlayerScript;

    void Start()
    {
        target = GameObject.Find("Player");
        PlayerScript = GameObject.Find("Player").GetComponent<Player>();
    }

    void Update()
    {
        if (TimerS > 0)
        {
            TimerS -= Time.deltaTime;
        }
          
        if (IsPlayer)
        {
            // Outside a dialogue, once the cooldown has run out, the mark is shown and a press
            // opens the dialogue.
            if (!IsPlayerInDialogue && TimerS <= 0)
            {
                DialogueMarkAnimator.SetBool("IsActive", true);
                if (PlayerScript.GetDialogue)
                {
                    dialogueTrigger.TriggerDialogue();
                    IsPlayerInDialogue = true;
                    DialogueMarkAnimator.SetBool("IsActive", false);
                    // A 10 × SetTimer cooldown (1 s by default) keeps the opening press from also
                    // advancing a sentence.
                    TimerS = SetTimer * 10;
                    ElementsInDialogue = dialogueTrigger.dialogue.sentences.Length;
                }
            }
            else if (PlayerScript.GetDialogue && TimerS <= 0 && ElementsInDialogue != 0)
            {
                // Each press calls the display method once and counts down from the sentence
                // total. With 3 sentences, the third press ends the dialogue and starts another 10
                // × SetTimer cooldown before it can reopen.
                dialogueTrigger.DisplayNextSentenseInDialogue();
                TimerS = SetTimer;
                ElementsInDialogue--;
                if (ElementsInDialogue == 0)
                {
                    IsPlayerInDialogue = false;
                    TimerS = SetTimer * 10;
                }
            }
        }
        else
        {
            // Leaving the trigger hides the mark and closes an open dialogue, so the count
            // restarts on the next opening.
            DialogueMarkAnimator.SetBool("IsActive", false);
            if (IsPlayerInDialogue)
            {
                dialogueTrigger.UnTriggerDialogue();
                IsPlayerInDialogue = false;
            }
        }
    }
  
    private void OnTriggerEnter2D(Collider2D collider)
    {      
        if (collider.gameObject == target)
        {
            IsPlayer = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {       
        if (collider.gameObject == target)
        {
            IsPlayer = false;
        }
    }
}
