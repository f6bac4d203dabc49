// Older code reads a soldier row under these two names as well.
global using CSSoldierCfgInfo = GameLogic.Config.CSSoldierCfg;
global using SCsoldier = GameLogic.Config.CSSoldierCfg;
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;
using GameLogic.Rpc;

namespace GameLogic.Config
{
    /// <summary>
    /// 兵种配置，一行一个兵种。
    /// 旧代码也用 CSSoldierCfgInfo、SCsoldier 两个名字读同一行（见文件头的 global using）。
    /// </summary>
    public class CSSoldierCfg
    {
        /// <summary>
        /// The soldier name. It keys m_dictTextData and is the entry added to the player list and
        /// the follow lists.
        /// </summary>
        private string m_sName;
        private string m_sDisplayName;
        private string m_sDescribe;
        private string m_sPrefabName;
        /// <summary>
        /// Filled from a comma-list cell; empty when the cell is empty.
        /// </summary>
        private List<string> m_lstOtherPrefabName;
        private string m_sSoliderType;
        private string m_sSystemSoldierType;
        private string m_sType;
        private string m_sRace;
        private bool m_bIsPlayer;
        private string m_sAttackRule;
        private string m_sAIType;
        private string m_sAITypeNeed;
        private string m_sAttackSolidersType;
        private string m_sAttackImpacts;
        private string m_sAttackEffect;
        private float m_fAttackWay;
        private string m_sSpecificAttack;
        private string m_sSpecificDefense;
        /// <summary>
        /// Names the soldier whose properties this one follows, or is empty. Non-empty values also
        /// feed ms_dicPropertyFollowSolides.
        /// </summary>
        private string m_sPropertyFollowSolider;
        private string m_sCameraMoveIgnore;
        private float m_fAttackAniSpeed;
        private float m_fMoveAniPercent;
        private float m_fColliderRadius;
        private int m_uViewRange;
        private int m_uPopulation;
        private int m_uRefreshNum;
        private int m_uArmsDamageFortMP;
        private int m_uDieAddMp;
        private float m_fHpBarScale;
        private int m_uMaxLevel;
        private int m_uAptitudetion;
        private int m_uLockNeedLevel;
        private float m_fSkillWay;
        private int m_uForce;
        private int m_uWeight;
        private string m_sBackAttackParticle;
        private string m_sufferAudio;
        private string m_sDieSound;
        private string m_sDieFx;
        private string m_sDieFxEnemy;
        private float m_fDieFxShowTime;
        private int m_uIsPlayDieAction;
        private int m_uDieShowModel;
        private int m_uDieShowSink;
        private string m_sShowWarnSolider;
        private float m_fMoveSpeedInMainCity;
        private float m_fMoveAniPercentInMainCity;
        /// <summary>
        /// Cooldowns are parsed as floats, so a cell such as 1.5 is accepted here, unlike in the
        /// int columns.
        /// </summary>
        private float m_fRefreshCD;
        private float m_fLockCD;
        private int m_uLockConsume;

        /// <summary>
        /// Maps each soldier name to its row; GetData and GM_AddHero both check it before use.
        /// </summary>
        private static Dictionary<string, CSSoldierCfg> m_dictTextData = new Dictionary<string, CSSoldierCfg>();
        /// <summary>
        /// Holds the player soldier names in file order, appended during Load and joined by
        /// GetAllSoldiersName.
        /// </summary>
        private static List<string> ms_lstPlayerSoldierName = new List<string>();
        /// <summary>
        /// Maps a followed soldier's name to the names of the soldiers that follow it, in file
        /// order.
        /// </summary>
        private static Dictionary<string, List<string>> ms_dicPropertyFollowSolides = new Dictionary<string, List<string>>();

        static CSSoldierCfg()
        {
            // A throw inside Load escapes the static constructor. The first touch of CSSoldierCfg,
            // or of its CSSoldierCfgInfo and SCsoldier aliases, then raises
            // TypeInitializationException, and every later touch raises it again.
            Load("Hero/SoldierCfg");
        }

