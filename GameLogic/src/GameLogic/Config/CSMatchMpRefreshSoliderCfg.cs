/*
 * Holds the enemy soldier refresh table, loaded once by the static constructor and grouped by 刷兵类型
 * into lists that keep file order. Each row carries timings (刷新时间, 预警时间, 魔法时间, 波次按钮时间), a warning
 * picture and text, a base level, a magic scale, and arrays of soldier names and weights.
 * GetDataByType filters a group by 刷新方式, GetSolidersList collects the group's distinct soldiers,
 * and GetSoliderWarnImg maps refresh times to warning pictures.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 敌方按魔法刷兵：按关卡的刷兵类型分组，刷新方式 1 为定时刷兵，2 为波次刷兵
    /// </summary>
    internal class CSMatchMpRefreshSoliderCfg
    {
        private string m_sRefreshSoliderType;
        private int m_uRefreshType;
        private float m_fResfreshTime;
        private float m_fWarnTime;
        private string m_sWarnImg;
        private string m_sWarnDes;
        private int m_uFortLevel;
        private float m_fMpTime;
        private float m_fMpScale;
        /// <summary>
        /// Split on ',' with no trimming, so "a, b" gives "a" and " b" as two different names.
        /// </summary>
        private string[] m_arrSoliderName;
        private float[] m_arrWeight;
        private float m_fWaveBtnTime;

        private static Dictionary<string, List<CSMatchMpRefreshSoliderCfg>> m_dictTextData = new Dictionary<string, List<CSMatchMpRefreshSoliderCfg>>();

        static CSMatchMpRefreshSoliderCfg()
        {
            Load("Scene/MatchMpRefreshSoliderCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSMatchMpRefreshSoliderCfg info = new CSMatchMpRefreshSoliderCfg();
                info.m_sRefreshSoliderType = oneRecord["刷兵类型"];
                info.m_uRefreshType = int.Parse(oneRecord["刷新方式"]);
                info.m_fResfreshTime = float.Parse(oneRecord["刷新时间"]);
                info.m_fWarnTime = float.Parse(oneRecord["预警时间"]);
                info.m_sWarnImg = oneRecord["预警图片"];
                info.m_sWarnDes = oneRecord["预警描述"];
                info.m_uFortLevel = int.Parse(oneRecord["基地等级"]);
                info.m_fMpTime = float.Parse(oneRecord["魔法时间"]);
                info.m_fMpScale = float.Parse(oneRecord["魔法系数"]);
                // An empty cell becomes an empty array. Without this check, Split would return one
                // empty string, and GetSolidersList would list it as a soldier.
                info.m_arrSoliderName = oneRecord["兵种"] == "" ? new string[0] : oneRecord["兵种"].Split(',');
                // Each piece is parsed with float.Parse, so "1,2.5" gives {1, 2.5}, while a stray
                // trailing comma throws on the empty piece.
                info.m_arrWeight = oneRecord["权重"] == "" ? new float[0] : System.Array.ConvertAll(oneRecord["权重"].Split(','), float.Parse);
                info.m_fWaveBtnTime = float.Parse(oneRecord["波次按钮时间"]);

                // Rows with the same key are appended in file order.
                if (!m_dictTextData.ContainsKey(info.m_sRefreshSoliderType))
                    m_dictTextData[info.m_sRefreshSoliderType] = new List<CSMatchMpRefreshSoliderCfg>();
                // Unlike the single-row tables, nothing is replaced here: two identical rows both
                // stay in the list.
                m_dictTextData[info.m_sRefreshSoliderType].Add(info);
            }
        }

        public int f_uRefreshType
        {
            get { return m_uRefreshType; }
        }

        public float f_fResfreshTime
        {
            get { return m_fResfreshTime; }
        }

        public float f_fWarnTime
        {
            get { return m_fWarnTime; }
        }

        public string f_sWarnImg
        {
            get { return m_sWarnImg; }
        }

        public string f_sWarnDes
        {
            get { return m_sWarnDes; }
        }

        public int f_uFortLevel
        {
            get { return m_uFortLevel; }
        }

        public float f_fMpTime
        {
            get { return m_fMpTime; }
        }

        public float f_fMpScale
        {
            get { return m_fMpScale; }
        }

        public string[] f_arrSoliderName
        {
            get { return m_arrSoliderName; }
        }

        public float[] f_arrWeight
        {
            get { return m_arrWeight; }
        }

        public float f_fWaveBtnTime
        {
            get { return m_fWaveBtnTime; }
        }

        /// <summary>
        /// The rows of a refresh type with the given 刷新方式, in file order; null when none.
        /// </summary>
        public static List<CSMatchMpRefreshSoliderCfg> GetDataByType(string sRefreshSoliderType, int uRefreshType)
        {
            if (!m_dictTextData.ContainsKey(sRefreshSoliderType))
            {
                return null;
            }
            // A new list is built on each call, so callers can change it without touching the
            // cached list; the row objects inside are still shared.
            List<CSMatchMpRefreshSoliderCfg> lstData = new List<CSMatchMpRefreshSoliderCfg>();
            List<CSMatchMpRefreshSoliderCfg> lstAll = m_dictTextData[sRefreshSoliderType];
            for (int i = 0; i < lstAll.Count; ++i)
            {
                if (lstAll[i].m_uRefreshType == uRefreshType)
                    lstData.Add(lstAll[i]);
            }
            // A known type with no row of the requested 刷新方式 also gives null rather than an empty
            // list. For example, a type that has only 刷新方式 1 rows returns null when asked for 2.
            return lstData.Count > 0 ? lstData : null;
        }

        /// <summary>
        /// Every soldier a refresh type (a field's 刷兵类型) may send, once each; null when it has no rows.
        /// </summary>
        public static List<string> GetSolidersList(string sRefreshSoliderType)
        {
            if (!m_dictTextData.ContainsKey(sRefreshSoliderType))
            {
                return null;
            }
            // Once the type exists, a list is always returned, and it is empty if none of the
            // type's rows names a soldier.
            List<string> lstSolider = new List<string>();
            List<CSMatchMpRefreshSoliderCfg> lstAll = m_dictTextData[sRefreshSoliderType];
            for (int i = 0; i < lstAll.Count; ++i)
            {
                for (int j = 0; j < lstAll[i].m_arrSoliderName.Length; ++j)
                {
                    // Contains keeps each name once, in first-seen order. For example, rows [a,b]
                    // and [b,c] give a, b, c.
                    if (!lstSolider.Contains(lstAll[i].m_arrSoliderName[j]))
                        lstSolider.Add(lstAll[i].m_arrSoliderName[j]);
                }
            }
            return lstSolider;
        }

        /// <summary>
        /// Refresh time to warning picture for the rows that show one (a picture other than ""
        /// or "无"); null when the type has no rows.
        /// </summary>
        public static Dictionary<float, string> GetSoliderWarnImg(string sRefreshSoliderType)
        {
            if (!m_dictTextData.ContainsKey(sRefreshSoliderType))
            {
                return null;
            }
            Dictionary<float, string> dicWarnImg = new Dictionary<float, string>();
            List<CSMatchMpRefreshSoliderCfg> lstAll = m_dictTextData[sRefreshSoliderType];
            for (int i = 0; i < lstAll.Count; ++i)
            {
                // Rows with the same 刷新时间 write the same key, so the later row's picture wins. The
                // result is empty when no row shows a picture.
                if (lstAll[i].m_sWarnImg.Length != 0 && lstAll[i].m_sWarnImg != "无")
                    dicWarnImg[lstAll[i].m_fResfreshTime] = lstAll[i].m_sWarnImg;
            }
            return dicWarnImg;
        }
    }
}
