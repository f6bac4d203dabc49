// Stands in for UnityEngine.Random: Range (int: max excluded; float: max included) and value.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random ms_random = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : ms_random.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)ms_random.NextDouble() * (max - min); }

        public static float value { get { return (float)ms_random.NextDouble(); } }
    }
}
