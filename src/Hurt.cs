/*
 * Animator hooks for the hurt state; both callbacks are empty, so the state runs no code.
 */
using UnityEngine;

public class Hurt : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
