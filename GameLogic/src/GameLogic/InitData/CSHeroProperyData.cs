/*
 * Computes each hero's combat stats and combat-power ratings, and caches one instance per hero
 * name in three static dictionaries: player, enemy and PvP enemy. GetData and GetPveEnemyData
 * build missing entries on demand through InitProperty or InitPvpProperty. Every stat accessor
 * goes through the private GetProperty, which picks one of three formulas from the instance flags
 * and the current scene state. Player instances sum their component property objects. Enemy
 * instances add level, stage and star scaling from config tables to their base property. The
 * caches are shared global state that ClearData empties, and GetData also wipes the player and
 * enemy caches while PVP refresh style and the real-enemy flag are both set.
 */
using UnityEngine;
using System;
using GameLogic.Config;
using System.Collections.Generic;
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene;

namespace GameLogic.InitData
{
    class CSHeroProperyData
    {
        //武将属性
        private System.Collections.Generic.Dictionary<int, float> m_dicProperty = new System.Collections.Generic.Dictionary<int,float>();        

        //仙将武将属性
        private static Dictionary<string, CSHeroProperyData> ms_PlayerHeroPropertyData;
        /// <summary>
        /// Holds the enemy-side instance for each hero name. InitProperty fills it in the same call
        /// as the player entry, and the two entries share one base property object.
        /// </summary>
        private static Dictionary<string, CSHeroProperyData> ms_EnemyHeroPropertyData;
		/// <summary>
		/// Filled by InitPvpProperty and read by GetPveEnemyData and GetEnemyFightValue. The reset
		/// inside GetData does not touch this cache; only ClearData empties it.
		/// </summary>
		public static Dictionary<string, CSHeroProperyData> ms_PvPEnemyHeroPropertyData;
        private string m_sHeroName;
        /// <summary>
        /// GetProperty checks m_bIsPlayer first. It then takes the PvP branch if the scene uses PVP
        /// refresh style or m_bIsPvp is set, and uses m_bIsRealEnemy only inside that branch.
        /// </summary>
        private bool m_bIsPlayer;
        private bool m_bIsPvp;
        private bool m_bIsRealEnemy;
        /// <summary>
        /// This is the only component that enemy and PvP instances populate; every other component
        /// stays null for them.
        /// </summary>
        private CSHeroBaseProperty m_HeroBasePro = null;
        private CSHeroEquipInlayProperty m_HeroEquipInlayPro = null;
        private CSHeroLevelProperty m_HeroLevelPro = null;
		private CSHeroRuneInlayProperty m_HeroRuneInlayPro = null;
        private CSHeroStageProperty m_HeroStagePro = null;
        private CSHeroStarLevelProperty m_HeroStarLevelPro = null;
        /// <summary>
        /// Created lazily by UpdateOneVSSevenFeatProperty. GetProperty applies it as a fraction of
        /// the running total, not as a flat addition.
        /// </summary>
        private CSHeroExtraProperty m_OneVSSevenFeatProperty = null;

        /// <summary>
        /// Creates the three caches before any static method can index them, so the null checks in
        /// ClearData are never the first use.
        /// </summary>
        static CSHeroProperyData()
        {

            ms_PlayerHeroPropertyData = new Dictionary<string, CSHeroProperyData>();
            ms_EnemyHeroPropertyData = new Dictionary<string, CSHeroProperyData>();
			ms_PvPEnemyHeroPropertyData = new Dictionary<string, CSHeroProperyData> (); 
        }

