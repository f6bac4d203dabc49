using GameLogic.Config;
using GameLogic.Fight.Attacker;
using GameLogic.InitData;
using GameLogic.Scene;

namespace GameLogic.ConcretEntity.Building.Fort
{
    /// <summary>
    /// 基地属性：HP、等级、科技等级、战斗数值，魔法值交给CSFortMp。
    /// HP is the scene's fort multiplier times the building level HP, the same fort HP the wall
    /// takes its share of; combat stats come from the "基地" building row.
    /// </summary>
    class CSFortProperty : CSBaseAttackerProperty
    {
        private CSFort m_fort;
        private CSFortMp m_fortMp;

        //基地等级
        private float m_fFortLevel;
        //基地最高等级
        private float m_fFortMaxLevel;
        //当前科技等级
        private int m_uCurTechLevel;
        //移动速度（只有可移动的基地使用；没有表给出，按1计）
        private float m_fMoveSpeed = 1f;

        public CSFortProperty(CSFort fort)
            : base(fort)
        {
            m_fort = fort;
            CSBuildingCfg cfg = CSBuildingCfg.GetData("基地");
            CSBattlefieldSceneCfg sceneCfg = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId);
            // The fort's own player flag is set later in CSFort.Init; the team's is already there.
            bool bIsPlayer = fort.f_ownTeam.f_bIsPlayer;

            // Gold hill fields start the player's fort at level 8, as its magic cap does.
            m_fFortLevel = (bIsPlayer && CSSceneMgr.f_sCurFieldId.Contains("FightGoldHill")) ? 8 : 1;
            m_fFortMaxLevel = m_fFortLevel;
            for (int i = 0; i < CSFortLevelCfg.f_lstAllFortLevel.Count; i++)
            {
                if (CSFortLevelCfg.f_lstAllFortLevel[i] > m_fFortMaxLevel)
                {
                    m_fFortMaxLevel = CSFortLevelCfg.f_lstAllFortLevel[i];
                }
            }
            m_uCurTechLevel = 0;

            // The player's fort uses the account level, the enemy's the scene monster level.
            if (bIsPlayer)
            {
                m_fMaxHP = sceneCfg.f_fPlayerFortHP * CSBuildingLevelPropertyCfg.GetData(CSUserData.f_uLevel).f_fHp;
                m_fATK = cfg.f_fATK;
            }
            else
            {
                m_fMaxHP = sceneCfg.f_fEnemyFortHP * CSBuildingLevelPropertyCfg.GetData(sceneCfg.f_uMonsterLevel).f_fHp;
                m_fATK = cfg.f_fATK * sceneCfg.f_fEnemyFortATK;
            }
            // The test field uses the fixed building HP, as the wall does.
            if (CSSceneMgr.f_sCurFieldId == "test")
            {
                m_fMaxHP = cfg.f_fHP;
            }
            m_fCurHP = m_fMaxHP;

            m_uAttackCD = cfg.f_uAttackCD;
            m_fAttackRange = cfg.f_fAttackRange;
            m_fHurtRange = cfg.f_fHurtRange;
            m_uViewRange = cfg.f_uViewRange;

            m_fortMp = new CSFortMp(fort);
        }

        /// <summary>
        /// Keeps the HP bars in step and reports the HP percentage: 300 of 1000 gives 30.
        /// </summary>
        protected override void OnDamageEnd()
        {
            m_fort.RefreshHP(m_fCurHP, m_fMaxHP);
            m_fort.OnPercentageUpdate(m_fMaxHP > 0 ? (int)(m_fCurHP * 100 / m_fMaxHP) : 0);
        }

        public void StartRecoverMp()
        {
            m_fortMp.StartRecoverMp();
        }

        public void StopRecoverMP()
        {
            m_fortMp.StopRecoverMP();
        }

        public bool IsHaveEnoughMP(int uMP, int uType = 1)
        {
            return m_fortMp.IsHaveEnoughMP(uMP, uType);
        }

        public void UseMP(int uMP, int uType = 1)
        {
            m_fortMp.UseMP(uMP, uType);
        }

