// Stands in for UnityEngine.Texture: an image asset (blank here).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }
}
