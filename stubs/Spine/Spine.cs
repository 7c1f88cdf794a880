// Stand-in for spine-csharp / spine-unity 3.0-3.4 (namespaces Spine and Spine.Unity), not Spine's code:
// AnimationState (ClearTracks, SetAnimation, the pre-3.5 Complete event, Update, ToString) and the
// SkeletonAnimation component (state made in Awake, loop, AnimationName). There is no skeleton data: every
// animation, whatever its name, lasts a fixed second. A non-looping entry raises Complete(state, track, 1) once
// and then holds; a looping one raises it at the end of each loop with loopCount 1, 2, 3...
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        internal readonly string name;
        internal readonly bool loop;
        internal float time;
        internal int completions;

        internal TrackEntry(string name, bool loop)
        {
            this.name = name;
            this.loop = loop;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event CompleteDelegate Complete;

        internal const float AnimationDuration = 1f;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry(animationName, loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        // Advances every track; Complete handlers may clear tracks and set new animations.
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null || (!entry.loop && entry.completions > 0))
                {
                    continue;
                }
                entry.time += delta;
                while (i < tracks.Count && tracks[i] == entry && entry.time >= AnimationDuration * (entry.completions + 1))
                {
                    entry.completions++;
                    if (Complete != null)
                    {
                        Complete(this, i, entry.completions);
                    }
                    if (!entry.loop)
                    {
                        break;
                    }
                }
            }
        }

        // The current animations' names, as the scripts compare them ("<none>" when no track is set).
        public override string ToString()
        {
            List<string> names = new List<string>();
            foreach (TrackEntry entry in tracks)
            {
                if (entry != null)
                {
                    names.Add(entry.name);
                }
            }
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state;
        public bool loop;

        // The starting animation (the inspector's "Animation Name") and the last name set through AnimationName.
        [SerializeField] string _animationName;

        public string AnimationName
        {
            get { return _animationName; }
            set
            {
                if (value == _animationName)
                {
                    return;
                }
                _animationName = value;
                if (state != null)
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        void Awake()
        {
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(0, _animationName, loop);
            }
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
