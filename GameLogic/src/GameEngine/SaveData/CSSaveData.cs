using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameEngine.SaveData
{
    /// <summary>
    /// Local key/value records under Application.persistentDataPath/SaveData. Each record holds
    /// the value ("sMsg") and its kind ("sType"). Records of kind "登录前数据" (saved before login)
    /// go to a common file; the others go to the file named by SetFileName (one per server and
    /// user), or to the common file while no name is set. readData looks in the user's file
    /// first, then in the common file.
    /// </summary>
    public class CSSaveData
    {
        private const string ms_sCommonFileName = "Common";
        private const string ms_sBeforeLoginType = "登录前数据";

        private static string ms_sFileName = null;
        private static Dictionary<string, Dictionary<string, Dictionary<string, string>>> ms_dicFiles =
            new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

        public static void SetFileName(string sFileName)
        {
            ms_sFileName = sFileName;
        }

        public static void saveData(string sKey, object value, string sType)
        {
            string sFileName = (sType == ms_sBeforeLoginType || ms_sFileName == null) ? ms_sCommonFileName : ms_sFileName;
            Dictionary<string, Dictionary<string, string>> dicFile = GetFile(sFileName);

            Dictionary<string, string> dicRecord = new Dictionary<string, string>();
            dicRecord["sMsg"] = value == null ? "" : value.ToString();
            dicRecord["sType"] = sType;
            dicFile[sKey] = dicRecord;

            string sPath = GetFilePath(sFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            File.WriteAllText(sPath, JsonSerializer.Serialize(dicFile));
        }

        /// <summary>
        /// A copy of the record, or an empty dictionary when the key was never saved.
        /// </summary>
        public static Dictionary<string, string> readData(string sKey)
        {
            Dictionary<string, string> dicRecord = null;
            if (ms_sFileName != null)
            {
                GetFile(ms_sFileName).TryGetValue(sKey, out dicRecord);
            }
            if (dicRecord == null)
            {
                GetFile(ms_sCommonFileName).TryGetValue(sKey, out dicRecord);
            }

            return dicRecord == null ? new Dictionary<string, string>() : new Dictionary<string, string>(dicRecord);
        }

        private static Dictionary<string, Dictionary<string, string>> GetFile(string sFileName)
        {
            Dictionary<string, Dictionary<string, string>> dicFile;
            if (ms_dicFiles.TryGetValue(sFileName, out dicFile))
            {
                return dicFile;
            }

            string sPath = GetFilePath(sFileName);
            if (File.Exists(sPath))
            {
                dicFile = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(sPath));
            }
            if (dicFile == null)
            {
                dicFile = new Dictionary<string, Dictionary<string, string>>();
            }
            ms_dicFiles[sFileName] = dicFile;
            return dicFile;
        }

        private static string GetFilePath(string sFileName)
        {
            return Path.Combine(Application.persistentDataPath, "SaveData", sFileName + ".txt");
        }
    }
}
