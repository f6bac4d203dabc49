/*
 * Animates a rest-time soldier that runs up to its team's fort, switches to an attack loop there,
 * and later walks back and removes itself. Start picks the player or enemy fort, places the
 * soldier behind it along m_vecDir and starts the run loop. Update moves it each frame by m_vecDir
 * scaled by the elapsed time from a CSTimeCheckPoint until it is within m_fDistance of the fort,
 * then triggers ReadyAttack at most once. Setting m_bReadyRemove from outside reverses the walk
 * until the soldier is more than 5.5 from the fort, at which point it is destroyed.
 */
using UnityEngine;
using GameLogic.Fight;
using GameEngine.TimeMgr;
using GameEngine.Tick;
using GameLogic.InitData;
using GameLogic.ConcretEntity.Building.Fort;

namespace GameLogic.Scene.BattleScene.Activities
{
    /// <summary> 休息时间,双方人物出现在城堡外动画
    /// 正常状态时,面向对方;
    /// 按BB按钮后,人物往己方城堡移动,并且面向己方城堡;
    /// 注,DUEL战斗模式NPC与玩家都race
    /// </summary>
    public class SCR_RestTimeSoldier : MonoBehaviour
    {
        /// <summary> 方向
        /// </summary>
        public Vector3 m_vecDir;

        /// <summary> 是否玩家的
        /// </summary>
        public bool m_bIsPlayer;

        /// <summary> 士兵移动方向是否反向,归位白光，true为反，false为正向
        /// </summary>
        public bool m_bReadyRemove;

        /// <summary> 士兵类型
        /// </summary>
        public string m_sSoldierType; 
        private CSTimeCheckPoint m_timeCheckPoint;
        private CSTick m_tick;
        private CSFort m_fort;
        private Animation m_animation;
        private float m_fDistance;
        private bool m_bCanAttack;
        private bool m_bReadyAttack;

        void Start()
        {
            m_bCanAttack = false;
            m_bReadyAttack = true;
            m_animation = GetComponent<Animation>();
            m_timeCheckPoint = new CSTimeCheckPoint();
            m_fort = m_bIsPlayer ? CSBattleMgr.f_instance.f_playerTeam.f_fort : CSBattleMgr.f_instance.f_enemyTeam.f_fort;
            // Starts five lengths of m_vecDir from the fort center on the side opposite m_vecDir,
            // so moving along m_vecDir brings it toward the fort.
            transform.position = m_fort.f_position - m_vecDir * 5;
            transform.rotation = Quaternion.LookRotation(m_vecDir);

            if (m_sSoldierType == "加油")
            {
                m_fDistance = m_fort.f_fRadius + 1.3f;//1.3是run01动画,x方向的补偿
                m_animation["Hero21@run01"].wrapMode = WrapMode.Loop;
                m_animation.Play("Hero21@run01");
            }
            else
            {
                //x方向的补偿,微调 (Hero21 待机行走)
                m_fDistance = m_fort.f_fRadius + 0.3f;
                m_animation["Hero21A@run01"].wrapMode = WrapMode.Loop;
                m_animation.Play("Hero21A@run01");
            }
        }

        void Update()
        {
            if (m_fort == null) return;
            if (!m_bReadyRemove)
            {
                if (Vector3.Distance(transform.position, m_fort.f_position) > m_fDistance)
                {
                    transform.position += m_vecDir * m_timeCheckPoint.GetElapse();
                }
                else
                {
                   m_bCanAttack = true;
                }
            }
            else
            {
                if (Vector3.Distance(transform.position, m_fort.f_position) > 5.5f)
                {
                    Object.Destroy(gameObject);
                }
                else
                {
                    transform.position -= m_vecDir * m_timeCheckPoint.GetElapse();
                    transform.rotation = Quaternion.LookRotation(-m_vecDir);
                }
                // The run loop is restarted on every retreating frame, which also replaces the
                // attack or open animation once the walk back begins.
                if (m_sSoldierType == "加油")
                {
                    m_animation["Hero21@run01"].wrapMode = WrapMode.Loop;
                    m_animation.Play("Hero21@run01");
                }
                else
                {
                    m_animation["Hero21A@run01"].wrapMode = WrapMode.Loop;
                    m_animation.Play("Hero21A@run01");
                }
            }

            // m_bReadyAttack is cleared after the first call, so the attack starts only once even
            // though m_bCanAttack stays true.
            if (m_bCanAttack && m_bReadyAttack)
            {
                ReadyAttack();
                m_bReadyAttack = false;
            }

            // Set after every GetElapse call so the next frame measures only the time since this
            // one.
            m_timeCheckPoint.SetCheckPoint();
        }

        //准备攻击
        private void ReadyAttack()
        {
            if (m_sSoldierType == "加油")
            {
                //开始呐喊
                m_tick = CSBattleMgr.f_instance.RegisterTick(OnTickAttack, (int)(m_animation["Hero21@open"].length * 1000 - 100));
                m_animation["Hero21@open"].wrapMode = WrapMode.Once;
                m_animation.Play("Hero21@open");
                
                // 播放一次
            }
            else
            {
                //待机的攻击
                m_animation["Hero21A@attack01"].wrapMode = WrapMode.Loop;
                m_animation.Play("Hero21A@attack01");
            }
        }
        private void OnTickAttack()
        {
            // Unregistering inside the handler makes the tick one-shot, so the attack loop is
            // started only once.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
            m_animation["Hero21@attack01"].wrapMode = WrapMode.Loop;
            m_animation.Play("Hero21@attack01");
        }
    }
}
