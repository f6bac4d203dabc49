// Stands in for UnityEngine.LightmapSettings: the scene's lightmaps and light probes.
namespace UnityEngine
{
    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
        public static LightProbes lightProbes;
    }
}
