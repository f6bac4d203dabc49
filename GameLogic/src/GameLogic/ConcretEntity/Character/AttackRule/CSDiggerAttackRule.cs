/*
 * Runs a one-time burrow attack. The unit leaves its normal AI and layout, digs in, travels
 * underground toward the enemy wall, fort or boss, then dies and a newly recruited unit takes its
 * place at the same spot. Attack starts the dig animation and a tick. When that tick fires,
 * OnTickDig starts the rush animation, a trail effect and per-frame updates. OnUpdate then moves
 * the unit and counts down m_timer. OnTickDig and OnUpdate share the timer and the time
 * checkpoint, so the checkpoint is set before the first update.
 */
using GameEngine.TimeMgr;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.ConcretEntity.Monster;
using GameLogic.Config;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.SuperMan;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// 钻地攻击
    /// </summary>
    class CSDiggerAttackRule : CSBaseAttackRule, IUpdateObserver
    {
        private CSTick m_tick;//钻地延迟执行
        private Vector3 m_vDir;
        /// <summary>
        /// Remaining underground time. It is read from config in the constructor, reduced in
        /// OnUpdate, and set to float.MaxValue once the replacement unit is spawned.
        /// </summary>
        private float m_timer;
        private CSFort m_enemyFort;
        private CSMonster m_boss;
        private GameObject m_goRunEffect;
        private CSTimeCheckPoint m_timeCheckPoint;
        /// <summary>
        /// True while this rule is registered with CSUpdateMgr. It prevents both double
        /// registration and double removal.
        /// </summary>
        private bool m_bRegisterUpdate;
        /// <summary>
        /// In fields whose id contains "Woodcutting" the unit does not move underground, but the
        /// timer still runs.
        /// </summary>
        private bool m_bWoodcutting;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSDiggerAttackRule(CSBaseAttacker character)
            : base(character)
        {
            m_timer = CSBattleValueCfg.GetData("仙人掌钻地时间").f_fNum;
            m_enemyFort = m_character.f_enemyTeam.f_fort;
            m_boss = m_character.f_enemyTeam.f_Boss;
            m_timeCheckPoint = new CSTimeCheckPoint();
            m_bWoodcutting = CSSceneMgr.f_sCurFieldId.Contains("Woodcutting");
        }
        /// <summary>
        /// 钻地攻击
        /// </summary>
        protected override void Attack()
        {
            //手动暂停AI移动
            m_character.StopAI();
            //移出布阵层
            m_character.RemoveInLayer();
            //清空观察者
            m_character.ClearObserver();
            //判断外挂是否死亡
            if (CSSuperMan.ms_Instance != null
                && CSBattleMgr.f_instance.f_playerTeam.f_SuperManTarget == m_character)
            {
                // If the player team's SuperMan was aimed at this unit, that target is cleared and
                // SuperMan's attack flag is turned off, since the unit goes underground.
                CSBattleMgr.f_instance.f_playerTeam.f_SuperManTarget = null;
                CSSuperMan.ms_Instance.f_bAttack = false;
            }
            //播放钻地特效
            CSEffectControler.CreateParticleEffect("Hero24Effect", m_character.f_position, 2, 1, false);
            //切换到钻地状态
            m_character.PlayAnimation(EActionState.eAS_Dig, false);

            float dieTime = m_character.GetClipLength(EActionState.eAS_Dig);
            // The tick fires 100 ms before the dig clip ends. For example, a 1.2 s clip gives 1200
            // - 100 = 1100 ms.
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTickDig, (int)(dieTime * 1000) - 100);
        }

        /// <summary>
        /// 更新钻地过程
        /// </summary>
        public void OnUpdate()
        {
            // Elapsed time since the previous checkpoint. Every GetElapse call in this method
            // reads the same checkpoint, which is only reset at the end.
            m_timer -= m_timeCheckPoint.GetElapse();
            if (!m_character.f_bIsDie)
            {
                CSWall wall = m_character.f_enemyTeam.f_wall;//对方城墙
                if (!m_bWoodcutting)
                    if (wall != null)
                    {
                        Vector3 wallpos = wall.GetNearestPos(wall.f_position);
                        // The unit moves only while it is more than 1 unit short of the wall's
                        // nearest point along x, on the side given by m_vDir.x. For example,
                        // heading +x with the wall at x = 7, it moves at x = 5.5 and stops once x
                        // + 1 reaches 7.
                        bool posx = m_vDir.x > 0 ? m_character.f_position.x + 1 < wallpos.x : m_character.f_position.x - 1 > wallpos.x;
                        if (posx)
                            m_character.f_position += m_vDir * m_character.f_fMoveSpeed * m_timeCheckPoint.GetElapse(); ;
                    }
                    else if (m_enemyFort != null)
                    {
                        // With no wall, the same rule applies against the fort. With neither, the
                        // unit approaches a boss until it is 2 units short of it, and only when
                        // heading toward +x.
                        Vector3 fortpos = m_enemyFort.GetNearestPos(m_enemyFort.f_position);
                        bool posx = m_vDir.x > 0 ? m_character.f_position.x + 1 < fortpos.x : m_character.f_position.x - 1 > fortpos.x;
                        if (posx)
                            m_character.f_position += m_vDir * m_character.f_fMoveSpeed * m_timeCheckPoint.GetElapse(); ;
                    }
                    else if (m_boss != null)
                        if (m_character.f_position.x + 2 < m_boss.f_position.x)
                            m_character.f_position += m_vDir * m_character.f_fMoveSpeed * m_timeCheckPoint.GetElapse(); ;

                // Timer ran out: the unit is killed at once, its update is removed, and a "大仙人掌"
                // is recruited at the same position for the same side.
                if (m_timer <= 0)
                {
                    //重置外挂状态
                    if (CSSuperMan.ms_Instance != null)
                        CSSuperMan.ms_Instance.SetSuperManState();
                    m_character.f_bIsImmediately = true;
                    //反注册
                    if (m_bRegisterUpdate)
                    {
                        m_bRegisterUpdate = false;
                        CSUpdateMgr.UnRegisterUpdate(this);
                    }
                    m_character.Death(Vector3.zero, m_character.f_position, false, true);


                    //创造车车
                    CSCharacter cSCharacter = CSBattleMgr.f_instance.RecruitDiggerSoldiers("大仙人掌", 1, m_character.f_position, m_character.f_bIsPlayer);
                    //播放24的出生特效
                    CSEffectControler.CreateParticleEffect("24ABirth", m_character.f_position, 2, 1, false);
                    //播放出生的感叹号
                    CSEffectControler.CreateParticleEffect("TanHao", cSCharacter.f_goTitle.transform.position + new Vector3(0, 1, 0), 2, 1, false);
                    // In the battleShow field the new unit is also handed to CSBattleShowMgr.
                    if (CSSceneMgr.f_sCurFieldId == "battleShow")
                    {
                        CSBattleShowMgr.AddCharacter(cSCharacter);
                    }

                    //防止再次生成
                    m_timer = float.MaxValue;
                    // The trail effect is returned to the pool here; while the timer is still
                    // running, it follows the unit instead.
                    CSPoolManager.Despawn(m_goRunEffect);
                }
                else if (m_goRunEffect != null)
                    m_goRunEffect.transform.position = m_character.f_position;
            }
            else
            {
                // A unit that died underground ends the sequence. The trail is despawned and the
                // update removed, and no replacement is spawned.
                CSPoolManager.Despawn(m_goRunEffect);
                if (m_bRegisterUpdate)
                {
                    m_bRegisterUpdate = false;
                    CSUpdateMgr.UnRegisterUpdate(this);
                }
            }
            // Resetting the checkpoint here makes the next GetElapse measure a single frame.
            m_timeCheckPoint.SetCheckPoint();
        }

        //钻地完之后产生角色
        private void OnTickDig()
        {
            // The tick is one-shot, so it unregisters itself before anything else.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;

            // Nothing starts if the unit died while digging.
            if (!m_character.f_bIsDie)
            {
                //播放穿梭动作
                m_character.PlayAnimation(EActionState.eAS_Rush, false);
                if (!m_bRegisterUpdate)
                {
                    m_bRegisterUpdate = true;
                    CSUpdateMgr.RegisterUpdate(this);
                }
                // The checkpoint is set before the first OnUpdate, so the first elapsed time
                // counts from here and not from construction.
                m_timeCheckPoint.SetCheckPoint();
                float scale = CSResSoldierScaleCfg.GetData(m_character.f_sModelName).modelScale;
                // The trail effect gets a duration of -1; OnUpdate despawns it explicitly.
                m_goRunEffect = CSEffectControler.CreateParticleEffect("Hero24EffectRun", m_character.f_position, -1, scale);
                // The direction points at the fort, or else at the boss. Its y is zeroed so the
                // unit moves only in the horizontal plane. With neither a fort nor a boss, m_vDir
                // keeps its previous value.
                if (m_enemyFort != null)
                    m_vDir = (m_enemyFort.f_position - m_character.f_position).normalized;
                else if (m_boss != null)
                    m_vDir = (m_boss.f_position - m_character.f_position).normalized;
                m_vDir.y = 0;
            }
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        protected override void PlayAction()
        {

        }
    }
}
