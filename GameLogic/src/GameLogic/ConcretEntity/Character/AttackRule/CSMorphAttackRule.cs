/*
 * Runs a one-shot dive-and-rush attack. The unit homes in on its target through its own per-frame
 * update: first it closes the vertical gap, then it rushes along the ground or air graph until it
 * makes contact. On contact it hurts the units found around it and dies. Attack sets up the motion
 * state, detaches the shadow, turns off RVO and the unit's own update, and registers OnUpdate.
 * OnUpdate advances both phases using elapsed time from m_timeCheckPoint, and OnTickDie calls
 * Death once the die clip has played.
 */
using GameEngine.TimeMgr;
using GameEngine.Tick;
using GameLogic.AI.CheckTarget;
using GameLogic.Config;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// Per-attack state: m_bRush and m_bAttack select the phase, m_fDownSpeed and
    /// m_fDownAcceleration drive the vertical move, and m_fRushAcceleration is the rush speed
    /// factor.
    /// </summary>
    class CSMorphAttackRule : CSBaseAttackRule, IUpdateObserver
    {
        private CSCharacter m_character;
        private string m_sTarType;
        private List<CSBaseSufferer> m_lstTargets;
        private bool m_bRush;
        private bool m_bAttack;
        private float m_fDownAcceleration = -10;
        private float m_fRushAcceleration = +10;
        private float m_fDownPosY;
        private float m_fDownSpeed = 5;
        private CSBaseSufferer m_target;
        private CSTick m_tickDie;
        private Transform m_shadowPar;
        private CSTimeCheckPoint m_timeCheckPoint;
        /// <summary>
        /// Lets Attack register OnUpdate only once; nothing in this class sets it back to true.
        /// </summary>
        private bool m_bCanRegiste = true;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSMorphAttackRule(GameLogic.Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        /// <summary>
        /// 对目标点进行追踪
        /// </summary>
        public void OnUpdate()
        {
            // Without a target nothing moves and the checkpoint is not reset, so the next elapsed
            // time includes these frames.
            if (m_character.f_target == null)
                return;
            // The shadow, detached in Attack, is kept under the unit at a fixed height of -0.7.
            m_character.f_gShadow.transform.position = new Vector3(m_character.f_position.x, -0.7f, m_character.f_position.z);
            // If the target changes mid-flight, the new target is adopted, timing restarts, and
            // the rush speed factor drops back to 0.07.
            if (m_character.f_target != m_target)
            {
                m_character.ResetTarget();
                m_target = m_character.f_target;
                m_timeCheckPoint.SetCheckPoint();
                m_character.SetRvoControllerActive(false);
                m_fRushAcceleration = 0.07f;
            }
            if (!m_bRush)
            {
                m_fRushAcceleration = 0.07f;
                Vector3 dir = m_character.f_target.f_position - m_character.f_position;
                //水平移动
                Vector3 dirNor = dir.normalized;
                // Horizontal step toward the target: 0.07 × elapsed × 100.
                m_character.f_position = m_character.f_position + dirNor * m_fRushAcceleration * m_timeCheckPoint.GetElapse() * 100;
                //y轴方向移动
                m_fDownSpeed += m_fDownAcceleration * m_timeCheckPoint.GetElapse();
                float downY = m_character.f_position.y + m_fDownSpeed * m_timeCheckPoint.GetElapse();
                // Once the unit is within 0.5 of the target's height, the dive ends and the rush
                // begins.
                if (Mathf.Abs(downY - m_fDownPosY) < 0.5f)
                {
                    downY = m_fDownPosY;
                    m_bRush = true;
                    m_fRushAcceleration = 0.07f;
                    int i;
                    if (m_sTarType == "地面")
                    {
                        i = (int)AstarPath.active.GetGraphIndexByName("地面");
                    }
                    else
                    {
                        i = (int)AstarPath.active.GetGraphIndexByName("天空");
                    }
                    // The graph mask has one bit set, at the index of the named A* graph. For
                    // example, index 2 gives 1 << 2 = 4.
                    LayerMask mask = (1 << i);  //获取寻路层
                    m_character.f_uGraphMask = (int)mask;
                }
                else
                {
                    m_character.f_position = new Vector3(m_character.f_position.x, downY, m_character.f_position.z);
                    m_character.PlayAnimation(EActionState.eAS_Rush, false);
                }
            }
            if (m_bRush)
            {
                if (m_sTarType == "天空")
                {
                    m_character.PlayAnimation(EActionState.eAS_Rush, false);
                }
                else
                {
                    m_character.PlayAnimation(EActionState.eAS_Run01, false);
                }

                Vector3 dir = m_character.f_target.f_position - m_character.f_position;
                // Rush step toward the target. The speed factor grows by 0.0001 every frame, and
                // the unit is turned to face the target.
                m_character.f_position = m_character.f_position + dir.normalized * m_fRushAcceleration * m_timeCheckPoint.GetElapse() * 100;
                m_character.f_quaRotation = Quaternion.LookRotation(dir.normalized);
                m_fRushAcceleration += 0.0001f;
                //如果跳跃的距离大于目标半径就攻击
                float distance = (dir.normalized * m_fRushAcceleration).magnitude;
                if (dir.magnitude - m_character.f_target.f_fRadius < distance)
                {
                    m_character.f_position = m_character.f_position + dir.normalized * m_fRushAcceleration * m_timeCheckPoint.GetElapse() * 100; ;
                    m_bAttack = true;
                }
            }
            if (m_bAttack)
            {
                //重置阴影
                m_character.f_gShadow.transform.parent = m_shadowPar;
                // The shadow goes back under the parent saved in Attack, with zero local rotation
                // and position.
                m_character.f_gShadow.transform.localRotation = Quaternion.Euler(Vector3.zero);
                m_character.f_gShadow.transform.localPosition = Vector3.zero;
                //移除层
                CSUpdateMgr.UnRegisterUpdate(this);
                m_character.DoStopMove();
                // Units found by CheckNormalHurtTarget are added to m_lstTargets through
                // SetTargets; the list was cleared in Attack. Each non-null unit is hurt with the
                // direction from the attacker to that unit's nearest point.
                CSCheckTarget.CheckNormalHurtTarget(m_character, SetTargets, true);
                for (int i = 0; i < m_lstTargets.Count; i++)
                {
                    if (m_character == null)
                    {
                        m_timeCheckPoint.SetCheckPoint();
                        return;
                    }
                    if (m_lstTargets[i] != null)
                    {
                        Vector3 attackDir = m_lstTargets[i].GetNearestPos(m_character.f_position) - m_character.f_position;
                        m_lstTargets[i].Hurt(m_character, attackDir.normalized, Vector3.zero, 0, false, 0, false);
                    }
                }
                //死亡
                m_character.f_bIsImmediately = true;
                m_character.DoActionState(EActionState.eAS_Die01, false);
                float dieTime = m_character.GetClipLength(EActionState.eAS_Die01);
                // Death is deferred by the die clip length, converted to milliseconds. Before
                // that, the unit is flagged f_bIsImmediately and enters its die state.
                m_tickDie = CSBattleMgr.f_instance.RegisterTick(OnTickDie, (int)(dieTime * 1000));

                CSSoldierCfg soldier = CSSoldierCfg.GetData(m_character.f_sModelName);
                CSEffectControler.CreateParticleEffect("wenzibaozhaEffect", m_character.f_position + Vector3.up * 0.3f, 3, 1, false);
            }
            m_timeCheckPoint.SetCheckPoint();
        }

        private void OnTickDie()
        {
            // Unregisters the one-shot tick, then removes the unit through Death.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickDie);
            m_character.Death(Vector3.zero, m_character.f_position, false, true);
        }

        protected override void Attack()
        {
            m_character = m_attacker as CSCharacter;
            //重置父物体
            if (m_shadowPar == null)
            {
                // The shadow's original parent is saved once and the shadow is detached. This lets
                // OnUpdate place it freely and restore it on contact.
                m_shadowPar = m_character.f_gShadow.transform.parent;
                m_character.f_gShadow.transform.parent = null;
            }
            if (m_character == null)
                return;
            m_bRush = false;
            m_bAttack = false;
            if (m_lstTargets == null)
                m_lstTargets = new List<CSBaseSufferer>();
            m_lstTargets.Clear();
            m_sTarType = m_character.f_target.f_sSoliderType;
            m_target = m_character.f_target;
            float ylength = m_character.f_position.y - m_character.f_target.f_position.y;
            // A unit at or above its target gets -10 and one below gets +10, so from a standing
            // start the vertical speed grows toward the target's height.
            if (ylength >= 0)
            {
                m_fDownAcceleration = -10;
            }
            else if (ylength <= 0)
            {
                m_fDownAcceleration = 10;
            }
            m_fDownSpeed = 0;
            m_fDownPosY = m_character.f_target.f_position.y;

            // RVO and the unit's own update are turned off, so OnUpdate alone moves the unit.
            m_character.SetRvoControllerActive(false);
            m_character.UnRegistUpdate(false);
            if (m_bCanRegiste)
            {
                CSUpdateMgr.RegisterUpdate(this);
                m_timeCheckPoint.SetCheckPoint();
                m_bCanRegiste = false;
            }
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        protected override void PlayAction()
        {
        }

        private void SetTargets(CSBaseSufferer target)
        {
            // Callback for CheckNormalHurtTarget. It has no duplicate check, so a unit reported
            // twice is hurt twice.
            m_lstTargets.Add(target);
        }
    }
}
