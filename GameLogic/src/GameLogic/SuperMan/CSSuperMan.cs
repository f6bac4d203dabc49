/*
 * Drives the player's hero by hand during battle through per-update callbacks. ChangeSuperState
 * switches modes. In automatic mode it drops pending moves, stops updates and resumes the hero's
 * AI. In manual mode it stops the AI, anchors the move point to the hero and registers for
 * OnUpdate. Each update re-reads the hero from the player team and handles one mode in priority
 * order: moving to m_MovePos, attacking the team's chosen target, or else picking a target itself
 * and attacking when in range. SetSuperManMovePos shortens a requested destination so it stops
 * before neutral units, the enemy wall and the enemy fort. Elapsed time comes from
 * m_timeCheckPoint, which is reset at the end of every OnUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Common.Audio;
using GameEngine.Tick;
using GameEngine.TimeMgr;
using GameLogic.SuperMan;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Framework;
using GameLogic.Fight.MagicEffect;
using GameLogic.ConcretEntity.Character;
using GameLogic.UI.RoadSignAndMiniMap;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Guide;

namespace GameLogic.SuperMan
{
    public class CSSuperMan : IUpdateObserver
    {
        public static CSSuperMan ms_Instance = null;

        /// <summary>
        /// GetElapse gives the time since the last SetCheckPoint; it scales movement steps and the
        /// target recheck countdown.
        /// </summary>
        CSTimeCheckPoint m_timeCheckPoint;
        CSCharacter m_SuperMan;
        /// <summary>
        /// True once the hero's x is greater than its own wall's x.
        /// </summary>
        bool m_bOutWall;
        bool m_bIsAuto;
        bool m_bIsDebuff;
        Vector3 m_MovePos;
        bool m_bMove;
        bool m_bAttack;
        bool m_bIsDie;
        bool m_bIsEndSkill;

        bool m_bCanControl;

        //判断带箭头特效
        GameObject m_goJianTou;

        //快捷移动点
        CSTick m_tickJianTou;

        //设置攻击目标
        float m_fCheckEnemyTime;                           //检测敌人时间
        /// <summary>
        /// Target chosen in the idle branch, taken from the hero's own f_target.
        /// </summary>
        CSBaseSufferer m_CheckAttackTarget;              //临时单位
        /// <summary>
        /// Target in attack mode, copied each update from the player team's f_SuperManTarget.
        /// </summary>
        CSBaseSufferer m_AttackTarget;                    //攻击目标

        #region 完成属性

        public bool f_bIsDebuff
        {
            get { return m_bIsDebuff; }
            set { m_bIsDebuff = value; }
        }
        public Vector3 f_MovePos
        {
            set { m_MovePos = value; }
            get { return m_MovePos; }
        }
        public bool f_bMove
        {
            // Starting a move clears the hero's target so it does not keep attacking during the
            // move. m_SuperMan must already be assigned, e.g. by ChangeSuperState or
            // SetSuperManMovePos.
            set
            {
                m_bMove = value;
                if (m_bMove)
                    m_SuperMan.f_target = null;
            }
            get { return m_bMove; }
        }
        public bool f_bAttack
        {
            set { m_bAttack = value; }
            get { return m_bAttack; }
        }
        public bool f_bIsDie
        {
            set { m_bIsDie = value; }
            get { return m_bIsDie; }
        }
        public GameObject f_goJianTou
        {
            set { m_goJianTou = value; }
            get { return m_goJianTou; }
        }
        public bool f_bIsAuto
        {
            get { return m_bIsAuto; }
        }
        public bool f_bIsEndSkill
        {
            get { return m_bIsEndSkill; }
            set { m_bIsEndSkill = value; }
        }
        public bool f_bCanControl
        {
            get { return m_bCanControl; }
        }

        #endregion

        #region 构造 初始化

        public CSSuperMan()
        {
            // Each construction replaces the static instance.
            ms_Instance = this;
            m_timeCheckPoint = new CSTimeCheckPoint();
            // The arrow marker is created once and kept hidden until ShowMovePos.
            m_goJianTou = CSEffectControler.CreateParticleEffect("HeroJianTou", Vector3.zero, 1.0f, 1.0f, false, null, new Quaternion(),
                                   false, false, true);
            if (m_goJianTou != null)
                m_goJianTou.SetActive(false);

            m_bOutWall = false;
            m_bIsAuto = false;
            m_bIsDebuff = false;
            m_bIsEndSkill = true;
            m_bCanControl = false;
            m_bMove = false;
            m_bAttack = false;
            m_AttackTarget = null;
            m_CheckAttackTarget = null;
            // Countdown before the idle branch re-picks a target.
            m_fCheckEnemyTime = 0.5f;
        }

        #endregion

        public void ChangeSuperState(bool bIsAuto)
        {
            // Ignoring a repeat of the current mode avoids registering or unregistering the update
            // twice.
            if (m_bIsAuto == bIsAuto)
                return;

            m_bIsAuto = bIsAuto;
            if (m_bIsAuto)  //自动战斗
            {
                // Drops any pending move or attack and the arrow tick before the AI takes over.
                Clear();
                CSUpdateMgr.UnRegisterUpdate(this);
                if (CSBattleMgr.f_instance.f_playerTeam.f_SuperMan != null)
                {
                    m_SuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan as CSCharacter;
                    m_SuperMan.ResumeAI(true);
                }
            }
            else   //手动战斗
            {
                if (CSBattleMgr.f_instance.f_playerTeam.f_SuperMan != null)
                {
                    m_SuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan as CSCharacter;
                    // Anchoring the move point to the hero keeps a stale point from an earlier
                    // session from being used.
                    m_MovePos = m_SuperMan.f_position;
                    m_SuperMan.StopAI();
                }
                // Resetting the check point keeps the first elapse from including all the time
                // spent in automatic mode, which would move the hero in one large jump.
                m_timeCheckPoint.SetCheckPoint();
                CSUpdateMgr.RegisterUpdate(this);
            }
        }
        public void Clear()
        {
            m_bMove = false;
            m_bAttack = false;

            if (m_goJianTou != null)
                m_goJianTou.SetActive(false);

            if (m_tickJianTou != null)
                CSBattleMgr.f_instance.UnRegisterTick(m_tickJianTou);
            m_tickJianTou = null;
        }
        public void UnRegisterUpdate()
        {
            // Clears the team's hero reference, so OnUpdate finds no hero, then stops updates and
            // the arrow tick.
            CSBattleMgr.f_instance.f_playerTeam.f_SuperMan = null;
            m_bIsDie = true;

            if (m_goJianTou != null)
                m_goJianTou.SetActive(false);

            CSUpdateMgr.UnRegisterUpdate(this);
            if (m_tickJianTou != null)
                CSBattleMgr.f_instance.UnRegisterTick(m_tickJianTou);
            m_tickJianTou = null;
        }

        public void OnUpdate()
        {
            // With no hero, only the time check point is reset.
            if (CSBattleMgr.f_instance.f_playerTeam.f_SuperMan != null)
            {
                m_SuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan as CSCharacter;
                if (m_bMove)
                {
                    CSWall ownWall = m_SuperMan.f_ownTeam.f_wall;
                    // The flag is recomputed only when the wall exists; an exactly equal x keeps
                    // the previous value.
                    if (ownWall != null && m_SuperMan.f_position.x > ownWall.f_position.x)
                        m_bOutWall = true;
                    else if (ownWall != null && m_SuperMan.f_position.x < ownWall.f_position.x)
                        m_bOutWall = false;

                    // While the hero is left of its own wall this runs on every update. With no
                    // wall it runs once, because the flag then stays true.
                    if (!m_bOutWall)
                    {
                        m_SuperMan.ClearObserver();

                        m_bOutWall = true;
                    }

                    // The move ends within 0.5 units of the point on the ground plane. Each step is
                    // speed × elapsed time, e.g. speed 4 over 0.02 s moves 0.08.
                    if (Vector3.Distance(new Vector3(m_SuperMan.f_position.x, 0, m_SuperMan.f_position.z), new Vector3(m_MovePos.x, 0, m_MovePos.z)) > 0.5f)
                    {
                        Vector3 pDir = m_MovePos - m_SuperMan.f_position;
                        pDir.y = 0.0f;
                        // The distance test above ensures pDir has a horizontal length, so the
                        // normalized direction is non-zero.
                        m_SuperMan.f_quaRotation = Quaternion.LookRotation(pDir.normalized);
                        m_SuperMan.f_position += m_SuperMan.f_fMoveSpeed * pDir.normalized * m_timeCheckPoint.GetElapse();
                        m_SuperMan.PlayAni(EActionState.eAS_Run01, true);
                        // Keeps the minimap sign and the title slider in step with the new
                        // position.
                        SCR_MiniMapController._instance.UpdateSoldierSign(m_SuperMan._characterMapSign.transform, m_SuperMan.f_position); 
                        m_SuperMan.f_bIsAttacking = false;
                        CSDll2Unity.UpdateSliderPos(m_SuperMan.f_uEntityId, m_SuperMan.f_goTitle.transform.position);
                    }
                    else
                    {
                        // On arrival the move ends and ResetTarget lets the hero choose a target
                        // again. The hero stands and the arrow is hidden.
                        m_bMove = false;
                        m_SuperMan.ResetTarget();
                        m_SuperMan.PlayAni(EActionState.eAS_Stand01, true);
                        if (m_goJianTou != null)
                            m_goJianTou.SetActive(false);
                    }
                }
                else if (m_bAttack)
                {
                    // The team target must be non-null while m_bAttack is set; otherwise
                    // GetNearestPos below fails.
                    CSBaseSufferer pTarget = CSBattleMgr.f_instance.f_playerTeam.f_SuperManTarget;
                    m_AttackTarget = pTarget;
                    m_SuperMan.f_target = m_AttackTarget;

                    Vector3 vecPos = m_AttackTarget.GetNearestPos(m_SuperMan.f_position);

                    // Measured on the ground plane from the hero to the nearest point of the
                    // target.
                    Vector3 pVec = new Vector3(vecPos.x, 0, vecPos.z) - new Vector3(m_SuperMan.f_position.x, 0, m_SuperMan.f_position.z);
                    if (pVec.normalized != Vector3.zero)
                        m_SuperMan.f_vecDir = pVec.normalized;
                    // In range when the distance is below the hero's range plus both radii, e.g.
                    // range 2 with radii 1 and 0.5 means closer than 3.5.
                    if (pVec.magnitude < m_SuperMan.attackRange + m_AttackTarget.f_fRadius + m_SuperMan.f_fRadius)
                    {
                        m_SuperMan.Attack();
                        m_SuperMan.f_bIsAttacking = true;

                        // Pins the move point to the current spot and restarts the recheck
                        // countdown while hitting.
                        m_MovePos = m_SuperMan.f_position;
                        m_fCheckEnemyTime = 0.5f;
                    }
                    else
                    {
                        // The chase heads toward the target's position rather than its nearest
                        // point.
                        Vector3 pDir = m_AttackTarget.f_position - m_SuperMan.f_position;
                        pDir.y = 0.0f;
                        if (pDir.normalized != Vector3.zero)
                            m_SuperMan.f_vecDir = pDir.normalized;

                        m_SuperMan.f_position += m_SuperMan.f_fMoveSpeed * pDir.normalized * m_timeCheckPoint.GetElapse();
                        m_SuperMan.PlayAni(EActionState.eAS_Run01, true);
                        SCR_MiniMapController._instance.UpdateSoldierSign(m_SuperMan._characterMapSign.transform, m_SuperMan.f_position);
                        m_SuperMan.f_bIsAttacking = false;
                        CSDll2Unity.UpdateSliderPos(m_SuperMan.f_uEntityId, m_SuperMan.f_goTitle.transform.position);
                    }
                }
                else
                {
                    m_CheckAttackTarget = m_SuperMan.f_target;
                    // A new target is picked when there is none, it died, or the countdown ran
                    // out. The countdown restarts at 0.5 and loses the elapsed time each update,
                    // and any attack resets it.
                    if (m_CheckAttackTarget == null || m_CheckAttackTarget.f_bIsDie || m_fCheckEnemyTime <= 0.0f)
                    {
                        m_SuperMan.ResetTarget();
                        m_fCheckEnemyTime = 0.5f;
                        m_CheckAttackTarget = m_SuperMan.f_target;
                    }

                    if (m_CheckAttackTarget != null)
                    {
                        Vector3 vecPos = m_CheckAttackTarget.GetNearestPos(m_SuperMan.f_position);

                        // Unlike the attack branch, this distance includes height.
                        Vector3 pVec = new Vector3(vecPos.x, vecPos.y, vecPos.z) - new Vector3(m_SuperMan.f_position.x, m_SuperMan.f_position.y, m_SuperMan.f_position.z);
                        if (pVec.normalized != Vector3.zero)
                            m_SuperMan.f_vecDir = pVec.normalized;
                        if (pVec.magnitude < m_SuperMan.attackRange + m_CheckAttackTarget.f_fRadius + m_SuperMan.f_fRadius)
                        {
                            m_SuperMan.Attack();
                            m_SuperMan.f_bIsAttacking = true;
                            m_fCheckEnemyTime = 0.5f;
                        }
                        else
                        {
                            // An idle hero out of range stands still instead of chasing.
                            m_SuperMan.PlayAni(EActionState.eAS_Stand01, true);
                        }
                    }
                    m_fCheckEnemyTime -= m_timeCheckPoint.GetElapse();
                }
            }
            // Runs on every update, with or without a hero, so the next elapse is measured from
            // here.
            m_timeCheckPoint.SetCheckPoint();
        }

        #region 新手引导

        #region 摧毁英雄

        public void DestroyGuideSystemHero()
        {
            // m_SuperMan must already be assigned; the hero is killed immediately before updates
            // are registered again.
            m_SuperMan.f_bIsImmediately = true;
            m_SuperMan.Death(Vector3.zero, Vector3.zero, true, true, false);

            CSUpdateMgr.RegisterUpdate(this);

            if (SCR_Demo2SceneObj.f_instance != null)
                SCR_Demo2SceneObj.f_instance.InitSystemHeroState();
        }

        #endregion

        #endregion


        public void SetSuperManState()
        {
            // Cancels attack mode and makes the hero stand; m_bMove is left unchanged.
            if (m_SuperMan != null)
            {
                m_bAttack = false;
                m_SuperMan.f_bIsAttacking = false;
                m_SuperMan.PlayAni(EActionState.eAS_Stand01, true);
            }
        }

        /// <summary>
        /// 设置英雄移动位置
        /// </summary>
        public bool SetSuperManMovePos(Vector3 vecPos, bool bSetMovePos = true)
        {
            // Stays true only if no neutral unit or enemy wall shortened the destination; the fort
            // clamp does not change it.
            bool bIsTarget = true;

            m_SuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan as CSCharacter;
            if (m_SuperMan == null)
                return false;

            // Obstacles are the neutral units plus the enemy wall, when it exists.
            List<CSBaseSufferer> NeutralityList = new List<CSBaseSufferer>();
            int i;
            for (i = 0; i < CSBattleMgr.f_instance.f_lstNeutrality.Count; i++)
            {
                NeutralityList.Add(CSBattleMgr.f_instance.f_lstNeutrality[i]);
            }
            CSWall enemyWall = CSBattleMgr.f_instance.f_enemyTeam.f_wall;
            if (enemyWall != null)
            {
                NeutralityList.Add(enemyWall);
            }
            float disMin = float.MaxValue; // 表示最小距离
            // vecPos is replaced in place, so each later obstacle is tested against the already
            // shortened destination. An obstacle only takes over if it lies between the hero and
            // the current stop point.
            for (i = 0; i < NeutralityList.Count; i++)
            {
                // Null and player-owned entries are skipped.
                if (NeutralityList[i] != null && !NeutralityList[i].f_bIsPlayer)
                {
                    if (vecPos.x > m_SuperMan.f_position.x && NeutralityList[i].f_position.x > m_SuperMan.f_position.x &&
                    NeutralityList[i].f_position.x < vecPos.x)
                    {
                        if ((NeutralityList[i].f_position.x - m_SuperMan.f_position.x) < disMin)
                        {
                            // The stop point is the obstacle's position shifted left by its radius
                            // plus 1. An obstacle at x 10 with radius 2 stops a rightward move at
                            // x 7, and the point takes the obstacle's y and z.
                            vecPos = NeutralityList[i].f_position + Vector3.left * (NeutralityList[i].f_fRadius + 1);
                            bIsTarget = false;
                        }
                    }
                    else if (vecPos.x < m_SuperMan.f_position.x && NeutralityList[i].f_position.x < m_SuperMan.f_position.x && NeutralityList[i].f_position.x > vecPos.x)
                    {
                        if ((m_SuperMan.f_position.x - NeutralityList[i].f_position.x) < disMin)
                        {
                            vecPos = NeutralityList[i].f_position + Vector3.right * (NeutralityList[i].f_fRadius + 1);
                            bIsTarget = false;
                        }
                    }
                }
            }


            CSFort pEnemyFort = CSBattleMgr.f_instance.f_enemyTeam.f_fort;
            // A destination past the fort's left edge stops at that edge, e.g. fort x 50 with
            // radius 5 turns 48 into 45.
            if (pEnemyFort != null && vecPos.x > (pEnemyFort.f_position.x - pEnemyFort.f_fRadius))
                vecPos = pEnemyFort.f_position + Vector3.left * pEnemyFort.f_fRadius;

            // Passing false lets a caller test a destination without changing the stored move
            // point.
            if (bSetMovePos)
                m_MovePos = vecPos;

            return bIsTarget;
        }

        public void ShowMovePos(Vector3 vecPos)
        {
            // m_goJianTou must exist; its creation in the constructor is only null-checked there.
            m_goJianTou.transform.position = vecPos;
            m_goJianTou.SetActive(true);

            // Replacing any pending tick keeps only one tick registered.
            if (m_tickJianTou != null)
                CSBattleMgr.f_instance.UnRegisterTick(m_tickJianTou);
            m_tickJianTou = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(OnTickShowMovePos), 2500);
        }

        void OnTickShowMovePos()
        {
            // The tick only unregisters itself and clears the reference; the arrow's visibility is
            // not changed here.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickJianTou);
            m_tickJianTou = null;
        }
    }
}
