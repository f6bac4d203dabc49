/*
 * Building stats table that the static constructor loads once into a dictionary keyed by 建筑名.
 * Every numeric column is parsed during load, so one bad cell throws there and the class fails on
 * every later use, unlike CSBuffCfg, which parses on read. The attack rule, impact and audio names
 * are kept raw for other code to resolve.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 建筑：模型、体积、攻防数值和受击声音
    /// </summary>
    public class CSBuildingCfg
    {
        private string m_sKey;
        private string m_sPrefabName;
        private float m_fModelScale;
        private float m_fHeight;
        private float m_fRadius;
        private float m_fHP;
        private float m_fATK;
        /// <summary>
        /// 攻击间隔 and 视野 are parsed as integers while the ranges are floats, so a cell like "3.5"
        /// loads for 攻击距离 but throws for 视野.
        /// </summary>
        private int m_uAttackCD;
        private int m_uViewRange;
        private float m_fAttackRange;
        private float m_fHurtRange;
        /// <summary>
        /// If this name is passed to CSAttackRuleFactory.CreateAttackRule and has no matching case
        /// there, the result is the plain CSBaseAttackRule.
        /// </summary>
        private string m_sAttackRule;
        /// <summary>
        /// Kept as one raw string; any splitting into several impacts happens outside this class.
        /// </summary>
        private string m_sAttackImpacts;
        /// <summary>
        /// Stored even when empty, and this class supplies no default sound.
        /// </summary>
        private string m_sSufferAudio;

        private static Dictionary<string, CSBuildingCfg> m_dictTextData = new Dictionary<string, CSBuildingCfg>();

        static CSBuildingCfg()
        {
            Load("Fight/Fort/BuildingCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBuildingCfg info = new CSBuildingCfg();
                info.m_sKey = oneRecord["建筑名"];
                info.m_sPrefabName = oneRecord["预制体"];
                // float.Parse uses the current culture's decimal separator, so a file written with
                // '.' must be read under a culture that accepts it.
                info.m_fModelScale = float.Parse(oneRecord["模型缩放"]);
                info.m_fHeight = float.Parse(oneRecord["高度"]);
                info.m_fRadius = float.Parse(oneRecord["半径"]);
                // HP and ATK are stored as read, and no scaling by a field's fort coefficients
                // happens here.
                info.m_fHP = float.Parse(oneRecord["血量"]);
                info.m_fATK = float.Parse(oneRecord["攻击"]);
                info.m_uAttackCD = int.Parse(oneRecord["攻击间隔"]);
                info.m_uViewRange = int.Parse(oneRecord["视野"]);
                info.m_fAttackRange = float.Parse(oneRecord["攻击距离"]);
                info.m_fHurtRange = float.Parse(oneRecord["伤害范围"]);
                info.m_sAttackRule = oneRecord["攻击规则"];
                info.m_sAttackImpacts = oneRecord["攻击效果"];
                info.m_sSufferAudio = oneRecord["受击声音"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sPrefabName
        {
            get { return m_sPrefabName; }
        }

        public float f_fModelScale
        {
            get { return m_fModelScale; }
        }

        public float f_fHeight
        {
            get { return m_fHeight; }
        }

        public float f_fRadius
        {
            get { return m_fRadius; }
        }

        public float f_fHP
        {
            get { return m_fHP; }
        }

        public float f_fATK
        {
            get { return m_fATK; }
        }

        public int f_uAttackCD
        {
            get { return m_uAttackCD; }
        }

        public int f_uViewRange
        {
            get { return m_uViewRange; }
        }

        public float f_fAttackRange
        {
            get { return m_fAttackRange; }
        }

        public float f_fHurtRange
        {
            get { return m_fHurtRange; }
        }

        public string f_sAttackRule
        {
            get { return m_sAttackRule; }
        }

        public string f_sAttackImpacts
        {
            get { return m_sAttackImpacts; }
        }

        public string f_sSufferAudio
        {
            get { return m_sSufferAudio; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBuildingCfg GetData(string key)
        {
            // An exact ordinal match on 建筑名, so stray spaces in the caller's key count as a miss.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/Fort/BuildingCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
