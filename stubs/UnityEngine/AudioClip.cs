// Stands in for UnityEngine.AudioClip: a sound asset (silent here).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
