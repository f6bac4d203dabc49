/*
 * Gatherer AI that shuttles a worker between a mine and its own fort. Each update tests arrival at
 * m_vecTarPos against attack range plus both radii. On arrival it either gathers (mine leg) or
 * plays a delivery animation (fort leg); otherwise it steps straight toward the target.
 * m_bIsgather selects the leg, and CheckTarget copies the cached mine or fort into the target
 * fields. Vector3.zero marks a position as not yet chosen, and the mine is picked only on first
 * need. A tick after the delivery clip flips back to the mine leg, so the two legs alternate
 * indefinitely.
 */
using System.Collections.Generic;


using UnityEngine;

using GameEngine;
using GameEngine.Tick;
using GameEngine.Pool;
using GameEngine.TimeMgr;

using GameLogic.Scene.BattleScene;

using GameLogic.ConcretEntity.Character;
using GameLogic.Guide;

namespace GameLogic.AI.GatherAI
{
    class CSBaseGatherAI : CSBaseAttackerAI
    {
        protected ConcretEntity.Character.CSCharacter m_gather;
	    int m_uGatherCount;
	    int m_uHomeCount;
        /// <summary>
        /// True while heading to the mine, false while heading home.
        /// </summary>
        private bool m_bIsgather = true;
	    /// <summary>
	    /// Current destination and its radius; both are copied from the mine or fort fields by
	    /// CheckTarget.
	    /// </summary>
	    private Vector3 m_vecTarPos = Vector3.zero;
	    private float m_fTarRadius;
	    /// <summary>
	    /// Vector3.zero means no mine has been chosen yet.
	    /// </summary>
	    private Vector3 m_vecMinePos = Vector3.zero;
	    private float m_fMineRadius;
	    private Vector3 m_vecFortPos = Vector3.zero;
	    private float m_fFortRadius;
        CSTick m_tickMove;
        /// <summary>
        /// Gives the time since the last update for the movement step; reset at the end of each
        /// OnUpdate.
        /// </summary>
        CSTimeCheckPoint m_timeCheckPoint;
        CSTick m_tickAttack;
        /// <summary>
        /// Guards the delivery so it starts once per arrival rather than every frame in range.
        /// </summary>
        bool m_bCanAttack;

        public CSBaseGatherAI(Fight.Attacker.CSBaseAttacker gather)
            : base(gather)
        {
            m_gather = gather as ConcretEntity.Character.CSCharacter;
            StopAI();
            m_timeCheckPoint = new CSTimeCheckPoint();
            m_bCanAttack = true;
        }

        public override void OnUpdate()
        {
            // Example: attack range 1, own radius 0.5 and target radius 2 count as arrived under
            // 3.5 units.
            if ((m_gather.f_position - m_vecTarPos).magnitude < m_gather.attackRange + m_gather.f_fRadius + m_fTarRadius)
            {
                if (m_bIsgather)
                {
                    // Movement is stopped before gathering; DoGather resumes it after switching
                    // the target home.
                    m_gather.DoStopMove();
                    this.DoGather();
                }
                else
                {
                    this.DoGoHome();
                }
            }
            else
            {
                this.Move();
            }

            m_timeCheckPoint.SetCheckPoint();
        }

        private void CheckTarget()
        {
            if (m_bIsgather)
            {
                this.SetGatherTarget();
            }
            else
            {
                this.SetGoHomeTarget();
            }
        }

        /// <summary>
        /// Picks the mine closest to the fort top among mines with the fewest gatherers. The
        /// allowed gatherer count rises from 0 until some mine matches exactly, and the nearest
        /// mine at that level wins. Example: counts 2, 1, 1 pick the nearer of the two with 1. The
        /// worker is then added to that mine's f_Gather. With no mines the method returns and
        /// leaves the target unchanged.
        /// </summary>
        private void SetGatherTarget()
        {
            if(m_vecMinePos == Vector3.zero)
            {   
                List<ConcretEntity.Building.Mine.CSMine> list = m_gather.f_ownTeam.f_lstHaciendas;
                int count = list.Count;

                if(count<=0)
                {
                    return;
                }
                
                m_uGatherCount = UnityEngine.Random.Range(Config.CSBattleValueCfg.GetData("采集兵最小采集次数").f_uNum,
                        Config.CSBattleValueCfg.GetData("采集兵最大采集次数").f_uNum);
                m_uGatherCount = 1;
                m_uHomeCount = 1;
                int res = -1;
                float tmpDistance =float.MaxValue;
                int mineGatherNum = 0;
                while (res == -1)
                {
                    for ( int i = 0; i < list.Count; ++i )
	                {
	                    float distance = Vector3.Distance(m_gather.f_ownTeam.f_vec3FortTopPos, list[i].f_position);
                        if (distance < tmpDistance && list[i].f_Gather.Count == mineGatherNum)
                        {
                            tmpDistance = distance;
                            res = i;
                        }
	                }
                    mineGatherNum++;
                }
                
                if (res != -1)
                {
                    m_vecMinePos = list[res].f_position;
                    m_fMineRadius = list[res].f_fRadius;
                    list[res].f_Gather.Add(m_gather);
                }

                if(m_vecMinePos == Vector3.zero)
                {
                    this.StopAI();
                    m_gather.DoStopMove();
                    return;
                }

                m_vecTarPos = m_vecMinePos;
                m_fTarRadius = m_fMineRadius;
            }
            else
            {
                // Later trips reuse the cached mine, so a worker keeps serving the same mine.
                m_vecTarPos = m_vecMinePos;
                m_fTarRadius = m_fMineRadius;
                m_uGatherCount = UnityEngine.Random.Range(Config.CSBattleValueCfg.GetData("采集兵最小采集次数").f_uNum,
                        Config.CSBattleValueCfg.GetData("采集兵最大采集次数").f_uNum);
                m_uGatherCount = 1;
                m_uHomeCount = 1;
            }
        }

