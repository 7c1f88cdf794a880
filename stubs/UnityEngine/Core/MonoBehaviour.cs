// Stand-in for UnityEngine's MonoBehaviour, Coroutine and the yield instructions (not Unity's code): coroutines run
// synchronously to their first yield and are resumed by StandIn's frame loop; Invoke timers run on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("Coroutine routine is null"); return null; }
            if (!CanStart()) return null;
            return StandIn.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, false, null); }

        public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, true, value); }

        Coroutine StartByName(string methodName, bool hasArg, object value)
        {
            if (!CanStart()) return null;
            System.Reflection.MethodInfo m = StandIn.FindCallable(GetType(), methodName, hasArg, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object result = StandIn.Invoke(this, m, hasArg, value);
            IEnumerator routine = result as IEnumerator;
            if (routine == null) return null;   // a void method runs once, no coroutine
            return StandIn.StartRoutine(this, routine, methodName);
        }

        bool CanStart()
        {
            if ((object)m_GameObject != null && m_GameObject.activeInHierarchy) return true;
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return false;
        }

        /// <summary>Stops the coroutines of this behaviour that were started by that name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in StandIn.s_Coroutines)
                if (ReferenceEquals(c.m_Owner, this) && c.m_MethodName == methodName) c.m_Done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in StandIn.s_Coroutines)
                if (ReferenceEquals(c.m_Owner, this) && c.m_Routine == routine) c.m_Done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, this)) routine.m_Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in StandIn.s_Coroutines)
                if (ReferenceEquals(c.m_Owner, this)) c.m_Done = true;
        }

        public void Invoke(string methodName, float time) { StandIn.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StandIn.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { StandIn.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { StandIn.CancelInvokes(this, methodName); }

        public bool IsInvoking() { return StandIn.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return StandIn.IsInvoking(this, methodName); }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Waits that many seconds of scaled time, and at least one frame.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;

        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Progress is only ever 0 or 1 here; Unity reports values in between while the operation
        /// runs.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Async, Nested }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;     // set when started by name (only those stop by name)
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Frame;             // frame of the last yield
        internal float m_Until;
        internal AsyncOperation m_Op;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine() { }
    }
}
