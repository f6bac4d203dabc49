/*
 * Maps each hero name to the card image names used for the normal, selected, unselected, disabled
 * and death states, plus a scale for the death card. Rows are read once by the static constructor
 * into a static dictionary, and GetData returns the stored row or null.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 英雄卡牌的各种图片名
    /// </summary>
    public class CSCardSpriteCfg
    {
        private string m_sKey;
        private string m_sNormalSprite;
        private string m_sSelectSprite;
        private string m_sSelectUnSprite;
        private string m_sDisabledSprite;
        private string m_sDeathSprite;
        private float m_fDeathCardScale;

        private static Dictionary<string, CSCardSpriteCfg> m_dictTextData = new Dictionary<string, CSCardSpriteCfg>();

        static CSCardSpriteCfg()
        {
            Load("Hero/CardSpriteCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSCardSpriteCfg info = new CSCardSpriteCfg();
                // The hero name cell is used verbatim as the key, so GetData needs exactly the
                // same text.
                info.m_sKey = oneRecord["英雄名"];
                // Image names are kept as raw strings; an empty cell stays empty and nothing
                // checks that the image exists.
                info.m_sNormalSprite = oneRecord["正常图片"];
                info.m_sSelectSprite = oneRecord["选中图片"];
                info.m_sSelectUnSprite = oneRecord["未选中图片"];
                info.m_sDisabledSprite = oneRecord["禁用图片"];
                info.m_sDeathSprite = oneRecord["死亡图片"];
                // This is the only cell in the row whose content is parsed, so a blank or
                // malformed scale is the one value that can make Load throw.
                info.m_fDeathCardScale = float.Parse(oneRecord["死亡卡牌缩放"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public string f_sNormalSprite
        {
            get { return m_sNormalSprite; }
        }

        public string f_sSelectSprite
        {
            get { return m_sSelectSprite; }
        }

        public string f_sSelectUnSprite
        {
            get { return m_sSelectUnSprite; }
        }

        public string f_sDisabledSprite
        {
            get { return m_sDisabledSprite; }
        }

        public string f_sDeathSprite
        {
            get { return m_sDeathSprite; }
        }

        public float f_fDeathCardScale
        {
            get { return m_fDeathCardScale; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSCardSpriteCfg GetData(string key)
        {
            // Callers must null-check the result; the error log is written on every miss.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Hero/CardSpriteCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
