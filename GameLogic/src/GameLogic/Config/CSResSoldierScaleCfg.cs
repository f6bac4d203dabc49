/*
 * Reads one row of scale and avoidance values per soldier name the first time the class is
 * touched, and serves them through read-only properties reached only via GetData. Every column is
 * read by its header name, so a missing column throws KeyNotFoundException, and a non-numeric cell
 * throws from float.Parse or int.Parse. Either failure stops the static constructor and leaves the
 * type unusable for the rest of the run. The values are stored as read; nothing here scales,
 * clamps or combines them.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 兵种模型的缩放、避让半径和各种特效缩放
    /// </summary>
    public class CSResSoldierScaleCfg
    {
        private string m_sKey;
        private float m_fModelScale;
        private float m_fModelScaleInMainCity;
        private float m_fSufferScale;
        private float m_fParticleScale;
        private float m_fBulletScale;
        private float m_fHeroDieScale;
        private float m_fXuanYunScale;
        private float m_fXueScale;
        private float m_fXueScaleOne;
        private float m_fXueScaleSecond;
        private float m_fDefenseShield;
        private float m_fGoldRingScale;
        private float m_fRvoRadius;
        private float m_fRvoHeight;
        /// <summary>
        /// This is the only integer among the avoidance settings, so a cell such as 3.5 fails
        /// int.Parse rather than being rounded.
        /// </summary>
        private int m_uStartNumToReduceRvoRadius;
        private float m_fEachReduceValue;
        private float m_fMinimumRvoRadiusValue;

        /// <summary>
        /// Maps each soldier name to its row; only Load fills it and only GetData reads it.
        /// </summary>
        private static Dictionary<string, CSResSoldierScaleCfg> m_dictTextData = new Dictionary<string, CSResSoldierScaleCfg>();

        static CSResSoldierScaleCfg()
        {
            Load("Hero/ResSoldierScaleCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSResSoldierScaleCfg info = new CSResSoldierScaleCfg();
                // The soldier name is the key and is matched exactly, case and spacing included.
                info.m_sKey = oneRecord["兵种名"];
                // float.Parse follows the current culture's number format, so a cell such as 1.2
                // parses as written only where the decimal separator is a point.
                info.m_fModelScale = float.Parse(oneRecord["模型缩放"]);
                info.m_fModelScaleInMainCity = float.Parse(oneRecord["主城模型缩放"]);
                info.m_fSufferScale = float.Parse(oneRecord["受击特效缩放"]);
                info.m_fParticleScale = float.Parse(oneRecord["粒子缩放"]);
                info.m_fBulletScale = float.Parse(oneRecord["子弹缩放"]);
                info.m_fHeroDieScale = float.Parse(oneRecord["死亡特效缩放"]);
                info.m_fXuanYunScale = float.Parse(oneRecord["眩晕特效缩放"]);
                info.m_fXueScale = float.Parse(oneRecord["血特效缩放"]);
                // Each of these columns is read on its own and none has a default, so all of their
                // cells must be filled.
                info.m_fXueScaleOne = float.Parse(oneRecord["血特效缩放1"]);
                info.m_fXueScaleSecond = float.Parse(oneRecord["血特效缩放2"]);
                info.m_fDefenseShield = float.Parse(oneRecord["护盾特效缩放"]);
                info.m_fGoldRingScale = float.Parse(oneRecord["金环特效缩放"]);
                // The radius and the three settings after it are stored side by side and never
                // compared, so a minimum larger than the radius is kept as written.
                info.m_fRvoRadius = float.Parse(oneRecord["避让半径"]);
                info.m_fRvoHeight = float.Parse(oneRecord["避让高度"]);
                info.m_uStartNumToReduceRvoRadius = int.Parse(oneRecord["开始缩小半径数量"]);
                info.m_fEachReduceValue = float.Parse(oneRecord["每个缩小值"]);
                info.m_fMinimumRvoRadiusValue = float.Parse(oneRecord["最小避让半径"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public float modelScale
        {
            get { return m_fModelScale; }
        }

        public float f_fModelScaleInMainCity
        {
            get { return m_fModelScaleInMainCity; }
        }

        public float f_fSufferScale
        {
            get { return m_fSufferScale; }
        }

        public float f_fParticleScale
        {
            get { return m_fParticleScale; }
        }

        public float f_fBulletScale
        {
            get { return m_fBulletScale; }
        }

        public float f_fHeroDieScale
        {
            get { return m_fHeroDieScale; }
        }

        public float f_fXuanYunScale
        {
            get { return m_fXuanYunScale; }
        }

        public float f_fXueScale
        {
            get { return m_fXueScale; }
        }

        public float f_fXueScaleOne
        {
            get { return m_fXueScaleOne; }
        }

        public float f_fXueScaleSecond
        {
            get { return m_fXueScaleSecond; }
        }

        public float f_fDefenseShield
        {
            get { return m_fDefenseShield; }
        }

        public float f_fGoldRingScale
        {
            get { return m_fGoldRingScale; }
        }

        public float f_fRvoRadius
        {
            get { return m_fRvoRadius; }
        }

        public float f_fRvoHeight
        {
            get { return m_fRvoHeight; }
        }

        public int f_uStartNumToReduceRvoRadius
        {
            get { return m_uStartNumToReduceRvoRadius; }
        }

        public float f_fEachReduceValue
        {
            get { return m_fEachReduceValue; }
        }

        public float f_fMinimumRvoRadiusValue
        {
            get { return m_fMinimumRvoRadiusValue; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSResSoldierScaleCfg GetData(string key)
        {
            // The key is checked before indexing because indexing a missing key would throw
            // KeyNotFoundException. Callers must still check for null before reading any property.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Hero/ResSoldierScaleCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
