using System.Collections.Generic;
using GameLogic.AI.CheckTarget;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using UnityEngine;

namespace GameLogic.Fight.MagicOp
{
    /// <summary>
    /// 扇形伤害
    /// </summary>
    internal class CSDoSectorHurtMOP : CSDoMOP
    {
        /// <summary>
        /// Reused across calls; cleared before every search so hits never carry over between key
        /// frames.
        /// </summary>
        private List<CSBaseSufferer> m_lstTargets;
		override public void Do( GameObject MagicEffectObject )
        {
            CSCharacter tmpCharacter 
                = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            // Called only after the null check, so the check guards this call.
            if (tmpCharacter != null )
            {
                tmpCharacter.AddAttackEffect(null);
                if (m_lstTargets == null)
                {
                    m_lstTargets = new List<CSBaseSufferer>();
                }
                m_lstTargets.Clear();
                // The search fills m_lstTargets through SetTargets synchronously, before the loop
                // reads it.
                CSCheckTarget.CheckSectorHurtTarget(tmpCharacter, SetTargets, false);
                //造成伤害
                for (int i = 0; i < m_lstTargets.Count; i++)
                {
                    // Every victim is pushed along the direction to the main target, not the
                    // direction to itself; with no main target, the direction to the victim is used.
                    Vector3 beatDir = tmpCharacter.f_target != null
                        ? tmpCharacter.f_target.GetNearestPos(tmpCharacter.f_position) - tmpCharacter.f_position
                        : m_lstTargets[i].f_position - tmpCharacter.f_position;
                    // Edge-to-edge gap: centre distance minus both radii, e.g. 5 apart with radii
                    // 1 and 0.5 gives 3.5.
                    float dis = Vector3.Distance(m_lstTargets[i].f_position, tmpCharacter.f_position) - tmpCharacter.f_fRadius - m_lstTargets[i].f_fRadius;
                    m_lstTargets[i].Hurt(tmpCharacter, beatDir.normalized, Vector3.zero, dis, false, 0, false, " ", " ", 1);
                }
            }
        }

        private void SetTargets(CSBaseSufferer target)
        {
            m_lstTargets.Add(target);
        }
    }
}
