/*
 * Holds the player's initial data as it arrives in Begin, entry and End calls, with a static flag
 * for each finished batch. Hero entries go one of two ways. While ms_bReallyEnemmy is set they are
 * kept only as enemy display values. Otherwise they go into the unlocked-name list, CSHeroData and
 * the property setup. Inlay entries are kept per hero and part, and each entry rebuilds that
 * hero's properties. Finishing the bag batch sets its flag, then asks for the equip and rune inlay
 * states, which come back through CSInitEquipMsgGuide. Each class's ClearData resets its own
 * tables for a new session.
 */
using System;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Item.Hero;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Scene.MainlineScene.Achievement;

namespace GameLogic.InitData
{
    //英雄阶段数据结构
    public class CSInitHeroData
    {
        /// <summary>
        /// 是否是真正的打小怪，而不是镜像 出生状态等。
        /// </summary>
        /// 
        public static bool ms_bReallyEnemmy { get; set; }
        
        /// <summary>
        /// 伪敌人的等级
        /// </summary>
        public static Dictionary<string, int> ms_dicPveEnemyDataHeroLevel = new Dictionary<string, int>();
        /// <summary>
        /// Star and stage values for the same enemy names, filled together with the level table.
        /// ClearData below leaves these three tables and ms_bReallyEnemmy as they are.
        /// </summary>
        public static Dictionary<string, int> ms_dicPveEnemyDataStarLevel = new Dictionary<string, int>();
        public static Dictionary<string, int> ms_dicPveEnemyDataStageLevel = new Dictionary<string, int>();
        /// <summary>
        /// While ms_bReallyEnemmy is set, only the first level, stage and star seen for each name
        /// is kept for enemy display. The player's hero tables are not touched.
        /// </summary>
        public static void InitHeroDataBegin(string sHeroName, int uHeroStage, int uHeroLevel, int uHeroLevelExp,int uStarLevel,int uNewMark)
        {
            if (ms_bReallyEnemmy)
            {
                // Each Add is guarded because Dictionary.Add throws on a duplicate key. Each of
                // the three checks stands alone, so a name already in one table is still added to
                // another that lacks it.
                if (!ms_dicPveEnemyDataHeroLevel.ContainsKey(sHeroName))
                {
                    ms_dicPveEnemyDataHeroLevel.Add(sHeroName, uHeroLevel);
                }
                if (!ms_dicPveEnemyDataStageLevel.ContainsKey(sHeroName))
                {
                    ms_dicPveEnemyDataStageLevel.Add(sHeroName, uHeroStage);
                }
                if (!ms_dicPveEnemyDataStarLevel.ContainsKey(sHeroName))
                {
                    ms_dicPveEnemyDataStarLevel.Add(sHeroName, uStarLevel);
                }
            }
            else
            {
                // Names are matched whole between commas, so a name already listed is not
                // added again.
                if (!("," + m_sAllUnlockedHeroNameStr).Contains("," + sHeroName + ","))
                {
                    // Worked example: starting from "", hero "a" gives "a,", then "b" gives
                    // "a,b,". A second "a" is then tested as ",a,b," containing ",a,", so it is
                    // skipped. The comma put in front lets the first name match too.
                    m_sAllUnlockedHeroNameStr += (sHeroName + ",");
                }

                // Only the config's MARK_IS_YES value counts as marked.
                bool mark = uNewMark == (int)HeroMainMarkEnumCfg.MARK_IS_YES ? true : false;
                // On the first call after start or after CSHeroData.ClearData, this also loads the
                // achievement thresholds. After that it refreshes the hero's level, stage and star
                // counters.
                CSHeroData.AddHeroData(sHeroName, uHeroStage, uHeroLevel, uHeroLevelExp,uStarLevel, mark);
                // Runs after AddHeroData, because property setup reads the hero entry just
                // created.
                CSHeroProperyData.InitProperty(sHeroName);
                //刷新兵种信息
                CSDll2Unity.UpdateHeroData("");
            }
        }

        /// <summary>
        /// Only sets the flag. Callers check f_bIsInitHeroStageDataEnd to know that all hero
        /// entries have arrived.
        /// </summary>
        public static void InitHeroDataEnd()
        {
            m_bIsInitHeroStageDataEnd = true;
        }


