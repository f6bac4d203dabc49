namespace GameLogic.Config
{
    /// <summary>
    /// 临时指引的状态
    /// </summary>
    public class CSTemporaryGuideCfg
    {
        /// <summary>
        /// The field of the last battle won while a guide was running.
        /// </summary>
        public static string currentEndChapter;
    }
}
