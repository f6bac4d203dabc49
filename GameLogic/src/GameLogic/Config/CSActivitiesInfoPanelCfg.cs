/*
 * Holds two activity tables. Each is loaded once, on first use, by its own private Load, so its
 * static constructor is the only thing that fills it. CSActivitiesInfoPanelCfg maps a mode name to
 * the play type it belongs to and a layer count. CSActivitiesPanelCfg maps a mode name to its
 * panel data: play name, title image, half-body portrait, description text, building, layer count,
 * stamina recovery and study interval. Both GetData methods return null for an unknown name.
 */
using System.Collections.Generic;
using GameEngine.Loader;

/// <summary>
/// 所有活动(模式)配置
/// </summary>
namespace GameLogic.Config
{
    /// <summary>
    /// 所有模式配置
    /// </summary>
    class CSActivitiesInfoPanelCfg
    {
        static CSActivitiesInfoPanelCfg()
        {
            Load("Activities/ActivitiesInfoPanel");
        }

        private static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictContent = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, and a repeated mode name overwrites the earlier row.
            for (int i = 1; i < dictContent.Count; ++i)
            {
                CSActivitiesInfoPanelCfg cCfg = new CSActivitiesInfoPanelCfg();
                
                cCfg.m_sActivityName = dictContent[i]["模式名称"];
                cCfg.m_sActivityType = dictContent[i]["所属玩法"];
                // int.Parse throws FormatException on a blank or non-integer layer cell, which
                // aborts the rest of the load.
                cCfg.m_uActivityLevel = int.Parse(dictContent[i]["层数"]);

                ms_dictActiviesPanelInfo[cCfg.m_sActivityName] = cCfg;
            }
        }

        public static CSActivitiesInfoPanelCfg GetData(string sName)
        {
            if (ms_dictActiviesPanelInfo.ContainsKey(sName) == false)
            {
                return null;
            }

            return ms_dictActiviesPanelInfo[sName];
        }

        public string f_sActivityType
        {
            get
            {
                return m_sActivityType;
            }
        }

        public int f_uActivityLevel
        {
            get
            {
                return m_uActivityLevel;
            }
        }

        /// <summary>
        /// 模式名称
        /// </summary>
        private string m_sActivityName;

        /// <summary>
        /// 所属玩法
        /// </summary>
        private string m_sActivityType;

        /// <summary>
        /// 层数
        /// </summary>
        private int m_uActivityLevel;

        /// <summary>
        /// Maps a mode name to its row in the info table.
        /// </summary>
        private static Dictionary<string, CSActivitiesInfoPanelCfg> ms_dictActiviesPanelInfo = new Dictionary<string, CSActivitiesInfoPanelCfg>();
    };



    /// <summary>
    /// This class is keyed by the same mode-name column as CSActivitiesInfoPanelCfg, so a mode name
    /// that finds a row there can also be used to look up its panel data here.
    /// </summary>
    class CSActivitiesPanelCfg
    {
        static CSActivitiesPanelCfg()
        {
            Load("Activities/ActivitiesPanel");
        }

        private static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictContent = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < dictContent.Count; ++i)
            {
                CSActivitiesPanelCfg cCfg = new CSActivitiesPanelCfg();

                // The mode-name column goes into m_sActivityType and the play-name column into
                // m_sActivityName, the reverse of the field use in CSActivitiesInfoPanelCfg;
                // f_sActivityName therefore returns the play name.
                cCfg.m_sActivityType = dictContent[i]["模式名称"];
                cCfg.m_sActivityName = dictContent[i]["玩法名称"];
                cCfg.m_sTitleName = dictContent[i]["玩法名称贴图"];
                cCfg.m_sHemiProfile = dictContent[i]["半身像"];
                cCfg.m_sDetailInfo = dictContent[i]["文字说明"];
                cCfg.m_sBuilding = dictContent[i]["所属建筑"];
                // Three integer columns are parsed with int.Parse, so any blank cell throws
                // FormatException.
                cCfg.m_uLevelCount = int.Parse(dictContent[i]["层数"]);
                cCfg.m_uRecovery = int.Parse(dictContent[i]["耐力值恢复"]);
                cCfg.m_uStudyTime = int.Parse(dictContent[i]["研究时间间隔"]);


                // Keyed by mode name, so a repeated mode name keeps the later row.
                ms_dictActiviesPanelInfo[cCfg.m_sActivityType] = cCfg;
            }
        }

        /// <summary>
        /// Despite the parameter name sType, the key is a mode name taken from the mode-name
        /// column.
        /// </summary>
        public static CSActivitiesPanelCfg GetData(string sType)
        {
            if (ms_dictActiviesPanelInfo.ContainsKey(sType) == false)
            {
                return null;
            }

            return ms_dictActiviesPanelInfo[sType];
        }

        /// <summary>
        /// f_sActivityName
        /// 玩法名称
        /// </summary>
        public string f_sActivityName
        {
            get
            {
                return m_sActivityName;
            }
        }

        /// <summary>
        /// f_sTitleName
        /// 玩法名称贴图
        /// </summary>
        public string f_sTitleName
        {
            get
            {
                return m_sTitleName;
            }
        }

        /// <summary>
        /// f_sHemiProfile
        /// 半身像
        /// </summary>
        public string f_sHemiProfile
        {
            get
            {
                return m_sHemiProfile;
            }
        }

        /// <summary>
        /// f_sDetailInfo
        /// 文字说明
        /// </summary>
        public string f_sDetailInfo
        {
            get
            {
                return m_sDetailInfo;
            }
        }

        /// <summary>
        /// f_sBuilding
        /// 所属建筑
        /// </summary>
        public string f_sBuilding
        {
            get
            {
                return m_sBuilding;
            }
        }

        /// <summary>
        /// f_uLevelCount
        /// 层数
        /// </summary>
        public int f_uLevelCount
        {
            get
            {
                return m_uLevelCount;
            }
        }

        /// <summary>
        /// f_uRecovery
        /// 耐力值恢复
        /// </summary>
        public int f_uRecovery
        {
            get
            {
                return m_uRecovery;
            }
        }

        /// <summary>
        /// f_uStudyTime
        /// 研究时间间隔
        /// </summary>
        public int f_uStudyTime
        {
            get
            {
                return m_uStudyTime;
            }
        }

        /// <summary>
        /// 模式名称
        /// </summary>
        private string m_sActivityType;

        /// <summary>
        /// 玩法名称
        /// </summary>
        private string m_sActivityName;

        /// <summary>
        /// 玩法名称贴图
        /// </summary>
        private string m_sTitleName;

        /// <summary>
        /// 半身像
        /// </summary>
        private string m_sHemiProfile;

        /// <summary>
        /// 文字说明
        /// </summary>
        private string m_sDetailInfo;

        /// <summary>
        /// 所属建筑
        /// </summary>
        private string m_sBuilding;

        /// <summary>
        /// 层数
        /// </summary>
        private int m_uLevelCount;

        /// <summary>
        /// 耐力值恢复
        /// </summary>
        private int m_uRecovery;

        /// <summary>
        /// 研究时间间隔
        /// </summary>
        private int m_uStudyTime;

        /// <summary>
        /// Maps a mode name to its row in the panel table; it is separate from the same-named
        /// dictionary in CSActivitiesInfoPanelCfg.
        /// </summary>
        private static Dictionary<string, CSActivitiesPanelCfg> ms_dictActiviesPanelInfo = new Dictionary<string, CSActivitiesPanelCfg>();
    };
}
