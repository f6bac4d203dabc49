// Stands in for UnityEngine.Physics: no collisions. A ray hits only the collider the host tapped in this
// frame (UnityHost.Tap), when it is enabled, its object active and its layer in the mask. Each physics
// step moves the rigid bodies by their forces and gravity (Simulate).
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

        static readonly Vector3 ms_vecGravity = new Vector3(0f, -9.81f, 0f);

        // one physics step (the host, after FixedUpdate): each active, non-kinematic Rigidbody takes its
        // force (F / mass * dt) and gravity into its velocity and moves by it
        internal static void Simulate(float dt)
        {
            Rigidbody.ms_lstBodies.RemoveAll(rb => rb == null);
            foreach (Rigidbody rb in Rigidbody.ms_lstBodies.ToArray())
            {
                if (rb.isKinematic || !rb.gameObject.m_bInScene || !rb.gameObject.activeInHierarchy)
                {
                    continue;
                }
                rb.velocity += rb.m_vecForce / rb.mass * dt + (rb.useGravity ? ms_vecGravity * dt : Vector3.zero);
                rb.m_vecForce = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
            }
        }
    }
}