        /// <summary>
        /// Adds to the tables already built and clears none of them, so every row read is merged
        /// into the existing dictionaries and lists.
        /// </summary>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSSoldierCfg info = new CSSoldierCfg();
                // Every column below is read by header name, so a missing column throws
                // KeyNotFoundException. Each numeric cell must parse: int cells reject fractions
                // such as 1.5, and float cells follow the current culture's number format.
                info.m_sName = oneRecord["兵种名"];
                info.m_sDisplayName = oneRecord["显示名"];
                info.m_sDescribe = oneRecord["描述"];
                info.m_sPrefabName = oneRecord["预制体"];
                // An empty cell gives an empty list. Otherwise Split returns the names untrimmed,
                // so "a,b" gives a and b.
                info.m_lstOtherPrefabName = oneRecord["其他预制体"] == "" ? new List<string>() : new List<string>(oneRecord["其他预制体"].Split(','));
                info.m_sSoliderType = oneRecord["兵种类型"];
                info.m_sSystemSoldierType = oneRecord["系统兵种类型"];
                info.m_sType = oneRecord["站位"];
                info.m_sRace = oneRecord["种族"];
                // Only an exact match counts: 是 sets true, while any other text, an empty cell, or
                // 是 with surrounding spaces sets false.
                info.m_bIsPlayer = oneRecord["是否玩家兵种"] == "是";
                info.m_sAttackRule = oneRecord["攻击规则"];
                info.m_sAIType = oneRecord["AI类型"];
                info.m_sAITypeNeed = oneRecord["AI条件"];
                info.m_sAttackSolidersType = oneRecord["攻击兵种类型"];
                info.m_sAttackImpacts = oneRecord["攻击效果"];
                info.m_sAttackEffect = oneRecord["攻击特效"];
                // Kept as a float; nothing here maps it to a set of modes or checks its range.
                info.m_fAttackWay = float.Parse(oneRecord["攻击方式"]);
                info.m_sSpecificAttack = oneRecord["特殊攻击"];
                info.m_sSpecificDefense = oneRecord["特殊防御"];
                // Kept as written. Empty means no follow, and anything else, even a name with no
                // row of its own, is registered below.
                info.m_sPropertyFollowSolider = oneRecord["属性跟随兵种"];
                info.m_sCameraMoveIgnore = oneRecord["镜头忽略"];
                info.m_fAttackAniSpeed = float.Parse(oneRecord["攻击动作速度"]);
                info.m_fMoveAniPercent = float.Parse(oneRecord["移动动作比例"]);
                info.m_fColliderRadius = float.Parse(oneRecord["碰撞半径"]);
                info.m_uViewRange = int.Parse(oneRecord["视野"]);
                info.m_uPopulation = int.Parse(oneRecord["人口"]);
                info.m_uRefreshNum = int.Parse(oneRecord["刷新数量"]);
                info.m_uArmsDamageFortMP = int.Parse(oneRecord["消耗魔法"]);
                info.m_uDieAddMp = int.Parse(oneRecord["死亡回魔"]);
                info.m_fHpBarScale = float.Parse(oneRecord["血条长度"]);
                info.m_uMaxLevel = int.Parse(oneRecord["最大等级"]);
                info.m_uAptitudetion = int.Parse(oneRecord["资质"]);
                info.m_uLockNeedLevel = int.Parse(oneRecord["解锁等级"]);
                info.m_fSkillWay = float.Parse(oneRecord["技能方式"]);
                info.m_uForce = int.Parse(oneRecord["力量"]);
                info.m_uWeight = int.Parse(oneRecord["重量"]);
                info.m_sBackAttackParticle = oneRecord["背击特效"];
                info.m_sufferAudio = oneRecord["受击声音"];
                info.m_sDieSound = oneRecord["死亡声音"];
                info.m_sDieFx = oneRecord["死亡特效"];
                info.m_sDieFxEnemy = oneRecord["敌方死亡特效"];
                info.m_fDieFxShowTime = float.Parse(oneRecord["死亡特效时间"]);
                // These three are stored as raw ints, and nothing here checks them against a set
                // of allowed values.
                info.m_uIsPlayDieAction = int.Parse(oneRecord["播放死亡动作"]);
                info.m_uDieShowModel = int.Parse(oneRecord["死亡显示模型"]);
                info.m_uDieShowSink = int.Parse(oneRecord["死亡下沉"]);
                // Stored as written and not checked against the soldier names in this table.
                info.m_sShowWarnSolider = oneRecord["预警兵种"];
                info.m_fMoveSpeedInMainCity = float.Parse(oneRecord["主城移动速度"]);
                // Main-city movement values are fields of their own, separate from moveAniPercent,
                // and each is read from its own column.
                info.m_fMoveAniPercentInMainCity = float.Parse(oneRecord["主城移动动作比例"]);
                info.m_fRefreshCD = float.Parse(oneRecord["刷新CD"]);
                info.m_fLockCD = float.Parse(oneRecord["解锁CD"]);
                info.m_uLockConsume = int.Parse(oneRecord["解锁消耗"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_sName] = info;
                // Player rows are listed in the order they appear in the file, which is the order
                // GetAllSoldiersName reports.
                if (info.m_bIsPlayer)
                    ms_lstPlayerSoldierName.Add(info.m_sName);
                // Soldiers that take their properties from another soldier are listed under that soldier.
                if (info.m_sPropertyFollowSolider != "")
                {
                    // A followed soldier's list is created with its first follower. The followed
                    // name is never checked against m_dictTextData. For example, B and C both
                    // naming A give A -> [B, C].
                    if (!ms_dicPropertyFollowSolides.ContainsKey(info.m_sPropertyFollowSolider))
                        ms_dicPropertyFollowSolides[info.m_sPropertyFollowSolider] = new List<string>();
                    ms_dicPropertyFollowSolides[info.m_sPropertyFollowSolider].Add(info.m_sName);
                }
            }
        }