        /// <summary>
        /// Returns 0 when nothing contributes to a property. bUseProtoTypeHero is passed to every
        /// component, and in the enemy branches it switches the proportion config to the "原型兵"
        /// entry. In the enemy branches, only MaxHp, ATK and Avoid get scaled table values; every
        /// other property gets only the base value.
        /// </summary>
        private float GetProperty(EProperty ePro, bool bUseProtoTypeHero = false)
        {
            float fValue = 0;

            if (m_bIsPlayer)
            {
                // The star factor defaults to 1 and multiplies only the level contribution. It is
                // replaced only when the star component reports a nonzero value with the flag
                // false; the value used is then re-read with bUseProtoTypeHero.
                float StarAddHpMutil = 1;
                if (m_HeroStarLevelPro != null && m_HeroStarLevelPro.GetProperty(ePro, false) != 0)
                {
                    StarAddHpMutil = m_HeroStarLevelPro.GetProperty(ePro, bUseProtoTypeHero);
                }
                if (m_HeroBasePro != null) fValue += m_HeroBasePro.GetProperty(ePro, bUseProtoTypeHero);
                if (m_HeroLevelPro != null) fValue += m_HeroLevelPro.GetProperty(ePro, bUseProtoTypeHero) * StarAddHpMutil;
                if (m_HeroStagePro != null) fValue += m_HeroStagePro.GetProperty(ePro, bUseProtoTypeHero);
                if (m_HeroEquipInlayPro != null) fValue += m_HeroEquipInlayPro.GetProperty(ePro, bUseProtoTypeHero);
                // The rune value is a percentage applied to everything summed so far, which
                // includes equipment. For example, a sum of 1000 with a rune value of 20 becomes
                // 1000 × 1.2 = 1200.
                if (m_HeroRuneInlayPro != null) fValue *= 1 + (m_HeroRuneInlayPro.GetProperty(ePro, bUseProtoTypeHero)) / 100;
                // Applied after the rune step, so it scales the rune-adjusted total. With 1200 and
                // a feat value of 0.5, the result is 1200 + 600 = 1800.
                if (m_OneVSSevenFeatProperty != null) fValue += fValue * m_OneVSSevenFeatProperty.GetProperty(ePro, false);

            }
            else if (CSSceneMgr.f_bPVPRefreshStyle || m_bIsPvp)
            {
                if (m_HeroBasePro != null) fValue += m_HeroBasePro.GetProperty(ePro, bUseProtoTypeHero);

                // Real-enemy level, star and stage come from CSInitHeroData dictionaries keyed by
                // hero name. The indexers throw KeyNotFoundException if the name is absent.
                if (m_bIsRealEnemy)
                {
                    int uCurLevel = CSInitHeroData.ms_dicPveEnemyDataHeroLevel[m_sHeroName];
                    int uStarLevel = CSInitHeroData.ms_dicPveEnemyDataStarLevel[m_sHeroName];
                    int uStage = CSInitHeroData.ms_dicPveEnemyDataStageLevel[m_sHeroName];

                    // Unlike the other enemy branches, this one always uses the "原型兵" proportion
                    // entry, whatever bUseProtoTypeHero is.
                    CSHeroPropertyProportionCfg proportionCfg = CSHeroPropertyProportionCfg.GetData("原型兵");
                    CSHeroLevelBasePropertyCfg szSoldier = CSHeroLevelBasePropertyCfg.GetData(uCurLevel);
                    CSHeroStagePropertyCfg stageCfg = CSHeroStagePropertyCfg.GetData(m_sHeroName, uStage, true);

                    // StarRate scales both the stage and the level-table contributions in this
                    // branch. In the scene branch further down, it scales only the level-table
                    // part.
                    float StarRate = proportionCfg.GetRisingStarRadio(uStarLevel);

                    // At stage 1 or below, the stage table adds nothing.
                    if (uStage > 1)
                    {
                        if (EProperty.eP_MaxHp == ePro)
                        {
                            fValue += stageCfg.GetProperty(ePro) * proportionCfg.f_fHpRadio * StarRate;
                        }
                        else if (EProperty.eP_ATK == ePro)
                        {
                            fValue += stageCfg.GetProperty(ePro) * proportionCfg.f_fAtkRadio * StarRate;
                        }
                        else if (EProperty.eP_Avoid == ePro)
                        {
                            fValue += stageCfg.GetProperty(ePro) * proportionCfg.f_fAvdioRadio * StarRate;
                        }
                    }

                    // Example: level-table HP 500, HP ratio 1.2 and StarRate 1.5 add 500 × 1.2 ×
                    // 1.5 = 900 to the base value.
                    if (EProperty.eP_MaxHp == ePro)
                    {
                        fValue += szSoldier.GetProperty(ePro) * proportionCfg.f_fHpRadio * StarRate;
                    }
                    else if (EProperty.eP_ATK == ePro)
                    {
                        fValue += szSoldier.GetProperty(ePro) * proportionCfg.f_fAtkRadio * StarRate;
                    }
                    else if (EProperty.eP_Avoid == ePro)
                    {
                        fValue += szSoldier.GetProperty(ePro) * proportionCfg.f_fAvdioRadio * StarRate;
                    }
                }

                else
                {   
                    //设置pvp怪属性
                    Dictionary<string, int> infoSoldiers = Scene.BattleScene.RefreshSoldiers.CSRefreshSoldiersMgr.instance.f_dictPvpEnemyPlayerSoldierInfos;
					// The level comes from the refresh manager's PvP enemy soldier map and falls
					// back to 1 when the map is null or lacks the name.
					int uLevel = 1;
					if (infoSoldiers != null) {
						if (infoSoldiers.ContainsKey (m_sHeroName)) {
							uLevel = infoSoldiers [m_sHeroName];
						}
					}
					CSHeroPropertyProportionCfg proportionCfg = bUseProtoTypeHero ? CSHeroPropertyProportionCfg.GetData("原型兵") : CSHeroPropertyProportionCfg.GetData(m_sHeroName);
					// Uses the enemy level table (GetEnemyData). This branch applies no star or
					// stage scaling, only the proportion ratio.
					CSHeroLevelBasePropertyCfg szSoldier = CSHeroLevelBasePropertyCfg.GetEnemyData(uLevel);

					if(EProperty.eP_MaxHp == ePro)
					{
						fValue += szSoldier.GetProperty(EProperty.eP_MaxHp) * proportionCfg.f_fHpRadio;

					}
					else if(EProperty.eP_ATK == ePro)
					{
						fValue += szSoldier.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio;

					}
					else if(EProperty.eP_Avoid == ePro)
					{
						fValue += szSoldier.GetProperty(EProperty.eP_Avoid) * proportionCfg.f_fAvdioRadio;
					}
                }
            }
            else
            {
                // These defaults hold only when the field has no scene config. Later, the HP and
                // attack multipliers also default to 1 without it.
                int uLevel = 1;
                int uStarLevel = 1;
                int uStage = 1;
                // Level, star and stage default to 1 and are overridden by the battlefield config
                // for the current field id when one exists.
                CSBattlefieldSceneCfg cfg1 = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId);
                if (cfg1 != null)
                {
                    uLevel = cfg1.f_uMonsterLevel;
                    uStarLevel = cfg1.f_uMonsterStarLevel;
                    uStage = cfg1.f_uMonsterStageLevel;
                }

                CSTestEnemyHeroPropertyProportionCfg cfg2 = null;
                // On the "test" field, the per-hero test config replaces level, star and stage.
                // Its ratios are read again further down to replace the scene multipliers.
                if(CSSceneMgr.f_sCurFieldId == "test")
                {
                    cfg2 = CSTestEnemyHeroPropertyProportionCfg.GetData(m_sHeroName);
                    uLevel = cfg2.f_uLevel;
                    uStarLevel = cfg2.f_uStarLevel;
                    uStage = cfg2.f_uStage;
                }

				// On this field, only the level is overridden, using the current grade of the
				// activity instance. Star and stage keep the scene-config values.
				if(CSSceneMgr.f_sCurFieldId == "FightThreeHeadsDragon")
				{
					uLevel = Scene.BattleScene.Activities.CSFightThreeDragon._instace._currentGrade;
				}

                if (m_HeroBasePro != null) fValue += m_HeroBasePro.GetProperty(ePro, bUseProtoTypeHero);

                // The "test" field reads the regular level table (GetData), the same table
                // GetChangPro uses for players. Every other field reads the enemy table.
                CSHeroLevelBasePropertyCfg szSoldier = (CSSceneMgr.f_sCurFieldId == "test") ? CSHeroLevelBasePropertyCfg.GetData(uLevel) : CSHeroLevelBasePropertyCfg.GetEnemyData(uLevel);
                CSHeroPropertyProportionCfg proportionCfg = bUseProtoTypeHero ? CSHeroPropertyProportionCfg.GetData("原型兵") : CSHeroPropertyProportionCfg.GetData(m_sHeroName);

                float hpMutil = (cfg1 != null) ? cfg1.f_fEnemyFortHP : 1;
                float atkMutil = (cfg1 != null) ? cfg1.f_fEnemyFortATK : 1;
                // The Avoid multiplier stays 1 unless the "test" field replaces it.
                float arvdioMutil = 1;

                float StarRate = proportionCfg.GetRisingStarRadio(uStarLevel);

                // On the "test" field, the stage table is added unscaled for whatever property is
                // asked for, and the test config's three ratios become the final multipliers.
                if (CSSceneMgr.f_sCurFieldId == "test")
                {
                    if (uStage > 1)
                    {
                        CSHeroStagePropertyCfg stageCfg = CSHeroStagePropertyCfg.GetData(m_sHeroName, uStage, true);
                        fValue += stageCfg.GetProperty(ePro);
                    }
                    hpMutil = cfg2.f_fHpRadio;
                    atkMutil = cfg2.f_fAtkRadio;
                    arvdioMutil = cfg2.f_fAvdioRadio;
                }
                else
                {
                    // Outside "test", the stage contribution is scaled by the proportion ratio but
                    // not by StarRate.
                    if (uStage > 1)
                    {
                        CSHeroStagePropertyCfg stageCfg = CSHeroStagePropertyCfg.GetData(m_sHeroName, uStage, false);
                        if (EProperty.eP_MaxHp == ePro)
                        {
                            fValue += stageCfg.GetProperty(ePro) * proportionCfg.f_fHpRadio;
                        }
                        else if (EProperty.eP_ATK == ePro)
                        {
                            fValue += stageCfg.GetProperty(ePro) * proportionCfg.f_fAtkRadio;
                        }
                        else if (EProperty.eP_Avoid == ePro)
                        {
                            fValue += stageCfg.GetProperty(ePro) * proportionCfg.f_fAvdioRadio;
                        }

                    }
                }

                // The final multiplier covers the whole running sum, including base and stage.
                // Example: base 100 + stage 50 + level 400 × 1 × 1 = 550, and with hpMutil 2 the
                // result is 1100.
                if (EProperty.eP_MaxHp == ePro)
                {
                    fValue += szSoldier.GetProperty(EProperty.eP_MaxHp) * proportionCfg.f_fHpRadio * StarRate;
                    fValue *= hpMutil;

                }
                else if (EProperty.eP_ATK == ePro)
                {
                    fValue += szSoldier.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio * StarRate;
                    fValue *= atkMutil;

                }
                else if (EProperty.eP_Avoid == ePro)
                {
                    fValue += szSoldier.GetProperty(EProperty.eP_Avoid) * proportionCfg.f_fAvdioRadio * StarRate;
                    fValue *= arvdioMutil;
                }
            }
            return fValue;
        }

