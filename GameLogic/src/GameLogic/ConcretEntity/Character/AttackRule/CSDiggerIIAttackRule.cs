/*
 * Plays a projectile effect and then the base action when the skill flag is set; otherwise it
 * keeps the unit in its standing animation.
 */
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// 骁龙钻地攻击
    /// </summary>
    class CSDiggerIIAttackRule : CSBaseAttackRule
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSDiggerIIAttackRule(GameLogic.Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {

        }

        /// <summary>
        /// In battleShow fields the skill flag is forced on and is not reset here, so the effect
        /// plays on every call. The effect faces the chest's forward direction turned -100° in yaw.
        /// Its first child is set to local y 0.6 before the base action runs.
        /// </summary>
        protected override void PlayAction()
        {
            if (CSSceneMgr.f_sCurFieldId.Contains("battleShow")) 
                m_bIsDoSkill = true;
            if (m_bIsDoSkill)
            {
                GameObject go = CSEffectControler.CreateParticleEffect("Hero24_zidan2", m_attacker.f_position, 1, 1, false);
                go.transform.forward = m_character.f_goChest.transform.forward;
                go.transform.eulerAngles = go.transform.eulerAngles + new Vector3(0, -100, 0);
                Vector3 v= go.transform.GetChild(0).localPosition;
                go.transform.GetChild(0).localPosition = new Vector3(v.x,0.6f,v.z);
                base.PlayAction();
            }
            else
                m_character.PlayAni(EActionState.eAS_Stand01, true);
        }
    }
}
