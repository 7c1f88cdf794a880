// Stand-in for UnityEngine's Renderer, MeshRenderer, Sprite, Canvas and ParticleSystem (not Unity's code): nothing is
// drawn; they hold the values the scripts set (Sprite is a blank asset with a name).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        int m_SortingOrder;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public class Canvas : Behaviour
    {
        int m_SortingOrder;
        bool m_OverrideSorting;
        RenderMode m_RenderMode;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public bool overrideSorting
        {
            get { return m_OverrideSorting; }
            set { m_OverrideSorting = value; }
        }

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; }
        }
    }

    /// <summary>Emits nothing: plays from the start (as with play-on-awake) until stopped.</summary>
    public class ParticleSystem : Component
    {
        bool m_Playing = true;
        float m_Time;
        ParticleSystem m_Death1;

        public bool isPlaying { get { return m_Playing; } }

        /// <summary>Playback position in seconds: a plain value.</summary>
        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public void Play() { m_Playing = true; }

        public void Stop() { m_Playing = false; }

        public SubEmittersModule subEmitters { get { return new SubEmittersModule(this); } }

        public struct SubEmittersModule
        {
            readonly ParticleSystem m_System;

            internal SubEmittersModule(ParticleSystem system) { m_System = system; }

            /// <summary>The death sub-emitter; null when unset.</summary>
            public ParticleSystem death1
            {
                get { return m_System.m_Death1; }
                set { m_System.m_Death1 = value; }
            }
        }
    }
}
