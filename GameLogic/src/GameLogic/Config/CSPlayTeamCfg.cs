/*
 * Loads player team rows from "Fight/PlayTeamCfg" in the static constructor, keyed by the team
 * order number. The order numbers are also kept in a list in row order. Callers can iterate
 * f_sPlayerTeamOrderlst and look each number up with GetData, which returns null for a missing
 * number.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSPlayTeamCfg
    {
        int m_sPlayerTeamOrder;
        string m_sPlayerTeamName;

        //玩家头像贴图名字
        string m_fPlayerTeamSprite;

        //key为战队序号
        private static Dictionary<int, CSPlayTeamCfg> m_dictTextData = new Dictionary<int, CSPlayTeamCfg>();

        //战队序号
        private static List<int> m_sPlayerTeamOrderlst = new List<int>();

        static CSPlayTeamCfg()
        {
            Load("Fight/PlayTeamCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < data.Count; ++i)
            {
                CSPlayTeamCfg cfg = new CSPlayTeamCfg();
                // The order column must hold an integer, or int.Parse throws and loading stops.
                cfg.m_sPlayerTeamOrder = int.Parse(data[i]["战队序列"]);
                cfg.m_sPlayerTeamName = data[i]["战队名字"];
                cfg.m_fPlayerTeamSprite = data[i]["玩家贴图"];

                // Appended per row, so a repeated order number appears twice in the list while the
                // dictionary keeps only the last row.
                m_sPlayerTeamOrderlst.Add(cfg.m_sPlayerTeamOrder);

                m_dictTextData[cfg.m_sPlayerTeamOrder] = cfg;
            }
        }
        //战队序号
        public int f_sPlayerTeamOrder
        {
            get { return m_sPlayerTeamOrder; }
        }

        //战队名字
        public string f_sPlayerTeamName
        {
            get { return m_sPlayerTeamName; }
        }
        //战队序号列表
        public static List<int> f_sPlayerTeamOrderlst
        {
            get { return m_sPlayerTeamOrderlst; }
        }
        //玩家头像贴图名字
        public string f_fPlayerTeamSprite
        {
            get { return m_fPlayerTeamSprite; }
        }
        #region 获取数据

        /// <summary>
        /// Takes the team order number. A number not in the table gives null rather than throwing.
        /// </summary>
        public static CSPlayTeamCfg GetData(int sName)
        {
            if (!m_dictTextData.ContainsKey(sName))
            {
                return null;
            }

            return m_dictTextData[sName];
        }
        #endregion
    }
}
