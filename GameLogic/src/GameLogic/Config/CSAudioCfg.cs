/*
 * Reads the sound table "Audio/AudioCfg" into a static dictionary from sound name to file name the
 * first time the class is touched, through the static constructor.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 声音名对应的声音文件
    /// </summary>
    public class CSAudioCfg
    {
        private string m_sName;
        private string m_sFile;

        private static Dictionary<string, CSAudioCfg> m_dictTextData = new Dictionary<string, CSAudioCfg>();

        static CSAudioCfg()
        {
            Load("Audio/AudioCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // The loop starts at index 1, so the first record is never stored.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSAudioCfg info = new CSAudioCfg();
                info.m_sName = oneRecord["声音名"];
                info.m_sFile = oneRecord["文件"];

                // Assigning through the indexer means a repeated sound name keeps the last row
                // instead of throwing.
                m_dictTextData[info.m_sName] = info;
            }
        }

        /// <summary>
        /// Called once at start so the table is read then; the static constructor does the load.
        /// </summary>
        public static void InitAudioCfg()
        {
        }
    }
}
