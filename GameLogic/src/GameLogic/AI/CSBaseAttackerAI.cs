/*
 * Runs one battle character's behaviour each frame. OnUpdate is gated by an update controller, a
 * missing character and a zero time scale. It first advances any airborne arc and then any
 * knockback slide. When the unit is not stunned, it handles leaving the wall, re-picks a target
 * when GetCanCheckTarget allows, and then either attacks within reach or moves closer. Knockback
 * (MakeSuffererMove), launch (MakeInAir) and stun (SetVertigo) only set flags and fields that
 * later OnUpdate calls act on. Stun and death use battle-manager ticks, which OnDie unregisters.
 * m_timeCheckPoint is re-marked on the exits of OnUpdate, so GetElapse gives the time since the
 * previous update; the slide, flight and retarget countdown all use it.
 */
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Engine.ActionLimit;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Map;
using GameLogic.Entity;
using GameLogic.Performance;
using GameLogic.ConcretEntity.Character;
using GameEngine.Tick;
using GameEngine.TimeMgr;
using GameLogic.Config;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.SuperMan;
using GameLogic.AI.CheckTarget;
using GameLogic.Fight.MagicEffect;
using GameLogic.ConcretEntity.Building;

namespace GameLogic.AI
{
    /// <summary>
    /// Abstract base for attacker AIs. The field initializers and Reset read CSBattleValueCfg, so
    /// that config must be loadable before any instance is built.
    /// </summary>
    internal abstract class CSBaseAttackerAI : CSBaseAI
    {
        // 被吞噬的目标
        private CSBaseSufferer m_SwallowedTarget;

        /// <summary>
        /// Current target. SetTarget keeps it and the attacker's f_target in step, and a null or
        /// dead value makes GetCanCheckTarget allow a new search.
        /// </summary>
        public CSBaseSufferer m_target;
        /// <summary>
        /// Marks when the last update ended. GetElapse is the time since that mark, which the
        /// slide, the flight and the retarget countdown all consume.
        /// </summary>
        public CSTimeCheckPoint m_timeCheckPoint;
        protected CSBaseAttacker m_attacker;

        // 硬直定时器
        CSTick m_tickVertigo;
        // 死亡定时器
        CSTick m_tickDeath;

        /// <summary>
        /// When CanUpdate returns false, OnUpdate skips the whole frame and only re-marks the time
        /// checkpoint.
        /// </summary>
        private CSUpdateController m_updateController;

        // 进外墙标记
        private bool m_bIsInOut = false;

        /// <summary>
        /// When false, OnUpdate leaves the character's facing unchanged while it chases a target.
        /// </summary>
        public bool m_bCanSetDir = true;
        /// <summary>
        /// Transition flags read by OnUpdate. When m_bReadyAttack is false, an in-range frame calls
        /// ReadyAttack instead of attacking. When m_bCanMove is false, an out-of-range frame calls
        /// ReadyMove instead of moving. While m_bTransAttack is set, each move clears
        /// m_bReadyAttack.
        /// </summary>
        protected bool m_bTransAttack = false;
        protected bool m_bTransMove = false;
        protected bool m_bReadyAttack = true;
        protected bool m_bCanMove = true;
        protected bool m_bIsOutWall = true;
        /// <summary>
        /// While true, target checking is skipped and having no target just ends the frame, with no
        /// move or stand animation.
        /// </summary>
        protected bool m_bIsCure = false;
        protected bool m_bIsDiggerII = false;
        /// <summary>
        /// Cleared at the start of each non-skipped update and set only by DoAttack, so it tells
        /// whether an attack was issued in the current frame.
        /// </summary>
        protected bool m_bAttacking = false;

        // 在空中标记
        private bool m_bInAir = false;
        // 被龙卷风吸中时被击飞的标记
        private bool m_bTyphoon = false;
        // 被龙卷风吸中时被击飞的掉落标记
        private bool m_bTyphoonDown = false;

        // 受击者是否在移动
        // 受击者移动标记
        protected bool m_bSuffererMove = false;
        // 受击者移动的距离
        private float m_fSuffererMoveDis = 0;
        // 受击者已经移动的距离
        private float m_fCurMoveDis = 0;
        // 受击者移动方向
        private Vector3 m_vecSuffererMoveDir = Vector3.zero;

        // 眩晕状态
        protected bool m_bVertigo = false;

        private Vector3 m_FlyDir = Vector3.zero; //飞行方向
        private Vector3 m_dir;
        /// <summary>
        /// Horizontal flight velocity, five times the move speed along m_FlyDir; InAir multiplies
        /// it by the elapsed time.
        /// </summary>
        private float m_fSpeedX = 0;
        private float m_fSpeedZ = 0;
        /// <summary>
        /// Vertex position on the fitted axis: x, or z when the flight has no x component.
        /// </summary>
        private float m_fTopX = 0;  //飞行点x 
        private float m_fTopY = 0; //飞行点y
        private float m_fK = 0; //大于0抛物线开口向上   小于0开口向下
        /// <summary>
        /// Delay in milliseconds before SetDeathTick kills the unit; Reset converts it from the
        /// configured value by multiplying by 1000.
        /// </summary>
        float m_DeathTime;
        private bool m_bDown = false;

