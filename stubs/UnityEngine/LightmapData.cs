// Stands in for UnityEngine.LightmapData: one lightmap.
namespace UnityEngine
{
    public sealed class LightmapData
    {
        public Texture2D lightmapFar;
    }
}
