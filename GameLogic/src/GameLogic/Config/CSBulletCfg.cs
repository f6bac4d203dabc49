/*
 * Turns each row of the bullet table into a read-only object holding model, motion, target,
 * damage, effect and sound settings, stored in a static dictionary keyed by the bullet name cell.
 * Loading happens once in the static constructor, before anything reads the class, and GetData is
 * the only way to reach a row; every other member is a getter on that row. Nothing here checks
 * ranges such as the minimum against the maximum distance; values are kept as parsed.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 子弹：模型、运动、特效和声音
    /// </summary>
    public class CSBulletCfg
    {
        private string m_sKey;
        private string m_sMoudel;
        private string m_sBulletAI;
        private string m_sMovement;
        private string m_sTargetType;
        private string m_sHurtStyle;
        private float m_fSpeed;
        private float m_fHeight;
        private float m_fMinDis;
        private float m_fMaxDis;
        private bool m_bExchange;
        private string m_sEffect;
        private float m_fEffectScale;
        private string m_sTailEffect;
        private string m_sTailPoint;
        private string m_sLaunchSound;
        private string m_sExplosionSound;

        /// <summary>
        /// Shared by all callers and filled only by Load; calling Load again adds or overwrites
        /// rows but never removes one.
        /// </summary>
        private static Dictionary<string, CSBulletCfg> m_dictTextData = new Dictionary<string, CSBulletCfg>();

        static CSBulletCfg()
        {
            Load("Fight/BulletCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBulletCfg info = new CSBulletCfg();
                // The key is the raw cell text, so lookups must match it exactly, including case
                // and any surrounding spaces.
                info.m_sKey = oneRecord["子弹名"];
                info.m_sMoudel = oneRecord["模型"];
                info.m_sBulletAI = oneRecord["子弹AI"];
                info.m_sMovement = oneRecord["运动方式"];
                info.m_sTargetType = oneRecord["目标类型"];
                info.m_sHurtStyle = oneRecord["伤害方式"];
                // Each float.Parse follows the current culture's decimal separator and throws on
                // an empty cell, so every numeric column must be filled in every row.
                info.m_fSpeed = float.Parse(oneRecord["速度"]);
                info.m_fHeight = float.Parse(oneRecord["高度"]);
                info.m_fMinDis = float.Parse(oneRecord["最小距离"]);
                info.m_fMaxDis = float.Parse(oneRecord["最大距离"]);
                // Only the exact text 是 gives true; any other value, an empty cell included, gives
                // false.
                info.m_bExchange = oneRecord["是否交换"] == "是";
                info.m_sEffect = oneRecord["特效"];
                info.m_fEffectScale = float.Parse(oneRecord["特效缩放"]);
                info.m_sTailEffect = oneRecord["拖尾特效"];
                info.m_sTailPoint = oneRecord["拖尾挂点"];
                info.m_sLaunchSound = oneRecord["发射声音"];
                info.m_sExplosionSound = oneRecord["爆炸声音"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sMoudel
        {
            get { return m_sMoudel; }
        }

        public string f_sBulletAI
        {
            get { return m_sBulletAI; }
        }

        public string f_sMovement
        {
            get { return m_sMovement; }
        }

        public string f_sTargetType
        {
            get { return m_sTargetType; }
        }

        public string f_sHurtStyle
        {
            get { return m_sHurtStyle; }
        }

        public float f_fSpeed
        {
            get { return m_fSpeed; }
        }

        public float f_fHeight
        {
            get { return m_fHeight; }
        }

        public float f_fMinDis
        {
            get { return m_fMinDis; }
        }

        public float f_fMaxDis
        {
            get { return m_fMaxDis; }
        }

        public bool f_bExchange
        {
            get { return m_bExchange; }
        }

        public string f_sEffect
        {
            get { return m_sEffect; }
        }

        public float f_fEffectScale
        {
            get { return m_fEffectScale; }
        }

        public string f_sTailEffect
        {
            get { return m_sTailEffect; }
        }

        public string f_sTailPoint
        {
            get { return m_sTailPoint; }
        }

        public string f_sLaunchSound
        {
            get { return m_sLaunchSound; }
        }

        public string f_sExplosionSound
        {
            get { return m_sExplosionSound; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBulletCfg GetData(string key)
        {
            // A null key makes ContainsKey throw ArgumentNullException instead of logging.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/BulletCfg中不存在该索引：" + key);
                return null;
            }
            // Returns the shared stored instance, not a copy, so every caller sees the same
            // object.
            return m_dictTextData[key];
        }
    }
}
