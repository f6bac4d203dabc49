/*
 * Attack rule that tries to pull an enemy in when the skill is ready: PlayAction looks for a
 * target within 5.0 units, records it as the character's f_DragSufferer and plays the first skill
 * action; if none is found, it plays the normal attack action.
 */
using UnityEngine;
using GameLogic.AI.CheckTarget;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// 将敌人吸引过来
    /// </summary>
    class CSComeHereAttackRule : CSBaseAttackRule
    {
        public CSComeHereAttackRule(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {}

        override protected void PlayAction()
        {
            // The pull is skipped while the character is itself being dragged or already holds a
            // drag victim.
            if (m_bIsDoSkill && !(m_character as CSCharacter).f_bDrag &&
                (m_character as CSCharacter).f_DragSufferer == null)
            {
                Fight.Sufferer.CSBaseSufferer suffer = CSCheckTarget.CheckComeHereTarget(m_character,5.0f);
                if (suffer != null)
                {
                    (m_character as CSCharacter).f_DragSufferer = suffer;                    
                    m_character.DoActionState(EActionState.eAS_Skill01, false);
                }
                else
                {
                    m_character.DoActionState(EActionState.eAS_Attack01, false);
                }                
            }
            else
            {
                m_character.DoActionState(EActionState.eAS_Attack01, false);
            }
        }
    }
}