        public void Unity2DllUseMP(int uMp)
        {
            m_fortMp.UseMP(uMp, 1);
        }

        public void RecoverMP(int uDmg, bool bIsGather = false, bool bIsGuide = false, bool bImmediate = false)
        {
            m_fortMp.RecoverMP(uDmg, bIsGather, bIsGuide, bImmediate);
        }

        public void GM_RecoverMP(int uDmg, bool bIsGather = false, bool bIsGuide = false)
        {
            m_fortMp.GM_RecoverMP(uDmg, bIsGather, bIsGuide);
        }

        /// <summary>
        /// GM：把魔法值补满
        /// </summary>
        public void GMFortMaxMp()
        {
            m_fortMp.GM_RecoverMP((int)(m_fortMp.f_fMaxMP - m_fortMp.GetCurMP(0)));
        }

        public void SetBestRefreshState(bool bState)
        {
            m_fortMp.SetBestRefreshState(bState);
        }

        public float GetCurMP(int uType = 0)
        {
            return m_fortMp.GetCurMP(uType);
        }

        /// <summary>
        /// The tech cost is paid beforehand through Unity2DllUseMP; this raises the level, which
        /// feeds the per-second recovery, and shows the next level's cost.
        /// </summary>
        public void TechUpgrade()
        {
            // the last level has no level after it, nor a next cost to show
            if (m_uCurTechLevel >= CSFortLevelRelationMagicCfg.f_uMaxLevel)
                return;
            m_uCurTechLevel++;
            m_fortMp.TechUpgrade(m_uCurTechLevel);
            if (m_uCurTechLevel < CSFortLevelRelationMagicCfg.f_uMaxLevel)
                m_fortMp.RefreshUpConsumeMP(CSFortLevelRelationMagicCfg.GetData(m_uCurTechLevel + 1).f_uConsumeValue);
        }

        /// <summary>
        /// Starts an upgrade by paying the current level's cost; false when already at the top or
        /// the magic is short.
        /// </summary>
        public bool UpgradeLevel()
        {
            if (m_fFortLevel >= m_fFortMaxLevel)
            {
                return false;
            }
            int uConsume = CSFortLevelCfg.GetData(m_fFortLevel).f_uConsume;
            if (!m_fortMp.IsHaveEnoughMP(uConsume))
            {
                return false;
            }
            m_fortMp.UseMP(uConsume);
            return true;
        }

        /// <summary>
        /// 升级完成：进入下一等级，魔法上限随之提高
        /// </summary>
        public void FortUpgradeFinish()
        {
            if (m_fFortLevel >= m_fFortMaxLevel)
            {
                return;
            }
            m_fFortLevel = CSFortLevelCfg.GetData(m_fFortLevel).f_fNextFortLevel;
            m_fortMp.SetFortMaxMp(m_fFortLevel);
            m_fort.RefreshFortLevel((int)m_fFortLevel, (int)m_fFortMaxLevel);
        }

        /// <summary>
        /// GM：不消耗魔法直接升级
        /// </summary>
        public void GMFortUpgrade()
        {
            FortUpgradeFinish();
        }

        public float f_fFortHp
        {
            get { return m_fCurHP; }
        }

        public float f_fFortMaxtHp
        {
            get { return m_fMaxHP; }
        }

        public float f_fFortLevel
        {
            get { return m_fFortLevel; }
        }

        public float f_fFortMaxLevel
        {
            get { return m_fFortMaxLevel; }
            set { m_fFortMaxLevel = value; }
        }

        public int f_uCurTechLevel
        {
            get { return m_uCurTechLevel; }
        }

        public int f_uAttackCD
        {
            get { return m_uAttackCD; }
        }

        public float f_fATK
        {
            get { return ATK; }
        }

        public float f_fAttackRange
        {
            get { return m_fAttackRange; }
        }

        public float f_fHurtRange
        {
            get { return m_fHurtRange; }
        }

        public float f_fHurtAngle
        {
            get { return m_fHurtAngle; }
        }

        public float f_fMoveSpeed
        {
            get { return m_fMoveSpeed; }
        }

        public int f_uMpNum
        {
            get { return m_fortMp.f_uMpNum; }
        }
    }
}
