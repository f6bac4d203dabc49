/*
 * Loads per-building display data (activity, names, icons and transform) from a text table, keyed
 * by building tag. After reading each row, the position and rotation strings are parsed into
 * vectors. GetData returns null for unknown tags.
 */
using System;
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    class CSBuildingNamePosCfg
    {
        static Dictionary<string, CSBuildingNamePosCfg> m_dictTextData;

        static CSBuildingNamePosCfg()
        {
            m_dictTextData = new Dictionary<string, CSBuildingNamePosCfg>();
            Load("Activities/BuildingNamePos");
        }

        static private void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSBuildingNamePosCfg tempInfo = new CSBuildingNamePosCfg();

                tempInfo.m_sBuildingTag = tempTable[i]["建筑Tag"];
                tempInfo.m_sActivityName = tempTable[i]["玩法名称"];
                tempInfo.m_sBuildingName = tempTable[i]["建筑名称"];
                tempInfo.m_sNameIcon = tempTable[i]["名字贴图"];
                tempInfo.m_sNameGreyIcon = tempTable[i]["名字贴图灰"];
                tempInfo.m_sProductionIcon = tempTable[i]["建筑产出图标"];
                tempInfo.m_sBuildingPos = tempTable[i]["位置"];
                tempInfo.m_sBuildingRotate = tempTable[i]["旋转"];
                // Both conversions must run after the raw strings are set, because they read
                // m_sBuildingPos and m_sBuildingRotate.
                tempInfo.StringToVectorPos();
                tempInfo.StringToVectorRotate();

                m_dictTextData[tempInfo.m_sBuildingTag] = tempInfo;
            }
        }

        string m_sBuildingTag;

        string m_sActivityName;
        public string f_sActivityName
        {
            get { return m_sActivityName; }
        }
        string m_sBuildingName;
        public string f_sBuildingName
        {
            get { return m_sBuildingName; }
        }
        string m_sNameIcon;
        public string f_sNameIcon
        {
            get { return m_sNameIcon; }
        }
        string m_sNameGreyIcon;
        public string f_sNameGreyIcon
        {
            get { return m_sNameGreyIcon; }
        }
        string m_sProductionIcon;
        public string f_sProductionIcon
        {
            get { return m_sProductionIcon; }
        }
        
        string m_sBuildingPos;
        string m_sBuildingRotate;
        Vector3 m_vecBuildingPos;
        public Vector3 f_vecBuildingPos
        {
            get { return m_vecBuildingPos; }
        }
        Vector3 m_vecBuildingRotate;
        public Vector3 f_vecBuildingRotate
        {
            get { return m_vecBuildingRotate; }
        }

        /// <summary>
        /// Expects one character on each side around three comma-separated numbers. For example,
        /// "(1,2,3)" is trimmed to "1,2,3" and gives (1, 2, 3). An empty string leaves
        /// Vector3.zero, and fewer than three parts throws.
        /// </summary>
        public void StringToVectorPos()
        {
            m_vecBuildingPos = Vector3.zero;
            string str = m_sBuildingPos;
            if (str.Length > 0)
            {
                str = str.Substring(1, str.Length - 2);

                string[] arrTemp = str.Split(new char[] { ',' });
                m_vecBuildingPos.x = float.Parse(arrTemp[0]);
                m_vecBuildingPos.y = float.Parse(arrTemp[1]);
                m_vecBuildingPos.z = float.Parse(arrTemp[2]);
            }
        }

        /// <summary>
        /// Parses in the same format as StringToVectorPos: "(0,90,0)" gives (0, 90, 0), and an
        /// empty string leaves zero.
        /// </summary>
        public void StringToVectorRotate()
        {
            m_vecBuildingRotate = Vector3.zero;
            string str = m_sBuildingRotate;
            if (str.Length > 0)
            {
                str = str.Substring(1, str.Length - 2);

                string[] arrTemp = str.Split(new char[] { ',' });
                m_vecBuildingRotate.x = float.Parse(arrTemp[0]);
                m_vecBuildingRotate.y = float.Parse(arrTemp[1]);
                m_vecBuildingRotate.z = float.Parse(arrTemp[2]);
            }
        }


        public static CSBuildingNamePosCfg GetData(string sType)
        {
            if (!m_dictTextData.ContainsKey(sType))
            {
                return null;
            }
            return m_dictTextData[sType];
        }
        
    }

}