        public string f_sDisplayName
        {
            get { return m_sDisplayName; }
        }

        public string f_sDescribe
        {
            get { return m_sDescribe; }
        }

        public string prefabName
        {
            get { return m_sPrefabName; }
        }

        /// <summary>
        /// This is the stored list, not a copy.
        /// </summary>
        public List<string> f_lstOtherPrefabName
        {
            get { return m_lstOtherPrefabName; }
        }

        public string f_sSoliderType
        {
            get { return m_sSoliderType; }
        }

        public string f_sSystemSoldierType
        {
            get { return m_sSystemSoldierType; }
        }

        public string f_sType
        {
            get { return m_sType; }
        }

        public string f_sRace
        {
            get { return m_sRace; }
        }

        /// <summary>
        /// True only for rows whose flag cell was exactly 是; these are the rows that
        /// GetAllSoldiersName lists.
        /// </summary>
        public bool f_bIsPlayer
        {
            get { return m_bIsPlayer; }
        }

        public string attackRule
        {
            get { return m_sAttackRule; }
        }

        public string f_sAIType
        {
            get { return m_sAIType; }
        }

        public string f_sAITypeNeed
        {
            get { return m_sAITypeNeed; }
        }

        public string f_sAttackSolidersType
        {
            get { return m_sAttackSolidersType; }
        }

        public string f_sAttackImpacts
        {
            get { return m_sAttackImpacts; }
        }

        public string f_sAttackEffect
        {
            get { return m_sAttackEffect; }
        }

        public float f_sAttackWay
        {
            get { return m_fAttackWay; }
        }

        public string f_sSpecificAttack
        {
            get { return m_sSpecificAttack; }
        }

        public string f_sSpecificDefense
        {
            get { return m_sSpecificDefense; }
        }

        /// <summary>
        /// Empty when the soldier follows no other. Otherwise it is the name under which this
        /// soldier is listed in GetPropertyFollowSolides.
        /// </summary>
        public string f_sPropertyFollowSolider
        {
            get { return m_sPropertyFollowSolider; }
        }

        public string f_sCameraMoveIgnore
        {
            get { return m_sCameraMoveIgnore; }
        }

        public float attackAniSpeed
        {
            get { return m_fAttackAniSpeed; }
        }

