// Stands in for UnityEngine.AnimationState: one clip of an Animation, with its time and speed.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        readonly Animation m_animation;
        internal readonly AnimationClip m_clip;
        internal float m_fStartTime;
        float m_fTime;

        public bool enabled;
        public float speed = 1f;
        public WrapMode wrapMode = WrapMode.Default;

        internal AnimationState(Animation animation, AnimationClip clip)
        {
            m_animation = animation;
            m_clip = clip;
        }

        // a state reference tests true while it exists, as Unity's tracked references do
        public static implicit operator bool(AnimationState s) { return (object)s != null; }

        public string name { get { return m_clip.name; } }
        public float length { get { return m_clip.length; } }
        public AnimationClip clip { get { return m_clip; } }

        // playing time, from the frame clock while enabled
        public float time
        {
            get { return enabled ? m_fTime + (Time.time - m_fStartTime) * speed : m_fTime; }
            set
            {
                m_fTime = value;
                m_fStartTime = Time.time;
            }
        }

        WrapMode Mode { get { return wrapMode != WrapMode.Default ? wrapMode : m_animation.wrapMode; } }

        internal bool IsPlaying()
        {
            if (!enabled) return false;
            WrapMode m = Mode;
            if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) return true;
            float t = time;
            return speed >= 0f ? t < length : t > 0f;
        }
    }
}
