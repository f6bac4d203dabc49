/*
 * Applies a sector-shaped hit from the real character behind the effect's SCR_CharacterReplace
 * child. CheckSectorHurtTarget reports each victim through the SetTargets callback into a reused
 * list. That list is then walked to hurt every non-null victim and add an attack effect for each
 * one. The method returns without doing anything when the replacement component or its character
 * is missing.
 */
using GameLogic.AI.CheckTarget;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.Fight.MagicOp
{
    internal class CSFlameMOP : CSDoMOP
    {
        /// <summary>
        /// Kept as a field so SetTargets and the hurt loop share the same attacker. It is reset on
        /// every call.
        /// </summary>
        private CSCharacter m_character;
        private List<CSBaseSufferer> m_lstTargets = null;
        override public void Do(GameObject MagicEffectObject)
        {
            //初始化人物
            SCR_CharacterReplace magicCharacter = MagicEffectObject.GetComponentInChildren<SCR_CharacterReplace>();
            if (null == magicCharacter)
            {
                return;
            }
            m_character = magicCharacter.f_realityCharacter;
            if (m_character == null)
            {
                return ;
            }
            
            if (m_lstTargets == null)
            {
                m_lstTargets = new List<CSBaseSufferer>();
            }
            // The list lives on the single shared instance. Clearing it keeps victims from an
            // earlier call from being hit again.
            m_lstTargets.Clear();
            CSCheckTarget.CheckSectorHurtTarget(m_character, SetTargets, false);
            //造成伤害
            for (int i = 0; i < m_lstTargets.Count; i++)
            {
                if (m_character == null)
                {
                    return;
                }
                if (m_lstTargets[i] != null)
                {
                    Vector3 beatDir = m_lstTargets[i].GetNearestPos(m_character.f_position) - m_character.f_position;
                    // The distance argument is the gap between surfaces. For example, a nearest
                    // point 5 units away with radii 0.5 and 1 gives 3.5. The name argument is the
                    // model name with "1" appended.
                    m_lstTargets[i].Hurt(m_character, beatDir.normalized, Vector3.zero, beatDir.magnitude - m_lstTargets[i].f_fRadius - m_character.f_fRadius, false, 0, false, m_character.f_sModelName + 1, " ", 1);
                    m_character.AddAttackEffect(m_lstTargets[i], true);
                }
            }
        }

        private void SetTargets(CSBaseSufferer target)
        {
            m_lstTargets.Add(target);
        }

    }
}
