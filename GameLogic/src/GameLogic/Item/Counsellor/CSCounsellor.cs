/*
 * Keeps a static registry of owned counsellors keyed by nickname, each with a friendliness value.
 * Static fields shared by the counsellor screens and battle hold the displayed, fighting and
 * randomly chosen counsellors, the fight count and whether the feature is unlocked.
 */
using System.Collections.Generic;
using GameLogic.Common;
using UnityEngine;

namespace GameLogic.Item.Counsellor
{
    class CSCounsellor
    {
        /// <summary>
        /// AddOwneredCounsellorList adds or updates entries here. The public getter returns this
        /// same dictionary, so callers can also change it directly.
        /// </summary>
        static private Dictionary<string, CSCounsellor> owneredCounsellorList = new Dictionary<string, CSCounsellor>();
        static public string _sShowNikename = null;        //界面显示的卡牌妹子名称
        static public string _sFigthNikename = null;          //追踪战斗阵中的卡牌妹子名称
        static public int _uFightTimes = 0;                     //战斗次数
        static public GameObject  _OnBattleCounsellor = null;    //出战卡牌妹子
        static public string _sOnBattleCounsellorName = null;   //出战卡牌妹子
        static public string _RandomCounsellorNames;        //随机创建一组出战卡牌妹子名称
        static public bool _bIsUnlockCounsellor = false;        //是否解锁卡牌妹子功能

        private string m_sNikeName;                             //卡牌妹子昵称
        private int m_uFriendlyIndex;                           //卡牌妹子好感度    

        public static Dictionary<string, CSCounsellor> OwneredCounsellorList
        {
            get
            {
                return owneredCounsellorList;
            }
        }

        public string SNikeName
        {
            get { return m_sNikeName; }
        }

        public int UFriendlyIndex
        {
            get { return m_uFriendlyIndex; }
            set { m_uFriendlyIndex = value; }
        }

        /// <summary>
        /// 解锁卡牌妹子
        /// </summary>
        public CSCounsellor(string m_sNikeName,int m_uFriendlyIndex)
        {
            // Only stores the values; the counsellor joins the owned list through
            // AddOwneredCounsellorList.
            this.m_sNikeName = m_sNikeName;
            this.m_uFriendlyIndex = m_uFriendlyIndex;
        }

        /// <summary>
        /// 添加卡牌妹子到额外拥有列表中
        /// </summary>
        public static void AddOwneredCounsellorList(string sNikeName, int uFriendlyIndex)
        {
            // A known nickname takes the new friendliness value.
            if (!owneredCounsellorList.ContainsKey(sNikeName))
            {
                CSCounsellor counsellor = new CSCounsellor(sNikeName, uFriendlyIndex);
                owneredCounsellorList.Add(sNikeName, counsellor);
            }
            else
            {
                owneredCounsellorList[sNikeName].UFriendlyIndex = uFriendlyIndex;
            }
            
        }
    }
}
