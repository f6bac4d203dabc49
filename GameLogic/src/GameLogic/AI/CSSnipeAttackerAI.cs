/*
 * Runs the ranged attacker's per-frame loop. A forced move or stun takes precedence, then an
 * update controller limits how often the rest runs. Each pass leaves the wall on spawn, picks a
 * new target when needed or when a countdown runs out, faces it, and then attacks, prepares an
 * attack or moves toward it. Every exit after the update-controller check sets the time
 * checkpoint, so the countdown decrement covers only the time since the previous pass.
 */
using GameLogic.AI.CheckTarget;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Performance;
using UnityEngine;

namespace GameLogic.AI
{
	/// <summary>
	/// 远程攻击者AI
	/// </summary>
	class CSSnipeAttackerAI : CSBaseAttackerAI
	{
        //注册补偿器,AI更新 
        CSUpdateController m_updateController;  

        /// <summary>
        /// 出战目的地
        /// </summary>
        Vector3 m_vecSuffererMoveDir = Vector3.zero;

        /// <summary>
        /// Extra range against sky targets, read from config. It is added to the attack range and
        /// passed to the target search.
        /// </summary>
        float m_fSkyAddAttackRangde;

        public CSSnipeAttackerAI(CSBaseAttacker attacker) 
            : base(attacker)
        {
            m_attacker = attacker;
            m_updateController = new CSUpdateController();
            m_timeCheckPoint = new GameEngine.TimeMgr.CSTimeCheckPoint();
            
            m_selfCharacter = attacker as CSCharacter;
            // The retarget countdown starts at the global check-target limit value.
            m_fCheckTargetTime = Engine.ActionLimit.CSActionLimits.fs_ActionLimits.f_CheckTargetLimit.f_fActionValue;

            m_fSkyAddAttackRangde = CSSkillValueCfg.GetData("蛋壳对空差值").f_fNum;
        }

