/*
 * On entering the animator state, draws 1 to 3 (the integer Range excludes 4), picks one of three
 * hurt clips and plays it on the player's shared AudioSource, replacing whatever clip it held.
 */
using UnityEngine;

public class TakeDamage : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int hurtSound = Random.Range(1, 4);

        if (hurtSound == 1)
        {
            MovimentController.instance.audioS.clip = MovimentController.instance.takeDamage1Sound;
        }
        if (hurtSound == 2)
        {
            MovimentController.instance.audioS.clip = MovimentController.instance.takeDamage2Sound;
        }
        if (hurtSound == 3)
        {
            MovimentController.instance.audioS.clip = MovimentController.instance.takeDamage3Sound;
        }
       
        MovimentController.instance.audioS.Play();
    }

}
