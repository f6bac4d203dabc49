using System.Collections.Generic;
using UnityEngine;
using GameEngine.TimeMgr;
using GameLogic.AI;
using GameLogic.AI.CheckTarget;
using GameLogic.AI.MonsterAI;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Character.AttackImpact;
using GameLogic.ConcretEntity.Character.AttackRule;
using GameLogic.Scene.BattleScene;

namespace GameLogic.ConcretEntity.Monster
{
    /// <summary>
    /// 怪物：站在原地攻击进入射程的敌人。A "Boss" monster stands for its team the way a fort
    /// does: soldiers start inside its wall and it is the last fallback target.
    /// </summary>
    internal class CSMonster : CSBaseAttacker
    {
        private IMonster m_monster;
        private CSBaseAttackerProperty m_property;
        private CSBaseMonsterAI m_ai;
        private CSTimeCheckPoint m_timeCheckPoint;

        public CSMonster(IMonster monster)
            : base(monster)
        {
            m_monster = monster;
            m_suffererType = "敌人";
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        /// <summary>
        /// Stats come from the monster table row; the AI is made last, after the type it is
        /// chosen by.
        /// </summary>
        public void Init(bool bIsPlayer, string sMonsterName, Vector3 pos, CSTeam team)
        {
            m_bIsPlayer = bIsPlayer;
            m_team = team;
            m_bIsDie = false;
            m_lstBattlerObserver = new List<IBattlerObserver>();

            CSMonsterCfg cfg = CSMonsterCfg.GetData(sMonsterName);
            m_sAIType = cfg.f_sAIType;
            m_sSoliderType = "地面";
            m_sAttackSolidersType = "地面";

            m_property = new CSBaseAttackerProperty(this);
            m_property.m_fMaxHP = cfg.f_fHP;
            m_property.m_fCurHP = cfg.f_fHP;
            m_property.ATK = cfg.f_fATK;
            m_property.attackCD = cfg.f_uAttackCD;
            m_property.attackRange = cfg.f_fAttackRange;
            SetAttackerProperty(m_property);

            m_attackRule = CSAttackRuleFactory.CreateAttackRule(cfg.f_sAttackRule, this);
            m_implactManager = new CSAttackImpactManager();
            m_uEntityId = CSEntityMgr.f_Inst.CreateEntityId(this);

            m_monster.Reset(sMonsterName, pos, bIsPlayer, cfg.f_fWallDistance);

            m_ai = CSAIFactory.CreateAI(this);
            m_ai.StartAI();
        }

        /// <summary>
        /// Picks a target when it has none and attacks once it is in range; the attack rule keeps
        /// the cooldown.
        /// </summary>
        public void DoAttack()
        {
            if (m_bIsDie || m_attackRule == null)
            {
                return;
            }
            if (f_target == null || f_target.f_bIsDie)
            {
                CSCheckTarget.CheckAttackTarget(this, SetTarget);
            }
            if (f_target == null)
            {
                return;
            }
            // Range adds both radii to the attack range, the same rule the fort uses.
            if (f_target.GetBattleDistance(f_position, 0f) < attackRange + f_target.f_fRadius + f_fRadius)
            {
                m_attackRule.DoAttack(false);
            }
        }

        private void SetTarget(CSBaseSufferer target)
        {
            f_target = target;
        }

        public void SetCheckPoint()
        {
            m_timeCheckPoint.SetCheckPoint();
        }

        public void SetParent(GameObject parent)
        {
            m_monster.SetParent(parent);
            m_ai.SetParent(parent);
        }

        /// <summary>
        /// Detaches the monster from its parent and removes its model.
        /// </summary>
        public void RemoveParentObserver()
        {
            m_monster.SetParent(null);
            m_ai.SetParent(null);
            m_monster.DestoryImmediately();
        }

        public void PlayAni(EActionState eActionState, bool bClampForever = false)
        {
            m_monster.PlayAni(eActionState, bClampForever);
        }

        public bool CheckInWall(Vector3 vec3Pos)
        {
            return m_monster.CheckInWall(vec3Pos);
        }

        /// <summary>
        /// A soldier has walked out of the boss wall: attackers aiming at the boss look again.
        /// </summary>
        public void HaveNewSoliders()
        {
            ClearObserver();
        }

        public override void DoActionState(EActionState eActionState, bool bClampForever = false)
        {
            m_monster.PlayAni(eActionState, bClampForever);
        }

        public override void GameOverStopAI()
        {
            m_ai.StopAI();
        }

        public override void ReseumSoliderAI()
        {
            m_ai.StartAI();
        }

        /// <summary>
        /// The palm monster removes its model after its break animation; any other monster goes at
        /// once.
        /// </summary>
        protected override void OnDie(Vector3 vecDir, Vector3 vecPos, bool bPlayAction = true, bool bBattleShow = false, CSBaseAttacker attacker = null)
        {
            base.OnDie(vecDir, vecPos, bPlayAction, bBattleShow, attacker);
            m_ai.StopAI();
            m_attackRule.OnDie();
            CSDll2Unity.DestroyHpBar(m_uEntityId);
            m_ai.OnDie();
            if (!(m_ai is CSMonsterPlamAI))
            {
                RemoveParentObserver();
            }
        }
    }
}
