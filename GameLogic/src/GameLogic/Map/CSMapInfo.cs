/*
 * Static store of the player's dungeon progress for the map screens. Cleared levels arrive as a
 * comma-separated string. RetChapIsUnlocked and SplitFinishCustomsPass keep it in
 * m_sFinishCustomsPass and sort each level's field ID into lists by substring.
 * SplitFinishCustomsPass also finds the last cleared tournament and tournament-elite levels and
 * reports chapter progress to their managers; those names then answer RetIsCompleteField and
 * RetIsUnlockedField. RetUnlockState rescans the stored string for a level's predecessor. Elite
 * completion counts sit in a dictionary keyed by field ID, and jump target, field type and chapter
 * are kept for SCR_ShiftBtn calls.
 */
using System;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Guide;
using GameLogic.Scene;
using GameLogic.Rpc;
using GameLogic.InitData;

namespace GameLogic.Map
{
    public class CSMapInfo
    {
        /// <summary>
        /// Starts at -1 until a value is set through f_uEliteCount.
        /// </summary>
        private static int ms_uEliteCount = -1;//精英副本剩余次数
        /// <summary>
        /// Set by SetComplexSkipInfo and passed along by RetComplexChapInfo and SweepAnimationEnd.
        /// </summary>
        private static string m_sSkipFbName = "";//跳转副本名字
        /// <summary>
        /// Set by RetLevelSceneType; SplitFinishCustomsPass updates ms_sNormalLastFieldName only
        /// when this is empty, "主线普通" or "主线精英".
        /// </summary>
        private static string m_sFieldType = "";//副本类型
        public static string ms_sNormalLastFieldName;
        public static bool ms_bNormalChapLastField;

        /// <summary>
        /// Each list holds field IDs in the order of the cleared-level string, so the last entry is
        /// the most recent clear of that kind.
        /// </summary>
        private static List<string> ms_lstNormalLevel = new List<string>();
        private static List<string> ms_lstAntiLevel = new List<string>();
        private static List<string> ms_lstTournamentLevel = new List<string>();
        private static List<string> ms_lstTourEliteLevel = new List<string>();

        /// <summary>
        /// Keyed by field ID, not by the raw names used in the save string.
        /// </summary>
        private static Dictionary<string, int> m_dicEliteCountData = new Dictionary<string, int>();//精英副本完成次数
        private static int m_uChapter = 0;
        private static int m_uSkipChapter = 0;
        /// <summary>
        /// Set only when SplitFinishCustomsPass finds entries of that kind; read by
        /// RetIsCompleteField and RetIsUnlockedField.
        /// </summary>
        private static string m_sLastTournamentName;
        private static string m_sLastTourEliteName;

        private static string m_sFinishCustomsPass;

        #region 初始化精英副本完成次数
        /// <summary>
        /// Input is comma-separated "name*count" entries, where each name becomes a field ID. The
        /// first entry for an ID wins and earlier data is not cleared. Example: "a*3,b*1" stores 3
        /// and 1. Int32.Parse throws on a non-numeric count, and an entry without '*' throws an
        /// index exception.
        /// </summary>
        public static void InitEliteCountData(string sData)
        {
            if (sData.Length > 0)
            {
                string[] arrCompleteCount = sData.Split(',');
                for(int i=0;i < arrCompleteCount.Length; i++)
                {
                    string[] arrItemCount = arrCompleteCount[i].Split('*');
                    string sLevelID = CSBattlefieldSceneCfg.GetFieldID(arrItemCount[0]);
                    if(!m_dicEliteCountData.ContainsKey(sLevelID))
                    {
                        m_dicEliteCountData.Add(sLevelID, Int32.Parse(arrItemCount[1]));
                    }
                }
            }
        }
        #endregion
        #region 设置某个 精英副本 完成次数
        /// <summary>
        /// Inserts or overwrites the count for the ID.
        /// </summary>
        public static void SetEliteCountData(string sLevelID, int uCount)
        {
            if (m_dicEliteCountData.ContainsKey(sLevelID))
            {
                m_dicEliteCountData[sLevelID] = uCount;
            }
            else
            {
                m_dicEliteCountData.Add(sLevelID, uCount);
            }
        }
        #endregion
        #region 清空精英副本数据

