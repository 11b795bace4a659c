/*
 * Entering the second attack state loads and plays the attack sound and calls Atacar with only its
 * second flag set.
 */
using UnityEngine;

public class AttackTwo : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AttackController.instance.audioS.clip = AttackController.instance.attackSound;
        AttackController.instance.audioS.Play();
        AttackController.instance.Atacar(false, true);
    }
}
