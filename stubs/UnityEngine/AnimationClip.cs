// Stands in for UnityEngine.AnimationClip: a named clip of some length in seconds.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode = WrapMode.Default;

        public AnimationClip() { }

        internal AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }
}