        //英雄镶嵌装备数据初始化
        public static void InitHeroEquipInlayMsgBegin(string sHeroName, int uInlayPart, string sInlayEquipName)
        {
            if (!m_HeroEquipInlayData.ContainsKey(sHeroName))
            {
                // The inner part table is created on the hero's first inlay entry. Heroes with no
                // inlay get no entry, so GetHeroEquipInlayMsg returns null for them.
                m_HeroEquipInlayData[sHeroName] = new Dictionary<int, string>();
            }
            // Setting the same part again replaces its equipment. Properties are rebuilt after
            // every entry.
            m_HeroEquipInlayData[sHeroName][uInlayPart] = sInlayEquipName;
            //组装属性
            CSHeroProperyData.GetData(sHeroName, true).UpdateInlayProperty();
        }

        public static void InitHeroEquipInlayMsgEnd()
        {
            m_bIsInitHeroEquipInlayEnd = true;
        }



        //初始化玩家背包数据
        public static void InitPlayerBagBegin(int uGridID, int uItemType, string uItemName, int uItemCount)
        {
            // A repeated grid ID overwrites. The name count holds the last grid's count, not a sum
            // across grids.
            m_BagGridItemType[uGridID] = uItemType;
            // The grid tables all use the grid ID as key, so the type, name and count for one grid
            // are always written together.
            m_BagGridItemName[uGridID] = uItemName;
            m_BagGridItemCount[uGridID] = uItemCount;
            m_BagItemCountData[uItemName] = uItemCount;
            CSBagItemData.AddBagItem(uItemName, uItemType, uItemCount);
        }

        /// <summary>
        /// 得到所有被解锁的英雄名字
        /// </summary>
        /// <returns></returns>
        public static string GetAllUnlockedHeroName()
        {
            // An empty list returns "" here. On an empty string LastIndexOf gives -1, and
            // Substring(0, -1) would throw.
            if (m_sAllUnlockedHeroNameStr != "")
            {
                // Each name is stored with a trailing comma. This strips the last one, e.g. "a,b,"
                // gives "a,b".
                int indexofcomma = m_sAllUnlockedHeroNameStr.LastIndexOf(",");

                string str = m_sAllUnlockedHeroNameStr.Substring(0, indexofcomma);

                return str;
            }
            return "";
        }

        public static void InitPlayerBagEnd()
        {
            // The flag is set before the follow-up requests, so their replies see the bag as
            // loaded.
            m_bIsInitPlayerBagEnd = true;

            //请求英雄装备镶嵌状态
            Rpc.CSGac2GasShellCall.InitEquipMsgGuide("");

            //请求英雄符文镶嵌状态
            Rpc.CSGac2GasShellCall.InitRuneMsg("");

            // The bag view is refreshed only when its manager instance exists. Without it, the
            // data is still stored.
            if (SCR_BagContentMgr.f_instance != null)
            {
                SCR_BagContentMgr.f_instance.UpdateItemShowList();
            }

            // Lets each listed player refresh item displays now that bag counts exist.
            for (int i = 0; i < CSInitIntegral.f_lstPlayerInfo.Count; i++)
            {
                CSInitIntegral.f_lstPlayerInfo[i].RefreshItemInfo();
            }
        }


        /// <summary>
        /// Set by InitHeroDataEnd and reset only by ClearData. Nothing in the Begin calls clears
        /// it.
        /// </summary>
        public static bool f_bIsInitHeroStageDataEnd
        {
            get { return m_bIsInitHeroStageDataEnd; }
        }

        /// <summary>
        /// Set by InitHeroEquipInlayMsgEnd and reset only by ClearData.
        /// </summary>
        public static bool f_bIsInitHeroEquipInlayEnd
        {
            get { return m_bIsInitHeroEquipInlayEnd; }
        }


        /// <summary>
        /// Set at the start of InitPlayerBagEnd and reset only by ClearData.
        /// </summary>
        public static bool f_bIsInitPlayerBagEnd
        {
            get { return m_bIsInitPlayerBagEnd; }
        }


        //是否已经获取玩家所有英雄阶段信息
        private static bool m_bIsInitHeroStageDataEnd = false;
        private static bool m_bIsInitHeroEquipInlayEnd = false;

        //是否已经获取玩家背包信息
        private static bool m_bIsInitPlayerBagEnd = false;

        //已解锁的英雄名字，通过,拆分开
        private static string m_sAllUnlockedHeroNameStr = "";

        //英雄装备栏数据
        private static Dictionary<string, Dictionary<int, string>> m_HeroEquipInlayData = new Dictionary<string, Dictionary<int, string>>();

        //背包格子数据
        private static Dictionary<int, int> m_BagGridItemType = new Dictionary<int, int>();
        private static Dictionary<int, string> m_BagGridItemName = new Dictionary<int, string>();
        private static Dictionary<int, int> m_BagGridItemCount = new Dictionary<int, int>();

