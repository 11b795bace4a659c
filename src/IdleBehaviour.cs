/*
 * Entering idle clears the player's attacking flag. While in idle, a buffered attack input fires
 * the AttackOne trigger, calls InputManager and then clears the buffer.
 */
using UnityEngine;

public class IdleBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MovimentController.instance.attacking = false;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (AttackController.instance.inputReceived)
        {
            animator.SetTrigger("AttackOne");
            AttackController.instance.InputManager();
            // Clearing the flag here makes one input fire the trigger only once.
            AttackController.instance.inputReceived = false;
        }
    }
}
