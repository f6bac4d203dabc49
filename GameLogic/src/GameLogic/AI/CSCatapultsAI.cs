/*
 * Catapult AI that overrides two base-class hooks: target selection by attack range, and the extra
 * range added for the current target. For an enemy-type target, the extra range is the distance
 * along x between the target and the opposing front line. That front line is taken from the battle
 * camera mover.
 */
using UnityEngine;
using GameEngine;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.Scene.BattleScene;

namespace GameLogic.AI
{
	/// <summary>
	/// Class CSCatapultsAI.
	/// </summary>
    class CSCatapultsAI : CSBaseAttackerAI
	{
        public CSCatapultsAI(Fight.Attacker.CSBaseAttacker character)
            :base(character)
        {
            
        }

		/// <summary>
		/// Checks the attack target.
		/// </summary>
        protected override void CheckAttackTarget()
        {
            // Selection is delegated to the range-based check with the flag as false; the result
            // arrives through SetTarget.
            CheckTarget.CSCheckTarget.CheckAttackTargetByAttackRange(m_attacker, false, SetTarget);
        }

		/// <summary>
		/// Sets the add range.
		/// </summary>
        protected override void SetAddRange()
        {
            if (m_target != null && m_target.f_suffererType == "敌人")
            {
                // A player-side catapult measures from the enemy front line; any other side
                // measures from the player front line. Example: front at x 10, target at x 4 gives
                // an extra range of 6.
                if (m_selfCharacter.f_bIsPlayer && SCR_BattleCameraMove.f_instance != null)
                {
                    m_fAddRange = Mathf.Abs(SCR_BattleCameraMove.f_instance.f_fEnemyFrontPosX - m_target.f_position.x);
                    return;
                }
                else if (SCR_BattleCameraMove.f_instance != null)
                {
                    m_fAddRange = Mathf.Abs(SCR_BattleCameraMove.f_instance.f_fPlayerFrontPosX - m_target.f_position.x);
                    return;
                }
                // With no camera mover instance there is no front line to measure from, so no
                // extra range is added.
                m_fAddRange = 0;
                return;
            }
            // Non-enemy targets or no target also reset the extra range to zero, so a stale value
            // never carries over.
            m_fAddRange = 0;
        }
    }
}