        // 增加攻击距离
        protected float m_fAddRange;
        /// <summary>
        /// Retarget countdown. It is refilled from the check-target limit on each attack or new
        /// target and drained by the elapsed time only on frames without an attack. At or below
        /// zero it allows a new search.
        /// </summary>
        protected float m_fCheckTargetTime;
        /// <summary>
        /// Time.time at which the current stun began; SetVertigo uses it with m_fVertigoTime to
        /// find how much stun is left.
        /// </summary>
        private float m_fLastVertigoTime = 0;
        private float m_fVertigoTime = 0;
        //计算移动时每次不用去计算距离，只要是一个恒定移动值
        private uint m_NeedMoveTimes = 0;
        /// <summary>
        /// Gather steps already taken; the tick stops once this reaches m_NeedMoveTimes.
        /// </summary>
        private uint m_curTimes = 0;
        // 是否已经找到过攻击目标
        protected bool m_bFoundTarget = false;
        // 兵种名称
        protected string m_sSoliderName = "";
        /// <summary>
        /// The attacker as a CSCharacter. It is null for other attacker types, and then OnUpdate
        /// does nothing except re-mark the checkpoint.
        /// </summary>
        protected CSCharacter m_selfCharacter;
        private CSTick m_tickDoMoveByGatherSoldiers;
        /// <summary>
        /// Distance covered by each gather step, plus the cap on the total pull distance below.
        /// </summary>
        float m_fSpeed = CSBattleValueCfg.GetData("小钢炮聚兵移动速度").f_fNum;
        float m_GatherMoveDistance = CSBattleValueCfg.GetData("小钢炮聚兵拉扯距离").f_fNum;

        public CSBaseAttackerAI(CSBaseAttacker attacker)
        {
            m_SwallowedTarget = null;
            m_attacker = attacker;
            // GetVariables must run after m_attacker is set, because it parses the attacker's
            // AI-need string.
            GetVariables();
            m_updateController = new CSUpdateController();
            m_timeCheckPoint = new CSTimeCheckPoint();
            // If there is no battle manager or check-target limit, the countdown stays 0, so the
            // first update is allowed to search for a target right away.
            if (CSBattleMgr.f_instance != null && CSActionLimits.fs_ActionLimits.f_CheckTargetLimit != null)
                m_fCheckTargetTime = CSActionLimits.fs_ActionLimits.f_CheckTargetLimit.f_fActionValue;
            m_selfCharacter = attacker as CSCharacter;
            Reset();
        }

        // 注册执行DoMove Tick,这个方法只在坦克中使用，因为在聚集友军的时候，如果一下子set(目标) 会使得能量条发光。所以自己写一个tick,用来执行dpmove操作
        public void RegisterDoMoveTick(Vector3 targetPos)
        {
            // Cancels a gather move that is still running, so two ticks never push the same
            // character and the step counters restart from zero.
            if (m_tickDoMoveByGatherSoldiers != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickDoMoveByGatherSoldiers);
                m_tickDoMoveByGatherSoldiers = null;
                m_NeedMoveTimes = 0;
                m_curTimes = 0;
            }

            // The direction is measured on the ground plane; heights are ignored.
            m_dir = new Vector3(targetPos.x, 0, targetPos.z) - new Vector3(m_selfCharacter.f_position.x, 0, m_selfCharacter.f_position.z);
            if (m_dir != Vector3.zero)
            {
                m_selfCharacter.f_vecDir = m_dir.normalized;
                // dis是我需要移动的距离
                float dis = Vector3.Distance(new Vector3(targetPos.x, 0, targetPos.z), new Vector3(m_selfCharacter.f_position.x, 0, m_selfCharacter.f_position.z));
                if (dis >= m_GatherMoveDistance)
                {
                    // Step count is the capped distance divided by the step length, truncated. For
                    // example, a step of 0.5 and a remaining distance of 2.3 give (uint)4.6 = 4
                    // steps.
                    m_NeedMoveTimes = (uint)(m_GatherMoveDistance / m_fSpeed);
                }
                else
                {
                    m_NeedMoveTimes = (uint)(dis / m_fSpeed);
                }

                // When the distance is shorter than one step, the count is 0: the character only
                // turns to face the point and no tick is registered.
                if (m_NeedMoveTimes > 0)
                {
                    // The first step happens immediately, and the tick takes the rest every 33.
                    // With 4 steps: one now (count 1), then ticks bring it to 2, 3 and 4, and the
                    // next tick stops, giving 4 steps in total.
                    m_selfCharacter.f_position += m_dir.normalized * m_fSpeed;
                    m_curTimes = m_curTimes + 1;
                    m_tickDoMoveByGatherSoldiers = CSBattleMgr.f_instance.RegisterTick(DoMoveByGatherSoldiers, 33);
                }
            }
        }

        void DoMoveByGatherSoldiers()
        {
            // After the last step, the character is told to reset its target and the tick removes
            // itself.
            if (m_curTimes >= m_NeedMoveTimes)
            {
                m_selfCharacter.ResetTarget();
                CSBattleMgr.f_instance.UnRegisterTick(m_tickDoMoveByGatherSoldiers);
                m_tickDoMoveByGatherSoldiers = null;
                m_NeedMoveTimes = 0;
                m_curTimes = 0;
                return;
            }

            m_selfCharacter.f_position += m_dir.normalized * m_fSpeed;
            m_curTimes = m_curTimes + 1;
        }

