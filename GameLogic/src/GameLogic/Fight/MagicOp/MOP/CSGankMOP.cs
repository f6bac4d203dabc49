/*
 * Recalls a side's fighters in two steps that share this object's fields. Do stops the AI of every
 * living character whose AI type is not "采集" and records that character. It also builds a
 * CSGankStopAIMOP for it with the fort position and true, then registers a one-second tick.
 * OnTickRedeploy builds a CSGankStopAIMOP with the fort top position and false for each recorded
 * character still alive, restarts its AI and resets its target. While that tick is pending a
 * second Do does nothing, so each instance runs one recall at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;

namespace GameLogic.Fight.MagicOp.MOP
{
    /// <summary>
    /// 集火 (the fort's recall): every living soldier of the side is pulled back into its fort,
    /// then set down again at the fort's deploy spot one second later and sent back to fight.
    /// </summary>
    internal class CSGankMOP : CSFunctionMagicOp
    {
        //回城后重新出兵的延时（毫秒）
        private const int REDEPLOY_TIME = 1000;

        private CSBaseSufferer m_battler;
        private List<CSCharacter> m_lstCharacter = new List<CSCharacter>();
        private GameEngine.Tick.CSTick m_tick;

        public override void Do(CSBaseSufferer battler)
        {
            // m_tick is non-null from Do until the redeploy runs, which turns an overlapping call
            // into a no-op.
            if (battler == null || battler.f_ownTeam.f_fort == null || m_tick != null)
            {
                return;
            }
            m_battler = battler;
            m_lstCharacter.Clear();
            List<CSBaseSufferer> lstMembers = battler.f_ownTeam.GetAllMembers();
            for (int i = 0; i < lstMembers.Count; i++)
            {
                CSCharacter character = lstMembers[i] as CSCharacter;
                if (character == null || character.f_bIsDie || character.f_sAIType == "采集")
                {
                    continue;
                }
                character.StopAI();
                m_lstCharacter.Add(character);
                new CSGankStopAIMOP(character, battler, battler.f_ownTeam.f_fort.f_position, true);
            }
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTickRedeploy, REDEPLOY_TIME);
        }

        private void OnTickRedeploy()
        {
            // The tick is unregistered first, so the callback runs once per recall and m_tick is
            // free again for the next Do.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
            for (int i = 0; i < m_lstCharacter.Count; i++)
            {
                CSCharacter character = m_lstCharacter[i];
                if (character.f_bIsDie)
                {
                    continue;
                }
                new CSGankStopAIMOP(character, m_battler, m_battler.f_ownTeam.f_vec3FortTopPos, false);
                character.ResumeAI();
                character.ResetTarget();
            }
            m_lstCharacter.Clear();
        }
    }
}
