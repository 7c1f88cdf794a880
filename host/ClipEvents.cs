// An animation clip's events, as the controller would fire them: on entering the state (the trigger) and when the
// state ends, a message to the animator's object (e.g. the lily pad's PlayLotusOpenSound and destroyThis).
using UnityEngine;

class ClipEvents : StateMachineBehaviour
{
    string onEnter, onExit;

    public static ClipEvents Create(string onEnter, string onExit)
    {
        ClipEvents events = ScriptableObject.CreateInstance<ClipEvents>();
        events.onEnter = onEnter;
        events.onExit = onExit;
        return events;
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onEnter != null)
        {
            animator.SendMessage(onEnter, SendMessageOptions.DontRequireReceiver);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onExit != null)
        {
            animator.SendMessage(onExit, SendMessageOptions.DontRequireReceiver);
        }
    }
}
