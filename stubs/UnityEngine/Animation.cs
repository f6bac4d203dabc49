// Stands in for UnityEngine.Animation: named clip states that play over their length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Named clip states that play over their length. A clip that the blank art lacks is taken as a zero-
    // length clip, so callers waiting on it go on at once.
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] List<AnimationClip> m_lstClips = new List<AnimationClip>();
        List<AnimationState> m_lstStateCache;

        public WrapMode wrapMode = WrapMode.Default;
        public AnimationClip clip;
        public AnimationCullingType cullingType = AnimationCullingType.BasedOnRenderers;

        public AnimationState this[string name] { get { return State(name); } }

        // one state per clip, made on first use
        List<AnimationState> m_lstStates
        {
            get
            {
                if (m_lstStateCache == null) m_lstStateCache = new List<AnimationState>();
                foreach (AnimationClip c in m_lstClips)
                {
                    if (!m_lstStateCache.Exists(s => s.m_clip == c)) m_lstStateCache.Add(new AnimationState(this, c));
                }
                return m_lstStateCache;
            }
        }

        AnimationState State(string name)
        {
            foreach (AnimationState s in m_lstStates)
            {
                if (s.name == name) return s;
            }
            m_lstClips.Add(new AnimationClip(name, 0f));
            return State(name);
        }

        public AnimationClip GetClip(string name) { return State(name).m_clip; }
        public int GetClipCount() { return m_lstStates.Count; }

        public bool Play() { return clip == null ? false : Play(clip.name, PlayMode.StopSameLayer); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            foreach (AnimationState s in m_lstStates) s.enabled = false;
            AnimationState st = State(animation);
            st.enabled = true;
            st.m_fStartTime = Time.time - st.time / (st.speed == 0f ? 1f : st.speed);
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_lstStates) Stop(s);
        }

        public void Stop(string name) { Stop(State(name)); }

        static void Stop(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState s in m_lstStates)
            {
                if (s.name == name) return s.IsPlaying();
            }
            return false;
        }

        public bool isPlaying { get { return m_lstStates.Exists(s => s.IsPlaying()); } }

        // poses the model at the current time: nothing to pose here
        public void Sample() { }

        public IEnumerator GetEnumerator() { return m_lstStates.ToArray().GetEnumerator(); }
    }
}