        public static void ResetEliteCountData()
        {
            m_dicEliteCountData.Clear();
        }
        #endregion
        #region 获得精英完成次数
        /// <summary>
        /// Returns 0 for an ID with no recorded count.
        /// </summary>
        public static int GetEliteCompleteCount(string sLevelID)
        {
            int uCount = 0;
            if (m_dicEliteCountData.ContainsKey(sLevelID))
            {
                uCount = m_dicEliteCountData[sLevelID];
            }
            return uCount;
        }
        #endregion
        public static int f_uEliteCount
        {
            get { return ms_uEliteCount; }
            set { ms_uEliteCount = value; }
        }
        #region 返回副本描述
        /// <summary>
        /// 返回副本描述
        /// </summary>
        /// 日期：2018-2-8
        /// <param name="uChapter"></param>
        public static void ReturnSetMapDesc(int uChapter)
        {
            m_uChapter = uChapter;
            int uCurFinishCount = 0;
            int uMaxFinishCount = RetChapterLevelCount(m_uChapter);
            string sDescription = CSChapterCfg.GetData(m_uChapter).f_sDescription;
            // With no cleared normal levels the finish count stays 0. Otherwise the chapter of the
            // last cleared level is the reference, moved one ahead when RetComleteNewLevelCount
            // returns 0. Earlier chapters report all levels done, later ones 0, and the same
            // chapter asks RetComleteLevelCount. Example: reference chapter 3 shows chapter 2 as
            // max/max and chapter 4 as 0/max.
            int uNormalCount = ms_lstNormalLevel.Count;
            if (uNormalCount > 0)
            {
                int uLastChapter = CSBattlefieldSceneCfg.GetData(ms_lstNormalLevel[uNormalCount - 1]).f_uChapter;
                int uComplexFinish = CSChapterCfg.RetComleteNewLevelCount(uLastChapter, ms_lstNormalLevel.Count);
                uLastChapter = (uComplexFinish == 0) ? (uLastChapter + 1) : uLastChapter;
                if (m_uChapter < uLastChapter)
                {
                    uCurFinishCount = uMaxFinishCount;
                }
                else if (m_uChapter > uLastChapter)
                {
                    uCurFinishCount = 0;
                }
                else
                {
                    uCurFinishCount = CSChapterCfg.RetComleteLevelCount(m_uChapter, uNormalCount);
                }
            }
                // Sent even when the level list is empty.
                CSDll2Unity.SetMapDesc(sDescription, uCurFinishCount, uMaxFinishCount);
        }
        #endregion
        #region 获得章节副本总数
        public static int RetChapterLevelCount(int uChapter)
        {
            // Requires a chapter config for the given number.
            return CSChapterCfg.GetData(uChapter).f_uChapterLevelCount;
        }
        #endregion

       /// <summary>
        /// 跳转副本信息记录
        /// </summary>
        /// 日期:2017-5-3
        public static void SetComplexSkipInfo(int uChapter, string sFbName)
        {
            m_uSkipChapter = uChapter;
            m_sSkipFbName = sFbName;
        }

        #region 判断玩家是否解锁

        /// <summary>
        /// 获得解锁
        /// </summary>
        /// 日期:2017-5-11
        public static void RetChapIsUnlocked(string sFinishCustomsPass)
        {
            // Keeps the raw string for RetUnlockState, then sorts field IDs by substring; "竞技精英"
            // is tested before "精英" because an ID containing the first also contains the second.
            m_sFinishCustomsPass = sFinishCustomsPass;
            ms_lstAntiLevel.Clear();
            ms_lstNormalLevel.Clear();
            if (sFinishCustomsPass != "")
            {
                string[] arrLevelName = sFinishCustomsPass.Split(',');
                string sFieldName;
                foreach (var name in arrLevelName)
                {
                    sFieldName = CSBattlefieldSceneCfg.GetFieldID(name);
                    if (sFieldName.Contains("普通"))
                    {
                        ms_lstTournamentLevel.Add(sFieldName);
                    }
                    else if (sFieldName.Contains("竞技精英"))
                    {
                        ms_lstTourEliteLevel.Add(sFieldName);
                    }
                    else if (sFieldName.Contains("精英"))
                    {
                        ms_lstNormalLevel.Add(sFieldName);
                    }
                }
            }
        }

