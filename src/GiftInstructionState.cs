/*
 * Deactivates the animated game object whenever its animator leaves the state this behaviour is
 * attached to.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GiftInstructionState : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SetActive(false);
    }
}