        public float moveAniPercent
        {
            get { return m_fMoveAniPercent; }
        }

        public float f_fColliderRadius
        {
            get { return m_fColliderRadius; }
        }

        public int f_uViewRange
        {
            get { return m_uViewRange; }
        }

        public int population
        {
            get { return m_uPopulation; }
        }

        public int f_uRefreshNum
        {
            get { return m_uRefreshNum; }
        }

        public int f_uArmsDamageFortMP
        {
            get { return m_uArmsDamageFortMP; }
        }

        public int f_uDieAddMp
        {
            get { return m_uDieAddMp; }
        }

        public float f_fHpBarScale
        {
            get { return m_fHpBarScale; }
        }

        public int f_uMaxLevel
        {
            get { return m_uMaxLevel; }
        }

        public int f_uAptitudetion
        {
            get { return m_uAptitudetion; }
        }

        public int f_uLockNeedLevel
        {
            get { return m_uLockNeedLevel; }
        }

        public float f_fSkillWay
        {
            get { return m_fSkillWay; }
        }

        public int f_uForce
        {
            get { return m_uForce; }
        }

        public int f_uWeight
        {
            get { return m_uWeight; }
        }

        public string f_sBackAttackParticle
        {
            get { return m_sBackAttackParticle; }
        }

        public string f_sufferAudio
        {
            get { return m_sufferAudio; }
        }

        public string f_sDieSound
        {
            get { return m_sDieSound; }
        }

        public string f_sDieFx
        {
            get { return m_sDieFx; }
        }

        public string f_sDieFxEnemy
        {
            get { return m_sDieFxEnemy; }
        }

        public float f_fDieFxShowTime
        {
            get { return m_fDieFxShowTime; }
        }

        public int f_uIsPlayDieAction
        {
            get { return m_uIsPlayDieAction; }
        }

        public int f_uDieShowModel
        {
            get { return m_uDieShowModel; }
        }

        public int f_uDieShowSink
        {
            get { return m_uDieShowSink; }
        }

        public string f_sShowWarnSolider
        {
            get { return m_sShowWarnSolider; }
        }

        public float f_fMoveSpeedInMainCity
        {
            get { return m_fMoveSpeedInMainCity; }
        }

        public float f_fMoveAniPercentInMainCity
        {
            get { return m_fMoveAniPercentInMainCity; }
        }

        public float f_fRefreshCD
        {
            get { return m_fRefreshCD; }
        }

        public float f_fLockCD
        {
            get { return m_fLockCD; }
        }

        public int f_uLockConsume
        {
            get { return m_uLockConsume; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSSoldierCfg GetData(string key)
        {
            // Checked before indexing, so a missing name gives a log line instead of
            // KeyNotFoundException.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("SoldierCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// The player soldiers in file order, joined with ','.
        /// </summary>
        public static string GetAllSoldiersName()
        {
            // string.Join puts ',' only between names, so [A, B] gives "A,B" with no trailing
            // comma, and with no player soldiers the result is empty. A new string is built on
            // every call.
            return string.Join(",", ms_lstPlayerSoldierName.ToArray());
        }

        /// <summary>
        /// Soldier name to the soldiers whose 属性跟随兵种 names it.
        /// </summary>
        public static Dictionary<string, List<string>> GetPropertyFollowSolides
        {
            // The stored dictionary itself is returned, so a caller that adds or removes entries
            // changes what every later caller sees.
            get { return ms_dicPropertyFollowSolides; }
        }

        /// <summary>
        /// GM command: asks the server for the named soldier; an unknown name is only logged.
        /// </summary>
        public static void GM_AddHero(string sHeroName)
        {
            // The local check keeps unknown names from reaching CSGac2GasShellCall.GM_AddHero, so
            // only names with a row in this table are forwarded. The method returns nothing, so a
            // caller learns of a rejected name only from the log.
            if (!m_dictTextData.ContainsKey(sHeroName))
            {
                Debug.LogError("SoldierCfg中不存在该兵种：" + sHeroName);
                return;
            }
            CSGac2GasShellCall.GM_AddHero(sHeroName);
        }
    }
}
