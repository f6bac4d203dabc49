/*
 * Reads a mine's radius and height from CSBuildingCfg by mine name and exposes them read-only;
 * both stay 0 until Init runs, so CSMine calls Init right after construction.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Fight.Attacker;

namespace GameLogic.ConcretEntity.Building.Mine
{
    /// <summary>
    /// Holds only the size taken from CSBuildingCfg.
    /// </summary>
    internal class CSMineProperty
    {
        private float m_fRadius;
        private float m_fHeight;

        public CSMineProperty()
        {
        }

        public void Init(string sMineName)
        {
            // The mine name is looked up in the building config table, not in a mine table.
            CSBuildingCfg cfg = CSBuildingCfg.GetData(sMineName);
            m_fRadius = cfg.f_fRadius;
            m_fHeight = cfg.f_fHeight;
        }

        public float f_fRadius
        {
            get { return m_fRadius; }
        }

        public float f_fHeight
        {
            get { return m_fHeight; }
        }
    }
}
