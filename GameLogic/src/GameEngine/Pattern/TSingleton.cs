namespace GameEngine.Pattern
{
    /// <summary>
    /// Base of a class meant to have one instance. Nothing reads the instance through it; its
    /// users keep and create their instance themselves.
    /// </summary>
    public class TSingleton<T> where T : class, new()
    {
    }
}
