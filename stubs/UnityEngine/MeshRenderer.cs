// Stands in for UnityEngine.MeshRenderer: renders a mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
