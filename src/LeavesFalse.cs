/*
 * Hides the animator's parent object when the attached animation state exits.
 */
using UnityEngine;

public class LeavesFalse : StateMachineBehaviour {

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.transform.parent.gameObject.SetActive(false);
	}
}
