/*
 * Holds a character's combat and movement stats, built in Init from the soldier config, the
 * model-scale config, per-hero data and the current battlefield's grid size. Init must run after
 * construction, which creates the restraint dictionary it fills, and before any values are read.
 * Movement speed is stored unscaled and multiplied by a separate scale on every read. After
 * damage, OnDamageEnd pushes HP to the character and shows feedback only when the model is active.
 */
using System;
using System.Collections.Generic;
using GameLogic.Fight.Attacker;
using GameLogic.Scene;
using UnityEngine;
using GameLogic.Config;
using GameLogic.InitData;

namespace GameLogic.ConcretEntity.Character
{
    class CSCharacterProperty : CSBaseAttackerProperty
    {
        private float m_fMoveSpeedScale = 1f;

        //移动速度
        private float m_fMoveSpeed;

        //移动动画速度缩放
        private float m_fMoveAniPercent;

        //生存半径
        private float m_fRvoRadius;

        //生存高度
        private float m_fRvoHeight;

        //碰撞半径
        private float m_fColliderRadius;

        //所属的角色
        private CSCharacter m_character = null;

        //克制系数
        private Dictionary<string,float> m_dicRestrainRatio = null;

		public CSCharacterProperty(CSCharacter character)
			:base(character)
		{
            m_character = character;
            m_dicRestrainRatio = new Dictionary<string, float>();
		}

        public void Init(CSSoldierCfg cfg,CSResSoldierScaleCfg resSoldierScaleCfg, string sHeroName, float fDataScale = 1f,float fAttackSpeedScale =1f,float fMoveSpeedScale = 1f)
        {
            CSHeroProperyData heroData = CSHeroProperyData.GetData(sHeroName, m_character.f_bIsPlayer);
            // Teams that studied the tech add a fixed HP bonus from battle config before scaling.
            // For example, base 1000, bonus 200 and fDataScale 1.5 give a max HP of 1800, and
            // current HP starts full.
            int iUpgrade = m_character.f_ownTeam.f_bIsStudiedTech ? CSBattleValueCfg.GetData("基地升级增加固定血量值").f_uNum : 0;
            m_fMaxHP = (heroData.f_fMaxHP + iUpgrade)*fDataScale;
            m_fCurHP = m_fMaxHP;
            m_fATK = heroData.f_fATK * fDataScale;
            m_uAttackCD = heroData.f_uAttackSpeed;
            m_fAttackAniSpeed = cfg.attackAniSpeed;
            m_fMoveSpeedScale = fMoveSpeedScale;
            // Hero data speed is divided by 100, so 350 becomes 3.5, which reads back as 2.8 under
            // a 0.8 scale.
            m_fMoveSpeed = heroData.f_fMoveSpeed * 0.01f;
            m_fMoveAniPercent = cfg.moveAniPercent;
            m_fRvoRadius = resSoldierScaleCfg.f_fRvoRadius * resSoldierScaleCfg.modelScale;
            m_fRvoHeight = resSoldierScaleCfg.f_fRvoHeight * resSoldierScaleCfg.modelScale;
            m_fColliderRadius = cfg.f_fColliderRadius * resSoldierScaleCfg.modelScale;
            m_fHurtRange = heroData.f_fHurtRange;
            m_fHurtAngle = heroData.f_fHurtAngle; 
            float gridSize = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uGridSize;
            // View range becomes whole grid cells, rounded down: 250 with a grid size of 100 gives
            // 2.
            m_uViewRange = Mathf.FloorToInt(cfg.f_uViewRange / gridSize);
            m_fAttackRange = heroData.f_fAttackRange;
            m_fAvdio = heroData.f_fAvoid;
            // Runs after the attack animation speed and cooldown are stored from config.
            ReSetAttackAniSpeed(fAttackSpeedScale);
            // One ratio per attack type against this soldier's specific defense; calling Init
            // again overwrites these three keys.
            m_dicRestrainRatio["普通"] = CSSoldierRestrainProCfg.GetData("普通", cfg.f_sSpecificDefense);
            m_dicRestrainRatio["群攻"] = CSSoldierRestrainProCfg.GetData("群攻", cfg.f_sSpecificDefense);
            m_dicRestrainRatio["对空"] = CSSoldierRestrainProCfg.GetData("对空", cfg.f_sSpecificDefense);
            
        }		

		private void InitAttackRange(float attackRange)
		{
			// Picks a random range within ten percent either side, so 5 gives a value from 4.5 to
			// 5.5.
			float less = attackRange - attackRange * 0.1f;
			float greater = attackRange + attackRange * 0.1f;
			m_fAttackRange = UnityEngine.Random.Range(less, greater); 
		}

        #region 属性
		public float attackAniSpeed
		{
			get { return  m_fAttackAniSpeed; }
			set { m_fAttackAniSpeed = value; }
		}

        public float f_fMoveSpeed
        {
            get { return m_fMoveSpeed * m_fMoveSpeedScale; }
            // The setter stores the unscaled base, so setting 2 while the scale is 0.5 reads back
            // as 1.
            set { m_fMoveSpeed = value; }
        }

        public float f_fMoveSpeedScale
        {
            get { return m_fMoveSpeedScale; }
        }

        /// <summary>
        /// Replaces the scale instead of multiplying it, so scales do not stack.
        /// </summary>
        public void SetMoveSpeedScale(float fSpeedScale)
        {
            m_fMoveSpeedScale = fSpeedScale;
        }
       
        public float moveAniPercent
        {
            get { return m_fMoveAniPercent; }
        }

        public float f_fRvoRadius
        {
            get { return m_fRvoRadius; }
            set { m_fRvoRadius = value; }
        }

        public float f_fRvoHeight
        {
            get { return m_fRvoHeight; }
        }

        public float f_fColliderRadius
        {
            get { return m_fColliderRadius; }
        }

        public float maxHP
        {
            get { return m_fMaxHP; }
            set { m_fMaxHP = value; }
        }

        public float curHP
        {
            get { return m_fCurHP; }
            set { m_fCurHP = value; }
        }

        public Dictionary<string,float> f_dicRestrainRatio
        {
            get { return m_dicRestrainRatio; }
        }
        #endregion
        protected override void OnDamageEnd()
        {
            // HP is refreshed every time damage ends, while the bar and highlight appear only when
            // the model GameObject is active.
            m_character.RefreshHP(m_fCurHP, m_fMaxHP);

            if(m_character.f_character.f_goModel.activeSelf)
            {
                m_character.SufferShowHpBar();
                m_character.SufferHightlight();
            }
        }
	}
}
