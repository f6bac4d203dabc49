// Stands in for UnityEngine.Collision: what OnCollision* messages receive.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }
}