        //物品类型个数
        private static Dictionary<string, int> m_BagItemCountData = new Dictionary<string, int>();



        //英雄镶嵌信息
        public static Dictionary<int, string> GetHeroEquipInlayMsg(string sHeroName)
        {
            if (m_HeroEquipInlayData.ContainsKey(sHeroName))
            {
                // Returns the stored dictionary itself, so changes a caller makes show up in later
                // lookups. Returns null when the hero has no inlay entry.
                return m_HeroEquipInlayData[sHeroName];
            }
            return null;
        }


        //删除英雄镶嵌信息
        public static void DelHeroEquipInlayMsg(string sHeroName)
        {
            if (m_HeroEquipInlayData.ContainsKey(sHeroName))
            {
                // After removal, RetEquipInlayState is false for every part of this hero until new
                // inlay entries arrive.
                m_HeroEquipInlayData.Remove(sHeroName);
            }
        }



        //返回是否已经镶嵌
        public static bool RetEquipInlayState(string sHeroName, int uInlayPart)
        {
            // The hero is checked first, and && stops there, so an unknown hero returns false
            // instead of throwing KeyNotFoundException.
            if (m_HeroEquipInlayData.ContainsKey(sHeroName) && m_HeroEquipInlayData[sHeroName].ContainsKey(uInlayPart))
            {
                return true;
            }

            return false;
        }

        public static int GetBagItemCount(string sItemName)
        {
            if (m_BagItemCountData.ContainsKey(sItemName))
            {
                return m_BagItemCountData[sItemName];
            }
            // An item never seen in the bag counts as 0, the same as an item whose last count was
            // 0.
            return 0;
        }


        public static void ClearData()
        {
           
            m_bIsInitHeroStageDataEnd = false;
            m_bIsInitHeroEquipInlayEnd = false;

            //是否已经获取玩家背包信息
            m_bIsInitPlayerBagEnd = false;

            //已解锁的英雄名字，通过,拆分开
            m_sAllUnlockedHeroNameStr = "";

            //英雄装备栏数据
            if(m_HeroEquipInlayData!=null)
                m_HeroEquipInlayData.Clear();

            //背包格子数据
            if (m_BagGridItemType != null)
                m_BagGridItemType.Clear();
            if (m_BagGridItemName != null)
                m_BagGridItemName.Clear();
            if (m_BagGridItemCount != null)
                m_BagGridItemCount.Clear();

            //物品类型个数
            if (m_BagItemCountData != null)
                m_BagItemCountData.Clear();

        }

    }









    /// <summary>
    /// Caches, per role and then per effect name, the first size value passed in. Later callers get
    /// back the starting size rather than the current one.
    /// </summary>
    class CSSqlEffectInitData
    {
        public static Dictionary<string, Dictionary<string, float>> m_StartSizeData = new Dictionary<string, Dictionary<string, float>>();

        /// <summary>
        /// The first call for a role and effect stores num. Later calls return that stored value
        /// and ignore num.
        /// </summary>
        public static float GetInitSize(string sRoleName, string sEffectName, float num)
        {
            if (!m_StartSizeData.ContainsKey(sRoleName))
            {
                Dictionary<string, float> dicEffectName = new Dictionary<string, float>();
                m_StartSizeData[sRoleName] = dicEffectName;
            }
            if (!m_StartSizeData[sRoleName].ContainsKey(sEffectName))
            {
                m_StartSizeData[sRoleName][sEffectName] = num;
            }
            // Example: GetInitSize("r", "e", 2) stores and returns 2. A later GetInitSize("r",
            // "e", 5) still returns 2.
            return m_StartSizeData[sRoleName][sEffectName];
        }
    }


    /// <summary>
    /// Keeps the server's equip and rune inlay state for each hero and part, used for guidance.
    /// RetEquipState and RetRuneState turn these states into codes.
    /// </summary>
    public class CSInitEquipMsgGuide
    {
        //*service返回的数据{RoleName/<uPart/true:复杂/false:简单>}
        private static Dictionary<string, Dictionary<int, bool>> m_equipMsgGuide = new Dictionary<string, Dictionary<int, bool>>();


        //*service返回的数据{RoleName/<uPart/true:可镶嵌>}
        private static Dictionary<string, Dictionary<int, int>> m_runeMsgGuide = new Dictionary<string, Dictionary<int, int>>();

        /// <summary>
        /// 能够为引导所用
        /// </summary>
        private static bool m_bIsCanInlay = true;

