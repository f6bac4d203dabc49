using GameEngine.Tick;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;

namespace GameLogic.ConcretEntity.Character.AttackImpact
{
    /// <summary>
    /// 降低移动速度. The entry reads "type|scale|milliseconds", e.g. "降低移动速度|0.5|2000" halves the
    /// move speed for two seconds. A new hit while slowed restarts the time; the scale goes back to
    /// 1 when it runs out. One instance serves one sufferer (each has its own impact manager).
    /// </summary>
    class CSBaseAttackImpact
    {
        protected float m_fScale = 1f;
        protected int m_uTime = 1000;

        private CSCharacter m_target;
        private CSTick m_tick;

        public CSBaseAttackImpact(string sNeedPro)
        {
            string[] arrPro = sNeedPro.Split('|');
            if (arrPro.Length > 1)
            {
                float.TryParse(arrPro[1], out m_fScale);
            }
            if (arrPro.Length > 2)
            {
                int.TryParse(arrPro[2], out m_uTime);
            }
        }

        public void DoImpact(CSBaseSufferer target)
        {
            CSCharacter character = target as CSCharacter;
            if (character == null || character.f_bIsDie || !character.f_bCanReduceSpeed)
            {
                return;
            }
            if (m_tick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            }
            m_target = character;
            SetScale(m_target, m_fScale);
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTickEnd, m_uTime);
        }

        private void OnTickEnd()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
            if (m_target != null && !m_target.f_bIsDie)
            {
                SetScale(m_target, 1f);
            }
        }

        protected virtual void SetScale(CSCharacter character, float fScale)
        {
            character.SetMoveSpeedScale(fScale);
        }
    }
}