        /// <summary>
        /// 获得副本解锁状态
        /// </summary>
        /// 日期:2017-5-9
        public static void GetChapUnlockedState(UnityEngine.GameObject obj,string sFbName)
        {
            bool bIsUnLocked = false;
            // These three activity kinds are gated by CSActionOpen instead of level progress.
            if (sFbName.Contains("NewGamingType") || sFbName.Contains("threeMinutes") || sFbName.Contains("FightGoldHill"))
            {
                bIsUnLocked = CSActionOpen.IsOpenAction(sFbName);
            }
            else
            {
                bIsUnLocked = RetUnlockState(sFbName);
            }
            CSDll2Unity.RetChapIsUnlocked(obj, bIsUnLocked);
        }
        public static bool RetUnlockState(string sFbName)
        {
            // A level with no predecessor is unlocked. Otherwise it is unlocked when the
            // predecessor's f_sFieldIndex matches one of the raw cleared names, not a field ID.
            bool bState = false;
            string sPreFieldID = CSBattlefieldSceneCfg.GetPreFieldID(sFbName);
            if (sPreFieldID == "")
            {
                bState = true;
            }
            else
            {
                string sPreIndex = CSBattlefieldSceneCfg.GetData(sPreFieldID).f_sFieldIndex;
                if (m_sFinishCustomsPass != "")
                {
                    string[] arrLevelName = m_sFinishCustomsPass.Split(',');
                    foreach (var name in arrLevelName)
                    {
                        if (name == sPreIndex)
                        {
                            bState = true;
                            break;
                        }
                    }
                }
            }
            return bState;
        }

        #endregion

