// Stand-in for the Spine runtime (spine-csharp / spine-unity 3.5): per-track animation state with Complete
// events; no skeleton data, no drawing. Every animation lasts 0.5 s of game time (30 frames).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;

        public Animation(string name) { this.name = name; }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool m_loop;
        internal float m_time;   // seconds this entry has played
    }

    public class AnimationState
    {
        const float AnimationDuration = 0.5f;
        const float Epsilon = 1e-4f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        /// <summary>Raised when an animation reaches its end: once for a non-looping one, after every pass for a looping one.</summary>
        public event TrackEntryDelegate Complete;

        readonly List<TrackEntry> m_tracks = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { animation = new Animation(animationName), m_loop = loop };
            while (m_tracks.Count <= trackIndex) m_tracks.Add(null);
            m_tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < m_tracks.Count ? m_tracks[trackIndex] : null;
        }

        /// <summary>Advances every track by delta seconds, raising Complete.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < m_tracks.Count; i++)
            {
                TrackEntry entry = m_tracks[i];
                if (entry == null) continue;
                float before = entry.m_time;
                entry.m_time += delta;
                int passesBefore = (int)((before + Epsilon) / AnimationDuration);
                int passesAfter = (int)((entry.m_time + Epsilon) / AnimationDuration);
                if (!entry.m_loop) passesAfter = System.Math.Min(passesAfter, 1);
                for (int k = passesBefore; k < passesAfter; k++)
                {
                    TrackEntryDelegate handler = Complete;
                    if (handler != null) handler(entry);
                    if (!ReferenceEquals(m_tracks[i], entry)) break;   // the handler set another animation
                }
            }
        }
    }
}

namespace Spine.Unity
{
    /// <summary>Keeps the animation state; Update advances it by Time.deltaTime (timeScale is kept, not applied).</summary>
    [RequireComponent(typeof(Renderer))]
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public bool loop;
        public float timeScale = 1f;
        string _animationName;

        /// <summary>Get: the current animation of track 0. Set: starts it on track 0 with `loop`.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.animation.name;
            }
            set
            {
                if (_animationName == value) return;
                _animationName = value;
                state.SetAnimation(0, value, loop);
            }
        }

        void Update() { state.Update(Time.deltaTime); }
    }
}
