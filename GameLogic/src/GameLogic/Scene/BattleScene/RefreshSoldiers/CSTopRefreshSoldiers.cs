namespace GameLogic.Scene.BattleScene.RefreshSoldiers
{
    /// <summary>
    /// The battlefield's walkable strip across z, set from the scene config when a scene loads.
    /// Knock-backs and dodges keep units inside it.
    /// </summary>
    class CSTopRefreshSoldiers
    {
        public static float _GroundWidthMin;

        public static float _GroundWidthMax;
    }
}
