/*
 * Loads the battlefield placement table once, on first use of the class, and groups its rows by
 * level ID. Each row gives a building or monster name, a side flag, a position and a facing angle.
 * GetData returns all rows of one level in file order.
 */
using System.Collections.Generic;

using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{ 
    /// <summary>
    /// 关卡配置(1个关卡对应多个数据)
    /// </summary>
    class CSBattlefieldCfg
    {
        /// <summary>
        /// The key is the level ID column, and each list keeps its rows in file order.
        /// </summary>
        static private Dictionary<string, List<CSBattlefieldCfg>> m_dictTextData;

        private string m_sFieldId;
        private string m_sBuildingName;
        private string m_sMonsterName;
        private bool m_bIsPlayer;
        private Vector3 m_vec3Pos;
        private float m_fAngle;

        static CSBattlefieldCfg()
        {
            m_dictTextData = new Dictionary<string, List<CSBattlefieldCfg>>();

            // The static constructor runs before the class is first used, so this default table is
            // read once.
            Load("Scene/BattlefieldCfg");
        }

        /// <summary>
        /// 读取TXT表
        /// </summary>
        /// <param name="fileName">文件名</param>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> row_list = CSCfgLoad.LoadTxtData(fileName);

            // Row 0 is skipped, and data is read from index 1 on.
            for (int i = 1; i < row_list.Count; i++)
            {
                CSBattlefieldCfg data = new CSBattlefieldCfg();

                data.m_sFieldId       = row_list[i]["关卡ID"];
                data.m_sBuildingName  = row_list[i]["建筑名称"];            
                data.m_sMonsterName   = row_list[i]["怪物名称"];
                // Only the exact text "1" counts as friendly; anything else, including an empty
                // cell, is false.
                data.m_bIsPlayer      = row_list[i]["是否友方"] == "1";     
                // float.Parse uses the current culture and throws on a malformed cell. During the
                // static constructor, that makes the whole type fail to initialise.
                float fX              = float.Parse(row_list[i]["坐标x"]);
                float fY              = float.Parse(row_list[i]["坐标y"]);
                float fZ              = float.Parse(row_list[i]["坐标z"]);
                data.m_vec3Pos        = new Vector3(fX, fY, fZ);
                data.m_fAngle         = float.Parse(row_list[i]["朝向角度"]);

                // Rows sharing a level ID are appended to one list. Calling Load again appends to
                // the existing lists instead of replacing them.
                if (!m_dictTextData.ContainsKey(data.m_sFieldId))
                {
                    m_dictTextData[data.m_sFieldId] = new List<CSBattlefieldCfg>();
                }

                m_dictTextData[data.m_sFieldId].Add(data);
            }
        }

        public static List<CSBattlefieldCfg> GetData(string sFieldId)
        {
            if (m_dictTextData.ContainsKey(sFieldId))
            {
                // The stored list itself is returned, so any change a caller makes shows up in
                // later lookups.
                return m_dictTextData[sFieldId];
            }

            Debug.Log("配置表Scene/BattlefieldCfg中缺少该行数据：" + sFieldId);
            // Unknown IDs log a message and return null, so callers must check the result.
            return null;
        }

        /// <summary>
        /// 建筑名称在本表配置好之后回到CmdLevelScene表中通过映射到下一个level场景的建筑名称
        /// </summary>
        public string f_sBuildingName
        {
            get{ return m_sBuildingName; }
        }

        public string f_sMonsterName
        {
            get { return m_sMonsterName; }
        }

        public bool f_bIsPlayer
        {
            get { return m_bIsPlayer; }
        }

        public Vector3 f_vec3Pos
        {
            get { return m_vec3Pos; }
        }

        public float f_fAngle
        {
            get { return m_fAngle; }
        }
    }
}