        public string f_sHeroName
        {
            get { return m_sHeroName; }
        }

        /// <summary>
        /// The fetter percentage multiplies the computed HP, and the skill extra is then added as a
        /// flat amount. Example: GetProperty gives 1000, select bonus is 0.1 and all-soldier bonus
        /// is 0.05, so 1000 × 1.15 = 1150, plus a skill extra of 30 gives 1180.
        /// </summary>
        public float f_fMaxHP
        {
            get 
            {
                float fHeroProMutil = 0;
                float fAllHeroMutil = 1;
                float fSelectHeroMutil = 0;
                // Parsed as (!PVP refresh && !m_bIsPvp) || m_bIsRealEnemy || m_bIsPlayer. PvP-only
                // instances in PvP mode therefore get no skill or fetter extras.
                if (!CSSceneMgr.f_bPVPRefreshStyle && !m_bIsPvp || (m_bIsRealEnemy  || m_bIsPlayer))
                {
                    fHeroProMutil = CSHeroSkillProperty.GetExtraProperty(m_sHeroName, EProperty.eP_MaxHp, m_bIsPlayer);
                    // The selected-fight bonus applies only when the player arms-button manager
                    // exists and lists this hero.
                    if (SCR_ArmsBtnMgr.InstancePlayer != null && SCR_ArmsBtnMgr.InstancePlayer.f_ListBuildArmsHero.Contains(m_sHeroName))
                    {
                        fSelectHeroMutil = CSHeroFetterProperty.GetHeroFetterExtraHpToSelectFight();
                    }
                    fAllHeroMutil = 1 + fSelectHeroMutil + CSHeroFetterProperty.AllSoliderExtraHp();
                }
				float fHp = GetProperty(EProperty.eP_MaxHp, false) * fAllHeroMutil + fHeroProMutil;

                return fHp;
            }
        }

