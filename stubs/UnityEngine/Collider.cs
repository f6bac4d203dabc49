// Stands in for UnityEngine.Collider: a physics shape (no physics runs here).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
}
