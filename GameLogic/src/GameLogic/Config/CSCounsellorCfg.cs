/*
 * Loads counsellor rows keyed by name, holding display text and a set of skill bonuses whose
 * target, attribute and value come from three comma-split cells read in parallel. Besides the
 * name-keyed dictionary, Load keeps a separate list of names in first-seen order; both are exposed
 * directly through static properties. Bonus i is read with GetASkillAddInfo, and addInfoNum gives
 * the count.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 军师：显示信息和技能加成。加成对象、加成属性、加成数值三列按 "," 一一对应。
    /// </summary>
    public class CSCounsellorCfg
    {
        private string m_sName;
        private string m_sSDisplayName;
        private string m_sSImgName;
        private string m_sSIntro;
        private string m_sSIntroduction;
        private string m_sSUnlockPos;
        private List<string> m_lstAddObject;
        private List<string> m_lstAddType;
        private List<float> m_lstAddNum;

        private static Dictionary<string, CSCounsellorCfg> m_dictTextData = new Dictionary<string, CSCounsellorCfg>();
        /// <summary>
        /// Holds each name once: a repeated name overwrites the dictionary entry but keeps its
        /// first position here.
        /// </summary>
        private static List<string> ms_lstName = new List<string>();

        static CSCounsellorCfg()
        {
            Load("Counsellor/CounsellorCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSCounsellorCfg info = new CSCounsellorCfg();
                info.m_sName = oneRecord["军师名"];
                info.m_sSDisplayName = oneRecord["显示名"];
                info.m_sSImgName = oneRecord["图片"];
                info.m_sSIntro = oneRecord["简介"];
                info.m_sSIntroduction = oneRecord["介绍"];
                info.m_sSUnlockPos = oneRecord["解锁说明"];
                info.m_lstAddObject = oneRecord["加成对象"] == "" ? new List<string>() : new List<string>(oneRecord["加成对象"].Split(','));
                info.m_lstAddType = oneRecord["加成属性"] == "" ? new List<string>() : new List<string>(oneRecord["加成属性"].Split(','));
                // Array.ConvertAll runs float.Parse on every part, so "10,0.2" gives [10, 0.2],
                // and a blank part such as the one in "10," throws.
                info.m_lstAddNum = oneRecord["加成数值"] == "" ? new List<float>() : new List<float>(System.Array.ConvertAll(oneRecord["加成数值"].Split(','), float.Parse));

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sName] = info;
                // List.Contains is a linear scan, so this check costs time in proportion to the
                // names already loaded.
                if (!ms_lstName.Contains(info.m_sName))
                    ms_lstName.Add(info.m_sName);
            }
        }

        public string SDisplayName
        {
            get { return m_sSDisplayName; }
        }

        public string SImgName
        {
            get { return m_sSImgName; }
        }

        public string SIntro
        {
            get { return m_sSIntro; }
        }

        public string SIntroduction
        {
            get { return m_sSIntroduction; }
        }

        public string SUnlockPos
        {
            get { return m_sSUnlockPos; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSCounsellorCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("CounsellorCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        public int addInfoNum
        {
            // Counts only the value list; the target and attribute lists can differ in length when
            // their cells do not match.
            get { return m_lstAddNum.Count; }
        }

        /// <summary>
        /// The i-th bonus: who it applies to, which attribute, and the value.
        /// </summary>
        public void GetASkillAddInfo(int i, out string sAddObject, out string sAddType, out float fAddNum)
        {
            // Indexes all three lists with the same i, so with targets "a,b", attributes "x,y" and
            // values "10,0.2", i = 1 gives (b, y, 0.2); an i outside any of the lists throws
            // ArgumentOutOfRangeException.
            sAddObject = m_lstAddObject[i];
            sAddType = m_lstAddType[i];
            fAddNum = m_lstAddNum[i];
        }

        /// <summary>
        /// Counsellor names in file order.
        /// </summary>
        public static List<string> LNameList
        {
            get { return ms_lstName; }
        }

        /// <summary>
        /// The live dictionary used by GetData; reading it with the indexer throws on a missing
        /// name instead of logging.
        /// </summary>
        public static Dictionary<string, CSCounsellorCfg> DictNameData
        {
            get { return m_dictTextData; }
        }
    }
}