        /// <summary>
        /// Skips every skill and fetter extra and uses the prototype flag. The fight-value methods
        /// use this.
        /// </summary>
        public float GetMaxHpWhenUseProtoTypeHero()
        {
            return GetProperty(EProperty.eP_MaxHp, true);
        }

        /// <summary>
        /// Works the same way as f_fMaxHP but has no selected-hero bonus.
        /// </summary>
        public float f_fATK
        {
            get 
            {
                float fHeroProMutil = 0;
                float fAllHeroMutil = 1;
                if (!CSSceneMgr.f_bPVPRefreshStyle && !m_bIsPvp || (m_bIsRealEnemy  || m_bIsPlayer))
                {
                    fHeroProMutil = CSHeroSkillProperty.GetExtraProperty(m_sHeroName, EProperty.eP_ATK, m_bIsPlayer) ;
                    fAllHeroMutil = 1 + CSHeroFetterProperty.AllSoliderExtraAtk();
                }

				return GetProperty(EProperty.eP_ATK, false) * fAllHeroMutil + fHeroProMutil;
            }
        }

        public float GetATKWhenUseProtoTypeHero()
        {
            return GetProperty(EProperty.eP_ATK, true);
        }

        public float f_fPhyCrit
        {
            get 
            {
                return GetProperty(EProperty.eP_PhyCrit, false);
            }
        }

        public float f_fAvoid
        {
            get 
            {
                return GetProperty(EProperty.eP_Avoid, false);
            }
        }

        public float f_fAttackRange
        {
            get 
            {
                return GetProperty(EProperty.eP_AttackRange, false);
            }
        }

        public int f_uAttackSpeed
        {
            get 
            {
                // The cast truncates toward zero, so a computed 1500.9 becomes 1500.
                return (int)GetProperty(EProperty.eP_AttackSpeed, false);
            }
        }

        /// <summary>
        /// Returns float, but the value is already truncated by the int cast, like f_uAttackSpeed.
        /// </summary>
        public float GetAttackSpeedWhenUseProtoTypeHero()
        {
            return (int)GetProperty(EProperty.eP_AttackSpeed, true);
        }

