// Stands in for UnityEngine.SkinnedMeshRenderer: renders a skinned mesh.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
