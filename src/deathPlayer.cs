/*
 * Entering the player's death state plays the death sound. Leaving the state shows the death
 * screen, so the screen appears only once the animation state exits.
 */
using UnityEngine;

public class deathPlayer : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MovimentController.instance.audioS.clip = MovimentController.instance.deathSound;
        MovimentController.instance.audioS.Play();
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MovimentController.instance.telaController.TelaDeath();
    }
}
