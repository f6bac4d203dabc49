/*
 * Loads hero radar-chart stats from a text config into a static table keyed by name, and serves
 * them through read-only getters. The static constructor loads the default hero file the first
 * time the type is used, so GetData needs no setup before it. Load can be called again with
 * another file to add rows or overwrite rows of the same name.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;
namespace GameLogic.Config
{
    /// <summary>
    /// Radar chart values per hero, with a current value and a maximum for each of five stats.
    /// </summary>
    class CSRadarPropertyCfg
    {
        string m_sName;                 //属性名   
        float m_fCurAttackPower;        //攻击能力
        float m_fMaxAttackPower;        //攻击能力最大值
        float m_fCurLifeValue;          //生命能力
        float m_fMaxLifeValue;          //生命最大值
        float m_fCurAttackRange;        //射程
        float m_fMaxAttackRange;        //射程最大值
        float m_fCurHurtRange;          //伤害范围
        float m_fMaxHurtRange;          //伤害范围值
        float m_fCurMoveSpeed;          //移动速度
        float m_fMaxMoveSpeed;          //移动速度最大值

        /// <summary>
        /// The key is the row name. A repeated name keeps the last row.
        /// </summary>
        private static Dictionary<string, CSRadarPropertyCfg> m_dictTextData = new Dictionary<string, CSRadarPropertyCfg>();

		/// <summary>
		/// Runs once, before the first use of any static member, so an explicit Load call also
		/// loads the default file first. If this load throws, later uses of the type throw
		/// TypeInitializationException.
		/// </summary>
		static CSRadarPropertyCfg()
		{
            Load("Hero/RadarPropertyCfg");
		}

        public static void Load(string fileName)
        {
            // Each list entry is read as one row and indexed by column name.
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);

            // Row 0 is skipped, so only rows from index 1 on become entries. An empty or one-row
            // result adds nothing.
            for (int i = 1; i < data.Count; ++i)
            {
                CSRadarPropertyCfg cfg = new CSRadarPropertyCfg();

                cfg.m_sName = data[i]["名字"];
                // float.Parse follows the current culture. A missing column or an unparsable value
                // throws and ends the load, but rows stored before it stay in the table.
                cfg.m_fCurAttackPower = float.Parse(data[i]["攻击能力"]);
                cfg.m_fMaxAttackPower = float.Parse(data[i]["最大攻击能力"]);
                cfg.m_fCurLifeValue = float.Parse(data[i]["生命值"]);
                cfg.m_fMaxLifeValue = float.Parse(data[i]["最大生命值"]);
                cfg.m_fCurMoveSpeed = float.Parse(data[i]["移速"]);
                cfg.m_fMaxMoveSpeed = float.Parse(data[i]["最大移速值"]);
                cfg.m_fCurAttackRange = float.Parse(data[i]["射程"]);
                cfg.m_fMaxAttackRange = float.Parse(data[i]["最大射程值"]);
                cfg.m_fCurHurtRange = float.Parse(data[i]["伤害范围"]);
                cfg.m_fMaxHurtRange = float.Parse(data[i]["最大伤害范围值"]);

                // Indexer assignment, unlike Add, does not throw on a repeated name.
                m_dictTextData[cfg.m_sName] = cfg;
            }
        }


        /// <summary>
        /// Throws KeyNotFoundException for an unknown name.
        /// </summary>
        public static CSRadarPropertyCfg GetData(string sName)
        {
            return m_dictTextData[sName];
        }

        /// <summary>
        /// The fields are set only in Load, so these getters expose the values read from the file.
        /// </summary>
        public float f_fCurAttackPower
        {
            get { return m_fCurAttackPower; }
        }
        public float f_fMaxAttackPower
        {
            get { return m_fMaxAttackPower; }
        }
        public float f_fCurAttackRange
        {
            get { return m_fCurAttackRange; }
        }
        public float f_fMaxAttackRange
        {
            get { return m_fMaxAttackRange; }
        }
        public float f_fCurLifeValue
        {
            get { return m_fCurLifeValue; }
        }
        public float f_fMaxLifeValue
        {
            get { return m_fMaxLifeValue; }
        }
        public float f_fCurHurtRange
        {
            get { return m_fCurHurtRange; }
        }
        public float f_fMaxHurtRange
        {
            get { return m_fMaxHurtRange; }
        }
        public float f_fCurMoveSpeed
        {
            get { return m_fCurMoveSpeed; }
        }
        public float f_fMaxMoveSpeed
        {
            get { return m_fMaxMoveSpeed; }
        }
	}
}
