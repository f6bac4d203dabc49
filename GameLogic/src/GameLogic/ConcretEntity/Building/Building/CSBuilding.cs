/*
 * Wraps a Unity building view (IBuilding) as a stationary attacker in the battle logic.
 * Construction only binds the view. Init then loads the building's config row by name, builds the
 * property, attack rule and impact manager, registers an entity id, creates an HP bar and starts
 * the AI, so Init must follow construction before the building can fight. HP changes come back
 * from CSBuildingProperty through RefreshHP to the HP bar. Death stops the AI, despawns the view
 * and removes the HP bars of the building and of every wall the view holds.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Entity;
using GameLogic.ConcretEntity.Character;
using GameEngine.Tick;
using GameLogic.AI;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character.AttackImpact;
using GameLogic.Scene.BattleScene;
using GameLogic.ConcretEntity.Character.AttackRule;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.ConcretEntity.Building.Wall;

// 建筑
namespace GameLogic.ConcretEntity.Building.Building 
{
	internal class CSBuilding : CSBaseAttacker
    {
        private IBuilding m_building;
        private CSBuildingProperty m_property;
        private CSBaseAttackerAI m_ai;
        private string m_sBuildingName;
        private int m_uState;        //0 未占领  1 被玩家占领  2 被敌人占领
        private bool m_bCreateWall;

        public CSBuilding(IBuilding building)
			: base(building)
		{
            m_building = building;
            // Each building starts with its own empty observer list.
            m_lstBattlerObserver = new List<IBattlerObserver>();
            m_suffererType = "箭塔";
        }

        /// <summary>
        /// uState is kept for HP bar refreshes and passed to the view's Reset. bCreateWall is only
        /// stored and exposed through f_bCreateWall.
        /// </summary>
        public void Init(CSTeam team, string sBuildingName, int uState = 0, bool bCreateWall = false)
        {
            // The property constructor itself reads the config and calls back into RefreshHP, so
            // it is built first. m_property.Init below then resets HP to full and loads the attack
            // values.
            m_property = new CSBuildingProperty(this, sBuildingName); 
            SetAttackerProperty(m_property); 
            m_team = team;
            m_sBuildingName = sBuildingName;
            m_uState = uState;
            m_bCreateWall = bCreateWall;
            CSBuildingCfg cfg = CSBuildingCfg.GetData(sBuildingName);
            m_property.Init(cfg);
            m_attackRule = CSAttackRuleFactory.CreateAttackRule(cfg.f_sAttackRule, this); 
            m_sImpacts = cfg.f_sAttackImpacts;
            m_implactManager = new CSAttackImpactManager(); 
            // The entity id must exist before the HP bar is created, because the bar is keyed by
            // it and later updated and destroyed with it.
            m_uEntityId = CSEntityMgr.f_Inst.CreateEntityId(this);
            GameObject attackTitle = m_building.f_goTitle ;
            // The HP bar is placed at the view's Title child, and the flag passed is true only for
            // state 1.
            CSDll2Unity.CreateHpBar(m_uEntityId, attackTitle.transform.position, (uState == 1 ? true : false), false, "");
            m_dicButtle = CSSoldierInitBullectCfg.GetData(sBuildingName);
            m_sAIType = "建筑";
            m_sSoliderType = "地面";
            m_sAttackSolidersType = "地面";
            // m_bIsPlayer copies the team's player flag, so Init must run after the team is assigned in m_team.
            m_bIsPlayer = m_team.f_bIsPlayer;
            m_building.Reset(sBuildingName, m_uState);
            // The AI is created last, after the rule, team and type strings are set, and it is
            // started at once.
            m_ai = CSAIFactory.CreateAI(this);
            m_ai.StartAI();
        }

        public void Attack()
        {
            m_attackRule.DoAttack(false);
        }

		/// <summary>
		/// Base death handling runs first. The AI is then stopped (null-guarded in case Init never
		/// ran), the view is despawned after 0.1 seconds, and the HP bars of the building and of
		/// each non-null wall slot are removed.
		/// </summary>
		protected override void OnDie(Vector3 vecDir, Vector3 vecPos , bool bPlayAction = true,bool bBattleShow = false, CSBaseAttacker attacker = null)
        {
            base.OnDie(vecDir, vecPos,bPlayAction,bBattleShow,attacker);
            if (m_ai != null)
            {
                m_ai.StopAI();
            }
			m_building.DestroyBuilding(0.1f);
			DestroyHouseBtn();

            CSDll2Unity.DestroyHpBar(m_uEntityId);
            for (int i = 0; i < m_building.f_arrWall.Length ;i++ )
            {
                if (m_building.f_arrWall[i] != null)
                    CSDll2Unity.DestroyHpBar(m_building.f_arrWall[i].f_uEntityId);
            }
        }

        public void DestroyHouseBtn()
        {
            m_building.DestroyHouseBtn();
        }

        public void DoHouseSkill()
        {
           
        }
        /// <summary>
        /// Unlike OnDie, this does not check m_ai for null, so it may only be called after Init.
        /// </summary>
        public override void  GameOverStopAI()
        {
            m_ai.StopAI();
        }

        /// <summary>
        /// Restarts the same AI instance that Init created.
        /// </summary>
        public override void ReseumSoliderAI()
        {
            m_ai.StartAI();
        }

        override public void BindingBullet(GameObject gameObject, string tarBone)
        {
            m_building.BindingBullet(gameObject, tarBone);
        }

        /// <summary>
        /// Called by CSBuildingProperty on construction and after each damage. The last argument is
        /// true only in state 1.
        /// </summary>
        public void RefreshHP(float fCurHP, float fMaxHP)
        {
            CSDll2Unity.SetHpValue(m_uEntityId, fCurHP, fMaxHP, m_uState == 1);
        }

        /// <summary>
        /// Returns true if any of the view's wall slots is filled. An empty array gives false.
        /// </summary>
        public bool HaveWall()
        {
            bool bReturn = false;
            for (int i = 0; i < f_arrWall.Length; ++i )
            {
                if (f_arrWall[i] != null)
                {
                    bReturn = true;
                    break;
                }
            }
            return bReturn;
        }

		public override float f_fHeight
		{
			get { return m_property.f_fHeight; }
		}

        public override float f_fRadius
        {
            get { return m_property.f_fRadius; }
        }

        public string f_sBuildingName
        {
            get { return m_sBuildingName; }
        }

		/// <summary>
		/// Buildings never move: reads give 0 and writes are ignored.
		/// </summary>
		public override float f_fMoveSpeed
		{
			get { return 0f; }
			set { }
		}

        public CSWall[] f_arrWall
        {
            get { return m_building.f_arrWall; }
        }

        public int f_uState
        {
            get { return m_uState; }
        }

        public bool f_bCreateWall
        {
            get { return m_bCreateWall; }
        }
	}
}
