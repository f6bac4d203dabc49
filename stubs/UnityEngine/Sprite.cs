// Stands in for UnityEngine.Sprite: a 2D image asset.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
