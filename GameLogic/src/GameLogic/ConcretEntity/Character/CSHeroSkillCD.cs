/*
 * Cooldown flag for one skill on one character, cleared when a battle tick fires. StartCD cancels
 * any running tick before registering a new one, so restarting replaces the remaining time instead
 * of stacking. OnTick and RestCD both leave the flag false.
 */
using GameLogic.Scene.BattleScene;
using GameEngine.Tick;

namespace GameLogic.ConcretEntity.Character
{
    class CSHeroSkillCD
    {
        private CSTick m_tick;
        private bool m_bInCD = false;
        public bool CheckSkillCD()
        {
            return m_bInCD;
        }
        public void StartCD(int uCD)
        {
            if (m_bInCD)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            }
            m_bInCD = true;
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, uCD);
        }
        void OnTick()
        {
            m_bInCD = false;
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
        }
        public void RestCD()
        {
            if (m_bInCD)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            }

            m_bInCD = false;
        }

    }
}
