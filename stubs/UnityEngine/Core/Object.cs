// Stand-in for UnityEngine's Object, ScriptableObject, TextAsset, the clone hook and the attributes the scripts use
// (not Unity's code): names, deferred Destroy, "fake null" for destroyed objects, Instantiate with "(Clone)" names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A value that Instantiate replaces by its own copy, with the Objects it holds remapped to their clones.</summary>
    public interface IStandInClone
    {
        object CloneRemapped(Func<Object, Object> remap);
    }

    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;        // really destroyed (end of frame): compares equal to null
        internal bool m_DestroyQueued;    // Destroy called, waiting for the end of the frame

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? ""; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_Destroyed = false;
            copy.m_DestroyQueued = false;
            return copy;
        }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        /// <summary>Destroyed at the end of the frame (OnDisable, OnDestroy); a second call is harmless.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_DestroyQueued) return;
            obj.m_DestroyQueued = true;
            StandIn.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in StandIn.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T) return go as T;
                foreach (Component c in go.m_Components)
                    if (c is T && !c.m_Destroyed) return c as T;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return StandIn.CloneObject(original);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            StandIn.CallMessage(so, "Awake");
            StandIn.CallMessage(so, "OnEnable");
            return so;
        }
    }

    /// <summary>A text file under Resources/ (read from the build output's Resources folder).</summary>
    public class TextAsset : Object
    {
        internal string m_Path;

        public string text { get { return System.IO.File.ReadAllText(m_Path); } }
        public byte[] bytes { get { return System.IO.File.ReadAllBytes(m_Path); } }
        public override string ToString() { return text; }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

}