        public float f_fMoveSpeed
        {
            get 
            {
                return GetProperty(EProperty.eP_MoveSpeed, false);
            }
        }

        public float f_fHurtRange
        {
            get 
            {
                return GetProperty(EProperty.eP_HurtRange, false);
            }
        }

        public float f_fHurtAngle
        {
            get 
            {
                return GetProperty(EProperty.eP_HurtAngle, false);
            }
        }

        public int f_uHurtCount
        {
            get 
            {
                return (int)GetProperty(EProperty.eP_HurtCount, false);
            }
        }

        public float GetHurtCountWhenUseProtoTypeHero()
        {
            return (int)GetProperty(EProperty.eP_HurtCount, true);
        }

        /// <summary>
        /// Builds and stores both a player and an enemy instance for the name, overwriting any
        /// existing entries. Player stage and star come from CSHeroData and default to 1 when there
        /// is no hero data.
        /// </summary>
        public static void InitProperty(string sHeroName)
        {
            //XianJie
            CSHeroProperyData xiJie = new CSHeroProperyData();
            CSHeroData nHeroData = CSHeroData.GetHeroData(sHeroName);
            int uHeroStage = (nHeroData != null) ? nHeroData.f_uHeroStage : 1;
            int uStarLevel = nHeroData != null ? nHeroData.f_uStarLevel : 1;

            xiJie.m_sHeroName = sHeroName;
            xiJie.m_bIsPlayer = true;

			xiJie.InitBaseProperty();
            xiJie.UpDateLevelProperty();
            xiJie.UpDateStarLevelProperty(uStarLevel);
            xiJie.UpdateStageProperty(uHeroStage);
            xiJie.UpdateInlayProperty();
			xiJie.UpdateRuneInlayProperty();

            ms_PlayerHeroPropertyData[sHeroName] = xiJie;

            //XianKe
            CSHeroProperyData xiKe = new CSHeroProperyData();
            // The enemy copy takes the real-enemy flag as it is at this moment and gets only the
            // player's base property object. Its level, star and stage scaling come from config
            // tables inside GetProperty.
            xiKe.m_sHeroName = sHeroName;
            xiKe.m_bIsPlayer = false;
            xiKe.m_bIsRealEnemy = CSInitHeroData.ms_bReallyEnemmy;
            xiKe.m_HeroBasePro = xiJie.m_HeroBasePro;

            ms_EnemyHeroPropertyData[sHeroName] = xiKe;
        }

        /// <summary>
        /// Returns a non-player instance that is not cached and has only its base property. Its
        /// stats therefore come from the scene or PvP branches of GetProperty.
        /// </summary>
        public static CSHeroProperyData InitPropertyByInfo(string sHeroName, int uLevel, int uStage, int uStarLevel)
        {
            CSHeroProperyData xiKe = new CSHeroProperyData();
            xiKe.m_sHeroName = sHeroName;
            xiKe.m_bIsPlayer = false;
            xiKe.InitBaseProperty();
            return xiKe;
        }

		/// <summary>
		/// Sets m_bIsPvp so that GetProperty takes the PvP branch whatever the scene style. Because
		/// m_bIsRealEnemy stays false, the level comes from the refresh soldier map.
		/// </summary>
		public static CSHeroProperyData InitPvpProperty(string sHeroName)
        {
            CSHeroProperyData xiKe = new CSHeroProperyData();
            xiKe.m_sHeroName = sHeroName;
            xiKe.m_bIsPlayer = false;
			xiKe.m_bIsPvp = true;
            xiKe.InitBaseProperty();
			ms_PvPEnemyHeroPropertyData [sHeroName] = xiKe;
            return xiKe;
        }

        public void InitBaseProperty()
        {
            // Each call creates a new base object. On an enemy instance, this replaces the one
            // shared with the player entry.
            m_HeroBasePro = new CSHeroBaseProperty(m_sHeroName);
            m_HeroBasePro.Update();
        }

        public void UpDateLevelProperty()
        {
            // Falls back to level 1 when there is no hero data. The existing level component is
            // reused and only re-leveled.
            int uCurLevel = 1;

			CSHeroData nHeroData = CSHeroData.GetHeroData(m_sHeroName);
			if(nHeroData != null)
			{
				uCurLevel = nHeroData.f_uCurHeroLevel;
			}
            
            if(m_HeroLevelPro == null)
            {
                m_HeroLevelPro = new CSHeroLevelProperty();
            }
            m_HeroLevelPro.SetCurLevel(uCurLevel);
            m_HeroLevelPro.Update();
        }

        public void UpDateStarLevelProperty(int uStarLevel)
        {
            if(m_HeroStarLevelPro == null)
            {
                m_HeroStarLevelPro = new CSHeroStarLevelProperty(m_sHeroName);
            }
            m_HeroStarLevelPro.SetCurStarLevel(uStarLevel);
            m_HeroStarLevelPro.Update();
        }

