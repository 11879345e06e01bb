using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a Dialogue one sentence at a time in the dialogue box.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public Text nameText;
    public Text dialogueText;
    public Animator animator;
    public GameObject DialogueInterface;

    private Queue<string> sentences = new Queue<string>();

    public void StartDialogue(Dialogue dialogue)
    {
        animator.SetBool("IsOpen", true);
        nameText.text = dialogue.name;
        sentences.Clear();
        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }
        DisplayNextSentense();
    }

    public void DisplayNextSentense()
    {
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        dialogueText.text = sentences.Dequeue();
    }

    public void EndDialogue()
    {
        animator.SetBool("IsOpen", false);
        DialogueInterface.SetActive(false);
    }

    /// <summary>
    /// The dialogue box's animator calls this once the box has opened.
    /// </summary>
    public static void DialogueInterfaceActivate()
    {
        FindObjectOfType<DialogueManager>().DialogueInterface.SetActive(true);
    }
}
