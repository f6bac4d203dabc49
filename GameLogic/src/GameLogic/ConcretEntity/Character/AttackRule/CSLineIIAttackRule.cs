/*
 * Drives a hero whose basic attack is a pair of beams drawn from two effect points to the current
 * target, plus a charged skill that fires once. The constructor builds the beam and hit-effect
 * objects and registers the rule for per-frame updates. Each frame, OnUpdate first checks whether
 * the skill may fire, then hides the beams when the attack cannot go on, and otherwise re-aims
 * them. When no skill is running, PlayAction shows the beams and hurts the target and the sector
 * around it. LauchBullets and OnTickSkill bracket the skill through m_bPlaySkill.
 */
using System.Collections.Generic;
using GameEngine.Tick;
using GameLogic.AI;
using GameLogic.AI.CheckTarget;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character.AttackRule;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.Update;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSLineIIAttackRule : CSBaseAttackRule, IUpdateObserver
    {
        CSLineIIAI m_AI;
        private List<CSBaseSufferer> m_lstTarget = new List<CSBaseSufferer>();
        private CSTick m_tick;
        /// <summary>
        /// Set once the skill has been launched. Nothing in this class clears it, so CanUseSkill
        /// returns false from then on and the skill fires at most once per rule instance.
        /// </summary>
        bool m_bHaveCheckReleaseMissile = false;

        public CSLineIIAttackRule(CSBaseAttacker character): base(character)
        {
            // The as-cast gives null when the AI is not a CSLineIIAI, and the next line would then
            // throw, so this rule needs that AI type.
            m_AI = m_character.f_AI as CSLineIIAI;
            m_AI.m_LineI = m_character.AddLineRenderer(1);
            m_AI.m_LineII = m_character.AddLineRenderer(1);
            // Only the first line object is null-checked before both are searched. Each particle
            // renderer comes from a child named Particle3 under the object's first child.
            if (null != m_AI.m_LineI)
            {
                m_LineRendererI = m_AI.m_LineI.GetComponentInChildren<LineRenderer>();
                m_LineRendererII = m_AI.m_LineII.GetComponentInChildren<LineRenderer>();
                m_LineRendererParticleI = m_AI.m_LineI.transform.GetChild(0).FindChild("Particle3").GetComponent<LineRenderer>();
                m_LineRendererParticleII = m_AI.m_LineII.transform.GetChild(0).FindChild("Particle3").GetComponent<LineRenderer>();
            }
            
            m_AI.m_LineBD = CSEffectControler.CreateParticleEffect("Hero30BD", Vector3.zero, 1, 1, false, null);
            // Starting from true makes the following SetActive(false) a real change, so its branch
            // runs: the beam objects start hidden and m_bHurt ends up true.
            m_bActives = true;
            SetActive(false, true);
            CSUpdateMgr.RegisterUpdate(this);
            m_uReadyAttakTime = (int)(CSSkillValueCfg.GetData("雷神普攻前摇时间").f_fNum * 1000.0f);
            m_vecTargetPos = Vector3.zero;
            m_vecSelfPos = Vector3.zero;
            m_transGongji1 = m_character.f_goGongji.transform;
            m_transGongji2 = m_character.f_goGongji1.transform;
        }

        /// <summary>
        /// Returns at once when the state is unchanged, so visibility toggles only on real
        /// transitions. m_bHurt is cleared here and set again by OnTick, which leaves it true after
        /// any change.
        /// </summary>
        void SetActive(bool bActive, bool bImmediate = false)
        {
            if (m_bActives == bActive)
                return;
            m_bHurt = false;
            m_bActives = bActive;
            OnTick();
        }
        private Vector3 m_vecTargetPos;
        private Vector3 m_vecSelfPos;
        private Transform m_transGongji1; //特效点1
        private Transform m_transGongji2; //特效点2
        private int m_uReadyAttakTime; //攻击前摇
        private bool m_bActives; //是否激活
        private bool m_bHurt; //是否需要攻击
        private LineRenderer m_LineRendererI;
        private LineRenderer m_LineRendererII;
        private LineRenderer m_LineRendererParticleI;
        private LineRenderer m_LineRendererParticleII;
        /// <summary>
        /// Shows or hides both beam objects and the hit effect to match m_bActives, skipping any
        /// that were not created.
        /// </summary>
        void OnTick()
        {
            m_bHurt = true;
            if (null != m_AI.m_LineI)
            {
                m_AI.m_LineI.SetActive(m_bActives);
            }
            if (null != m_AI.m_LineII)
            {
                m_AI.m_LineII.SetActive(m_bActives);
            }
            if (null != m_AI.m_LineBD)
            {
                m_AI.m_LineBD.SetActive(m_bActives);
            }
        }

        /// <summary>
        /// Callback for CheckLineIILstTarget. The list is not cleared in this class, so targets
        /// gathered in earlier frames still count toward launching.
        /// </summary>
        void AddTarget(CSBaseSufferer target)
        {
            m_lstSkillOneTarget.Add(target);
        }

        /// <summary>
        /// True only while the skill has not fired and either the scene is not in the PVP refresh
        /// style or the PVP pre-start flag is off. For example, refresh style on with pre-start on
        /// gives false.
        /// </summary>
        bool CanUseSkill()
        {
            if (!m_bHaveCheckReleaseMissile)
            {
                if (!CSSceneMgr.f_bPVPRefreshStyle)
                {
                    return true;
                }
                else if (CSSceneMgr.f_bPVPRefreshStyle && !CSPVPMgr.ms_bPVPStartPre)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries the skill first. It then hides the beams and returns if the game is over, the
        /// skill is playing, the character is not attacking, or the target is missing, dead or out
        /// of reach. Only past all of these checks are the beams re-aimed.
        /// </summary>
        public void OnUpdate()
        {
            if (CanUseSkill())
            {
                CSCheckTarget.CheckLineIILstTarget(m_character, AddTarget);
                if (m_lstSkillOneTarget.Count >= 1)
                {
                    LauchBullets();
                    m_bHaveCheckReleaseMissile = true;
                }
            }
            if (CSBattleMgr.f_instance.f_bGameOver || m_bPlaySkill || !m_character.f_bIsAttacking)
            {
                SetActive(false, false);
                return;
            }

            if (null == m_character.f_target || m_character.f_target.f_bIsDie )
            {
                SetActive(false, false);
                return;
            }
            // Reach is attack range plus both radii plus a margin of 2. With range 5 and radii of
            // 0.5 and 0.5, the beams hide beyond 8 units.
            if (Vector3.Distance(m_character.f_position, m_character.f_target.f_position) > m_character.attackRange + m_character.f_fRadius + m_character.f_target.f_fRadius + 2f)
            {
                SetActive(false, false);
                return;
            }

            // The aim point sits one radius up and one radius toward the attacker. A target at
            // (0,0,0) with radius 1 and an attacker at (10,0,0) gives (1,1,0).
            Vector3 vecTargetPos = m_character.f_target.f_position + Vector3.up * m_character.f_target.f_fRadius + (m_character.f_position - m_character.f_target.f_position).normalized * m_character.f_target.f_fRadius;
            // Positions are rewritten only when the aim point or the attacker moved more than
            // 0.01, so a still pair does no per-frame work. Both points are cached for the next
            // comparison.
            if (Vector3.Distance(vecTargetPos, m_vecTargetPos) > 0.01f || Vector3.Distance(m_vecSelfPos, m_character.f_position) > 0.01f)
            {
                m_vecTargetPos = vecTargetPos;
                m_vecSelfPos = m_character.f_position;
                // Each beam gets a main and a particle renderer along the same segment; a null
                // renderer is passed when its line object was not created.
                m_character.SetLinePosition(m_transGongji1.position, vecTargetPos, null == m_AI.m_LineI ? null : m_LineRendererI);
                m_character.SetLinePosition(m_transGongji2.position, vecTargetPos, null == m_AI.m_LineII ? null : m_LineRendererII);
                m_character.SetLinePosition(m_transGongji1.position, vecTargetPos, null == m_AI.m_LineI ? null : m_LineRendererParticleI);
                m_character.SetLinePosition(m_transGongji2.position, vecTargetPos, null == m_AI.m_LineII ? null : m_LineRendererParticleII);
                m_character.SetParticlePos(m_AI.m_LineI, m_transGongji1.position, vecTargetPos);
                m_character.SetParticlePos(m_AI.m_LineII, m_transGongji2.position, vecTargetPos);
                SetLineBDPos(vecTargetPos);
            }
        }

        /// <summary>
        /// Places the hit effect at the aim point, turned along the direction from the character's
        /// chest to that point.
        /// </summary>
        void SetLineBDPos(Vector3 vecPos)
        {
            if (null == m_AI.m_LineBD)
                return;
            Transform transform = m_AI.m_LineBD.transform;
            transform.rotation = Quaternion.LookRotation(vecPos - m_character.f_goChest.transform.position);
            transform.position = vecPos;
        }

        protected override void PlayAction()
        {
            if (m_bIsDoSkill)
                return;
            PlayAttackAni();
        }
        /// <summary>
        /// Hides the beams and sets m_bPlaySkill, which keeps OnUpdate forcing them off until
        /// OnTickSkill clears it. The tick fires 100 ms before the clip ends, so a 1.5 s clip gives
        /// 1400 ms.
        /// </summary>
        private void LauchBullets()
        {
            SetActive(false,false);
            m_character.playChargeSkill = true;
            m_character.PlayAnimation(EActionState.eAS_Skill01, false);
            m_bPlaySkill = true;
            float chargingTime = m_character.GetClipLength(EActionState.eAS_Skill01);
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTickSkill, (int)(chargingTime * 1000 - 100));
        }
        /// <summary>
        /// Turns the beams on. When a target exists and m_bHurt is set, it hurts the target once
        /// and then every sufferer the sector check reports.
        /// </summary>
        void PlayAttackAni()
        {
            m_character.PlayAnimation(EActionState.eAS_Attack01, true);
            SetActive(true);
            if (null != m_character.f_target)
            {
                if (m_bHurt)
                {
                    m_character.f_target.Hurt(m_character, Vector3.one, Vector3.zero, 0, false, 0, false, " ", " ");
                    // CallBackCheckTarget refills m_lstTarget on each attack, so the list is
                    // emptied before the check.
                    m_lstTarget.Clear();
                    CSCheckTarget.CheckSectorHurtTarget((CSBaseAttacker)m_character, CallBackCheckTarget, false, true, false);
                    for (int i = 0; i < m_lstTarget.Count; i++)
                    {
                        m_lstTarget[i].Hurt(m_character, Vector3.one, Vector3.zero, 0, false, 0, false, " ", " ");
                    }
                }
            }
        }   
        void CallBackCheckTarget(CSBaseSufferer attacker)
        {
            m_lstTarget.Add(attacker);
        }
        private List<CSBaseSufferer> m_lstSkillOneTarget = new List<CSBaseSufferer>();
        public List<CSBaseSufferer> f_lstSkillOneTarget
        {
            get { return m_lstSkillOneTarget; }
        }

        /// <summary>
        /// Unregisters its own tick and ends the skill state, so OnUpdate stops forcing the beams
        /// off.
        /// </summary>
        void OnTickSkill()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
            m_bPlaySkill = false;
        }
        public override void OnDie()
        {
            CSUpdateMgr.UnRegisterUpdate(this);
        }
    }
}
