/*
 * Works like the first transition but fires AttackThree. Entry reopens the input window, and
 * buffered input sets the trigger once before the flag is cleared.
 */
using UnityEngine;

public class TrasitionTwo : StateMachineBehaviour
{


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AttackController.instance.canReceiveInput = true;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (AttackController.instance.inputReceived)
        {
            animator.SetTrigger("AttackThree");
            AttackController.instance.InputManager();
            AttackController.instance.inputReceived = false;

        }

    }
}