        /// <summary>
        /// Inlay stays unavailable for guidance while a new equip-guide batch is arriving.
        /// </summary>
        public static void InitEquipMsgGuideBegin()
        {
            m_bIsCanInlay = false;
            // Clearing at Begin means a part missing from the new batch reads as 0 in
            // RetEquipState. Stale entries from an earlier batch are not kept.
            m_equipMsgGuide.Clear();
        }
        public static void InitEquipMsgGuide(string sHeroName, int uPart,bool bIsComplex)
        {
            if (!m_equipMsgGuide.ContainsKey(sHeroName))
            {
                m_equipMsgGuide[sHeroName] = new Dictionary<int, bool>();
            }

            // True means complex inlay, false means simple.
            m_equipMsgGuide[sHeroName][uPart] = bIsComplex;

        }
        public static void InitEquipMsgGuideEnd()
        {
            // Inlay is enabled again before the notices below go out, so the code they reach sees
            // f_bIsCanInlay as true.
            m_bIsCanInlay = true;
            CSDll2Unity.CanUpdateHeroMainData();
            CSHeroMain.RetCanEquip();
            
        }

        public static bool f_bIsCanInlay
        {
            get { return m_bIsCanInlay; }
            // The public setter lets other code change the flag outside a Begin/End batch.
            set { m_bIsCanInlay = value; }
        }


        public static Dictionary<string, Dictionary<int, bool>> f_equipMsgGuideData
        {
            get { return m_equipMsgGuide; }
        }

        /// 返回镶嵌状态:1不可镶嵌2可镶嵌简单3可镶嵌复杂
        public static int RetEquipState(string sHeroName, int uPart)
        {
            // Stays 0 when the hero or the part has no guide entry. This is a value outside the 1
            // to 3 codes.
            int uState = 0;
            if (m_equipMsgGuide.ContainsKey(sHeroName) && m_equipMsgGuide[sHeroName].ContainsKey(uPart))
            {
                // The advance config key uses the hero's stage.
                int uCurHeroStage = CSHeroData.GetHeroData(sHeroName).f_uHeroStage; 
                // Chain of lookups: the advance config key is name_stage, for example hero "x" at
                // stage 2 gives "x_2". That entry names the item needed for this part, and the
                // item config gives the hero level it requires.
                int heroLevel = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(sHeroName + "_" + uCurHeroStage).GetNeedItemName(uPart)).f_uNeedLevel;

                // A simple (false) entry depends on the level check. A complex (true) entry skips
                // it and is always reported as complex-can-inlay.
                if (!m_equipMsgGuide[sHeroName][uPart])
                {
                    // A hero level equal to the item's required level is enough.
                    if (CSHeroData.GetHeroData(sHeroName).f_uCurHeroLevel >= heroLevel)
                    {
                        uState = (int)InlayState.eIsSimpleCanInlay;
                    }
                    else
                    {
                        uState = (int)InlayState.eIsUncanInlay;
                    }
                }
                else
                {
                    uState = (int)InlayState.eIsComplexCanInlay;
                }
            }
            return uState;
        }

        public static void InitRuneMsgGuideBegin()
        {
            // A new rune batch replaces the old one whole, so parts not resent read as 0
            // afterwards.
            m_runeMsgGuide.Clear();
        }
        public static void InitRuneMsgGuide(string sHeroName, int uPart, int uInplayState)
        {
            if (!m_runeMsgGuide.ContainsKey(sHeroName))
            {
                m_runeMsgGuide[sHeroName] = new Dictionary<int, int>();
            }

            // The state is stored exactly as sent, and RetRuneState returns it unchanged.
            m_runeMsgGuide[sHeroName][uPart] = uInplayState;

        }
        /// <summary>
        /// Does nothing. Unlike the equip guide, the rune data has no completion flag.
        /// </summary>
        public static void InitRuneMsgGuideEnd()
        {
           
        }

        /// <summary>
        /// Returns 0 for an unknown hero or a part the hero has no state for.
        /// </summary>
        public static int RetRuneState(string sHeroName, int uPart)
        {
            // The hero is checked first and || stops there, so an unknown hero returns 0 without
            // indexing into its part table.
            if (!m_runeMsgGuide.ContainsKey(sHeroName) || !m_runeMsgGuide[sHeroName].ContainsKey(uPart))
            {
                return 0;
            }

            return m_runeMsgGuide[sHeroName][uPart];
        }

        /// <summary>
        /// Empties both guide tables but leaves m_bIsCanInlay as it is.
        /// </summary>
        public static void ClearData()
        {
            if (m_equipMsgGuide != null)
            {
                m_equipMsgGuide.Clear();
            }
            if (m_runeMsgGuide != null)
            {
                m_runeMsgGuide.Clear();
            }
        }
    }
}
