// Stand-in for UnityEngine.UI's Selectable, Button, Slider and Scrollbar, and UnityEngine.EventSystems' EventSystem (not
// Unity's code). A Button's onClick fires on StandIn.Click; Slider and Scrollbar clamp the value set and fire
// onValueChanged when it changes (a listener may set the value again). The enabled EventSystems are kept in a list: the
// first is EventSystem.current, and clicks are delivered only while there is one.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float m_MinValue;
        float m_MaxValue = 1f;
        bool m_WholeNumbers;
        float m_Value;
        UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set { m_WholeNumbers = value; Set(m_Value); }
        }

        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public UnityEvent<float> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        void Set(float input)
        {
            float v = Math.Max(m_MinValue, Math.Min(m_MaxValue, input));
            if (m_WholeNumbers) v = (float)Math.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        float m_Value;
        float m_Size = 0.2f;
        int m_NumberOfSteps;
        UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Math.Max(0f, Math.Min(1f, value));
                if (m_NumberOfSteps > 1) v = (float)Math.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public float size
        {
            get { return m_Size; }
            set { m_Size = Math.Max(0f, Math.Min(1f, value)); }
        }

        public int numberOfSteps
        {
            get { return m_NumberOfSteps; }
            set { m_NumberOfSteps = value; }
        }

        public UnityEvent<float> onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

        static EventSystem()
        {
            StandIn.ResetHook += delegate { s_Enabled.Clear(); };
        }

        /// <summary>The first enabled EventSystem on an active object, or null.</summary>
        public static EventSystem current
        {
            get
            {
                foreach (EventSystem es in s_Enabled)
                    if (es != null && es.isActiveAndEnabled) return es;
                return null;
            }
        }

        void OnEnable()
        {
            if (!s_Enabled.Contains(this)) s_Enabled.Add(this);
        }

        void OnDisable()
        {
            s_Enabled.Remove(this);
        }
    }
}
