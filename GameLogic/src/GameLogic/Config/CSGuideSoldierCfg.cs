/*
 * Loads guide soldier rows (name, position, player flag) from a text table into one shared static
 * list. The static constructor does this on first use, and GetDictionary hands the list out.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    class CSGuideSoldierCfg
    {
        // static  
        private static List<CSGuideSoldierCfg> m_lstTextData = new List<CSGuideSoldierCfg>();

        string m_sName;
        float m_fPosX;
        float m_fPosY;
        float m_fPosZ;
        bool m_bIsPlayer;

        public string name { get { return m_sName; } }
        /// <summary>
        /// A new Vector3 is built from the three stored floats on every read.
        /// </summary>
        public Vector3 pos { get { return new Vector3(m_fPosX, m_fPosY, m_fPosZ); } }
        public bool isPlayer { get { return m_bIsPlayer; } }

        //--------------------------------------------------------------------------------------//

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> loader = CSCfgLoad.LoadTxtData(fileName);

            // Row 0 of the loaded table is not read; entries start at row 1. Calling Load again
            // appends to the same list instead of replacing it.
            for (int row = 1; row < loader.Count; row++ )
            {
                CSGuideSoldierCfg npcInfo = new CSGuideSoldierCfg();

                npcInfo.m_sName = loader[row]["sName"];
                npcInfo.m_fPosX = float.Parse(loader[row]["fPosX"]);
                npcInfo.m_fPosY = float.Parse(loader[row]["fPosY"]);
                npcInfo.m_fPosZ = float.Parse(loader[row]["fPosZ"]);
                // Only a value that parses to 1 marks a player. Any other integer gives false, and
                // non-numeric text throws.
                npcInfo.m_bIsPlayer = int.Parse(loader[row]["bIsPlayer"]) == 1 ? true : false;

                m_lstTextData.Add(npcInfo);
            }
        }

        public static List<CSGuideSoldierCfg> GetDictionary()
        {
            // Returns the live static list, so a change made by one caller is seen by every other
            // reader.
            return m_lstTextData;
        }

        static CSGuideSoldierCfg()
        {
            Load("Guide/GuideSoldierCfg");
        }
    }
}