        /// <summary>
        /// Caches the fort position and radius on first use and targets them. With no fort, the AI
        /// is stopped and the target is left as it was.
        /// </summary>
        private void SetGoHomeTarget()
        {
            if(m_vecFortPos == Vector3.zero)
            {
                if(m_gather == null || m_gather.f_ownTeam.f_fort == null)
                {
                    this.StopAI();
                    return;
                }
                m_vecFortPos = m_gather.f_ownTeam.f_fort.f_position;
                m_fFortRadius = m_gather.f_ownTeam.f_fort.f_fRadius;

                m_vecTarPos = m_vecFortPos;
                m_fTarRadius = m_fFortRadius;
            }
            else
            {
                m_vecTarPos = m_vecFortPos;
                m_fTarRadius = m_fFortRadius;
            }
        }

        /// <summary>
        /// After loading, the worker switches to the homeward leg and retargets the fort
        /// immediately, then resumes the movement stopped in OnUpdate.
        /// </summary>
        private void DoGather()
        {
            m_attacker.LoadBullet(1, " "," "," " , false, 1, 1, -1, " ");
            m_bIsgather = false;
            this.CheckTarget();
            m_gather.DoResumeMove();
        }

        private void OnTickMove()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
            m_tickMove = null;
            m_uGatherCount--;
        }

        /// <summary>
        /// Plays the attack clip once per arrival home and schedules OnTickAttack after the clip
        /// length; e.g. a 0.8 s clip gives 800 ms. Clearing m_bCanAttack stops later in-range
        /// updates from restarting it.
        /// </summary>
        private void DoGoHome()
        {
            if (m_bCanAttack)
            {
                m_gather.PlayAnimation(EActionState.eAS_Attack01, false);
                float clipLength = m_gather.GetClipLength(EActionState.eAS_Attack01);
                if (m_tickAttack == null)
                {
                    m_tickAttack = CSBattleMgr.f_instance.RegisterTick(OnTickAttack, (int)(clipLength * 1000));
                }
                m_bCanAttack = false;
            }
        }

        /// <summary>
        /// Finishes a delivery: switches back to gathering, retargets the cached mine and re-arms
        /// the delivery guard.
        /// </summary>
        void OnTickAttack()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
            m_tickAttack = null;
            --m_uHomeCount;

            m_bIsgather = true;
            this.CheckTarget();

            m_bCanAttack = true;
        }

        /// <summary>
        /// Steps straight toward the target by speed × elapsed time; e.g. speed 3 over 0.1 s moves
        /// 0.3 units. y is snapped to the target's height.
        /// </summary>
        private void Move()
        {
            m_gather.DoActionState(EActionState.eAS_Run01, false);
            Vector3 moveDir = m_vecTarPos - m_gather.f_position;
            m_gather.f_vecDir = moveDir.normalized;
            m_gather.f_position = m_gather.f_position + moveDir.normalized * m_timeCheckPoint.GetElapse() * m_gather.f_fMoveSpeed;
            m_gather.f_position = new Vector3(m_gather.f_position.x, m_vecTarPos.y, m_gather.f_position.z);
        }

        /// <summary>
        /// External retargeting goes through CheckTarget, so it follows the current leg.
        /// </summary>
        public override void ResetTarget()
        {
            CheckTarget();
        }

        /// <summary>
        /// On death the team's gatherer count drops and its max-gatherer flag clears. The
        /// population display is then refreshed with the player or enemy population limit from the
        /// current field's config.
        /// </summary>
        public override void OnDie()
        {
            base.OnDie();
            m_attacker.f_ownTeam.f_uCurGatherNum -= 1;
            m_attacker.f_ownTeam.f_bMaxGatherNum = false;
            if (m_attacker.f_ownTeam.f_bIsPlayer)
            {
                Framework.CSDll2Unity.SetPopulation(
                m_attacker.f_ownTeam.f_bIsPlayer,
                m_attacker.f_ownTeam.f_uCurPopulation,
                m_attacker.f_ownTeam.f_bMaxGatherNum,
                Config.CSBattlefieldSceneCfg.GetData(Scene.CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit);
            }
            else
            {
                Framework.CSDll2Unity.SetPopulation(
                m_attacker.f_ownTeam.f_bIsPlayer,
                m_attacker.f_ownTeam.f_uCurPopulation,
                m_attacker.f_ownTeam.f_bMaxGatherNum,
                Config.CSBattlefieldSceneCfg.GetData(Scene.CSSceneMgr.f_sCurFieldId).f_uEmenyPopulationLimit);
            }
        }
    }
}
