/*
 * Calls Player.BMIdleAfterAttack each time the animator leaves this state.
 */
using UnityEngine;

public class AttackExit : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.BMIdleAfterAttack();
    }
}
