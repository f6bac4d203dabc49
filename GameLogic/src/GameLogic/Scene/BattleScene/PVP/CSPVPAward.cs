using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;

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
            OpenRewardWnd();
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
            OpenRewardWnd();
        }

        /// <summary>
        /// RewardWnd marked as the arena's: shown, its Start has CSPVPMgr.ShowPVPAward show the items
        /// collected here.
        /// </summary>
        private static void OpenRewardWnd()
        {
            GameObject goRewardWnd = CSPrefabMgr.CreateGameObject("RewardWnd");
            goRewardWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
            goRewardWnd.transform.localPosition = Vector3.zero;
            goRewardWnd.transform.localScale = Vector3.one;
            goRewardWnd.GetComponent<SCR_RewardMgr>().PVPSetOKBtnState();
            goRewardWnd.SetActive(true);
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
