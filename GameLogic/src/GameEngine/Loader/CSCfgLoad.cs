using System.Collections.Generic;
using UnityEngine;

namespace GameEngine.Loader
{
    /// <summary>
    /// Reads the tab-separated config tables. The first line holds the column names; every
    /// later non-empty line becomes one dictionary keyed by those names, so record 0 is the line
    /// right after the header (the type/description line that every config skips).
    /// </summary>
    public class CSCfgLoad
    {
        // Table texts taken from the downloaded Cfg bundle, keyed by asset name (no folder).
        private static Dictionary<string, string> ms_dicCfgRes = new Dictionary<string, string>();

        /// <summary>
        /// Keeps a table text from the update bundle; it is used instead of the one in Resources.
        /// </summary>
        public static void SetCfgRes(string sName, string sText)
        {
            ms_dicCfgRes[sName] = sText;
        }

        /// <summary>
        /// Loads "Folder/Name" (without .txt). A missing table logs an error and gives an empty
        /// list; a short line gives "" for its missing cells.
        /// </summary>
        public static List<Dictionary<string, string>> LoadTxtData(string sFileName)
        {
            List<Dictionary<string, string>> lstRecord = new List<Dictionary<string, string>>();

            string sText = GetText(sFileName);
            if (sText == null)
            {
                Debug.LogError("CSCfgLoad: 配置表不存在 " + sFileName);
                return lstRecord;
            }

            string[] arrLine = sText.Replace("\r\n", "\n").Split('\n');
            string[] arrHead = null;
            for (int i = 0; i < arrLine.Length; ++i)
            {
                string sLine = arrLine[i];
                if (sLine.Trim().Length == 0)
                    continue;

                string[] arrCell = sLine.Split('\t');
                if (arrHead == null)
                {
                    arrHead = arrCell;
                    continue;
                }

                Dictionary<string, string> dicRecord = new Dictionary<string, string>();
                for (int j = 0; j < arrHead.Length; ++j)
                {
                    dicRecord[arrHead[j]] = j < arrCell.Length ? arrCell[j] : "";
                }
                lstRecord.Add(dicRecord);
            }
            return lstRecord;
        }

        private static string GetText(string sFileName)
        {
            string sName = sFileName;
            int iSlash = sFileName.LastIndexOf('/');
            if (iSlash >= 0)
                sName = sFileName.Substring(iSlash + 1);

            if (ms_dicCfgRes.ContainsKey(sFileName))
                return ms_dicCfgRes[sFileName];
            if (ms_dicCfgRes.ContainsKey(sName))
                return ms_dicCfgRes[sName];

            TextAsset textAsset = Resources.Load(sFileName) as TextAsset;
            if (textAsset == null)
                return null;
            return textAsset.text;
        }
    }
}
