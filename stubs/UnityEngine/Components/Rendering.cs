// Stand-in for UnityEngine's Renderer, MeshRenderer, Sprite, Canvas and ParticleSystem (not Unity's code): nothing is
// drawn; they hold the values the scripts set (Sprite is a blank asset with a name).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }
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
        public int sortingOrder { get; set; }

        public bool overrideSorting { get; set; }

        public RenderMode renderMode { get; set; }
    }

    /// <summary>Emits nothing: plays from the start (as with play-on-awake) until stopped.</summary>
    public class ParticleSystem : Component
    {
        bool m_Playing = true;
        ParticleSystem m_Death1;

        public bool isPlaying { get { return m_Playing; } }

        /// <summary>Seconds before emission starts: a plain value.</summary>
        public float startDelay { get; set; }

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