        public void UpdateStageProperty(int uStage)
        {
            if(m_HeroStagePro == null)
            {
                m_HeroStagePro = new CSHeroStageProperty(m_sHeroName);
            }
            m_HeroStagePro.SetCurStage(uStage);
            m_HeroStagePro.Update();
        }

        public void UpdateInlayProperty()
        {
            if (m_HeroEquipInlayPro == null)
            {
                m_HeroEquipInlayPro = new CSHeroEquipInlayProperty(m_sHeroName);
            }
            m_HeroEquipInlayPro.Update();
        }

		public void UpdateRuneInlayProperty()
		{
			if (m_HeroRuneInlayPro == null)
			{
				m_HeroRuneInlayPro = new CSHeroRuneInlayProperty(m_sHeroName);
			}
			m_HeroRuneInlayPro.Update();
		}

        /// <summary>
        /// The component is refreshed by Update first, and then the single property is set with
        /// DoUpdateOne.
        /// </summary>
        public void UpdateOneVSSevenFeatProperty(EProperty ePro, int uValue)
        {
            if (m_OneVSSevenFeatProperty == null)
            {
                m_OneVSSevenFeatProperty = new CSHeroExtraProperty(m_sHeroName);
            }
            m_OneVSSevenFeatProperty.Update();
            m_OneVSSevenFeatProperty.DoUpdateOne(ePro, uValue);
        }

        /// <summary>
        /// Returns display strings keyed by label. "RisingStar" gives "pre,cur" values at the
        /// hero's current level, with preLevel raised to at least 1 and curLevel capped at 5.
        /// "Upgrade" gives only the rounded difference between two levels, with curLevel capped at
        /// 100. Any other type returns null. Both types read CSHeroData for the hero directly.
        /// </summary>
        public Dictionary<string, string> GetChangPro(int preLevel, int curLevel, string sType = "RisingStar")
        {
            Dictionary<string, string> strChangePro = new Dictionary<string, string>();

			if (sType == "RisingStar")
			{
				if(preLevel < 1)
				{
					preLevel = 1;
				}
				
				if(curLevel > 5)
				{
					curLevel = 5;
				}
				
				CSHeroData nHeroData = CSHeroData.GetHeroData(m_sHeroName);
				int uCurLevel = nHeroData.f_uCurHeroLevel;
				
				CSHeroLevelBasePropertyCfg szSoldierMin = CSHeroLevelBasePropertyCfg.GetData(uCurLevel);
				CSHeroPropertyProportionCfg proportionCfg = CSHeroPropertyProportionCfg.GetData(m_sHeroName);
				
				float preValue;
				float curValue;
				string strTemp;
				
				preValue = szSoldierMin.GetProperty(EProperty.eP_MaxHp) * proportionCfg.f_fHpRadio * proportionCfg.GetRisingStarRadio(preLevel);
				curValue = szSoldierMin.GetProperty(EProperty.eP_MaxHp) * proportionCfg.f_fHpRadio * proportionCfg.GetRisingStarRadio(curLevel);
				// Concatenation uses the default float-to-string formatting, so values are not
				// rounded.
				strTemp = preValue + "," + curValue;
				strChangePro.Add("生命值", strTemp);
				
				
				preValue = szSoldierMin.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio * proportionCfg.GetRisingStarRadio(preLevel);
				curValue = szSoldierMin.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio * proportionCfg.GetRisingStarRadio(curLevel);
				strTemp = preValue + "," + curValue;
				strChangePro.Add("攻击", strTemp);
				
				
				preValue = szSoldierMin.GetProperty(EProperty.eP_Avoid) * proportionCfg.f_fAvdioRadio * proportionCfg.GetRisingStarRadio(preLevel);
				curValue = szSoldierMin.GetProperty(EProperty.eP_Avoid) * proportionCfg.f_fAvdioRadio * proportionCfg.GetRisingStarRadio(curLevel);
				strTemp = preValue + "," + curValue;
				strChangePro.Add("防御", strTemp);
			}
			else if (sType == "Upgrade")
			{
				if(preLevel < 1)
				{
					preLevel = 1;
				}
				
				if(curLevel > 100)
				{
					curLevel = 100;
				}
				
				CSHeroData nHeroData = CSHeroData.GetHeroData(m_sHeroName);
				int uStarLevel = nHeroData.f_uStarLevel;
				
				CSHeroLevelBasePropertyCfg szSoldierPreLevel = CSHeroLevelBasePropertyCfg.GetData(preLevel);
				CSHeroLevelBasePropertyCfg szSoldierCurLevel = CSHeroLevelBasePropertyCfg.GetData(curLevel);
				CSHeroPropertyProportionCfg proportionCfg = CSHeroPropertyProportionCfg.GetData(m_sHeroName);
				
				float preValue;
				float curValue;
				string strTemp;
				
				preValue = szSoldierPreLevel.GetProperty(EProperty.eP_MaxHp) * proportionCfg.f_fHpRadio * proportionCfg.GetRisingStarRadio(uStarLevel);
				curValue = szSoldierCurLevel.GetProperty(EProperty.eP_MaxHp) * proportionCfg.f_fHpRadio * proportionCfg.GetRisingStarRadio(uStarLevel);
				// If the stat is unchanged between the two levels, its key is left out of the
				// result.
				if(curValue - preValue != 0)
				{
					// The difference is rounded to one decimal and a trailing space is appended.
					// Example: pre 123.44 and cur 130.0 give Round(1300 − 1234.4) / 10 = 66 / 10 =
					// 6.6.
					strTemp = (Mathf.Round(curValue * 10 - preValue * 10) / 10) + " ";
					strChangePro.Add("生命值", strTemp);
				}
				
				preValue = szSoldierPreLevel.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio * proportionCfg.GetRisingStarRadio(uStarLevel);
				curValue = szSoldierCurLevel.GetProperty(EProperty.eP_ATK) * proportionCfg.f_fAtkRadio * proportionCfg.GetRisingStarRadio(uStarLevel);
				if(curValue - preValue != 0)
				{
					strTemp = (Mathf.Round(curValue * 10 - preValue * 10) / 10) + " ";
					strChangePro.Add("攻击", strTemp);
				}
				
				preValue = szSoldierPreLevel.GetProperty(EProperty.eP_Avoid) * proportionCfg.f_fAvdioRadio * proportionCfg.GetRisingStarRadio(uStarLevel);
				curValue = szSoldierCurLevel.GetProperty(EProperty.eP_Avoid) * proportionCfg.f_fAvdioRadio * proportionCfg.GetRisingStarRadio(uStarLevel);
				if(curValue - preValue != 0)
				{
					strTemp = (Mathf.Round(curValue * 10 - preValue * 10) / 10) + " ";
					strChangePro.Add("防御", strTemp);
				}
			}
			else
			{
				return null;
			}

            return strChangePro;
        }

