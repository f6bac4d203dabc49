/*
 * Loads speech-bubble rows for the guide cartoons, keyed by bubble ID, with each row's size,
 * target position and start position parsed from comma-separated cells into Unity vectors. Load
 * runs once from the static constructor and relies on the two private parsers at the end; the
 * next-bubble cell is stored as text, so following a chain means calling GetData again with it.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 漫画气泡：大小、位置、图片、文字和下一个气泡
    /// </summary>
    public class CSCartoonBubbleCfg
    {
        private string m_sKey;
        private Vector2 m_vec2BubbleSize;
        private Vector3 m_vec3BubblePos;
        private Vector3 m_vec3BubblePrePos;
        private string m_sBubbleSprite;
        private string m_sDialogContent;
        private string m_sNextBubble;

        private static Dictionary<string, CSCartoonBubbleCfg> m_dictTextData = new Dictionary<string, CSCartoonBubbleCfg>();

        static CSCartoonBubbleCfg()
        {
            Load("Guide/CartoonBubbleCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSCartoonBubbleCfg info = new CSCartoonBubbleCfg();
                info.m_sKey = oneRecord["气泡ID"];
                // Size needs two numbers and both positions need three; a cell with fewer parts
                // makes the parser throw and stops the load.
                info.m_vec2BubbleSize = ParseVector2(oneRecord["大小"]);
                info.m_vec3BubblePos = ParseVector3(oneRecord["位置"]);
                info.m_vec3BubblePrePos = ParseVector3(oneRecord["起始位置"]);
                info.m_sBubbleSprite = oneRecord["图片"];
                info.m_sDialogContent = oneRecord["文字"];
                // Stored unchecked; an empty cell gives an empty string, and whether it names an
                // existing bubble is not verified here.
                info.m_sNextBubble = oneRecord["下一个气泡"];

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sKey] = info;
            }
        }

        public Vector2 f_vec2BubbleSize
        {
            get { return m_vec2BubbleSize; }
        }

        public Vector3 f_vec3BubblePos
        {
            get { return m_vec3BubblePos; }
        }

        public Vector3 f_vec3BubblePrePos
        {
            get { return m_vec3BubblePrePos; }
        }

        public string f_sBubbleSprite
        {
            get { return m_sBubbleSprite; }
        }

        public string f_sDialogContent
        {
            get { return m_sDialogContent; }
        }

        public string f_sNextBubble
        {
            get { return m_sNextBubble; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSCartoonBubbleCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Guide/CartoonBubbleCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        // "x,y,z" in one cell.
        private static Vector3 ParseVector3(string sValue)
        {
            // For example "1,2.5,0" splits into three parts and yields (1, 2.5, 0); parts past the
            // third are ignored, and float.Parse tolerates spaces around each number.
            string[] arrValue = sValue.Split(',');
            return new Vector3(float.Parse(arrValue[0]), float.Parse(arrValue[1]), float.Parse(arrValue[2]));
        }

        // "x,y" in one cell.
        private static Vector2 ParseVector2(string sValue)
        {
            string[] arrValue = sValue.Split(',');
            // "200,80" gives (200, 80); an empty cell splits into one empty part, which
            // float.Parse rejects.
            return new Vector2(float.Parse(arrValue[0]), float.Parse(arrValue[1]));
        }
    }
}
