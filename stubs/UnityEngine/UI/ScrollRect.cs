// Stand-in for UnityEngine.UI's ScrollRect (not Unity's code), horizontal only. Moving its horizontalScrollbar slides the
// content left by value x the scrollable width (the extent of the content's active children less the ScrollRect's own
// width). When something else moves the content (the album's tabs put it back at x = 0), LateUpdate sets the bar to
// match, so the bar's listeners hear of it, as in the engine.
using System;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public Scrollbar horizontalScrollbar;
        float m_PlacedX;

        void OnEnable()
        {
            horizontalScrollbar.onValueChanged.AddListener(OnBar);
            m_PlacedX = content.localPosition.x;
        }

        void OnDisable()
        {
            horizontalScrollbar.onValueChanged.RemoveListener(OnBar);
        }

        void OnBar(float value)
        {
            Vector3 p = content.localPosition;
            content.localPosition = new Vector3(-value * Scrollable(), p.y, p.z);
            m_PlacedX = content.localPosition.x;
        }

        void LateUpdate()
        {
            float x = content.localPosition.x;
            if (x == m_PlacedX) return;
            m_PlacedX = x;
            float width = Scrollable();
            horizontalScrollbar.value = width > 0f ? -x / width : 0f;
        }

        float Scrollable()
        {
            float min = float.MaxValue, max = float.MinValue;
            for (int i = 0; i < content.childCount; i++)
            {
                Transform child = content.GetChild(i);
                if (!child.gameObject.activeSelf) continue;
                RectTransform rt = child as RectTransform;
                float half = (rt != null ? rt.sizeDelta.x : 0f) / 2f;
                min = Math.Min(min, child.localPosition.x - half);
                max = Math.Max(max, child.localPosition.x + half);
            }
            if (max < min) return 0f;
            return Math.Max(0f, max - min - ((RectTransform)transform).sizeDelta.x);
        }
    }
}
