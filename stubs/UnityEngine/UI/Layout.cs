// Stand-in for UnityEngine.UI's LayoutElement, HorizontalLayoutGroup and GridLayoutGroup (not Unity's code). In LateUpdate
// a group works out where its active children (those without ignoreLayout) go, centred on the group's own position:
// a row whose x advances by each child's width (LayoutElement.preferredWidth, else its RectTransform's sizeDelta.x, else
// 100) plus spacing, or a grid of cellSize + spacing. Like the engine's layout rebuild, it moves the children only when
// that result changes (a child added, removed, shown, hidden or resized, a setting changed), so a child the scripts move
// (a letter being dragged) stays where they put it until then.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        public virtual float preferredWidth { get; set; } = -1f;

        public virtual float preferredHeight { get; set; } = -1f;

        public virtual bool ignoreLayout { get; set; }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
        List<Transform> m_Placed = new List<Transform>();
        List<Vector2> m_Places = new List<Vector2>();

        protected void OnEnable()
        {
            m_Placed.Clear();
            m_Places.Clear();
        }

        protected void LateUpdate()
        {
            List<Transform> children = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf) continue;
                LayoutElement le = child.GetComponent<LayoutElement>();
                if (le != null && le.enabled && le.ignoreLayout) continue;
                children.Add(child);
            }
            List<Vector2> places = Arrange(children);
            if (Same(children, places)) return;
            for (int i = 0; i < children.Count; i++)
                children[i].localPosition = new Vector3(places[i].x, places[i].y, children[i].localPosition.z);
            m_Placed = children;
            m_Places = places;
        }

        bool Same(List<Transform> children, List<Vector2> places)
        {
            if (children.Count != m_Placed.Count) return false;
            for (int i = 0; i < children.Count; i++)
            {
                if (!ReferenceEquals(children[i], m_Placed[i])) return false;
                if (places[i].x != m_Places[i].x || places[i].y != m_Places[i].y) return false;
            }
            return true;
        }

        /// <summary>The local positions of the children, in order.</summary>
        internal abstract List<Vector2> Arrange(List<Transform> children);
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override List<Vector2> Arrange(List<Transform> children)
        {
            List<float> widths = new List<float>();
            float total = 0f;
            foreach (Transform child in children)
            {
                float w = Width(child);
                widths.Add(w);
                total += w;
            }
            if (children.Count > 1) total += spacing * (children.Count - 1);
            List<Vector2> places = new List<Vector2>();
            float x = -total / 2f;
            foreach (float w in widths)
            {
                places.Add(new Vector2(x + w / 2f, 0f));
                x += w + spacing;
            }
            return places;
        }

        static float Width(Transform child)
        {
            LayoutElement le = child.GetComponent<LayoutElement>();
            if (le != null && le.enabled && le.preferredWidth >= 0f) return le.preferredWidth;
            RectTransform rt = child as RectTransform;
            if (rt != null && rt.sizeDelta.x > 0f) return rt.sizeDelta.x;
            return 100f;
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        Vector2 m_CellSize = new Vector2(100f, 100f);
        Vector2 m_Spacing = new Vector2(0f, 0f);
        Constraint m_Constraint = Constraint.Flexible;
        int m_ConstraintCount = 2;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        public Constraint constraint
        {
            get { return m_Constraint; }
            set { m_Constraint = value; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Math.Max(1, value); }
        }

        // Filled row by row; Flexible fits as many columns as the group's width (sizeDelta.x) holds, at least one.
        internal override List<Vector2> Arrange(List<Transform> children)
        {
            int n = children.Count;
            int columns;
            if (m_Constraint == Constraint.FixedColumnCount) columns = m_ConstraintCount;
            else if (m_Constraint == Constraint.FixedRowCount) columns = (n + m_ConstraintCount - 1) / m_ConstraintCount;
            else
            {
                RectTransform rt = transform as RectTransform;
                float width = rt != null ? rt.sizeDelta.x : 0f;
                columns = (int)Math.Floor((width + m_Spacing.x) / (m_CellSize.x + m_Spacing.x));
            }
            columns = Math.Max(1, Math.Min(columns, Math.Max(1, n)));
            int rows = n == 0 ? 0 : (n + columns - 1) / columns;
            float w = columns * m_CellSize.x + (columns - 1) * m_Spacing.x;
            float h = rows * m_CellSize.y + Math.Max(0, rows - 1) * m_Spacing.y;
            List<Vector2> places = new List<Vector2>();
            for (int i = 0; i < n; i++)
            {
                int c = i % columns, r = i / columns;
                places.Add(new Vector2(-w / 2f + m_CellSize.x / 2f + c * (m_CellSize.x + m_Spacing.x),
                                       h / 2f - m_CellSize.y / 2f - r * (m_CellSize.y + m_Spacing.y)));
            }
            return places;
        }
    }
}
