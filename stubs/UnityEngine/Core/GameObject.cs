// Stand-in for UnityEngine's GameObject, Component and Behaviour (not Unity's code): a GameObject holds its Transform and
// components; active state, AddComponent (Awake/OnEnable at once when active), GetComponent*, SendMessage, Find, tags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;   // root kept by scene loads
        internal bool m_InLimbo;       // a prefab (registered resource): not in the scene
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            bool rect = false;
            foreach (Type t in components)
                if (typeof(RectTransform).IsAssignableFrom(t)) rect = true;
            Init(name, rect ? typeof(RectTransform) : typeof(Transform));
            StandIn.AddRoot(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        // A GameObject that is in no list yet (Instantiate builds clones with it).
        internal GameObject(string name, Type transformType, bool bare)
        {
            Init(name, transformType);
        }

        void Init(string name, Type transformType)
        {
            this.name = name;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is kept as the tag here, and null becomes "Untagged"; Unity throws for a
            // tag that is not defined in the project.
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed) return false;
                Transform p = m_Transform.m_Parent;
                return (object)p == null ? !m_InLimbo : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was && !now) StandIn.Deactivated(this);
            else if (!was && now) StandIn.Activated(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                    m_Transform = m_Transform.ConvertTo(new RectTransform());
                return m_Transform;
            }
            Component c = StandIn.CreateComponent(componentType);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (activeInHierarchy) StandIn.AwakeAndEnable(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>Calls the method on every MonoBehaviour of this (active) object; an IEnumerator receiver is started as a
        /// coroutine. With no receiver: an error unless DontRequireReceiver.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || c.m_Destroyed) continue;
                if (StandIn.SendTo(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object with that name (or "a/b" path; a leading "/" starts at a scene root).</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in StandIn.AllSceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (rooted && (object)go.m_Transform.m_Parent != null) continue;
                Transform t = go.m_Transform;
                for (int i = 1; i < parts.Length && (object)t != null; i++) t = t.FindChild(parts[i]);
                if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }

        internal override string GetName() { return (object)m_GameObject == null ? base.GetName() : m_GameObject.name; }
        internal override void SetName(string value)
        {
            if ((object)m_GameObject == null) base.SetName(value);
            else m_GameObject.name = value;
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;           // Awake called
        internal bool m_EnabledNotified;  // OnEnable called (and OnDisable not yet)
        internal bool m_Started;          // Start called

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value) StandIn.EnableIfActive(this);
                else StandIn.DisableIfNotified(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }
}
