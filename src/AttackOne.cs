/*
 * Entering the first attack state loads and plays the attack sound, calls Atacar with both flags
 * false and marks the player as attacking.
 */
using UnityEngine;

public class AttackOne : StateMachineBehaviour
{
   public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,int layerIndex)
{
   AttackController.instance.audioS.clip = AttackController.instance.attackSound;
   AttackController.instance.audioS.Play();
   AttackController.instance.Atacar(false, false);
   MovimentController.instance.attacking = true;
}
}
