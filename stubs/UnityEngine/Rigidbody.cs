// Stands in for UnityEngine.Rigidbody: a physics body; each physics step its forces and gravity move it
// (Physics.Simulate). No collisions.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public float mass = 1f;

        // the force applied over the next physics step (ForceMode.Force)
        internal Vector3 m_vecForce;

        // every body made, for the physics step (destroyed ones are dropped there)
        internal static readonly System.Collections.Generic.List<Rigidbody> ms_lstBodies = new System.Collections.Generic.List<Rigidbody>();

        public Rigidbody() { ms_lstBodies.Add(this); }

        public void AddForce(Vector3 force) { m_vecForce += force; }
    }
}
