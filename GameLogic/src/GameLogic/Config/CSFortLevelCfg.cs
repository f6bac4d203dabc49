/*
 * Loads fort level rows from "Fight/Fort/FortLevelCfg" in the static constructor. Each row is
 * stored in a dictionary keyed by its float level, and the level is also appended to a list in row
 * order. Callers can walk f_lstAllFortLevel and fetch each level with GetData, or follow
 * f_fNextFortLevel from one entry to the next. GetCurLevelTech splits the braced tech column into
 * the tech names for that level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
	class CSFortLevelCfg
	{
        float m_fFortLevel;          //基地等级
        float m_fNextFortLevel;      //下一等级
        string m_sNormalSprite;       //按键贴图
        string m_sUnlockedSprite;    //解锁贴图
        string m_sPressSprite;        //按下按键
        int m_uComsumeMP;         //消耗魔法值
        string m_sTech;              //对应科技
        string m_sTips;              //科技提示
        int m_uSecondRecovery;       //每秒恢复魔法值
        int m_uAddPopulation;        //增加人口
        int m_uUpgradeCD;         //升级CD时间s
        int m_uLimitMP;           //魔法值上限

        /// <summary>
        /// Keyed by float, so lookups must pass the same value that was parsed, for example 1.5
        /// from "1.5".
        /// </summary>
        private static Dictionary<float, CSFortLevelCfg> m_dictTextData = new Dictionary<float, CSFortLevelCfg>();
        /// <summary>
        /// Gets one entry per row. A repeated level appears twice here, while the dictionary keeps
        /// only the last row for it.
        /// </summary>
        private static List<float> ms_lstFotLevel = new List<float>();

        //所有基地等级
        public static List<float> f_lstAllFortLevel
        {
            get { return ms_lstFotLevel; }
        }
        static CSFortLevelCfg()
        {
            Load("Fight/Fort/FortLevelCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < data.Count; ++i)
            {
                CSFortLevelCfg cfg = new CSFortLevelCfg();

                cfg.m_fFortLevel = float.Parse(data[i]["FortLevel"]);
                cfg.m_fNextFortLevel = float.Parse(data[i]["NextFortLevel"]);
                cfg.m_sNormalSprite = data[i]["NormalSprite"];
                cfg.m_sUnlockedSprite = data[i]["UnlockedSprite"];
                cfg.m_sPressSprite = data[i]["PressSprite"];
                cfg.m_uComsumeMP = int.Parse(data[i]["Consume"]);
                cfg.m_sTech = data[i]["Tech"];
                cfg.m_sTips = data[i]["Tips"];
                cfg.m_uSecondRecovery = int.Parse(data[i]["SecondRecovery"]);
                cfg.m_uAddPopulation = int.Parse(data[i]["AddPopulation"]);
                cfg.m_uUpgradeCD = int.Parse(data[i]["UpgradeCD"]);
                cfg.m_uLimitMP = int.Parse(data[i]["LimitMP"]);

                ms_lstFotLevel.Add(cfg.m_fFortLevel);
                m_dictTextData[cfg.m_fFortLevel] = cfg;
            }
        }

        public static CSFortLevelCfg GetData(float level)
        {
            // Throws KeyNotFoundException for a level that has no row.
            return m_dictTextData[level];
        }

        #region 属性
        public float f_fNextFortLevel
        {
            get { return m_fNextFortLevel; }
        }
        //正常贴图
        public string f_sNormalSprite
        {
            get { return m_sNormalSprite; }
        }
        //解锁贴图
        public string f_sUnlockedSprite
        {
            get { return m_sUnlockedSprite; }
        }
        //按下贴图
        public string f_sPressSprite
        {
            get { return m_sPressSprite; }
        }
        //消耗魔法值
        public int f_uConsume
        {
            get { return m_uComsumeMP; }
        }
        //提示信息
        public string f_sTips
        {
            get { return m_sTips; } 
        }
        //恢复点数
        public int f_uSecondRecovery
        {
            get { return m_uSecondRecovery;  }
        }
        //增加人口
        public int f_uAddPopulation
        {
            get { return m_uAddPopulation; }
        }
        //升级CD时间
        public int f_uUpgradeCD
        {
            get { return m_uUpgradeCD; }
        }
        //魔法值上限
        public int f_uLimitMP
        {
            get { return m_uLimitMP; }
        }
        #endregion
        /// 获取当前等级可升级的科技
        public List<string> GetCurLevelTech()
        {
            List<string> lstTech = new List<string>();
            //去掉{}号
            string sTech = m_sTech.Substring(1, m_sTech.Length - 2);
            string[] TechName = sTech.Split(new Char[] { ',' });

            // The loop stops before the last split element. "{A,B,}" yields A and B, while "{A,B}"
            // yields only A. Each call builds a new list.
            for (int i = 0; i < TechName.Length - 1; i++)
            {
                lstTech.Add(TechName[i]);
            }
            return lstTech;
        }
    }
}
