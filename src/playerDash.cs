/*
 * Entering the dash state loads the dash sound into the player's audio source and plays it.
 */
using UnityEngine;

public class playerDash : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MovimentController.instance.audioS.clip = MovimentController.instance.dashSound;
        MovimentController.instance.audioS.Play();
    }
}