        /// <summary>
        /// 检查副本通关状态
        /// </summary>
        /// 日期：2018-3-4
        /// <param name="sFinishCustomsPass"></param>
        public static void SplitFinishCustomsPass(string sFinishCustomsPass)
        {
            m_sFinishCustomsPass = sFinishCustomsPass;
            ms_sNormalLastFieldName = "";
            ms_bNormalChapLastField = false;
            string sNormalLastFieldName = "";
            string sEliteLastFieldName = "";
            // Defaults of chapter 1 and -1; a kind with no cleared levels ends with completion 0.
            int uNormalLastChapter = 1;
            int uEliteLastChapter = 1;
            int uNormalComep = -1;
            int uEliteComep = -1;

            ms_lstAntiLevel.Clear();
            ms_lstNormalLevel.Clear();
            ms_lstTournamentLevel.Clear();
            ms_lstTourEliteLevel.Clear();

            if (sFinishCustomsPass != "")
            {
                string[] arrPassName = sFinishCustomsPass.Split(',');
                foreach (var name in arrPassName)
                {
                    string sFieldName = CSBattlefieldSceneCfg.GetFieldID(name);
                    if (sFieldName.Contains("普通"))
                    {
                        ms_lstTournamentLevel.Add(sFieldName);
                    }
                    else if (sFieldName.Contains("竞技精英"))
                    {
                        ms_lstTourEliteLevel.Add(sFieldName);
                    }
                    else if (sFieldName.Contains("精英"))
                    {
                        ms_lstNormalLevel.Add(sFieldName);
                    }
                }

                int uNormalCount = ms_lstNormalLevel.Count;
                int uAntiCount = ms_lstAntiLevel.Count;
                int uTourCount = ms_lstTournamentLevel.Count;
                int uTourEliteCount = ms_lstTourEliteLevel.Count;
                if (uTourCount > 0)
                {
                    m_sLastTournamentName = ms_lstTournamentLevel[uTourCount - 1];
                    for (int i = 0; i < uTourCount - 1; i++)
                    {
                        string str = ms_lstTournamentLevel[i] + ",";
                        sNormalLastFieldName += str;
                    }

                    sNormalLastFieldName += m_sLastTournamentName;
                    // Progress is measured in the chapter of the last cleared level. A 0 from
                    // RetComleteLevelCount on the final chapter becomes that chapter's full level
                    // count; on other chapters it moves progress to the next chapter. Example:
                    // last clear in chapter 2 of 5 with result 0 reports chapter 3 with 0.
                    uNormalLastChapter = CSBattlefieldSceneCfg.GetData(m_sLastTournamentName).f_uChapter;
                    uNormalComep = CSTournamentMapCfg.RetComleteLevelCount(uNormalLastChapter, uTourCount);
                    if (uNormalComep == 0)
                    {
                        if (uNormalLastChapter == CSTournamentMapCfg.RetChapterSum())
                        {
                            uNormalComep = CSTournamentMapCfg.GetData(uNormalLastChapter).f_uChapterLevelCount;
                        }
                        else
                        {
                            uNormalLastChapter++;
                        }
                        // True only when that rollover happened and the current scene is the last
                        // cleared tournament level.
                        bool bIsCom = CSSceneMgr.f_sCurFieldId == m_sLastTournamentName? true : false;
                        ms_bNormalChapLastField = bIsCom;

                    }
                    // Other field types leave ms_sNormalLastFieldName empty, as reset at the
                    // start.
                    if (m_sFieldType == "" || m_sFieldType == "主线普通" || m_sFieldType == "主线精英")
                    {
                        ms_sNormalLastFieldName = m_sLastTournamentName;
                    }
                }
                else
                {
                    uNormalComep = 0;
                }

                if (uTourEliteCount > 0)
                {
                    m_sLastTourEliteName = ms_lstTourEliteLevel[uTourEliteCount - 1];
                    for (int i = 0; i < uTourEliteCount - 1; i++)
                    {
                        string str = ms_lstTourEliteLevel[i] + ",";
                        sEliteLastFieldName += str;
                    }
                    sEliteLastFieldName += m_sLastTourEliteName;

                    uEliteLastChapter = CSBattlefieldSceneCfg.GetData(m_sLastTourEliteName).f_uChapter;
                    // Same chapter rollover as above, using the tournament-elite configs.
                    uEliteComep = CSTournamentEliteMapCfg.RetComleteLevelCount(uEliteLastChapter, uTourEliteCount);
                    if (uEliteComep == 0)
                    {
                        if (uEliteLastChapter == CSTournamentEliteMapCfg.RetChapterSum())
                        {
                            uEliteComep = CSTournamentEliteMapCfg.GetData(uEliteLastChapter).f_uChapterLevelCount;
                        }
                        else
                        {
                            uEliteLastChapter++;
                        }
                    }
                }
                else
                {
                    uEliteComep = 0;
                }
            }
            else
            {
                uNormalComep = 0;
                uEliteComep = 0;
            }
            #region 给客户端发信息
            // Each manager is notified only if its instance exists; the chapter and completion
            // values are computed either way.
            if (SCR_TournamentChapMgr.f_instance != null)
            {
                SCR_TournamentChapMgr.f_instance.ReturnFinishNormalLevel(uNormalLastChapter, uNormalComep);
            }

            if (SCR_TournamentEliteChapMgr.f_instance != null)
            {
                SCR_TournamentEliteChapMgr.f_instance.ReturnFinishEliteLevel(uEliteLastChapter,uEliteComep);
            }
            #endregion
        }

