// Stands in for UnityEngine.ParticleSystem: an emitter (no particles are simulated here).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startLifetime = 5f;
        public float duration = 5f;
        public bool enableEmission = true;
        public bool loop = true;

        public int particleCount { get { return 0; } }

        public void Clear() { }
        public void Play() { }
        public void Stop() { }
    }
}
