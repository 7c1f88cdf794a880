// Stand-in for UnityEngine's AudioSource and AudioClip (not Unity's code): nothing is heard. Each clip started prints one
// line "[sound] <object name>: <clip name>"; the source then counts as playing for the clip's length (1 s), or until
// stopped when it loops.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        bool m_Loop;
        bool m_Playing;
        float m_PlayEnd;
        float m_OneShotEnd = -1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Math.Max(0f, Math.Min(1f, value)); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool isPlaying
        {
            get
            {
                float now = Time.realtimeSinceStartup;
                return (m_Playing && (m_Loop || now < m_PlayEnd)) || now < m_OneShotEnd;
            }
        }

        // A disabled or inactive source plays nothing.
        public void Play()
        {
            if (!isActiveAndEnabled || m_Clip == null) return;
            m_Playing = true;
            m_PlayEnd = Time.realtimeSinceStartup + m_Clip.length;
            Print(m_Clip);
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShotEnd = -1f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!isActiveAndEnabled) return;
            m_OneShotEnd = Math.Max(m_OneShotEnd, Time.realtimeSinceStartup + clip.length);
            Print(clip);
        }

        void Print(AudioClip c)
        {
            Console.WriteLine("[sound] " + gameObject.name + ": " + c.name);
        }

        void OnDisable()
        {
            Stop();
        }
    }
}