        /// <summary>
        /// 初始化最后可进入的副本名
        /// </summary>
        /// 日期：2017-9-20
        /// <param name="sFinishCustomsPass"></param>
        public static void InitNormalLastFieldName(string sFinishCustomsPass)
        {
            // Takes the last field ID containing "普通" in string order, and leaves the name empty
            // when there is none.
            List<string> arrLevelName = new List<string>();
            ms_sNormalLastFieldName = "";
            if (sFinishCustomsPass != "")
            {
                string[] arrPassName = sFinishCustomsPass.Split(',');
                int uPassCount = 0;
                for (int i = 0; i < arrPassName.Length; i++)
                {
                    string sFieldName = CSBattlefieldSceneCfg.GetFieldID(arrPassName[i]);
                    if (sFieldName.Contains("普通"))
                    {
                        arrLevelName.Add(sFieldName);
                    }
                }
                uPassCount = arrLevelName.Count;
                if (uPassCount > 0)
                {
                    ms_sNormalLastFieldName = arrLevelName[uPassCount - 1];
                }
            }
        }
        /// <summary>
        /// 判断该副本是否是进度最后一个
        /// </summary>
        /// 日期：2018-1-4
        /// <param name="sFieldName"></param>
        /// <param name="sType"></param>
        /// <returns></returns>
        public static bool RetIsCompleteField(string sFieldName, string sType)
        {
            switch (sType)
            { 
                case "Normal":
                    // Any type other than "Normal" or "Elite" returns false.
                    return sFieldName == m_sLastTournamentName;
                case "Elite":
                    return sFieldName == m_sLastTourEliteName;
            }
            return false;

        }
        /// <summary>
        /// 判断该副本是否是解锁
        /// </summary>
        /// 日期:2018-1-4
        /// <param name="sFieldName"></param>
        /// <param name="sType"></param>
        /// <returns></returns>
        public static bool RetIsUnlockedField(string sFieldName, string sType)
        {
            switch (sType)
            {
                case "Normal":
                    // True only for the level whose predecessor is exactly the last cleared one of
                    // that type, so earlier cleared levels return false.
                    return m_sLastTournamentName == CSBattlefieldSceneCfg.GetPreFieldID(sFieldName);
                case "Elite":
                    return m_sLastTourEliteName == CSBattlefieldSceneCfg.GetPreFieldID(sFieldName);
            }
            return false;
        }

        #region 获得副本所属类型

        /// <summary>
        /// 跳转
        /// </summary>
        public static void RetComplexChapInfo(bool bFromHeroMain, string sHeroName, string sEquipName, int uNeedItemCount)
        {
            if (SCR_ShiftBtn.f_instance != null)
            {
                // Sends the jump chapter and name stored by SetComplexSkipInfo along with the
                // caller's values.
                SCR_ShiftBtn.f_instance.RetComplexChapInfo(m_uSkipChapter, m_sSkipFbName, bFromHeroMain, sHeroName, sEquipName, uNeedItemCount);
            }
        }
        /// <summary>
        /// 获得副本类型
        /// </summary>
        /// 日期：2017-9-2
        /// <param name="sType"></param>
        public static void RetLevelSceneType(string sType,int uFrom)
        {
            // Stored before forwarding, so SplitFinishCustomsPass sees the type even when
            // SCR_ShiftBtn has no instance.
            m_sFieldType = sType;
            if (SCR_ShiftBtn.f_instance != null)
            {
                SCR_ShiftBtn.f_instance.RetLevelSceneType(sType,uFrom);
            }
        }
        /// <summary>
        /// 扫荡结束
        /// </summary>
        /// 日期：2017-9-16
        public static void SweepAnimationEnd(Dictionary<string, int> dicAwardItem)
        {
            if (SCR_ShiftBtn.f_instance != null)
            {
                SCR_ShiftBtn.f_instance.SweepAnimantionEnd(m_sSkipFbName, dicAwardItem);
            }
        }
        #endregion
        /// <summary>
        ///清空精英副本完成次数
        /// </summary>
        /// 日期：2018-3-18
        public static void ClearData()
        {
            if (m_dicEliteCountData != null)
            {
                m_dicEliteCountData.Clear();
            }
        }
        /// <summary>
        /// GM命令
        /// </summary>
        /// <param name="str"></param>
        public static void GM_SetChapter(string str)
        {
            // Accepts "chapter,level" or "chapter" alone, which sends -1 as the level; "3,5" sends
            // 3 and 5. Int32.Parse throws on non-numeric parts.
            if (str.Contains(","))
            {
                string[] arrTextLevel = str.Split(',');

                int inChapter = Int32.Parse(arrTextLevel[0]);
                int inLevel = Int32.Parse(arrTextLevel[1]);
                CSGac2GasShellCall.GM_SetChapter(inChapter, inLevel);
            }
            else
            {
                CSGac2GasShellCall.GM_SetChapter(Int32.Parse(str), -1);
            }
        }
    }
}
