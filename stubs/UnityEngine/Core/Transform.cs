// Stand-in for UnityEngine's Transform and RectTransform (not Unity's code): the hierarchy (parent, children in sibling
// order, FindChild paths incl. inactive children), local values, and world position = parent position + parent lossyScale *
// localPosition (rotation is ignored for positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            get
            {
                if ((object)m_Parent == null) return m_LocalPosition;
                return m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            }
            set
            {
                if ((object)m_Parent == null) { m_LocalPosition = value; return; }
                m_LocalPosition = Divide(value - m_Parent.position, m_Parent.lossyScale);
            }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return m_Children.Count; } }

        /// <summary>
        /// An out-of-range index throws the list's ArgumentOutOfRangeException in this stub, unlike
        /// Unity, which throws a UnityException saying the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return m_Children[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>worldPositionStays: local position, scale and rotation are recomputed so the world ones stay.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent != null && parent.m_Destroyed) parent = null;
            if (ReferenceEquals(parent, m_Parent)) return;
            for (Transform t = parent; (object)t != null; t = t.m_Parent)
                if (ReferenceEquals(t, this)) return;
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 wp = position;
            Vector3 ws = lossyScale;
            Quaternion wr = rotation;
            if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
            else StandIn.RemoveRoot(go);
            m_Parent = parent;
            if ((object)parent != null) parent.m_Children.Add(this);
            else StandIn.AddRoot(go);
            if (worldPositionStays)
            {
                position = wp;
                m_LocalScale = (object)parent == null ? ws : Divide(ws, parent.lossyScale);
                rotation = wr;
            }
            bool nowActive = go.activeInHierarchy;
            if (wasActive && !nowActive) StandIn.Deactivated(go);
            else if (!wasActive && nowActive) StandIn.Activated(go);
        }

        List<Transform> Siblings()
        {
            return (object)m_Parent != null ? m_Parent.m_Children : StandIn.RootTransforms();
        }

        public int GetSiblingIndex() { return Siblings().IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if ((object)m_Parent == null) { StandIn.SetRootIndex(gameObject, index); return; }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        /// <summary>The child at the path "a/b/c" (inactive children too), or null.</summary>
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.m_Children)
                    if (c.name == part) { found = c; break; }
                if ((object)found == null) return null;
                t = found;
            }
            return t;
        }

        public Transform Find(string name) { return FindChild(name); }

        /// <summary>A snapshot of the children, so the loop may reparent or destroy them.</summary>
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        // Copies the local values (Instantiate); RectTransform adds its own.
        internal virtual void CopyLocalFrom(Transform src)
        {
            m_LocalPosition = src.m_LocalPosition;
            m_LocalRotation = src.m_LocalRotation;
            m_LocalScale = src.m_LocalScale;
        }

        // AddComponent<RectTransform>() on a plain object: the new transform takes this one's place.
        internal Transform ConvertTo(Transform t)
        {
            GameObject go = gameObject;
            t.m_GameObject = go;
            t.CopyLocalFrom(this);
            t.m_Parent = m_Parent;
            t.m_Children = m_Children;
            foreach (Transform c in m_Children) c.m_Parent = t;
            if ((object)m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
            go.m_Components[go.m_Components.IndexOf(this)] = t;
            m_Children = new List<Transform>();
            m_Destroyed = true;
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>
        /// In this stub anchoredPosition is just localPosition's x and y, with anchors and pivot
        /// ignored, unlike Unity, where it is the pivot's offset from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        internal override void CopyLocalFrom(Transform src)
        {
            base.CopyLocalFrom(src);
            RectTransform r = src as RectTransform;
            if (r == null) return;
            sizeDelta = r.sizeDelta;
        }
    }
}