        public override void OnUpdate()
        {
            //出战
            if (m_bSuffererMove)
            {
                SuffererMove();
                return;
            }
            else if (!m_bSuffererMove && m_bVertigo)
            {
                return;
            }

            // The attacking flag is cleared each pass and set again only when an attack is issued
            // below.
            m_bAttacking = false;

            //执行AI 补偿器已到
            if (!m_updateController.CanUpdate())
            {
                m_timeCheckPoint.SetCheckPoint();
                return;
            }
            //游戏不暂停
            if (Time.timeScale != 0)
            {
                if (m_selfCharacter == null)
                {
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }

                //如果刚出生
                if (!m_bIsOutWall)
                {
                    m_selfCharacter.DoMoveWall();
                    m_selfCharacter.f_bIsAttacking = false;
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }
                else
                {
                    //检查是否出塔
                    CheckMoveOut();
                }

                //如果没有目标，或者需要重新选择目标
                if (m_target == null || m_selfCharacter.f_target == null || m_target.f_bIsDie ||
                    (m_target.f_suffererType != "敌人" && m_selfCharacter.f_bInView) ||
                    m_fCheckTargetTime <= 0)
                {
                    // While curing, no search is made. The countdown is reset only when the search
                    // finds a target, so a failed search retries on the next pass.
                    if (!m_bIsCure)
                    {
                        m_selfCharacter.f_bIsAttacking = false;
                        CSCheckTarget.CheckAttackTargetBySoliderTypeOrder(m_attacker, m_fSkyAddAttackRangde, "天空", false, false, new CSCheckTarget.OnChecktargetDelegate(SetTarget));
                        if (m_target != null)
                        {
                            m_fCheckTargetTime = Engine.ActionLimit.CSActionLimits.fs_ActionLimits.f_CheckTargetLimit.f_fActionValue;
                        }
                    }
                }

                //休息
                if (m_target == null && !m_bIsCure)
                {
                    m_selfCharacter.DoStopMove();
                    m_selfCharacter.DoActionState(EActionState.eAS_Stand01, false);
                    m_selfCharacter.f_bIsAttacking = false;
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }
                else if(m_target == null)
                {
                    m_selfCharacter.f_bIsAttacking = false;
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }

                //暂停攻击
                if (m_selfCharacter.IsPauseAttack && !m_bIsCure)
                {
                    m_selfCharacter.DoActionState(EActionState.eAS_Stand01, false);
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }

                //蓄力技能打断移动
                if(m_selfCharacter.playChargeSkill)
                {
                    DoMove();
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }


                // Distance is taken to the target's nearest point and flattened to the ground
                // plane, so height does not affect range.
                Vector3 vecDis = m_target.GetNearestPos(m_selfCharacter.f_position);

                //根据倍型面向目标
                Vector3 vecMoveDir = new Vector3(vecDis.x, 0, vecDis.z) - new Vector3(m_selfCharacter.f_position.x, 0, m_selfCharacter.f_position.z);
                if (vecMoveDir != Vector3.zero && m_bCanSetDir)
                {
                    m_selfCharacter.f_vecDir = vecMoveDir.normalized;
                }

                // For example, attack range 5, radii 0.5 and 0.5, and a sky target with a bonus of
                // 2 allow attacking below a flat distance of 8.
                m_fAddRange = m_target.f_sSoliderType == "天空" ? m_fSkyAddAttackRangde : 0;
                //攻击状态
                if (vecMoveDir.magnitude < m_selfCharacter.attackRange + m_target.f_fRadius + m_selfCharacter.f_fRadius + m_fAddRange)
                {
                    //如果间隔已到，或转攻击时
                    if (m_bReadyAttack)
                    {
                        m_selfCharacter.f_bIsAttacking = true;
                        m_fCheckTargetTime = Engine.ActionLimit.CSActionLimits.fs_ActionLimits.f_CheckTargetLimit.f_fActionValue;

                        if (m_bTransMove)
                        {
                            m_bTransMove = false;
                        }

                        m_bAttacking = true;
                        m_selfCharacter.Attack();
                        m_timeCheckPoint.SetCheckPoint();
                        return;
                    }
                    else
                    {
                        //prepare
                        ReadyAttack(m_selfCharacter);
                        m_timeCheckPoint.SetCheckPoint();
                        return;
                    }
                }

                //move 
                if (m_bCanMove)
                {
                    // Being out of range while a switch to attack is pending drops the ready flag,
                    // so the unit must prepare again before its next attack.
                    if (m_bTransAttack)
                    {
                        m_bReadyAttack = false;
                    }

                    m_selfCharacter.f_bIsAttacking = false;
                    DoMove();
                }
                else
                {
                    ReadyMove(m_selfCharacter as CSCharacter);
                }
                //唯有在还没有攻击时，才减少时间
                if(!m_selfCharacter.f_bIsAttacking)
                {
                    m_fCheckTargetTime -= m_timeCheckPoint.GetElapse();
                }
                
            }

            m_timeCheckPoint.SetCheckPoint();
        }

        private void DoMove()
        {
            if (m_selfCharacter == null)
                return;

            // DoMove is also reached from the charge-skill branch. With no target it stands
            // instead of moving.
            if (m_target == null)
            {
                //stand
                m_selfCharacter.DoStopMove();
                m_selfCharacter.DoActionState(EActionState.eAS_Stand01, false);
                return;
            }
            m_selfCharacter.SetMoveTarget();

            //如果怪物切换状态时播放待机，这里播放跑步给逻辑搞断了
            if( m_selfCharacter.f_sAIType == "切换状态" )
            {
                m_selfCharacter.PlayAnimation(EActionState.eAS_Stand01, false);   
            }
            else
            {
                m_selfCharacter.DoActionState(EActionState.eAS_Run01, false);
            }

            m_selfCharacter.DoMove();
        }
    }
}
