using System.Collections.Generic;

namespace GameLogic.Scene.BattleScene.PVP
{
    /// <summary>
    /// Collects the arena award items the server sends between a begin and an end message, rank
    /// award or daily award alike, for the reward window to show.
    /// </summary>
    class CSPVPAward
    {
        private static Dictionary<string, int> ms_dicAward = new Dictionary<string, int>();

        public static void ReturnPVPAwardBegin()
        {
            ms_dicAward.Clear();
        }

        public static void ReturnPVPAward(string sItemType, string sItemName, int uItemNum)
        {
            AddAward(sItemName, uItemNum);
        }

        /// <summary>
        /// The rank award has been claimed once it arrives.
        /// </summary>
        public static void ReturnPVPAwardEnd()
        {
            CSPVPMgr.ms_bCanAward = false;
        }

        public static void ReturnPVPDayAwardBegin()
        {
            ms_dicAward.Clear();
        }

        /// <summary>
        /// Daily awards are currencies, named by their type.
        /// </summary>
        public static void ReturnPVPDayAward(string sItemType, int uItemNum)
        {
            AddAward(sItemType, uItemNum);
        }

        public static void ReturnPVPDayAwardEnd()
        {
            CSPVPMgr.ms_bCanDayAward = false;
        }

        private static void AddAward(string sName, int uNum)
        {
            int uOldNum;
            ms_dicAward.TryGetValue(sName, out uOldNum);
            ms_dicAward[sName] = uOldNum + uNum;
        }

        public static Dictionary<string, int> f_dicAward
        {
            get { return ms_dicAward; }
        }
    }
}