        /// <summary>
        /// Uses the player cache and the prototype-flag stats, so fetter and skill extras are
        /// excluded here and SkillFightValue is added at the end. Example: attack 100, hurt count 2
        /// and attack speed 1000 give 100 × 0.002 × 1000 = 200 per attack, before the config
        /// coefficients are applied.
        /// </summary>
        public static int GetSoliderFightValue(string sHeroName)
        {
            CSHeroProperyData heroPro = GetData(sHeroName, true);

            if (heroPro == null)
                return 0;

            CSSoldierCfg szSoldierCfg = CSSoldierCfg.GetData("原型兵");
            float fAtk = heroPro.GetATKWhenUseProtoTypeHero();
            float fHp = heroPro.GetMaxHpWhenUseProtoTypeHero();
            float fHurtCount = heroPro.GetHurtCountWhenUseProtoTypeHero();
            float fAtkSpeed = heroPro.GetAttackSpeedWhenUseProtoTypeHero();
            float fPerTimeDamage = fAtk * (fHurtCount / fAtkSpeed) * 1000;

            float fDamageValueInRound = fPerTimeDamage * szSoldierCfg.f_sAttackWay + (fHp / CSBattleValueCfg.GetData("战斗力公式回合系数").f_fNum);
            float fDamageRate = szSoldierCfg.f_uArmsDamageFortMP / szSoldierCfg.f_uRefreshNum;
            // The round damage is divided by the damage rate and then scaled by the
            // digit-adjustment coefficient from the battle value config.
            float fValue = fDamageValueInRound / fDamageRate * CSBattleValueCfg.GetData("战斗力公式位数调节系数").f_fNum;
            float fSkillValue = SkillFightValue(sHeroName);
            fValue += fSkillValue;
            return (int)Mathf.Round(fValue);
        }

