/*
 * Holds a building's HP, size and attack stats, all loaded from the CSBuildingCfg row named after
 * the building. It pushes HP to the owner's HP bar through CSBuilding.RefreshHP after construction
 * and after each damage.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Fight.Attacker;

namespace GameLogic.ConcretEntity.Building.Building
{
    internal class CSBuildingProperty : CSBaseAttackerProperty
	{
        private CSBuilding m_building;
        private float m_fHeight;
        private float m_fRadius;

        /// <summary>
        /// Reads HP, height and radius from config. Height and radius are set only here, while Init
        /// also sets the attack stats and resets HP to full.
        /// </summary>
        public CSBuildingProperty(CSBuilding building,string sBulidName)
            : base(building)
        {
            m_building = building;
            CSBuildingCfg cfg = CSBuildingCfg.GetData(sBulidName);
            m_fMaxHP = cfg.f_fHP;
            m_fCurHP = m_fMaxHP;
            m_fHeight = cfg.f_fHeight;
            m_fRadius = cfg.f_fRadius;
            m_building.RefreshHP(m_fCurHP, m_fMaxHP);
        }

		public void Init(CSBuildingCfg cfg)
        {
            m_fMaxHP = cfg.f_fHP;
            m_fCurHP = m_fMaxHP;
            m_uAttackCD = cfg.f_uAttackCD;
            m_fATK = cfg.f_fATK;
            m_uViewRange = cfg.f_uViewRange;
            m_fAttackRange = cfg.f_fAttackRange;
        }

        /// <summary>
        /// Hook from the sufferer base after damage is applied, so the HP bar follows current HP.
        /// </summary>
        protected override void OnDamageEnd()
        {
            m_building.RefreshHP(m_fCurHP, m_fMaxHP);
        }

		public int f_uAttackCD
		{
			get { return m_uAttackCD; }
			set { m_uAttackCD = value; }
		}

        public float f_fHeight
        {
            get { return m_fHeight; }
        }

        public float f_fRadius
        {
            get { return m_fRadius; }
        }
	}
}