        public override void OnUpdate()
        {
            // 判断攻击速率
            if (m_updateController.CanUpdate() == false 
                || m_selfCharacter == null 
                || Time.timeScale == 0
                )
            {
                m_timeCheckPoint.SetCheckPoint();
                return;
            }

            // Cleared here so that only a DoAttack in this frame can leave it true.
            m_bAttacking = false;
            #region 击飞
            // 在空中
            if (m_bInAir)
            {
                // The flight step does not end the frame; MakeInAir clears the slide and stun
                // flags, so the target logic below also runs while the unit is airborne.
                InAir();
            }
            #endregion

            #region 小钢炮被击飞
            // An active knockback slide replaces all target logic for this frame.
            if (m_bSuffererMove)
            {
                SuffererMove();
            }
                #endregion
                // 不在眩晕状态
            else if (m_bSuffererMove == false && m_bVertigo == false)
            {
                // While inside the wall, the character follows DoMoveWall and the frame ends
                // without any targeting.
                if (m_bIsOutWall == false)
                {
                    m_selfCharacter.DoMoveWall();
                    m_selfCharacter.f_bIsAttacking = false;
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }
                else
                {
                    CheckMoveOut();
                }

                #region 检测对象
                bool bCanCheckTarget = GetCanCheckTarget();
                if (bCanCheckTarget && m_bIsCure == false)
                {
                    BeforeCheckTarget();
                    m_selfCharacter.f_bIsAttacking = false;
                    CheckAttackTarget();
                    if (m_target != null)
                    {
                        // A newly found target refills the retarget countdown, so the unit stays
                        // on it for at least one full interval.
                        m_fCheckTargetTime = CSActionLimits.fs_ActionLimits.f_CheckTargetLimit.f_fActionValue;
                    }

                    LaterCheckTarget();
                }
                #endregion
                // 如果没有目标
                if (m_target == null && m_bIsCure == false)
                {
                    // Until a target has ever been found, a PVP-style spawn walks one unit right
                    // for the player side and left otherwise, instead of standing still.
                    if (CSSceneMgr.f_bPVPRefreshStyle && m_bFoundTarget == false) // 刷怪机制为PVP模式 第一次出生需要移动到士兵前方
                    {
                        m_selfCharacter.DoMoveByPos(m_selfCharacter.f_position + (m_selfCharacter.f_bIsPlayer ? Vector3.right : Vector3.left));
                        m_selfCharacter.DoActionState(EActionState.eAS_Run01, false);
                        m_timeCheckPoint.SetCheckPoint();
                    }
                    else
                    {
                        m_selfCharacter.DoStopMove();

                        m_selfCharacter.DoActionState(EActionState.eAS_Stand01, false);
                        m_selfCharacter.f_bIsAttacking = false;
                        m_timeCheckPoint.SetCheckPoint();
                    }

                    return;
                }
                else if (m_target == null && m_bIsCure == true)
                {
                    m_selfCharacter.f_bIsAttacking = false;
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }
                // Latched once a target exists, so the PVP spawn walk above never happens again
                // for this unit.
                m_bFoundTarget = true;

                // 暂停攻击(坦克特殊状态)
                if (m_selfCharacter.IsPauseAttack && m_bIsCure == false)
                {
                    m_selfCharacter.DoActionState(EActionState.eAS_Stand01, false);
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }

                // 在播放蓄力特效 ， 之所以不用debuff是因为，会导致蓄力时间内战士视野仍然存在，会导致战士不停的换目标去循环特效
                if (m_selfCharacter.playChargeSkill)
                {
                    DoMove();
                    m_timeCheckPoint.SetCheckPoint();
                    return;
                }

                #region 计算移动方向
                // 目标最近点位
                Vector3 targetPostemp = m_target.GetNearestPos(m_selfCharacter.f_position);

                //目标和自己的方向
                Vector3 tarDist = new Vector3(targetPostemp.x, 0, targetPostemp.z) - new Vector3(m_selfCharacter.f_position.x, 0, m_selfCharacter.f_position.z);
                // 如果目标方向不为0 ， 则不设置方向
                if (tarDist != Vector3.zero && m_bCanSetDir)
                {
                    m_selfCharacter.f_vecDir = tarDist.normalized;
                }
                #endregion

                SetAddRange();

                // 如果攻击目标距离小于攻击范围
                if (tarDist.magnitude < m_selfCharacter.attackRange + m_target.f_fRadius + m_selfCharacter.f_fRadius + m_fAddRange)
                {
                    // 如果坦克已经切换到攻击状态或者直接播放START动画，下该帧进行攻击
                    if (m_bReadyAttack)
                    {
                        DoAttack();
                        return;
                    }
                    else
                    {
                        ReadyAttack(m_selfCharacter);
                        m_timeCheckPoint.SetCheckPoint();
                        return;
                    }

                }
                    // 否则移动到目标
                else
                {
                    if (m_bCanMove)
                    {
                        // 如果坦克切换到移动动画，下帧进行攻击，需要播放开启动画
                        if (m_bTransAttack)
                        {
                            // Moving resets readiness, so the next in-range frame goes through
                            // ReadyAttack before it attacks.
                            m_bReadyAttack = false;
                        }
                        m_selfCharacter.f_bIsAttacking = false;
                        DoMove();
                    }
                    else
                    {
                        ReadyMove(m_selfCharacter);
                    }
                }

                // The countdown only drains while not attacking; DoAttack has already refilled it
                // on attack frames.
                if (m_selfCharacter.f_bIsAttacking == false)
                    m_fCheckTargetTime -= m_timeCheckPoint.GetElapse();
            }

            m_timeCheckPoint.SetCheckPoint();
        }

