// Stand-in for the Spine runtime (spine-csharp / spine-unity 3.5): per-track animation state with Complete
// events; no skeleton data, no drawing. Every animation lasts 0.5 s of game time (30 frames at time scale 1).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public string Name { get { return name; } }
        public float Duration { get { return duration; } }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal TrackEntry m_next;
        internal float m_delay;

        public Animation Animation { get { return animation; } }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }

        /// <summary>Seconds this entry has played.</summary>
        public float TrackTime { get; set; }
    }

    public class AnimationState
    {
        internal const float AnimationDuration = 0.5f;
        const float Epsilon = 1e-4f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        /// <summary>Raised when an animation reaches its end: once for a non-looping one, after every pass for a looping one.</summary>
        public event TrackEntryDelegate Complete;

        readonly List<TrackEntry> m_tracks = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            Expand(trackIndex);
            m_tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Queues after the last entry of the track; delay &lt;= 0 means at the end of the previous one (plus delay).</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Expand(trackIndex);
            TrackEntry last = m_tracks[trackIndex];
            if (last == null) return SetAnimation(trackIndex, animationName, loop);
            while (last.m_next != null) last = last.m_next;
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            entry.m_delay = delay > 0f ? delay : last.animation.duration + delay;
            last.m_next = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < m_tracks.Count ? m_tracks[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < m_tracks.Count) m_tracks[trackIndex] = null;
        }

        /// <summary>Advances every track by delta seconds, raising Complete and starting queued entries.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < m_tracks.Count; i++)
            {
                TrackEntry entry = m_tracks[i];
                if (entry == null) continue;
                float before = entry.TrackTime;
                entry.TrackTime += delta;
                float duration = entry.animation.duration;
                int passesBefore = (int)((before + Epsilon) / duration);
                int passesAfter = (int)((entry.TrackTime + Epsilon) / duration);
                if (!entry.Loop) passesAfter = System.Math.Min(passesAfter, 1);
                for (int k = passesBefore; k < passesAfter; k++)
                {
                    TrackEntryDelegate handler = Complete;
                    if (handler != null) handler(entry);
                    if (!ReferenceEquals(m_tracks[i], entry)) break;   // the handler set another animation
                }
                if (!ReferenceEquals(m_tracks[i], entry)) continue;
                TrackEntry next = entry.m_next;
                if (next != null && entry.TrackTime + Epsilon >= next.m_delay)
                {
                    next.TrackTime = entry.TrackTime - next.m_delay;
                    m_tracks[i] = next;
                }
            }
        }

        static TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry { animation = new Animation(animationName, AnimationDuration), TrackIndex = trackIndex, Loop = loop };
        }

        void Expand(int trackIndex)
        {
            while (m_tracks.Count <= trackIndex) m_tracks.Add(null);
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
        [SerializeField] string _animationName;

        /// <summary>Get: the current animation of track 0. Set: starts it on track 0 with `loop`.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                if (_animationName == value) return;
                _animationName = value;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        void Awake()
        {
            // A clone starts with a fresh state: restart the animation named in the inspector field.
            if (!string.IsNullOrEmpty(_animationName) && state.GetCurrent(0) == null) state.SetAnimation(0, _animationName, loop);
        }

        void Update() { state.Update(Time.deltaTime); }
    }
}
