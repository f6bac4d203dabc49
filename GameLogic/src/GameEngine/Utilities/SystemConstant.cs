namespace GameEngine.Utilities
{
    /// <summary>
    /// The soldier type strings of the soldier table. A sufferer's type holds one of them; an
    /// attack type string may hold several, so callers test them with Contains.
    /// </summary>
    public class SystemConstant
    {
        public const string SoliderType_Sky = "天空";
        public const string SoliderType_Floor = "地面";
        public const string SoliderType_Under = "地下";
    }
}
