/*
 * Opens the combo input window on entering the state; on any frame with buffered input it fires
 * AttackTwo, calls InputManager and clears the flag so the trigger is set once.
 */
using UnityEngine;

public class TransitionOneBehavior : StateMachineBehaviour
{

    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AttackController.instance.canReceiveInput = true;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(AttackController.instance.inputReceived)
        {
            animator.SetTrigger("AttackTwo");
            AttackController.instance.InputManager(); 
            AttackController.instance.inputReceived= false;

        }
    }


}
