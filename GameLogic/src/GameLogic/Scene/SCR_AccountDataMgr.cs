/*
 * Keeps account-wide progress in static dictionaries shared across scenes: stars per battlefield,
 * purchased tech records by column, and the best owned tech item per type, plus the account star
 * total. Server callbacks fill them through the static methods, which also push star counts and
 * refreshes to the tech and fort UI singletons when those exist. Start must run on one instance
 * before SetAccountLevelStar or GetCurLevelStar, because those two use m_dicStarInfo without
 * creating it. ClearData empties everything in place.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using UnityEngine;

namespace GameLogic.Scene
{
    public class SCR_AccountDataMgr : MonoBehaviour
    {
        /// <summary>
        /// Stars keyed by battlefield id; Start and ResetLevelStar replace the whole dictionary.
        /// </summary>
        private static Dictionary<string, int> m_dicStarInfo;
        private static int m_uAccountStarCount = 0;
        private static Dictionary<int, int> m_dicRowitem;
        /// <summary>
        /// For each tech type, the id of the owned item with the highest config value.
        /// </summary>
        private static Dictionary<string, string> m_dicUserFinalOwn;

        //有装备提升设置的最终装备
        private void Start()
        {
            m_dicStarInfo = new Dictionary<string, int>();
            m_dicUserFinalOwn = new Dictionary<string, string>();

            // Turns multi-touch off for the whole app, not just for this object.
            Input.multiTouchEnabled = false;
        }

        //初始化用户星级信息
        public static void SetAccountLevelStar(string sInfo)
        {
            // Input is "level,stars" pairs, each ending in '*', and the piece after the last '*'
            // is skipped. For example, "A,3*B,2*" adds two entries, and a field id already present
            // keeps its first star count.
            var arrStarInfo = sInfo.Split('*');
            for (var i = 0; i < arrStarInfo.Length - 1; i++)
            {
                var arrCardInfo = arrStarInfo[i].Split(',');

                var sFieldId = CSBattlefieldSceneCfg.GetFieldID(arrCardInfo[0]);

                if (!m_dicStarInfo.ContainsKey(sFieldId))
                {
                    m_dicStarInfo.Add(sFieldId, int.Parse(arrCardInfo[1]));
                }
            }
        }

        //得到当前关卡的星级信息,从战报界面接受星数 保存到星数字典中
        public static void GetCurLevelStar(string sLevelId, int uCount)
        {
            if (m_dicStarInfo.ContainsKey(sLevelId))
            {
                // Overwrites the field's stars with the latest count, adding the field if it is
                // new.
                m_dicStarInfo[sLevelId] = uCount;
            }
            else
            {
                m_dicStarInfo.Add(sLevelId, uCount);
            }
        }

        //设置总的关卡星星数为0，当重连时
        public static void ResetLevelStar()
        {
            // Swaps in a new dictionary, so a reference taken earlier from f_dicStarInfo keeps the
            // old data.
            m_dicStarInfo = new Dictionary<string, int>();
        }

        public static Dictionary<string, string> f_dicUserFinalOwn
        {
            get { return m_dicUserFinalOwn; }
        }

        public static Dictionary<string, int> f_dicStarInfo
        {
            get { return m_dicStarInfo; }
        }

        public static Dictionary<int, int> f_dicRowitem
        {
            get { return m_dicRowitem; }
        }

        public static int f_uAccountStarCount
        {
            get { return m_uAccountStarCount; }
        }

        //收到用户已买科技
        public static void InitAccountCanbuyItem(int itemPlaceCol, int itemRecord)
        {
            if (m_dicRowitem == null)
            {
                m_dicRowitem = new Dictionary<int, int>();
            }
            if (m_dicRowitem.ContainsKey(itemPlaceCol))
            {
                m_dicRowitem[itemPlaceCol] = itemRecord;
            }
            else
            {
                m_dicRowitem.Add(itemPlaceCol, itemRecord);
            }
        }

        //是否刷新科技列表
        public static void CheckFinishBuy(bool bIsbuy)
        {
            SCR_BuyTechBtn.f_instance.Buy(bIsbuy);
        }

        //收到用户拥有的星数战力
        public static void InitAccountPower(int uCount, string sFlag)
        {
            // The count is shown on whichever tech UI objects currently exist; the flag "update"
            // also refreshes the buy button's items.
            m_uAccountStarCount = uCount;
            if (SCR_ShowTechItem.f_instance)
            {
                SCR_ShowTechItem.f_instance.ShowStarCount(m_uAccountStarCount);
            }
            if (SCR_OpenTechBtn.f_instance)
            {
                SCR_OpenTechBtn.f_instance.ShowStarCount(m_uAccountStarCount);
            }

            if (sFlag == "update")
            {
                SCR_BuyTechBtn.f_instance.UpdateItem();
            }

            if (SCR_OpenTechBtn.f_instance)
                SCR_OpenTechBtn.f_instance.Refresh();
        }

        //收到用户拥有的最终科技
        public static void AccountOwnItem(string itemId, string itemType)
        {
            if (m_dicUserFinalOwn == null)
            {
                m_dicUserFinalOwn = new Dictionary<string, string>();
            }
            // An item id missing from the tech config is ignored. For a type already stored, the
            // new item wins only with a strictly higher f_fValue: stored 5 against new 8 replaces,
            // while 8 against 8 keeps the old item.
            if (CSTechnologyCfg.GetData(itemId) != null)
            {
                if (m_dicUserFinalOwn.ContainsKey(itemType))
                {
                    var sItemId = m_dicUserFinalOwn[itemType];
                    if (CSTechnologyCfg.GetData(sItemId) != null)
                    {
                        var fItemValue = CSTechnologyCfg.GetData(itemId).f_fValue;
                        var fIconValue = CSTechnologyCfg.GetData(sItemId).f_fValue;
                        if (fItemValue > fIconValue)
                        {
                            m_dicUserFinalOwn[itemType] = itemId;
                        }
                    }
                }
                else
                {
                    m_dicUserFinalOwn.Add(itemType, itemId);
                }
            }

            // The fort shape is refreshed after every call, whether or not the dictionary changed.
            if (SCR_SceneFortMgr.f_instance != null) SCR_SceneFortMgr.f_instance.SceneFortShape();
        }

        public static void GetFightHeroNum(ref int uFightHeroNum)
        {
            // uFightHeroNum is left as the caller set it when no "兵种栏" item is owned.
            if (f_dicUserFinalOwn.ContainsKey("兵种栏"))
            {
                var sItemID = f_dicUserFinalOwn["兵种栏"];
                uFightHeroNum = (int) I_Unity2Dll.GetItemValue(sItemID);
            }
        }

        public static void ClearData()
        {
            // Clears in place, so dictionaries handed out by the properties become empty too.
            if (m_dicUserFinalOwn != null)
            {
                m_dicUserFinalOwn.Clear();
            }
            if (m_dicStarInfo != null)
            {
                m_dicStarInfo.Clear();
            }
            if (m_dicRowitem != null)
            {
                m_dicRowitem.Clear();
            }
            m_uAccountStarCount = 0;
        }
    }
}
