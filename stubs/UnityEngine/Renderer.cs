// Stands in for UnityEngine.Renderer: draws a mesh with a material; material gives the object its own copy.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool m_bOwnMaterial;

        public Material material
        {
            get
            {
                if (!m_bOwnMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    m_bOwnMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                m_bOwnMaterial = true;
            }
        }
    }
}
