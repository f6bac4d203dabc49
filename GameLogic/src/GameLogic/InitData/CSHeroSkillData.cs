/*
 * Keeps per-hero skill state in two static caches, one for the player's heroes and one for enemy
 * heroes, each keyed by hero name and then by skill index 1–4. From these it derives the extra
 * attack, extra HP and skill damage each skill contributes. Player entries are filled as skill
 * data arrives: CSHeroSkillData.UpdateSkillData or GetHeroSkillDetailData records the level and
 * calls UpdatePlayerHeroSkillInfo. Enemy entries are built on demand by GetExtraProperty or
 * GetOneSkillAtk from the current battlefield config. CSHeroSkillData also keeps the skill
 * research count exchanged with the server through CSGac2GasShellCall, and answers whether a hero
 * has a given skill.
 */
using GameLogic.Config;
using GameLogic.Config.Achievement;
using GameLogic.Config.HeroSkillRandom;
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Framework;
using GameLogic.Item.Hero;
using GameLogic.Rpc;
using GameLogic.Scene;
using GameLogic.Scene.MainlineScene.Achievement;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameLogic.InitData
{
    /// <summary>
    /// Holds one skill of one hero: base values copied from config at construction, and
    /// level-dependent bonuses recomputed by UpdateSkillInfo. The constructor is private, so
    /// instances come only from the static update methods below, and they live in the static
    /// dictionaries at the end of the class.
    /// </summary>
    class CSHeroSkillProperty
    {
        #region MemberVariables
        private CSHeroFightSkillCfg m_skillCfg;
        private CSHeroPropertyProportionCfg m_heroProCfg;
        private string m_sHeroName;
        private string m_sSkillName;
        private string m_sSkillIdentifierName;
        private string m_sSkillQualityName;
        private int m_uSkillIndex;
        private int m_uSkillLevel;
        private bool m_bPlayer;

        private float m_fHurtScal;
        /// <summary>
        /// Damage of skill 1 only, taken from CSHeroSkillDetailContent. It stays 0 for the other
        /// indices and is what GetOneSkillAtk returns.
        /// </summary>
        private float m_fSkillAtk;
        /// <summary>
        /// Bonus attack for the hero. GetExtraProperty sums it over all of a hero's cached skills,
        /// and UpdateSkillInfo resets it to 0 before recomputing.
        /// </summary>
        private float m_fExtraAtk;
        /// <summary>
        /// Bonus HP for the hero, summed by GetExtraProperty. Only skills 3 and 4 assign it in
        /// UpdateSkillInfo.
        /// </summary>
        private float m_fExtraHp;
        private float m_fSkillCd;         
        private float m_fSkillForce;
        private float m_fSkillRange;
        private float m_fSkillProb;
        private float m_fSkillValue;
        #endregion

        #region Constructors
        /// <summary>
        /// Looks up the skill config by the full skill name and the proportion config by hero name,
        /// then copies the base values. The level-dependent fields stay at zero until
        /// UpdateSkillInfo runs, which both creators call right after construction.
        /// </summary>
        private CSHeroSkillProperty(string sHeroName, string sSkillName, int uSkillIndex, bool bPlayer)
        {
			m_sSkillName   = sSkillName;
            m_uSkillIndex = uSkillIndex;
            m_sHeroName = sHeroName;
            m_bPlayer = bPlayer;

            m_skillCfg = CSHeroFightSkillCfg.GetData(sSkillName);
            m_heroProCfg = CSHeroPropertyProportionCfg.GetData(m_sHeroName);

            SetBaseProperty();
		}
        #endregion

        #region PublicMethods
        /// <summary>
        /// Copies the fixed per-skill values from the config and zeroes the three bonus fields, so
        /// a new instance adds nothing to GetExtraProperty or GetOneSkillAtk before its first
        /// UpdateSkillInfo.
        /// </summary>
        private void SetBaseProperty()
        {
            m_fHurtScal     = m_skillCfg.f_fSkillHuetScale;
            m_fSkillCd      = m_skillCfg.f_fIntervalTime;
            m_fSkillProb    = m_skillCfg.f_uSkillProb;
            m_fSkillRange   = m_skillCfg.f_fSkillRange;
            m_fSkillForce   = m_skillCfg.f_uSkillForce;
            m_fSkillValue   = m_skillCfg.f_fSkillCountValue;
            m_sSkillIdentifierName = m_skillCfg.f_sSkillName;
            m_sSkillQualityName = m_skillCfg.f_sSkillQualityName;

            m_fExtraAtk     = 0;
            m_fExtraHp      = 0;
            m_fSkillAtk     = 0;
        }

        /// <summary>
        /// Maps m_uSkillLevel to a star tier: 1–30 gives 1, 31–50 gives 2, 51–70 gives 3 and
        /// anything above 70 gives 4. Levels of 0 or below also give 1. For example, level 45
        /// yields star 2. It reads the field, so it must run after UpdateSkillInfo stores the new
        /// level.
        /// </summary>
        int GetStarLevel()
        {
            int star = 1;
            if(m_uSkillLevel <= 30)
            {
                star = 1;
            }
            else if(m_uSkillLevel <= 50)
            {
                star = 2;
            }
            else if(m_uSkillLevel <= 70)
            {
                star = 3;
            }
            else
            {
                star = 4;
            }
           
            return star;
        }

        /// <summary>
        /// Recomputes this skill's bonuses for a new level, and which fields change depends on
        /// m_uSkillIndex. Enemy instances of skills 2–4 get config bonuses scaled by the hero's
        /// attack or HP ratio, while player instances get zero there. Any field a branch does not
        /// assign keeps its previous value; only m_fExtraAtk is cleared up front.
        /// </summary>
        void UpdateSkillInfo(int uSkillLevel)
        {
            // Cleared first, so a skill-1 hero with skill way 1, or a skill-3 instance, ends with
            // no extra attack instead of a value left over from an earlier level.
            m_fExtraAtk = 0;
            m_uSkillLevel = uSkillLevel;

            // Per-level row read by skills 2–4; skill 1 does not use it.
            CSHeroFightSkillLevelPropertyCfg skillLevelCfg = CSHeroFightSkillLevelPropertyCfg.GetData(m_uSkillLevel);

            //基础技能
            if (m_uSkillIndex == 1)
            {
                float fOriginAtk = 0;

                int uStage = CSHeroFightSkillStageCfg.GetStage(m_sHeroName, uSkillLevel);
                int star = GetStarLevel();
                CSHeroLevelBasePropertyCfg basePropertyCfg = CSHeroLevelBasePropertyCfg.GetData(uSkillLevel);
                CSHeroBasePropertyCfg heroBasePropertyCfg = CSHeroBasePropertyCfg.GetData(m_sHeroName);
                CSHeroPropertyProportionCfg proportionCfg = CSHeroPropertyProportionCfg.GetData(m_sHeroName);
                CSHeroStagePropertyCfg stageCfg = CSHeroStagePropertyCfg.GetData(m_sHeroName, uStage, true);

                float stageAtk = stageCfg != null ? (stageCfg.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio) : 0;

                fOriginAtk = stageAtk + basePropertyCfg.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio * proportionCfg.GetRisingStarRadio(star);

                if (!m_bPlayer)
                {
                    CSBattlefieldSceneCfg sceneCfg = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId);
                    float fEnemyFortATK = (sceneCfg != null) ? sceneCfg.f_fEnemyFortATK : 1;
                    if (CSSceneMgr.f_sCurFieldId == "test")
                    {
                        var data = CSTestEnemyHeroPropertyProportionCfg.GetData(m_sHeroName);
                        fEnemyFortATK = data.f_fAtkRadio;
                    }
                    fOriginAtk *= fEnemyFortATK;
                }

                // Skill damage for this level, skill name and hero. This is the value
                // GetOneSkillAtk reports.
                m_fSkillAtk = CSHeroSkillDetailContent.GetCurOneSkillLevelSkillDamage(uSkillLevel, m_sSkillName, m_sHeroName);

                // If the hero's soldier config has a skill way of exactly 1, skill 1 adds no extra
                // attack. Any other value looks up extra attack for this level.
                float skillWay = CSSoldierCfg.GetData(m_sHeroName).f_fSkillWay;

                if (skillWay != 1)
                {
                    m_fExtraAtk = CSHeroSkillDetailContent.GetCurOneSkillLevelExtraAtk(uSkillLevel, m_sHeroName);
                }
            }

            //专用技能
            else if (m_uSkillIndex == 2)
            {
                // Player heroes get no stat bonus from skill 2. Enemy heroes get the level's
                // skill-two attack times the hero's attack ratio, for example 100 × 1.2 = 120.
                if (m_bPlayer)
                {
                    m_fExtraAtk = 0;
                }
                else
                {
                    m_fExtraAtk = skillLevelCfg.f_fSkillTwoAtk * m_heroProCfg.f_fAtkRadio;
                }
            }
            else if (m_uSkillIndex == 3)
            {
                // Same pattern for HP. Because m_fExtraAtk was already zeroed above, skill 3
                // contributes only HP.
                if (m_bPlayer)
                {
                    m_fExtraHp = 0;
                }
                else
                {
                    m_fExtraHp = skillLevelCfg.f_fSkillThreeHp * m_heroProCfg.f_fHpRadio;
                }
            }
            else if (m_uSkillIndex == 4)
            {
                // Skill 4 gives enemies both bonuses, each scaled by its own ratio; players get
                // zero for both.
                if (m_bPlayer)
                {
                    m_fExtraAtk = 0;
                    m_fExtraHp = 0;
                }
                else
                {
                    m_fExtraAtk = skillLevelCfg.f_fSkillFourAtk * m_heroProCfg.f_fAtkRadio;
                    m_fExtraHp = skillLevelCfg.f_fSkillFourHp * m_heroProCfg.f_fHpRadio;
                }
            }
        }
        #endregion

        #region Properties
        public int f_uSkillLevel { get { return m_uSkillLevel; } }
        public string f_sSkillQualityName { get { return m_sSkillQualityName; } }
        #endregion

        #region MemberMethod
        /// <summary>
        /// Searches the hero's player skills in order for one whose f_sSkillName, the identifier
        /// copied from config, equals realSkillName. Returns null when none match. The outer lookup
        /// uses the dictionary indexer, so a hero with no player entry throws KeyNotFoundException.
        /// </summary>
        public static CSHeroSkillProperty GetSkillProperty(string sHeroName, string realSkillName)
        {
            foreach (KeyValuePair<int, CSHeroSkillProperty> oInfo in ms_dictHeroSkillProperty[sHeroName])
            {
                if (oInfo.Value.f_sSkillName == realSkillName)
                {
                    return oInfo.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Direct lookup in the player cache. Both the hero and the index must already exist, or
        /// the dictionary indexer throws.
        /// </summary>
        public static CSHeroSkillProperty GetSkillProperty(string sHeroName, int skillIndex)
        {
            return ms_dictHeroSkillProperty[sHeroName][skillIndex];
        }

        /// <summary>
        /// Creates or refreshes a player skill entry. The hero name is the skill name minus its
        /// last character, so "Knight2" gives "Knight", and the index comes from GetSkillIndex.
        /// Heroes listed under this hero in CSSoldierCfg.GetPropertyFollowSolides are updated
        /// first, recursively, with the same index and level, so heroes that share properties stay
        /// at matching skill levels.
        /// </summary>
        public static void UpdatePlayerHeroSkillInfo(string sSkillName, int uSkillLevel)
        {
            string sHeroName = sSkillName.Substring(0, sSkillName.Length - 1);

            if (!ms_dictHeroSkillProperty.ContainsKey(sHeroName))
            {
                ms_dictHeroSkillProperty[sHeroName] = new Dictionary<int, CSHeroSkillProperty>();
            }

            int uSkillIndex = GetSkillIndex(sSkillName);

            ///共用属性时一起初始化
            if (CSSoldierCfg.GetPropertyFollowSolides.ContainsKey(sHeroName))
            {
                List<string> shareSolides = CSSoldierCfg.GetPropertyFollowSolides[sHeroName];

                for (int i = 0; i < shareSolides.Count; ++i)
                {
                    UpdatePlayerHeroSkillInfo(shareSolides[i] + uSkillIndex, uSkillLevel);
                }
            }

            // Each hero and index gets one instance; later calls only rerun UpdateSkillInfo with
            // the new level.
            if (!ms_dictHeroSkillProperty[sHeroName].ContainsKey(uSkillIndex))
            {
                ms_dictHeroSkillProperty[sHeroName][uSkillIndex] = new CSHeroSkillProperty(sHeroName, sSkillName, uSkillIndex, true);
            }

            ms_dictHeroSkillProperty[sHeroName][uSkillIndex].UpdateSkillInfo(uSkillLevel);
        }

        /// <summary>
        /// Rebuilds a hero's enemy entry from scratch, because the new inner dictionary replaces
        /// any old one. The level comes from the per-hero PVE table when
        /// CSInitHeroData.ms_bReallyEnemmy is set, otherwise from the battlefield's monster level,
        /// and the "test" field overrides it from the test table. Skill i is created only when its
        /// unlock stage CSHeroMain.f_SkillStage[i-1] is no higher than the field's monster stage
        /// level and the resulting level is positive.
        /// </summary>
        public static void UpdateEnemyHeroSkillInfo(string sHeroName)
        {
            ms_dictEnemyHeroSkillProperty[sHeroName] = new Dictionary<int, CSHeroSkillProperty>();

            CSBattlefieldSceneCfg cfg = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId);

            int uLevel = CSInitHeroData.ms_bReallyEnemmy ? CSInitHeroData.ms_dicPveEnemyDataHeroLevel[sHeroName] : cfg.f_uMonsterLevel; ;
            int uStageLevel = cfg.f_uMonsterStageLevel;

            if(CSSceneMgr.f_sCurFieldId == "test")
            {
                CSTestEnemyHeroPropertyProportionCfg data = CSTestEnemyHeroPropertyProportionCfg.GetData(sHeroName);
                uLevel = data.f_uLevel;
            }

            for (int i = 1; i <= 4; ++i)
            {
                // A hero level of 0 passes this check. When the level comes from the hero level,
                // the uRealSkillLevel > 0 test below then drops such skills.
                if (uLevel >= 0 && CSHeroMain.f_SkillStage[i - 1] <= uStageLevel)
                {
                    int uRealSkillLevel = uLevel;
                    int uSkillLevel = 1;


                    // With PVE enemy skills on, the level is the one recorded under the hero name
                    // plus the index, and it defaults to 1 when none was recorded.
                    if(CSHeroSkillData.ms_bPveEnemySkill)
                    {
                        uSkillLevel = CSHeroSkillData.ms_dicPveEnemySkillData.ContainsKey(sHeroName + i) ? CSHeroSkillData.ms_dicPveEnemySkillData[sHeroName + i] : 1;
                    }

                    // Without PVE enemy skills, the hero level is capped by RetSkillMaxLevel. For
                    // example, hero level 50 and skill 4 give min(max(1, 10), 50) = 10.
                    uRealSkillLevel = CSHeroSkillData.ms_bPveEnemySkill ? uSkillLevel : Mathf.Min(CSHeroSkillData.RetSkillMaxLevel(uLevel, i), uRealSkillLevel);

                    // Skills whose level works out to 0 or below get no entry, so they add nothing
                    // to the sums in GetExtraProperty.
                    if (uRealSkillLevel > 0)
                    {
                        if (!ms_dictEnemyHeroSkillProperty[sHeroName].ContainsKey(i))
                        {
                            ms_dictEnemyHeroSkillProperty[sHeroName][i] = new CSHeroSkillProperty(sHeroName, sHeroName + i, i, false);
                        }

                        ms_dictEnemyHeroSkillProperty[sHeroName][i].UpdateSkillInfo(uRealSkillLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the index from the first of the digits 1, 2 and 3 found anywhere in the name,
        /// tested in that order. A name containing none of them yields 4. For example, "Knight3"
        /// gives 3 and "Knight4" gives 4.
        /// </summary>
        public static int GetSkillIndex(string sSkillName)
        {
            //基础技能
            if (sSkillName.Contains('1'))
            {
                return 1;
            }
            else if (sSkillName.Contains('2'))
            {
                return 2;
            }
            else if (sSkillName.Contains('3'))
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }

        /// <summary>
        /// Sums m_fExtraAtk for eP_ATK, or m_fExtraHp for eP_MaxHp, over every cached skill of the
        /// hero; any other property returns 0. A missing enemy hero is built on demand first, so
        /// the enemy cache fills as it is queried. A player hero with no entry yields 0.
        /// </summary>
        public static float GetExtraProperty(string sHeroName, EProperty eState, bool bPlayer)
        {
            float fExtraProperty = 0;

            // Holds a reference to the chosen dictionary, so an entry added by
            // UpdateEnemyHeroSkillInfo just below is visible through it.
            Dictionary<string, Dictionary<int, CSHeroSkillProperty>> dict = bPlayer ? ms_dictHeroSkillProperty : ms_dictEnemyHeroSkillProperty;

            if(!bPlayer && !dict.ContainsKey(sHeroName))
            {
                UpdateEnemyHeroSkillInfo(sHeroName);
            }

            if (dict.ContainsKey(sHeroName))
            {
                foreach (var kvp in dict[sHeroName])
                {
                    if (eState == EProperty.eP_ATK)
                    {
                        fExtraProperty += kvp.Value.m_fExtraAtk;
                    }
                    else if (eState == EProperty.eP_MaxHp)
                    {
                        fExtraProperty += kvp.Value.m_fExtraHp;
                    }
                }
            }

            return fExtraProperty;
        }

        /// <summary>
        /// Returns skill 1's damage for the hero, or 0 when the hero or skill 1 is not cached.
        /// Enemy heroes are built on demand, as in GetExtraProperty.
        /// </summary>
        public static float GetOneSkillAtk(string sHeroName, bool bPlayer)
        {
            float fAtk = 0;

            int uSkillIndex = 1;

            Dictionary<string, Dictionary<int, CSHeroSkillProperty>> dict = bPlayer ? ms_dictHeroSkillProperty : ms_dictEnemyHeroSkillProperty;

            if (!bPlayer && !dict.ContainsKey(sHeroName))
            {
                UpdateEnemyHeroSkillInfo(sHeroName);
            }

            if (dict.ContainsKey(sHeroName))
            {
                if (dict[sHeroName].ContainsKey(uSkillIndex))
                {
                    fAtk = dict[sHeroName][uSkillIndex].m_fSkillAtk;
                }
            }

            return fAtk;
        }

        /// <summary>
        /// Empties only the enemy cache, so the next query rebuilds enemy skills against whichever
        /// battlefield is current then.
        /// </summary>
        public static void ClearEnemySkillProperty()
        {
            if (null != ms_dictEnemyHeroSkillProperty)
            {
                ms_dictEnemyHeroSkillProperty.Clear();
            }
        }


        public static void ClearData()
        {
            if (null != ms_dictHeroSkillProperty)
            {
                ms_dictHeroSkillProperty.Clear();
            }

            if (null != ms_dictEnemyHeroSkillProperty)
            {
                ms_dictEnemyHeroSkillProperty.Clear();
            }
        }

        #endregion

        #region Properties Accessors
        public static Dictionary<string, Dictionary<int, CSHeroSkillProperty>> f_dicHeroSkillProperty { get { return ms_dictHeroSkillProperty; } }
        /// <summary>
        /// Returns the config's skill identifier, not the skill name passed to the constructor.
        /// GetSkillProperty(string, string) matches against this value.
        /// </summary>
        public string f_sSkillName { get { return m_sSkillIdentifierName; } }
        #endregion

        /// <summary>
        /// Player cache, mapping hero name to skill index (1–4) to instance.
        /// UpdatePlayerHeroSkillInfo creates the entries, and this class removes them only in
        /// ClearData.
        /// </summary>
        private static Dictionary<string, Dictionary<int, CSHeroSkillProperty>> ms_dictHeroSkillProperty = new Dictionary<string, Dictionary<int, CSHeroSkillProperty>>();
        /// <summary>
        /// Enemy cache with the same shape, filled by UpdateEnemyHeroSkillInfo and emptied by
        /// ClearEnemySkillProperty or ClearData.
        /// </summary>
        private static Dictionary<string, Dictionary<int, CSHeroSkillProperty>> ms_dictEnemyHeroSkillProperty = new Dictionary<string, Dictionary<int, CSHeroSkillProperty>>();
    }

    /// <summary>
    /// Static store of the player's skill levels by skill name and of PVE enemy skill levels. It
    /// also holds the skill research counter that is synced with the server and the achievement
    /// counters for skill levels.
    /// </summary>
    class CSHeroSkillData
    {
        #region MemberMethod
        /// <summary>
        /// Current research count. It is set from the server replies in
        /// ReturnRefreshHeroSkillResearchCount and SetRefreshSkillResearchCount, and sent back by
        /// SendToRecordSkillResearChCount.
        /// </summary>
        public static int ms_SkillResearchCount { get; set; }

        /// <summary>
        /// pve随机敌人的技能等级
        /// </summary>
        public static bool ms_bPveEnemySkill { get; set; }
        /// <summary>
        /// PVE enemy skill levels keyed by hero name plus skill index. UpdateSkillData fills it
        /// while ms_bPveEnemySkill is set, keeping the first level for each key, and
        /// UpdateEnemyHeroSkillInfo reads it.
        /// </summary>
        public static Dictionary<string, int> ms_dicPveEnemySkillData = new Dictionary<string, int>();

        public static void SendToGetSkillResearchCount()
        {
            // 获取技能自动升级次数
            CSGac2GasShellCall.SendToGetSkillResearchCount();
        }

        public static void InitSkillResearchCount(int uCount, int uLimit)
        {
            ms_SkillResearchCount = 0;
        }

        public static void SendToRecordSkillResearChCount()
        {
            CSGac2GasShellCall.SendToRecordSkillResearChCount(ms_SkillResearchCount);
        }

        /// <summary>
        /// Server reply: stores the count and, if the skill detail window is open, refreshes its
        /// diamond state.
        /// </summary>
        public static void ReturnRefreshHeroSkillResearchCount(int uSkillResearchCount)
        {
            ms_SkillResearchCount = uSkillResearchCount;

            if (SCR_ShowSkillDetailWndMgr.f_instance != null)
            {
                SCR_ShowSkillDetailWndMgr.f_instance.SetDiamondState();
            }
        }

        /// <summary>
        /// Result of a research refresh. On success, if the new count is a key of the diamond
        /// expense config and the window is open, research restarts and sMsg is shown; the diamond
        /// state is refreshed whenever the window is open. On failure only sMsg is shown. Either
        /// way, a fresh count query is sent to the server.
        /// </summary>
        public static void SetRefreshSkillResearchCount(bool Sunc, string sMsg, int uRefreshCount)
        {
            ms_SkillResearchCount = uRefreshCount;

            if (Sunc)
            {
                if ((Config.HeroSkillRandom.CSSkillResearchExpenseDiamondCfg.GetKeys().Contains(ms_SkillResearchCount)) &&
                   null != SCR_ShowSkillDetailWndMgr.f_instance)
                {
                    SCR_ShowSkillDetailWndMgr.f_instance.ReturnBeginResearch();
                    CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero);
                }

                if (null != SCR_ShowSkillDetailWndMgr.f_instance)
                {
                    SCR_ShowSkillDetailWndMgr.f_instance.SetDiamondState();
                }
            }
            else
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero);
            }

            //刷新当前剩余次数 
            CSGac2GasShellCall.SendToGetSkillResearchCount();
        }

        public static void ClearSkillResearchCount()
        {
            ms_SkillResearchCount = 0;
        }

        public static void SendToReceiveSkillDetailData(string sSkillName, string sSKillIdentifierName, string sSKillQualityName, int uLevel)
        {
            CSGac2GasShellCall.SendToReceiveNewSkillContent(sSkillName, sSKillIdentifierName, sSKillQualityName, uLevel);
        }

        /// <summary>
        /// Applies one skill's detail. The image comes from the random skill library by identifier,
        /// and the detail is stored on CSHeroFightSkillCfg. An empty identifier skips the player
        /// skill cache update. The owning hero, named by the skill name minus its last character,
        /// then has its main data refreshed.
        /// </summary>
        public static void GetHeroSkillDetailData(string sSkillName, string sSKillIdentifierName, string sSKillQualityName, int uLevel)
        {
            string sSkillImg = Config.HeroSkillRandom.CSHeroSkillRandomLibraryCfg.GetData(sSKillIdentifierName).f_sSkillImg;
            CSHeroFightSkillCfg.SetDetailSkillContent(sSkillName, sSKillIdentifierName, sSKillQualityName, sSkillImg);

            string sHeroName = sSkillName.Substring(0, sSkillName.Length - 1);
            if (sSKillIdentifierName != "")
            {
                CSHeroSkillProperty.UpdatePlayerHeroSkillInfo(sSkillName, uLevel);
            }

            CSHeroMain.GetHeroMainData(sHeroName);
        }

        /// <summary>
        /// Records one skill from incoming data. With PVE enemy skills on, it only stores the
        /// level, keeping the first value per name. Otherwise it picks the image: names containing
        /// "1" use the fight-skill config, and other names use the random library when the
        /// identifier is listed there and fall back to the fight-skill config, with an empty
        /// identifier leaving the image empty. It then stores the detail, updates the player cache
        /// when the config's skill name is not empty, and records the level.
        /// </summary>
        public static void UpdateSkillData(string sSkillName, string sSkillIdentifierName, string sSkillQualityName, int uSkillLevel)
        {
            if(ms_bPveEnemySkill)
            {
                if(!ms_dicPveEnemySkillData.ContainsKey(sSkillName))
                {
                    ms_dicPveEnemySkillData.Add(sSkillName, uSkillLevel);
                }
            }
            else
            {
                string sSkillImg = "";
                if (sSkillName.Contains("1"))
                {
                    sSkillImg = CSHeroFightSkillCfg.GetData(sSkillName).f_sSkillImg;
                }
                else
                {
                    if (sSkillIdentifierName != "")
                    {
                        sSkillImg = Config.HeroSkillRandom.CSHeroSkillRandomLibraryCfg.GetKeys().Contains(sSkillIdentifierName) ? Config.HeroSkillRandom.CSHeroSkillRandomLibraryCfg.GetData(sSkillIdentifierName).f_sSkillImg : CSHeroFightSkillCfg.GetData(sSkillName).f_sSkillImg;
                    }
                }

                CSHeroFightSkillCfg.SetDetailSkillContent(sSkillName, sSkillIdentifierName, sSkillQualityName, sSkillImg);

                if (CSHeroFightSkillCfg.GetData(sSkillName).f_sSkillName != "")
                {
                    CSHeroSkillProperty.UpdatePlayerHeroSkillInfo(sSkillName, uSkillLevel);
                }

                if (ms_bFirst)
                {
                    ms_bFirst = false;
                }

                // Overwrites any earlier level. GetSkillLevel and CheckIsHaveSkill read this map.
                ms_HeroSkillData[sSkillName] = uSkillLevel;
            }
        }

        private static void ChangeSkill(int uPreSkillLevel, int uSkillLevel)
        {
            if (uPreSkillLevel != 0)
            {
                if (ms_dictSkilLevelNum.ContainsKey(uSkillLevel))
                {
                    ms_dictSkilLevelNum[uSkillLevel]++;
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种技能等级", uSkillLevel, ms_dictSkilLevelNum[uSkillLevel]);
                }
            }
            else
            {
                List<int> keys = new List<int>();
                foreach (var oneInfo in ms_dictSkilLevelNum)
                {
                    if (oneInfo.Key <= uSkillLevel)
                    {
                        keys.Add(oneInfo.Key);
                        CSAchievementMgr.f_instance.UpdateAchievementValue("兵种技能等级", oneInfo.Key, oneInfo.Value + 1);
                    }
                }

                for (int i = 0; i < keys.Count; ++i)
                {
                    ms_dictSkilLevelNum[keys[i]]++;
                }
            }

            for (int i = 0; i < ms_lstMaxSkillNum.Count; ++i)
            {
                if (uSkillLevel >= ms_lstMaxSkillNum[i])
                {
                    CSAchievementMgr.f_instance.UpdateAchievementValue("兵种技能等级", uSkillLevel, -1);
                }
            }
        }

        private static void InitAchieveNum()
        { 
            var all = CSAchievementCfg.GetSameTypeAchieve("兵种技能等级");
            for(int i = 0;i < all.Count;++i)
            {
                string sName = all[i];
                var cf = CSAchievementCfg.GetData(sName);
                var list = cf.f_lstMaxValue;
                if(list.Count > 1)
                {
                    ms_dictSkilLevelNum[list[0]] = 0;
                }
                else
                {
                    ms_lstMaxSkillNum.Add(list[0]);
                }
            }
        }

        /// <summary>
        /// Unknown skills report level 1, so this cannot tell a level-1 skill from a missing one;
        /// CheckIsHaveSkill can.
        /// </summary>
        public static int GetSkillLevel(string sSkillName)
        {
            return (ms_HeroSkillData.ContainsKey(sSkillName)) ? ms_HeroSkillData[sSkillName] : 1;
        }

        /// <summary>
        /// For the player, true only when the skill has a recorded level. For an enemy, the answer
        /// is worked out once per skill name from the current battlefield: the skill's unlock stage
        /// from CSHeroMain.f_SkillStage must be at most the field's monster stage level. That
        /// result stays cached in ms_dictEnemySkill until ResetEnemySkill or ClearData runs.
        /// </summary>
        public static bool CheckIsHaveSkill(string sSkillName, bool bPlayer = true)
        {
            if (bPlayer)
            {
                if (ms_HeroSkillData.ContainsKey(sSkillName))
                {
                    return true;
                }
            }
            else
            {
                if (!ms_dictEnemySkill.ContainsKey(sSkillName))
                {
                    int uSkillIndex = CSHeroSkillProperty.GetSkillIndex(sSkillName);

                    CSBattlefieldSceneCfg battleFieldSceneCfg = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId);
                    int uStageLevel = battleFieldSceneCfg.f_uMonsterStageLevel;

                    if (CSHeroMain.f_SkillStage[uSkillIndex - 1] <= uStageLevel)
                    {
                        ms_dictEnemySkill[sSkillName] = true;
                    }
                    else
                    {
                        ms_dictEnemySkill[sSkillName] = false;
                    }
                }

                return ms_dictEnemySkill[sSkillName];
            }

            return false;
        }

        /// <summary>
        /// Caps a skill's level by the hero level. Skills 1 and 2 follow the hero level unchanged,
        /// skill 3 trails it by 20 and any other index by 40, and those two never go below 1. For
        /// example, at hero level 30, skill 3 gives 10 and skill 4 gives max(1, -10) = 1.
        /// </summary>
        public static int RetSkillMaxLevel(int uHeroLevel, int uSkillIndex)
        {
            if (uSkillIndex == 1 || uSkillIndex == 2)
            {
                return uHeroLevel;
            }
            else if (uSkillIndex == 3)
            {
                return Mathf.Max(1, uHeroLevel - 20);
            }
            else
            {
                return Mathf.Max(1, uHeroLevel - 40);
            }
        }

        /// <summary>
        /// 重置敌人技能
        /// </summary>
        public static void ResetEnemySkill()
        {
            if (null != ms_dictEnemySkill)
            {
                ms_dictEnemySkill.Clear();
            }
        }

        /// <summary>
        /// Empties the player levels, the achievement counters, the enemy availability cache and
        /// the max-level list, and sets ms_bFirst back to true. ms_dicPveEnemySkillData and the
        /// research count are left as they are.
        /// </summary>
        public static void ClearData()
        {
            if (null != ms_HeroSkillData)
            {
                ms_HeroSkillData.Clear();
            }

            if (null != ms_dictSkilLevelNum)
            {
                ms_dictSkilLevelNum.Clear();
            }

            if (ms_dictEnemySkill != null)
            {
                ms_dictEnemySkill.Clear();
            }
            if(ms_lstMaxSkillNum != null)
            {
                ms_lstMaxSkillNum.Clear();
            }

            ms_bFirst = true;
        }
        #endregion

        /// <summary>
        /// Player skill levels keyed by full skill name.
        /// </summary>
        private static Dictionary<string, int> ms_HeroSkillData = new Dictionary<string, int>();
        private static Dictionary<int, int> ms_dictSkilLevelNum = new Dictionary<int, int>();
        /// <summary>
        /// Enemy skill availability per skill name, based on the battlefield that was current when
        /// each name was first asked about.
        /// </summary>
        private static Dictionary<string, bool> ms_dictEnemySkill = new Dictionary<string, bool>();
        private static List<int> ms_lstMaxSkillNum = new List<int>();
        private static bool ms_bFirst = true;
    }
}
