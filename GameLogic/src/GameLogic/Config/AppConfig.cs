namespace GameLogic.Config
{
    using UnityEngine;

    /// <summary>
    /// 0 is self.
    /// 1 is Xiaomi.
    /// </summary>
    public enum ePlatformID
    {
        /// <summary>
        /// These values are fixed explicitly and must stay stable when members are added.
        /// </summary>
        Self = 0,
        Xiaomi = 1
    }

    enum EEffectLevel
    {
        eEL_LevelM,
        eEL_LevelH
    }

    /// <summary>
    /// Callback with no arguments for app configuration events.
    /// </summary>
    public delegate void AppConfigCallBack();
}