        /// <summary>
        /// Looks up skills named hero name + 1 through 4 and skips any whose quality name is empty.
        /// The first skill adds only its level value; the other three add a slot-specific value
        /// multiplied by the quality factor.
        /// </summary>
        private static float SkillFightValue(string sHeroName)
        {
            float fValue = 0;
            for (int i = 0; i < 4; i++)
            {
                int uNum = i + 1;
                string sSkillName = sHeroName + uNum;
                int uSkillLevel = CSHeroSkillData.GetSkillLevel(sSkillName);
                string sSkillQuality = CSHeroFightSkillCfg.GetData(sSkillName).f_sSkillQualityName;
                if (sSkillQuality != "")
                {
                    if (i == 0) fValue += CSHeroFightSkillLevelPropertyCfg.GetData(uSkillLevel).f_fSkillLevelValue;
                    if (i == 1) fValue += CSHeroFightSkillLevelPropertyCfg.GetData(uSkillLevel).f_fFightSkillValueTwo * Config.HeroSkillRandom.CSHeroSkillQualityRandomLibraryCfg.GetData(sSkillQuality).f_fSkillQualityFactor;
                    if (i == 2) fValue += CSHeroFightSkillLevelPropertyCfg.GetData(uSkillLevel).f_fFightSkillValueThree * Config.HeroSkillRandom.CSHeroSkillQualityRandomLibraryCfg.GetData(sSkillQuality).f_fSkillQualityFactor;
                    if (i == 3) fValue += CSHeroFightSkillLevelPropertyCfg.GetData(uSkillLevel).f_fFightSkillValueFour * Config.HeroSkillRandom.CSHeroSkillQualityRandomLibraryCfg.GetData(sSkillQuality).f_fSkillQualityFactor;
                }
            }

            return fValue;
        }

        /// <summary>
        /// Uses the same formula as GetSoliderFightValue, but reads from the PvP cache through
        /// GetPveEnemyData and adds no skill term.
        /// </summary>
        public static int GetEnemyFightValue(string sHeroName)
        {
            CSHeroProperyData heroPro = GetPveEnemyData(sHeroName);

            if (heroPro == null)
                return 0;

            CSSoldierCfg szSoldierCfg = CSSoldierCfg.GetData("原型兵");
            float fAtk = heroPro.GetATKWhenUseProtoTypeHero();
            float fHp = heroPro.GetMaxHpWhenUseProtoTypeHero();
            float fHurtCount = heroPro.GetHurtCountWhenUseProtoTypeHero();
            float fAtkSpeed = heroPro.GetAttackSpeedWhenUseProtoTypeHero();
            float fPerTimeDamage = fAtk * (fHurtCount / fAtkSpeed) * 1000;

            float fDamageValueInRound = fPerTimeDamage * szSoldierCfg.f_sAttackWay + (fHp / CSBattleValueCfg.GetData("战斗力公式回合系数").f_fNum);
            float fDamageRate = szSoldierCfg.f_uArmsDamageFortMP / szSoldierCfg.f_uRefreshNum;
            float fValue = fDamageValueInRound / fDamageRate * CSBattleValueCfg.GetData("战斗力公式位数调节系数").f_fNum;

            return (int)Mathf.Round(fValue);
        }

        public static CSHeroProperyData GetData(string sHeroName, bool bIsPlayer = true)
        {
            // While both flags are set, every call wipes the player and enemy caches. Each lookup
            // then rebuilds its entry through InitProperty, which picks up the current real-enemy
            // flag.
            if (CSSceneMgr.f_bPVPRefreshStyle && CSInitHeroData.ms_bReallyEnemmy)
            {
                ms_PlayerHeroPropertyData.Clear();
                ms_EnemyHeroPropertyData.Clear();
            }


            if (bIsPlayer)
            {
                if (ms_PlayerHeroPropertyData.ContainsKey(sHeroName))
                    return ms_PlayerHeroPropertyData[sHeroName];
                else
                {
                    // InitProperty fills both caches, so a miss on either side also replaces the
                    // entry on the other side.
                    InitProperty(sHeroName);
                    return ms_PlayerHeroPropertyData[sHeroName];
                }
            }
            else
            {
                if (ms_EnemyHeroPropertyData.ContainsKey(sHeroName))
                    return ms_EnemyHeroPropertyData[sHeroName];
                else
                {
                    InitProperty(sHeroName);
                    return ms_EnemyHeroPropertyData[sHeroName];
                }
            }
        }

		/// <summary>
		/// Fetches from the PvP cache, building and storing a PvP instance on a miss.
		/// </summary>
		public static CSHeroProperyData GetPveEnemyData(string sHeroName)
		{
			if (ms_PvPEnemyHeroPropertyData.ContainsKey (sHeroName)) {
				return ms_PvPEnemyHeroPropertyData [sHeroName];
			} else {
				InitPvpProperty (sHeroName);
				return ms_PvPEnemyHeroPropertyData [sHeroName];
			}
		}

        /// <summary>
        /// Empties all three caches. The next GetData or GetPveEnemyData call rebuilds entries from
        /// current hero data.
        /// </summary>
        public static void ClearData()
        {
            if(ms_PlayerHeroPropertyData != null)
            {
                ms_PlayerHeroPropertyData.Clear();
            }
            if(ms_EnemyHeroPropertyData != null)
            {
                ms_EnemyHeroPropertyData.Clear();
            }
			if(ms_PvPEnemyHeroPropertyData != null)
			{
				ms_PvPEnemyHeroPropertyData.Clear();
			}
        }
    }
}
