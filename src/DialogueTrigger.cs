/*
 * Forwards start, advance and end requests for its dialogue to the first DialogueManager found,
 * searching the scene again on every call.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    
    public Dialogue dialogue;

    public void TriggerDialogue()
    {
        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
    }

    public void DisplayNextSentenseInDialogue() { FindObjectOfType<DialogueManager>().DisplayNextSentense(); }
    public void UnTriggerDialogue() { FindObjectOfType<DialogueManager>().EndDialogue(); }
}
