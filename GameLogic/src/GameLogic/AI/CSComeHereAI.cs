/*
 * Gives the dog unit a dash. After the base AI update, if a target is within the range of the dog
 * skill config and the skill can be played, it scales move speed by a configured factor and shows
 * a trail until the unit starts attacking. On death it collapses and pools the line renderer
 * object and releases any dragged unit.
 */
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene;
using UnityEngine;

namespace GameLogic.AI
{
    /// <summary>
    /// 小狗（26号）AI
    /// </summary>
    class CSComeHereAI : CSBaseAttackerAI
    {
        CSCharacter m_character;

        //技能
        CSHeroFightSkillCfg m_SkillOneoCfg = null;

        //冲刺速度
        float m_fSpeed;

        //是否处于加速状态
        bool m_bSpeedUp = false;
        
        public CSComeHereAI(CSBaseAttacker character)
            : base(character)
        {
            m_character = m_attacker as CSCharacter;
            m_SkillOneoCfg = CSHeroFightSkillCfg.GetData("小狗1");
            // The trail starts hidden and is shown only while a dash is active.
            m_character.f_goTrail.SetActive(false);
            m_fSpeed = CSSkillValueCfg.GetData("小狗冲刺速度").f_fNum;
        }

        public override void OnUpdate()
        {
            if (m_character == null)
            {
                return;
            }

            // The name is read before base.OnUpdate, so the skill check below uses it as it stood
            // before the base step.
            string sSkillName = m_character.f_sSkillName;

            base.OnUpdate();

            if (m_character.f_bIsDie == false)
            {
                if(!m_bSpeedUp)
                {
                    // A dash starts only when none is active, the unit is not attacking, the
                    // target is inside the skill range and CheckPlaySkill approves it.
                    if(m_target != null && !m_character.f_bIsAttacking 
                        && Vector3.Distance( m_attacker.f_position, m_target.f_position) <= m_SkillOneoCfg.f_fSkillRange
                        && CSHeroSkillMgr.CheckPlaySkill(sSkillName, m_character, m_target, "") == true)
                    {
                        SpeedUp();
                    }
                }

                if(m_bSpeedUp)
                {
                    // The dash ends as soon as the unit begins attacking and resets the speed
                    // scale to 1. m_bSpeedUp pairs SpeedUp with SpeedUpEnd, so each runs once per
                    // dash.
                    if(m_character.f_bIsAttacking)
                    {
                        SpeedUpEnd();
                    }
                }
            }
        }

        /// <summary>
        /// 冲锋
        /// </summary>
        private void SpeedUp()
        {
            m_bSpeedUp = true;
            GameObject particle = CSEffectControler.CreateParticleEffect("Hero15Chongji", m_character.f_position, 3f, 1f, true, m_character.GetChildren("Chest"), default(Quaternion), false, false, false, true);
            particle.transform.rotation = Quaternion.Euler(m_character.f_vecDir);
            m_character.SetMoveSpeedScale(m_fSpeed);
            m_character.f_goTrail.SetActive(true);
        }

        /// <summary>
        /// 冲锋结束
        /// </summary>
        private void SpeedUpEnd()
        {
            m_bSpeedUp = false; 
            m_character.SetMoveSpeedScale(1f);
            m_character.f_goTrail.SetActive(false);
        }

        public override void OnDie()
        {
            base.OnDie();
            if (m_character.f_LineRender != null)
            {
                // Both the first LineRenderer and the child named PRE_Hero27FX2 are collapsed to
                // zero before the object goes back to the pool, so it carries no old endpoints
                // when spawned again.
                m_character.SetLinePosition(Vector3.zero, Vector3.zero,  m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                if (m_character.f_LineRender.GetChild(0).FindChild("PRE_Hero27FX2") != null)
                {
                    m_character.SetLinePosition(Vector3.zero, Vector3.zero, m_character.f_LineRender.GetChild(0).FindChild("PRE_Hero27FX2").GetComponent<LineRenderer>());
                }
                GameEngine.Pool.CSPoolManager.Despawn(m_character.f_LineRender.gameObject);
                m_character.f_LineRender = null;
            }
            m_character.f_bDrag = false;
            if (m_character.f_DragSufferer != null)
            {
                // The dragged unit is put back at this character's height, its RVO controller is
                // re-enabled and its drag flag is cleared before the reference is dropped.
                m_character.f_DragSufferer.f_position = new Vector3 (m_character.f_DragSufferer.f_position.x, m_character.f_position.y, m_character.f_DragSufferer.f_position.z);
                (m_character.f_DragSufferer as CSCharacter).SetRvoControllerActive(true);
                (m_character.f_DragSufferer as CSCharacter).f_bDrag = false;
                m_character.f_DragSufferer = null;
            }
        }
    }
}
