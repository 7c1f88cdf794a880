// Stand-in for UnityEngine's Animator, StateMachineBehaviour, AnimatorStateInfo and AnimationClip (not Unity's code):
// nothing is animated. The Animator records the triggers set (Triggers, for the host to show). A state-machine behaviour
// attached to a trigger (AttachBehaviour: the controller's part, done by the host) enters its state at once on that
// trigger and leaves it a fixed 2 s of game time later, driven from the Animator's own Update.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationClip : Object
    {
    }

    public class Animator : Behaviour
    {
        const float StateLength = 2f;

        sealed class Attached
        {
            public string trigger;
            public StateMachineBehaviour behaviour;
        }

        sealed class Running
        {
            public string trigger;
            public float exitTime;
        }

        /// <summary>Every trigger set, in order (stand-in: for the host to show).</summary>
        public List<string> Triggers = new List<string>();

        List<Attached> m_Attached = new List<Attached>();
        List<Running> m_Running = new List<Running>();
        List<string> m_Waiting = new List<string>();   // set while its state runs: entered again when it ends

        /// <summary>Stand-in: the controller's state reached by this trigger carries this behaviour.</summary>
        public void AttachBehaviour(string trigger, StateMachineBehaviour behaviour)
        {
            Attached a = new Attached();
            a.trigger = trigger;
            a.behaviour = behaviour;
            m_Attached.Add(a);
        }

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            if (!isActiveAndEnabled || !HasState(name)) return;
            if (FindRunning(name) != null)
            {
                if (!m_Waiting.Contains(name)) m_Waiting.Add(name);
                return;
            }
            Enter(name);
        }

        public void ResetTrigger(string name)
        {
            m_Waiting.Remove(name);
        }

        bool HasState(string trigger)
        {
            foreach (Attached a in m_Attached)
                if (a.trigger == trigger) return true;
            return false;
        }

        Running FindRunning(string trigger)
        {
            foreach (Running r in m_Running)
                if (r.trigger == trigger) return r;
            return null;
        }

        void Enter(string trigger)
        {
            Running r = new Running();
            r.trigger = trigger;
            r.exitTime = Time.time + StateLength;
            m_Running.Add(r);
            Call(trigger, 0);
        }

        // 0 enter, 1 update, 2 exit. An exception in a behaviour is logged, as the engine does, not passed to the caller.
        void Call(string trigger, int which)
        {
            foreach (Attached a in m_Attached.ToArray())
            {
                if (a.trigger != trigger || a.behaviour == null) continue;
                try
                {
                    if (which == 0) a.behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
                    else if (which == 1) a.behaviour.OnStateUpdate(this, new AnimatorStateInfo(), 0);
                    else a.behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
        }

        void Update()
        {
            foreach (Running r in m_Running.ToArray())
                if (m_Running.Contains(r)) Call(r.trigger, 1);
            while (true)
            {
                Running done = null;
                foreach (Running r in m_Running)
                    if (Time.time >= r.exitTime) { done = r; break; }
                if (done == null) return;
                m_Running.Remove(done);
                Call(done.trigger, 2);
                if (m_Waiting.Remove(done.trigger) && isActiveAndEnabled) Enter(done.trigger);
            }
        }

        // Deactivating the object or disabling the Animator resets it: running states end without OnStateExit.
        void OnEnable()
        {
            m_Running.Clear();
            m_Waiting.Clear();
        }

        void OnDisable()
        {
            m_Running.Clear();
            m_Waiting.Clear();
        }
    }
}
