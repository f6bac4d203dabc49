using System.Collections.Generic;

namespace GameLogic.Common
{
    /// <summary>
    /// Names of the guides, dialogs and comics the player has already finished, as the server
    /// reports them and as they finish in this session.
    /// </summary>
    class CSGuide
    {
        private static HashSet<string> ms_setFinish = new HashSet<string>();

        public static void AddFirstFinish(string sName)
        {
            ms_setFinish.Add(sName);
        }

        public static bool CheckFinished(string sName)
        {
            return ms_setFinish.Contains(sName);
        }

        /// <summary>
        /// Forgets everything, for a new login.
        /// </summary>
        public static void Clear()
        {
            ms_setFinish.Clear();
        }
    }
}
