// Stands in for UnityEngine.Physics: there is no physics world here, so rays hit nothing.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
    }
}
