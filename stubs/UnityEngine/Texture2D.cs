// Stands in for UnityEngine.Texture2D: a 2D image asset (blank here).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
