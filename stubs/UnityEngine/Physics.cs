// Stands in for UnityEngine.Physics: there is no physics world here. A ray hits only the collider the host
// tapped in this frame (UnityHost.Tap), when it is enabled, its object active and its layer in the mask.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Collider c = Input.m_colHit;
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
            {
                return false;
            }
            hitInfo.collider = c;
            hitInfo.point = c.transform.position;
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
    }
}
