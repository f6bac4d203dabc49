/*
 * Loads the camera gear table once, from the static constructor, into a static dictionary keyed by
 * the 档位 column, and serves rows through GetData. Each row becomes one instance whose camera
 * height, distance and pitch are exposed through read-only getters. A lookup for an absent gear
 * logs an error and gives null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 镜头档位：相机高度、距离、俯角
    /// </summary>
    public class CSSoldierGearsCfg
    {
        /// <summary>
        /// Gear number parsed from 档位. It is the dictionary key and has no public getter.
        /// </summary>
        private int m_uKey;
        private float m_fPositionY;
        private float m_fPositionZ;
        private float m_fRotationX;

        private static Dictionary<int, CSSoldierGearsCfg> m_dictTextData = new Dictionary<int, CSSoldierGearsCfg>();

        /// <summary>
        /// Runs before the first use of the type, so GetData never sees an unloaded table. A parse
        /// failure here throws out of the type initializer and leaves the type unusable afterwards.
        /// </summary>
        static CSSoldierGearsCfg()
        {
            Load("Fight/SoldierGearsCfg");
        }

        /// <summary>
        /// Repeated calls add to the same dictionary without clearing it. A malformed number or a
        /// missing column throws and stops the load at that row.
        /// </summary>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSSoldierGearsCfg info = new CSSoldierGearsCfg();
                info.m_uKey = int.Parse(oneRecord["档位"]);
                info.m_fPositionY = float.Parse(oneRecord["相机高度"]);
                info.m_fPositionZ = float.Parse(oneRecord["相机距离"]);
                info.m_fRotationX = float.Parse(oneRecord["俯角"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public float f_fPositionY
        {
            get { return m_fPositionY; }
        }

        public float f_fPositionZ
        {
            get { return m_fPositionZ; }
        }

        public float f_fRotationX
        {
            get { return m_fRotationX; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSSoldierGearsCfg GetData(int key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/SoldierGearsCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
