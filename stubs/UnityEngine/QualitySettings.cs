// Stands in for UnityEngine.QualitySettings: rendering quality settings.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int antiAliasing;
    }
}
