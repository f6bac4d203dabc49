/*
 * Only records which debuff the current hit carries: the stun debuff name while a skill is
 * flagged, and a single space otherwise. Other code reads it through f_sDebuff.
 */
using UnityEngine;
using GameLogic.AI;
using GameLogic.Fight.Attacker;
using GameLogic.AI.CheckTarget;
using GameLogic.Scene;
using GameLogic.InitData;    
using GameEngine.Tick;  
using GameLogic.Config;
using GameLogic.Scene.BattleScene;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSVertigoAttackRule : CSBaseAttackRule
    {
        string m_sDebuff = " ";
        public CSVertigoAttackRule(CSBaseAttacker character)
            : base(character)
        {}

        protected override void Attack()
        {
            if (m_bIsDoSkill)
            {
                m_sDebuff = "眩晕";
            }
            else 
            {
                m_sDebuff = " ";
            }
        }

        /// <summary>
        /// A value set here lasts only until the next Attack overwrites it.
        /// </summary>
        public string f_sDebuff
        {
            get { return m_sDebuff; }
            set { m_sDebuff = value; }
        }
    }
}
