/*
 * Calls DialogueManager.DialogueInterfaceActivate whenever the animator leaves the state this
 * behaviour is attached to.
 */
using UnityEngine;


public class DialogueInterfaceActivate : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        DialogueManager.DialogueInterfaceActivate();
    }

}
