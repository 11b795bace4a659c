/*
 * Entering the third attack state loads the attack sound, calls Atacar with only its first flag
 * set and then plays the sound.
 */
using UnityEngine;

public class AttackThree : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AttackController.instance.audioS.clip = AttackController.instance.attackSound;
        AttackController.instance.Atacar(true, false);
        AttackController.instance.audioS.Play();
    }
}
