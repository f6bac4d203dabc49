// Stands in for UnityEngine.LightProbes: baked light probe data (an asset).
namespace UnityEngine
{
    public sealed class LightProbes : Object
    {
    }
}
