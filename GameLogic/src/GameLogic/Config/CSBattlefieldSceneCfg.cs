/*
 * Loads the battlefield table once, one instance per 关卡ID, and serves it through GetData plus two
 * id helpers. GetFieldID scans every row to turn a 关卡序号 into an id, and GetPreFieldID reads the
 * prerequisite without logging. Most getters return values as read, but the enemy population limit
 * checks the scene manager's PVP flag and the static _PVPEnemyPopulationLimit, so that field must
 * be set before the getter is read. Parsing is strict: a bad number or a 界面位置 with fewer than
 * three parts throws inside the static constructor.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;
using GameLogic.Scene.BattleScene.Team;

namespace GameLogic.Config
{
    /// <summary>
    /// 关卡配置：场景、刷兵、人口、怪物等级和基地系数，一行一个关卡
    /// </summary>
    internal class CSBattlefieldSceneCfg
    {
        private string m_sFieldId;
        /// <summary>
        /// Kept as a string, and GetFieldID compares it by exact string equality, so "01" and "1"
        /// are different indexes.
        /// </summary>
        private string m_sFieldIndex;
        private string m_sPreFieldId;
        private string m_sFieldName;
        private string m_sFieldType;
        private int m_uChapter;
        private string m_sSceneName;
        /// <summary>
        /// An empty 场景模型 cell gives an empty array. Otherwise the cell is split on commas with no
        /// trimming, so "a,b" gives ["a", "b"] and "a, b" gives ["a", " b"].
        /// </summary>
        private string[] m_arrSceneModel;
        private string m_sSceneMusic;
        private string m_sOpenStyle;
        private string m_sRefreshSoldierType;
        private int m_uPlayerPopulationLimit;
        private int m_uEmenyPopulationLimit;
        private int m_uGridSize;
        /// <summary>
        /// Width and height are exposed only together, through f_SceneMeshSize.
        /// </summary>
        private int m_uSceneWidth;
        private int m_uSceneHeight;
        private int m_uMonsterLevel;
        private int m_uMonsterStarLevel;
        private int m_uMonsterStageLevel;
        /// <summary>
        /// Three coefficients parsed as floats; this class stores them and applies no arithmetic to
        /// them.
        /// </summary>
        private float m_fPlayerFortHP;
        private float m_fEnemyFortHP;
        private float m_fEnemyFortATK;
        private int m_uEnemyFightValue;
        private int m_uExp;
        private int m_uLevelLimit;
        private string m_sEnemyBattleIcon;
        private string m_sEnemyBattlePic;
        private Vector3 m_vec3UIPos;

        private static Dictionary<string, CSBattlefieldSceneCfg> m_dictTextData = new Dictionary<string, CSBattlefieldSceneCfg>();
        // Enemy population limit of the current PVP battle, as the server sends it.
        public static int _PVPEnemyPopulationLimit;

        static CSBattlefieldSceneCfg()
        {
            Load("Scene/BattlefieldSceneCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBattlefieldSceneCfg info = new CSBattlefieldSceneCfg();
                info.m_sFieldId = oneRecord["关卡ID"];
                info.m_sFieldIndex = oneRecord["关卡序号"];
                info.m_sPreFieldId = oneRecord["前置关卡"];
                info.m_sFieldName = oneRecord["关卡名"];
                info.m_sFieldType = oneRecord["关卡类型"];
                // int.Parse and float.Parse throw on empty or malformed cells, which fails the
                // static constructor and the whole class. float.Parse reads with the current
                // culture's decimal separator.
                info.m_uChapter = int.Parse(oneRecord["章节"]);
                info.m_sSceneName = oneRecord["场景名"];
                // The check is needed because "".Split(',') returns one empty string, which would
                // count as one model.
                info.m_arrSceneModel = oneRecord["场景模型"] == "" ? new string[0] : oneRecord["场景模型"].Split(',');
                info.m_sSceneMusic = oneRecord["场景音乐"];
                info.m_sOpenStyle = oneRecord["开场方式"];
                info.m_sRefreshSoldierType = oneRecord["刷兵类型"];
                info.m_uPlayerPopulationLimit = int.Parse(oneRecord["玩家人口上限"]);
                info.m_uEmenyPopulationLimit = int.Parse(oneRecord["敌方人口上限"]);
                info.m_uGridSize = int.Parse(oneRecord["格子大小"]);
                info.m_uSceneWidth = int.Parse(oneRecord["场景宽"]);
                info.m_uSceneHeight = int.Parse(oneRecord["场景长"]);
                info.m_uMonsterLevel = int.Parse(oneRecord["怪物等级"]);
                info.m_uMonsterStarLevel = int.Parse(oneRecord["怪物星级"]);
                info.m_uMonsterStageLevel = int.Parse(oneRecord["怪物阶段"]);
                info.m_fPlayerFortHP = float.Parse(oneRecord["玩家基地血量系数"]);
                info.m_fEnemyFortHP = float.Parse(oneRecord["敌方基地血量系数"]);
                info.m_fEnemyFortATK = float.Parse(oneRecord["敌方攻击系数"]);
                info.m_uEnemyFightValue = int.Parse(oneRecord["敌方战斗力"]);
                info.m_uExp = int.Parse(oneRecord["经验"]);
                info.m_uLevelLimit = int.Parse(oneRecord["等级限制"]);
                info.m_sEnemyBattleIcon = oneRecord["敌方图标"];
                info.m_sEnemyBattlePic = oneRecord["敌方半身像"];
                // Parsed at load time, so every row must carry a valid 界面位置 even if that row is
                // never shown.
                info.m_vec3UIPos = ParseVector3(oneRecord["界面位置"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sFieldId] = info;
            }
        }

        public string f_sFieldId
        {
            get { return m_sFieldId; }
        }

        public string f_sFieldIndex
        {
            get { return m_sFieldIndex; }
        }

        public string f_sFieldName
        {
            get { return m_sFieldName; }
        }

        public string f_sFieldType
        {
            get { return m_sFieldType; }
        }

        public int f_uChapter
        {
            get { return m_uChapter; }
        }

        public string f_sSceneName
        {
            get { return m_sSceneName; }
        }

        public string[] f_arrSceneModel
        {
            get { return m_arrSceneModel; }
        }

        public string f_sSceneMusic
        {
            get { return m_sSceneMusic; }
        }

        public string f_sOpenStyle
        {
            get { return m_sOpenStyle; }
        }

        public string f_sRefreshSoldierType
        {
            get { return m_sRefreshSoldierType; }
        }

        public int f_uPlayerPopulationLimit
        {
            get { return m_uPlayerPopulationLimit; }
        }

        // In a PVP-style battle the server's limit (_PVPEnemyPopulationLimit) stands for the field's.
        public int f_uEmenyPopulationLimit
        {
            // Examples: with the PVP flag on, a server value of 30 and a field value of 20, the
            // result is 30; with the flag on and a server value of 0, it is 20; with the flag off,
            // it is 20 whatever the server sent. Nothing in this class resets
            // _PVPEnemyPopulationLimit, so it keeps the last battle's value until it is
            // overwritten.
            get { return GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle && _PVPEnemyPopulationLimit > 0 ? _PVPEnemyPopulationLimit : m_uEmenyPopulationLimit; }
        }

        public int f_uGridSize
        {
            get { return m_uGridSize; }
        }

        public int f_uMonsterLevel
        {
            get { return m_uMonsterLevel; }
        }

        public int f_uMonsterStarLevel
        {
            get { return m_uMonsterStarLevel; }
        }

        public int f_uMonsterStageLevel
        {
            get { return m_uMonsterStageLevel; }
        }

        public float f_fPlayerFortHP
        {
            get { return m_fPlayerFortHP; }
        }

        public float f_fEnemyFortHP
        {
            get { return m_fEnemyFortHP; }
        }

        public float f_fEnemyFortATK
        {
            get { return m_fEnemyFortATK; }
        }

        public int f_uEnemyFightValue
        {
            get { return m_uEnemyFightValue; }
        }

        public int f_uExp
        {
            get { return m_uExp; }
        }

        public int f_uLevelLimit
        {
            get { return m_uLevelLimit; }
        }

        public string f_sEnemyBattleIcon
        {
            get { return m_sEnemyBattleIcon; }
        }

        public string f_sEnemyBattlePic
        {
            get { return m_sEnemyBattlePic; }
        }

        public Vector3 f_vec3UIPos
        {
            get { return m_vec3UIPos; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSBattlefieldSceneCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("BattlefieldSceneCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// Scene size in grid cells (x = 场景宽, y = 场景长).
        /// </summary>
        public CSPosition f_SceneMeshSize
        {
            // Builds a new CSPosition on each read, so 场景宽 40 and 场景长 24 give (40, 24), and
            // changing the returned object leaves the stored width and height untouched.
            get { return new CSPosition(m_uSceneWidth, m_uSceneHeight); }
        }

        /// <summary>
        /// The field id whose 关卡序号 is sFieldIndex (the server reports fields by index); ""
        /// when none matches.
        /// </summary>
        public static string GetFieldID(string sFieldIndex)
        {
            // A linear scan over all rows on every call. If two rows share a 关卡序号, the first one
            // met in dictionary order wins.
            foreach (CSBattlefieldSceneCfg info in m_dictTextData.Values)
            {
                if (info.m_sFieldIndex == sFieldIndex)
                    return info.m_sFieldId;
            }
            // The miss is logged and "" is returned, so callers must check for an empty id before
            // using it as a key.
            Debug.LogError("BattlefieldSceneCfg中不存在该关卡序号：" + sFieldIndex);
            return "";
        }

        /// <summary>
        /// The field that must be won first; "" for none.
        /// </summary>
        public static string GetPreFieldID(string sFieldId)
        {
            // Unlike GetData, an unknown id returns "" without logging. That is the same result as
            // a field whose 前置关卡 cell is empty, so the two cases can't be told apart here.
            if (!m_dictTextData.ContainsKey(sFieldId))
                return "";
            return m_dictTextData[sFieldId].m_sPreFieldId;
        }

        // "x,y,z" in one cell.
        private static Vector3 ParseVector3(string sValue)
        {
            // Needs at least three comma-separated parts, so "120,-40,0" gives (120, -40, 0).
            // Fewer parts throw IndexOutOfRangeException, extra parts are ignored, and float.Parse
            // accepts spaces around the numbers.
            string[] arrValue = sValue.Split(',');
            return new Vector3(float.Parse(arrValue[0]), float.Parse(arrValue[1]), float.Parse(arrValue[2]));
        }
    }
}