        protected virtual void CheckAttackTarget()
        {
            CSCheckTarget.CheckAttackTarget(m_attacker, SetTarget);
        }

        // 设置目标攻击范围增幅
        protected virtual void SetAddRange()
        {
        }

        protected virtual void BeforeCheckTarget()
        {
        }

        protected virtual void LaterCheckTarget()
        {
        }

        // 是否能取得目标
        private bool GetCanCheckTarget()
        {
            if (m_target == null)
                return true;
            if (m_selfCharacter.f_target == null)
                return true;
            // 如果目标不能工作
            if (m_target.f_bIsDie)
                return true;
            // Having a swallowed target always allows a new search.
            if (f_SwallowedTarget != null)
                return true;
            // 如果目标不是敌人并且在视野内，说明对象为建筑，可以对建筑进行检测。检测攻击对象都允许
            if (m_target.f_suffererType != "敌人" && m_selfCharacter.f_bInView)
                return true;

            var ch = m_target as CSCharacter;
            // 如果ai类型为离我远点，并且和目标距离小于3，则需要重新检测
            if (ch != null && m_selfCharacter.f_sAIType == "离我远点")
            {
                // The gap is measured between the two edges. For example, centres 5 apart with
                // radii 1 and 0.5 give 3.5, which does not force a recheck; a gap under 3 does.
                float dis = Vector3.Distance(m_selfCharacter.f_position, ch.f_position) - m_selfCharacter.f_fRadius - ch.f_fRadius;
                if (dis < 3f)
                {
                    return true;
                }
            }

            // 如果检测时间到了
            if (m_fCheckTargetTime <= 0)
                return true;
            return false;
        }

        // 检查进出外墙
        protected void CheckMoveOut()
        {
            // Latched, so the team's fort or boss is notified only once per AI, on the first
            // update that finds the unit outside the wall. The fort takes precedence over the
            // boss.
            if (m_bIsInOut)
                return;
            if (m_selfCharacter.f_bInsideOfWall == false)
            {
                m_bIsInOut = true;
                if (m_attacker.f_ownTeam.f_fort != null)
                {
                    m_attacker.f_ownTeam.f_fort.OnCharacterMoveOut();
                }
                else if (m_attacker.f_ownTeam.f_Boss != null)
                {
                    m_attacker.f_ownTeam.f_Boss.HaveNewSoliders();
                }
            }
        }

        // 执行攻击动作
        protected virtual void DoAttack()
        {
            m_selfCharacter.f_bIsAttacking = true;
            // Each attack refills the retarget countdown, so the unit keeps its target while it
            // keeps attacking.
            m_fCheckTargetTime = CSActionLimits.fs_ActionLimits.f_CheckTargetLimit.f_fActionValue;
            if (m_bTransMove)
            {
                m_bTransMove = false;
            }
            m_bAttacking = true;

            m_selfCharacter.Attack();

            m_timeCheckPoint.SetCheckPoint();
        }

        // 执行移动动作
        private void DoMove()
        {
            if (m_selfCharacter == null)
                return;

            // 如果目标已经死亡，停止移动并进行站立动画
            if (m_target == null)
            {
                m_selfCharacter.DoStopMove();

                m_selfCharacter.DoActionState(EActionState.eAS_Stand01, false);
                return;
            }
            // For the AI type string compared below, the move plays the standing clip; for any
            // other type it plays the run clip.
            m_selfCharacter.SetMoveTarget();
            if (m_selfCharacter.f_sAIType == "切换状态")
            {
                m_selfCharacter.PlayAnimation(EActionState.eAS_Stand01, false);
            }
            else
            {
                m_selfCharacter.DoActionState(EActionState.eAS_Run01, false);
            }

            m_selfCharacter.DoMove();
        }

        void GetVariables()
        {
            string tConditionVals = m_attacker.f_sAITypeNeed;
            if (tConditionVals == null || tConditionVals.Length == 0)
                return;
            // The first character is dropped, the rest is split on commas and each part on '='.
            // For example, text that reads "兵种=Knight" after its first character sets
            // m_sSoliderName to "Knight"; other keys and empty parts are ignored.
            tConditionVals = tConditionVals.Substring(1, tConditionVals.Length - 1);
            string[] tConditionVal = tConditionVals.Split(',');

            for (int i = 0; i < tConditionVal.Length; i++)
            {
                if (tConditionVal[i].Length == 0)
                    continue;

                string[] tVal = tConditionVal[i].Split('=');
                switch (tVal[0])
                {
                    // 如果参数是兵种
                    case "兵种":
                        m_sSoliderName = tVal[1];
                        break;
                }
            }
        }

