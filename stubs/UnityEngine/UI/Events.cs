// Stand-in for UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T0>; not Unity's code). Beside runtime listeners,
// an event holds persistent listeners (the inspector's wiring, added by the host with AddPersistentListener): a target
// Object, a method name and an optional Object argument. Instantiate copies the persistent listeners, remapping targets and
// arguments inside the cloned hierarchy (IStandInClone). Invoke calls the persistent listeners, then the runtime ones.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase : IStandInClone
    {
        sealed class PersistentCall
        {
            public Object target;
            public string methodName;
            public Object argument;
        }

        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        internal List<System.Delegate> m_Calls = new List<System.Delegate>();

        /// <summary>Stand-in: the inspector's wiring. On Invoke, target's method (any access) is called with argument when it
        /// takes one parameter of argument's type, else with the event's value when it takes that type, else with none.</summary>
        public void AddPersistentListener(Object target, string methodName, Object argument = null)
        {
            PersistentCall call = new PersistentCall();
            call.target = target;
            call.methodName = methodName;
            call.argument = argument;
            m_PersistentCalls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        internal abstract UnityEventBase NewEmpty();

        public object CloneRemapped(System.Func<Object, Object> remap)
        {
            UnityEventBase copy = NewEmpty();
            foreach (PersistentCall call in m_PersistentCalls)
            {
                PersistentCall c = new PersistentCall();
                c.target = (object)call.target == null ? null : remap(call.target);
                c.methodName = call.methodName;
                c.argument = (object)call.argument == null ? null : remap(call.argument);
                copy.m_PersistentCalls.Add(c);
            }
            return copy;
        }

        internal void InvokePersistent(System.Type valueType, object value)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;   // destroyed or unset
                object[] args;
                MethodInfo m = Select(call, valueType, value, out args);
                if (m == null)
                {
                    Debug.LogError("Persistent listener: no method " + call.methodName + " on " + call.target.GetType().Name);
                    continue;
                }
                try
                {
                    m.Invoke(call.target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        static MethodInfo Select(PersistentCall call, System.Type valueType, object value, out object[] args)
        {
            System.Type type = call.target.GetType();
            Object argument = call.argument;
            MethodInfo m;
            if ((object)argument != null)
            {
                m = Find(type, call.methodName, delegate(ParameterInfo[] p) { return p.Length == 1 && p[0].ParameterType.IsInstanceOfType(argument); });
                if (m != null) { args = new object[] { argument }; return m; }
            }
            if (valueType != null)
            {
                m = Find(type, call.methodName, delegate(ParameterInfo[] p) { return p.Length == 1 && p[0].ParameterType.IsAssignableFrom(valueType); });
                if (m != null) { args = new object[] { value }; return m; }
            }
            m = Find(type, call.methodName, delegate(ParameterInfo[] p) { return p.Length == 0; });
            if (m != null) { args = new object[0]; return m; }
            m = Find(type, call.methodName, delegate(ParameterInfo[] p) { return p.Length == 1 && typeof(Object).IsAssignableFrom(p[0].ParameterType); });
            args = new object[] { argument };
            return m;
        }

        static MethodInfo Find(System.Type type, string name, System.Func<ParameterInfo[], bool> fits)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && fits(m.GetParameters())) return m;
            return null;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Calls.Add(call); }

        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }

        public void Invoke()
        {
            InvokePersistent(null, null);
            foreach (System.Delegate d in m_Calls.ToArray()) ((UnityAction)d)();
        }

        internal override UnityEventBase NewEmpty() { return new UnityEvent(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(typeof(T0), arg0);
            foreach (System.Delegate d in m_Calls.ToArray()) ((UnityAction<T0>)d)(arg0);
        }

        internal override UnityEventBase NewEmpty() { return new UnityEvent<T0>(); }
    }
}