        /// <summary>
        /// Passed as the callback to CSCheckTarget, and it keeps m_target and the attacker's
        /// f_target the same.
        /// </summary>
        public void SetTarget(CSBaseSufferer target)
        {
            m_target = target;
            m_attacker.f_target = m_target;
        }

        public virtual void ResetTarget()
        {
            if (m_attacker == null)
                return;
            // The target is cleared before the new check, so if the search finds nothing the unit
            // is left with no target.
            m_target = null;

            CSCheckTarget.CheckAttackTarget(m_attacker, SetTarget);
            (m_attacker as CSCharacter).f_bIsAttacking = false;
        }

        // 增加视野，考虑是否需要更换目标
        public void OnAddViewRange(CSBaseEntity member)
        {
            // A newly seen member replaces the target only when there is none, it is dead, or it
            // is a building. Nothing changes while curing, and candidates of the excluded AI type
            // are never taken.
            if (m_target == null || m_target.f_bIsDie || m_target.f_suffererType == "建筑")
            {
                CSBaseSufferer suffer = member as CSBaseSufferer;
                if (suffer != null && m_bIsCure == false && suffer.f_sAIType != "仙人掌")
                {
                    SetTarget(suffer);
                }
            }
        }

        /// <summary>
        /// Write-only. Setting false makes OnUpdate hand control to DoMoveWall until it is set true
        /// again.
        /// </summary>
        public bool f_bIsOutWall
        {
            set { m_bIsOutWall = value; }
        }

        protected virtual void ReadyAttack(CSCharacter character)
        {
        }

        protected virtual void ReadyMove(CSCharacter character)
        {
        }


        public void SetDeathTick()
        {
            // The tick fires after m_DeathTime milliseconds; OnTickDeath kills the attacker only
            // if it is still alive.
            m_tickDeath = CSBattleMgr.f_instance.RegisterTick(OnTickDeath, (int)m_DeathTime);
        }

        void OnTickDeath()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tickDeath);
            m_tickDeath = null;
            if (m_attacker.f_bIsDie == false)
                m_attacker.Death(Vector3.zero, Vector3.zero, false);
        }

        public virtual void DeathImplact(Vector3 MoveDis) { }

        public virtual void OnDie()
        {
            // Pending death and stun ticks are removed, so neither fires for a unit that has
            // already died.
            if (m_tickDeath != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickDeath);
                m_tickDeath = null;
            }

            if (m_tickVertigo != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickVertigo);
                m_tickVertigo = null;
            }

        }

        public virtual void OnRest()
        {
        }

        #region 小钢炮击退

        // 设置硬直
        public void SetVertigo(float fDebuff = 2f)
        {
            // A zero duration, or a unit that is airborne, leaves any current stun untouched.
            if (fDebuff == 0)
                return;

            // 如果角色在空中，直接返回
            if (m_bInAir)
                return;

            // 上次眩晕的剩余时间大于debuff时间，直接返回
            float fRemainTime = m_fVertigoTime - (Time.time - m_fLastVertigoTime);
            // A stun only replaces a longer one. For example, a 3 s stun that began 1 s ago has 2
            // s left: a new 1.5 s stun is ignored, while a 2.5 s stun restarts the timer at 2.5 s.
            if (fRemainTime >= fDebuff)
                return;

            if (m_tickVertigo != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickVertigo);
                m_tickVertigo = null;
            }

            if (m_bTyphoon || m_bTyphoonDown)
            {
                return;
            }

            // 设置时间
            m_fVertigoTime = fDebuff;
            m_fLastVertigoTime = Time.time;

            m_selfCharacter.f_bIsAttacking = false;
            // The duration is converted to milliseconds for the tick. The unit stops and stands
            // until OnTickVertigo resumes movement.
            m_tickVertigo = CSBattleMgr.f_instance.RegisterTick(OnTickVertigo, (int)(fDebuff * 1000));
            m_bVertigo = true;
            m_selfCharacter.DoStopMove();
            m_selfCharacter.PlayAni(EActionState.eAS_Stand01, false);
            // The stun effect object is reused if one exists. Otherwise one is created with a
            // scale from the model's config, parented under the model and placed at the title's
            // position.
            if (m_selfCharacter.f_goJiYun != null)
            {
                m_selfCharacter.f_goJiYun.gameObject.SetActive(true);
            }
            else
            {
                var audio = CSResSoldierScaleCfg.GetData(m_selfCharacter.f_sModelName);
                float t_scale = audio.f_fXuanYunScale;
                m_selfCharacter.f_goJiYun = CSEffectControler.CreateParticleEffect("JiYun", Vector3.zero, fDebuff, t_scale).transform;
                m_selfCharacter.f_goJiYun.parent = m_selfCharacter.f_transRVOModel;
                m_selfCharacter.f_goJiYun.position = m_selfCharacter.f_goTitle.transform.position;
            }
            
        }

        // 硬直计时
        private void OnTickVertigo()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tickVertigo);
            m_tickVertigo = null;

            m_bVertigo = false;
            m_selfCharacter.DoResumeMove();
            if (m_selfCharacter.f_goJiYun != null)
            {
                m_selfCharacter.f_goJiYun.gameObject.SetActive(false);
            }
            // pvp才需要恢复技能能量
            CSCharacter playerSM = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan as CSCharacter;
            // Only when this character is the player team's living super character: its debuff
            // flag is cleared, and, unless it is in auto mode, ChangeSuperState(false) is called.
            if (playerSM != null && CSSuperMan.ms_Instance.f_bIsDie == false && playerSM == m_selfCharacter)
            {
                CSSuperMan.ms_Instance.f_bIsDebuff = false;
                if (!CSSuperMan.ms_Instance.f_bIsAuto)
                    CSSuperMan.ms_Instance.ChangeSuperState(false);
            }
        }

        /// <summary>
        /// 被击飞
        /// </summary>
        public void MakeSuffererMove(float fMoveDis, Vector3 vecMoveDir)
        {
            // The knockback is refused while airborne, when even the first step is blocked, or
            // while either typhoon flag is set.
            if (m_bInAir)
            {
                return;
            }

            if (!SuffererCanMove(vecMoveDir))
            {
                return;
            }

            if (m_bTyphoon || m_bTyphoonDown)
            {
                return;
            }


            // 关闭RCV控制
            m_selfCharacter.SetRvoControllerActive(false);
            // RVO control stays off until SuffererMove ends the slide, because position is set
            // directly during the slide.
            m_fCurMoveDis = 0;
            m_fSuffererMoveDis = fMoveDis;
            m_vecSuffererMoveDir = vecMoveDir;
            // 设置击飞标志
            m_bSuffererMove = true;
        }

        protected void SuffererMove()
        {
            // 移动距离不归零
            // 如果受击者可以移动并且当前移动距离小于被击飞了的距离
            if (SuffererCanMove(m_vecSuffererMoveDir) && m_fCurMoveDis < m_fSuffererMoveDis)
            {
                // Step length is the elapsed time times 5, or the fixed delta time when more than
                // 0.1 has passed. For example, 0.02 elapsed moves the unit by the direction times
                // 0.1, and the step's magnitude counts toward the total distance.
                float fElapse = (m_timeCheckPoint.GetElapse() > 0.1f) ? Time.fixedDeltaTime : (m_timeCheckPoint.GetElapse() * 5);
                m_selfCharacter.f_position += m_vecSuffererMoveDir * fElapse;
                m_fCurMoveDis += (m_vecSuffererMoveDir * fElapse).magnitude;
            }
            else
            {
                // The slide ends when it is blocked or the distance is covered. RVO is switched
                // back on and the slide state is cleared, so the next update returns to target
                // logic.
                m_selfCharacter.SetRvoControllerActive(true);
                m_fCurMoveDis = 0;
                m_fSuffererMoveDis = 0;
                m_vecSuffererMoveDir = Vector3.zero;
                m_bSuffererMove = false;
            }
        }

        // 受击者是否可以移动，检查受击者是否会卡到其他模型，如果会卡到则直接返回
        private bool SuffererCanMove(Vector3 vecMoveDir)
        {
            // The z test uses the same step length as SuffererMove and keeps the unit within the
            // ground's width. The x tests that follow add the whole direction vector, without
            // scaling it.
            float fElapse = (m_timeCheckPoint.GetElapse() > 0.1f) ? Time.fixedDeltaTime : (m_timeCheckPoint.GetElapse() * 5);
            if (m_selfCharacter.f_position.z + vecMoveDir.z * fElapse < CSTopRefreshSoldiers._GroundWidthMin ||
                m_selfCharacter.f_position.z + vecMoveDir.z * fElapse > CSTopRefreshSoldiers._GroundWidthMax)
            {
                return false;
            }

            // 如果是我方士兵，需要判断当前位置是否是在友方城墙之前来判断士兵能否继续移动。主要 友方城墙 -> 中立城墙 -> 敌方城墙
            var wall = m_selfCharacter.f_enemyTeam.f_wall;
            // A player unit may not pass the near face of the enemy wall, and a non-player unit
            // may not pass its far face.
            if (m_selfCharacter.f_bIsPlayer && wall != null && m_selfCharacter.f_position.x + vecMoveDir.x > wall.f_position.x - wall.f_fRadius)
            {
                return false;
            }
            // 不是我方士兵就相反
            if (m_selfCharacter.f_bIsPlayer == false && wall != null && m_selfCharacter.f_position.x + vecMoveDir.x < wall.f_position.x + wall.f_fRadius)
            {
                return false;
            }

            // 因为如果是我方士兵，只需要判断是否超过了中立城墙，顺便可能需要判断敌方水晶
            // 如果不是我方士兵，只需要判断是否超过了水晶，顺便可能需要判断敌方城墙是否会卡住
            var lstNeutrality = CSBattleMgr.f_instance.f_lstNeutrality;
            // Whenever the list is not empty, it is indexed up to 3. Player units test entries 0
            // and 2, others test 1 and 3, and each test covers the edge on the side the push is
            // heading.
            if (lstNeutrality.Count > 0)
            {
                if (m_selfCharacter.f_bIsPlayer)
                {
                    if (lstNeutrality[0] != null && vecMoveDir.x > 0 && m_selfCharacter.f_position.x + vecMoveDir.x > lstNeutrality[0].f_position.x - lstNeutrality[0].f_fRadius)
                    {
                        return false;
                    }
                    if (lstNeutrality[0] != null && vecMoveDir.x < 0 && m_selfCharacter.f_position.x + vecMoveDir.x < lstNeutrality[0].f_position.x - lstNeutrality[0].f_fRadius)
                    {
                        return false;
                    }
                    if (lstNeutrality[2] != null && vecMoveDir.x > 0 && m_selfCharacter.f_position.x + vecMoveDir.x > lstNeutrality[2].f_position.x - lstNeutrality[2].f_fRadius)
                    {
                        return false;
                    }
                    if (lstNeutrality[2] != null && vecMoveDir.x < 0 && m_selfCharacter.f_position.x + vecMoveDir.x < lstNeutrality[2].f_position.x - lstNeutrality[2].f_fRadius)
                    {
                        return false;
                    }
                }
                else
                {
                    if (lstNeutrality[1] != null && vecMoveDir.x > 0 && m_selfCharacter.f_position.x + vecMoveDir.x > lstNeutrality[1].f_position.x - lstNeutrality[1].f_fRadius)
                    {
                        return false;
                    }
                    if (lstNeutrality[1] != null && vecMoveDir.x < 0 && m_selfCharacter.f_position.x + vecMoveDir.x < lstNeutrality[1].f_position.x - lstNeutrality[1].f_fRadius)
                    {
                        return false;
                    }                    
                    if (lstNeutrality[3] != null && vecMoveDir.x > 0 && m_selfCharacter.f_position.x + vecMoveDir.x > lstNeutrality[3].f_position.x - lstNeutrality[3].f_fRadius)
                    {
                        return false;
                    }
                    if (lstNeutrality[3] != null && vecMoveDir.x < 0 && m_selfCharacter.f_position.x + vecMoveDir.x < lstNeutrality[3].f_position.x - lstNeutrality[3].f_fRadius)
                    {
                        return false;
                    }
                }
            }
    
            // 如果是我方士兵并且被击飞的话
            if (m_selfCharacter.f_bIsPlayer && lstNeutrality.Count > 0 && lstNeutrality[1] != null && m_selfCharacter.f_position.x + vecMoveDir.x > lstNeutrality[1].f_position.x - lstNeutrality[1].f_fRadius)
            {
                return false;
            }
            // 不是我方士兵并且被击飞的话
            if (m_selfCharacter.f_bIsPlayer == false && lstNeutrality.Count > 0 && lstNeutrality[2] != null && m_selfCharacter.f_position.x + vecMoveDir.x < lstNeutrality[2].f_position.x + lstNeutrality[2].f_fRadius)
            {
                return false;
            }

            return true;
        }

        // 是否在眩晕
        public bool f_bVertigo
        {
            get { return m_bVertigo; }
        }
        #endregion

        // 飞起来
        public void MakeInAir(CSCharacter attacker, Vector3 vecStart, Vector3 vecEnd)
        {
            if (m_bSuffererMove)
            {
                // A launch cancels any active slide and clears the stun flag, so the flight takes
                // over.
                m_fCurMoveDis = 0;
                m_fSuffererMoveDis = 0;
                m_vecSuffererMoveDir = Vector3.zero;
                // 设置击飞标志
                m_bSuffererMove = false;

            }
            if (m_bVertigo)
            {
                m_bVertigo = false;
            }
            if (m_bTyphoon || m_bTyphoonDown)
            {
                return;
            }

            m_bInAir = true;
            m_bDown = false;


            // 关闭RCV控制
            m_selfCharacter.SetRvoControllerActive(false);
            // The checkpoint is re-marked so that the first InAir step measures time from the
            // launch.
            m_timeCheckPoint.SetCheckPoint();
            SetParabolic(attacker, vecStart, vecEnd);
        }

        private void SetParabolic(CSCharacter attacker, Vector3 vecStart, Vector3 vecEnd)
        {
            Vector3 startPos, endPos;
            // With both points zero, the unit flies directly away from the attacker toward an end
            // point chosen by SetFlyEndPos; otherwise the given points set the direction and the
            // arc.
            if (vecStart == Vector3.zero && vecEnd == Vector3.zero)
            {
                m_FlyDir = (m_selfCharacter.f_position - attacker.f_position).normalized;
                m_FlyDir.y = 0f;
                startPos = m_selfCharacter.f_position;
                endPos = SetFlyEndPos();
            }
            else
            {
                m_FlyDir = (vecEnd - vecStart).normalized;
                m_FlyDir.y = 0f;
                startPos = vecStart;
                endPos = vecEnd;
            }

            // For example, move speed 2 and direction (0.6, 0, 0.8) give speeds of 6 on x and 8 on
            // z.
            m_fSpeedX = m_selfCharacter.f_fMoveSpeed * m_FlyDir.x * 5;
            m_fSpeedZ = m_selfCharacter.f_fMoveSpeed * m_FlyDir.z * 5;
            bool bAlongZ = m_FlyDir.x == 0f;
            m_fTopX = bAlongZ ? (startPos.z + endPos.z) / 2 : (startPos.x + endPos.x) / 2;
            m_fTopY = 2f;
            // The arc is fitted on x, or on z when the flight has no x component. Its vertex is
            // halfway along that axis at height 2. For example, starting at x=0, y=0 and ending
            // at x=4 puts the top at x=2, so k = -2/4 = -0.5.
            m_fK = (startPos.y - m_fTopY) / Mathf.Pow((bAlongZ ? startPos.z : startPos.x) - m_fTopX, 2);
        }

        private Vector3 SetFlyEndPos()
        {
            //击飞的距离为5
            Vector3 vec = m_selfCharacter.f_position + m_FlyDir * 5;
            // The end is pulled back to stay one unit inside the ground's z bounds, one unit short
            // of the enemy wall's face, and one unit short of neutrality entry 1 for player units
            // or entry 2 for others.
            if (vec.z < CSTopRefreshSoldiers._GroundWidthMin)
            {
                vec = new Vector3(vec.x, vec.y, CSTopRefreshSoldiers._GroundWidthMin + 1f);
            }

            if (vec.z > CSTopRefreshSoldiers._GroundWidthMax)
            {
                vec = new Vector3(vec.x, vec.y, CSTopRefreshSoldiers._GroundWidthMax - 1f);
            }

            var wall = m_selfCharacter.f_enemyTeam.f_wall;
            if (m_selfCharacter.f_bIsPlayer && wall != null)
            {
                if (vec.x > wall.f_position.x - wall.f_fRadius)
                {
                    vec = new Vector3(wall.f_position.x - wall.f_fRadius - 1, vec.y, vec.z);
                }
            }
            else
            {
                if (wall != null && vec.x < wall.f_position.x + wall.f_fRadius)
                {
                    vec = new Vector3(wall.f_position.x + wall.f_fRadius + 1, vec.y, vec.z);
                }
            }

            var lstNeutrality = CSBattleMgr.f_instance.f_lstNeutrality;
            // 如果当前位置x大于水晶的x + radius
            if (m_selfCharacter.f_bIsPlayer && lstNeutrality.Count > 0 && lstNeutrality[1] != null && vec.x > lstNeutrality[1].f_position.x - lstNeutrality[1].f_fRadius)
            {
                vec = new Vector3(lstNeutrality[1].f_position.x - lstNeutrality[1].f_fRadius - 1, vec.y, vec.z);
            }

            if (m_selfCharacter.f_bIsPlayer == false && lstNeutrality.Count > 0 && lstNeutrality[2] != null && vec.x < lstNeutrality[2].f_position.x + lstNeutrality[2].f_fRadius)
            {
                vec = new Vector3(lstNeutrality[2].f_position.x + lstNeutrality[2].f_fRadius + 1, vec.y, vec.z);
            }

            return vec;

        }

        // 飞行中
        private void InAir()
        {
            // 计算当前位置
            float x = m_selfCharacter.f_position.x + m_fSpeedX * m_timeCheckPoint.GetElapse();
            float z = m_selfCharacter.f_position.z + m_fSpeedZ * m_timeCheckPoint.GetElapse();
            // Height comes from the arc at the new x, or at the new z when the flight is purely
            // along z.
            float y = m_fK * Mathf.Pow((m_FlyDir.x == 0f ? z : x) - m_fTopX, 2) + m_fTopY;  //因为y轴有一个初速度,运动方向为先向上再向下的抛物线
            Vector3 pos = new Vector3(x, y, z);
            m_selfCharacter.f_position = pos;
            // The facing is tilted mostly upward while in flight; it is restored to the flight
            // direction on landing.
            m_selfCharacter.SetDir(m_selfCharacter.f_vecDir + Vector3.up * 10);

            // 如果y接近顶点y值，开始下落
            if (m_selfCharacter.f_position.y > m_fTopY - 1)
            {
                m_bDown = true;
            }
            // 获取地面高度
            float fFloorHeight = CSBattleMgr.f_instance.GetFloorHeight(m_selfCharacter.f_position).y;
            // 如果已经落地
            if (m_selfCharacter.f_position.y <= fFloorHeight + 0.05f && m_bDown)
            {
                // fPosy小于等于等于地形高度，已经着陆
                m_bInAir = false;
                m_selfCharacter.f_vecDir = m_FlyDir;


                // 开启RCV控制
                m_selfCharacter.SetRvoControllerActive(true);
            }
        }

        // 是否在空中
        public bool f_bInAir
        {
            get { return m_bInAir; }
        }

        // 被吞噬的目标
        public CSBaseSufferer f_SwallowedTarget
        {
            get { return m_SwallowedTarget; }
            set { m_SwallowedTarget = value; }
        }

        /// <summary>
        /// Clears all flight, slide, stun and typhoon state and reads the death delay from config,
        /// converted to milliseconds.
        /// </summary>
        private void Reset()
        {
            m_fSuffererMoveDis = 0;
            m_fCurMoveDis = 0;
            m_bInAir = false;
            m_bTyphoon = false;
            m_bTyphoonDown = false;
            m_bSuffererMove = false;
            m_bVertigo = false;
            m_FlyDir = Vector3.zero;
            m_fSpeedX = 0.0f;
            m_fSpeedZ = 0.0f;
            m_fTopX = 0.0f;
            m_fTopY = 0.0f;
            m_fK = 0.0f;
            m_bDown = false;
            m_DeathTime = CSBattleValueCfg.GetData("电池兵死亡时间").f_fNum * 1000f;
        }
    }
}
