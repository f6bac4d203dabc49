/*
 * Base for combat units that both take damage and deal it. Its stats live in a
 * CSBaseAttackerProperty that a subclass supplies through SetAttackerProperty. LoadBullet creates
 * a CSCreateBulletOP on first use and asks it to load one bullet per configured entry and target.
 * Every LaunchBullet overload forwards to that op and does nothing until it exists.
 * m_bIsLoadBullet blocks reloading until the carried bullet list empties or the unit dies; OnDie
 * destroys the carried bullets, drops the op and leaves the team.
 */
using System;
using System.Collections.Generic;
using GameLogic.Fight.MagicOp;
using GameLogic.Fight.MagicEffect;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Character.AttackRule;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Common;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Sufferer;
using GameLogic.Config;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Attacker{
    /// <summary>
    /// 攻击者,盟兵、盟堡、怪兽、怪塔
    /// </summary>
    abstract class CSBaseAttacker : CSBaseSufferer
    {
        /// <summary>
        /// Backing field for the virtual f_target, so overrides can add behaviour around it.
        /// </summary>
        protected CSBaseSufferer m_target;
       
        //攻击规则
        protected CSBaseAttackRule m_attackRule;

        /// <summary>
        /// Null until SetAttackerProperty runs; the stat properties below dereference it unchecked,
        /// and only f_fAttackCDScale tolerates null.
        /// </summary>
        private CSBaseAttackerProperty m_property;
        private CSCreateBulletOP m_bulletOP;
        private IBaseAttacker m_baseBattler;
        //携带的子弹提供者
        private List<CSBullet> m_arrBullet;
        protected string m_sImpacts;         
        //一般用作组合原件
        protected List<CSSoldierInitBullectCfg> m_dicButtle;
        //人战士设定 "&轻&"
        protected string m_sAttackSolidersType;
        //是否初始化携带子弹
        private bool m_bIsLoadBullet;
        /// <summary>
        /// Only stored and exposed through f_lstTarget; nothing in this class fills it.
        /// </summary>
        private List<CSBaseSufferer> m_lstTarget;
        private bool m_bPlayBulletSound;

        /// <summary>
        /// Starts with an empty bullet list and the loaded flag off, so the first LoadBullet call
        /// can proceed.
        /// </summary>
        public CSBaseAttacker(IBaseAttacker baseBattler)
            : base(baseBattler)
        {
            m_baseBattler = baseBattler;
            m_arrBullet = new List<CSBullet>();
            m_bIsLoadBullet = false;
            m_bPlayBulletSound = false;
        }
        public virtual void DoActionState(EActionState eActionState, bool bClampForever = false) { 
        }

        /// <summary>
        /// Flat distance on the ground plane (y ignored), minus both radii. Example: self at
        /// (0,5,0) with radius 1, point (3,0,4) with radius 0.5 gives 5 - 1 - 0.5 = 3.5. Returns -1
        /// while the battler is inside the wall.
        /// </summary>
        public override float GetBattleDistance(UnityEngine.Vector3 vec3Pos, float fRadius = 0) {
            if (m_baseBattler.f_bInsideOfWall) {
                return -1;
            }
            return UnityEngine.Vector3.Distance(new UnityEngine.Vector3(f_position.x, 0, f_position.z), new UnityEngine.Vector3(vec3Pos.x, 0, vec3Pos.z)) - f_fRadius - fRadius;
        }

        /// <summary>
        /// Sets the base property and keeps a typed reference for the attacker stats.
        /// </summary>
        protected void SetAttackerProperty(CSBaseAttackerProperty property)
        {

            this.SetProperty(property);
            m_property = property;

        }
        /// <summary>
        /// Unlocks each carried bullet and destroys it with false, then clears the list. The target
        /// is cleared through the virtual setter so overrides see it. The loaded flag is reset so a
        /// later LoadBullet can run again.
        /// </summary>
        protected override void OnDie(UnityEngine.Vector3 vecDir, UnityEngine.Vector3 vecPos, bool bPlayAction = true,bool bBattleShow = false, CSBaseAttacker attacker = null)
        {
            if (m_arrBullet.Count > 0)
            {
                for (int i = 0; i < m_arrBullet.Count; i++)
                {
                    m_arrBullet[i].UnLockButtle();
                    m_arrBullet[i].DestroyBullet(false);
                }
                m_arrBullet.Clear();
            }
            m_bulletOP = null;
            m_team.RemoveMember(this);
            this.f_target = null;
            m_bIsLoadBullet = false;
        }

        #region 属性

        /// <summary>
        /// The stat properties read and write straight through to m_property.
        /// </summary>
        public float attackRange
        {
            get { return m_property.attackRange; }
            set { m_property.attackRange = value; }
        }
        public float f_fhurtRange { get { return m_property.hurtRange; } }
        public float f_fhurtAngle { get { return m_property.hurtAngle; } }
        public virtual String f_sModelName
        {
            get { 
                return m_baseBattler.GetModelName();
            }
        }

        public bool f_bPlayBulletSound
        {
            get { return m_bPlayBulletSound; }
            set { m_bPlayBulletSound = value; }
        }
        /// <summary>
        /// Empty by default; subclasses may override it.
        /// </summary>
        public virtual string f_sButtleName
        {
            get { return ""; }
        }
        public CSBaseAttackRule f_AttackRule { get { return m_attackRule; } }
        public int attackCD
        {
            get { return m_property.attackCD; }
            set { m_property.attackCD = value; }
        }
        public virtual CSBaseSufferer f_target
        {
            get
            {
                return m_target;
            }
            set
            {
                m_target = value;
            }
        }
        public float ATK
        {
            get { return m_property.ATK; }
            set { m_property.ATK = value; }
        }
        /// <summary>
        /// 添加子弹
        /// </summary>
        public void AddBullet(CSBullet bullet)
        {
            this.m_arrBullet.Add(bullet);
        }

        public virtual void BindingBullet(UnityEngine.GameObject gameObject, string tarBone)
        {
        }
        /// <summary>
        /// 移除子弹
        /// </summary>
        public void RemoveBullet(CSBullet bullet)
        {
            this.m_arrBullet.Remove(bullet);
            if(m_arrBullet.Count == 0)
            {
                m_bIsLoadBullet = false;
            }
        }
        /// <summary>
        /// Walks the list from the end, so RemoveBullet shifting the list skips no bullet.
        /// </summary>
        public void ClearBullet()
        {
            for (int i = m_arrBullet.Count - 1; i >= 0; i--)
            {
                // Destroys with true, unlike OnDie which passes false; each bullet is destroyed
                // before it is removed.
                m_arrBullet[i].DestroyBullet(true);
                this.RemoveBullet(m_arrBullet[i]);
            }
        }
        /// <summary>
        /// A single space " " means "use the configured value" for the type and attach point. The
        /// loop runs m_dicButtle.Count * uTargetNum times and cycles the configs with i % Count.
        /// Example: two configs and uTargetNum 3 give six loads using configs 0,1,0,1,0,1, each
        /// passed index i. With a single config, and a rule other than "狙击", the index is -1.
        /// </summary>
        public void LoadBullet(int uTargetNum = 1, string sBulletType = " ", string sPoint = " ", string sDebuff=" ",
            bool bShowMoveTrack = false, float fDebuffTime=1f, float fCriticalScale = 1, float fAddDamage = -1,
            string sSkillName = " ")
        {
            // Skips when bullets are already loaded or effects are off; the flag is set before
            // loading so repeat calls within the load are ignored.
            if (m_bIsLoadBullet||!CSEffectControler.f_ShowEffect) { 
                return; }
            m_bIsLoadBullet = true;

            if (m_dicButtle != null)
            {
                m_bPlayBulletSound = false;
                for (int i = 0; i < m_dicButtle.Count * uTargetNum; i++)
                {
                    if (m_bulletOP == null)
                    {
                        m_bulletOP = new CSCreateBulletOP(this);
                    }
                    m_bulletOP.LoadBullet(sBulletType == " " ? m_dicButtle[i % m_dicButtle.Count].f_sButtleType : sBulletType,
                        sPoint==" " ? m_dicButtle[i % m_dicButtle.Count].f_sButtleInModel : sPoint
                        , m_dicButtle.Count > 1 || f_sAIAttackRule == "狙击" ? i : -1,
                        bShowMoveTrack, sDebuff, fDebuffTime, fCriticalScale, fAddDamage, sSkillName);
                }
                // If the list is still empty after the loop, the flag is reset so the next call
                // tries again.
                if (m_arrBullet.Count == 0)
                {
                    m_bIsLoadBullet = false;
                }
            }

        }

        /// <summary>
        /// 发射子弹;已删
        /// </summary>
        public void LaunchBullet(CSBaseSufferer target, int LaunchBulletNum = -1)
        {
            
        }

        /// <summary>
        /// Fires at the current f_target with a zero position and bSetTarPos true.
        /// </summary>
        public void LaunchBullet(int LaunchBulletNum = -1, float moveSpeedRatio = 1) {
            LaunchBullet(LaunchBulletNum, UnityEngine.Vector3.zero, true, f_target,false, moveSpeedRatio);
        }
        public void LaunchBullet(int LaunchBulletNum, UnityEngine.Vector3 tarPos, bool bSetTarPos, CSBaseSufferer target = null,bool bIsParabolaBattle =false, float moveSpeedRatio = 1)
        {
            // No-op before the first LoadBullet and after OnDie, which nulls the op.
            if(m_bulletOP==null)
            {
                return;
            }
            this.m_bulletOP.LaunchBullet(LaunchBulletNum,tarPos,bSetTarPos,target, bIsParabolaBattle, moveSpeedRatio);
        }
        public void LaunchBulletByBulletName(string sBulletName)
        {
            if (m_bulletOP == null)
            {
                return;
            }
            this.m_bulletOP.LaunchBulletByBulletName(sBulletName);
        }
       
        public void LaunchBulletByBulletName(string sBulletName, UnityEngine.Vector3 vecPos)
        {
            if (m_bulletOP == null)
            {
                return;
            }
            this.m_bulletOP.LaunchBulletByBulletName(sBulletName, vecPos);
        }

        /// <summary>
        /// Returns the first non-null bullet whose name matches exactly, or null when none does.
        /// </summary>
        public CSBullet GetBulletByName(string sbulletName)
        {
            CSBullet findBullet = null;
            for (int i = 0; i < m_arrBullet.Count; i++)
            {
                if (m_arrBullet[i] != null)
                {
                    if (m_arrBullet[i].f_sBulletName == sbulletName)
                    {
                        findBullet = m_arrBullet[i];
                        break;
                    }
                }
            }
            return findBullet;
        }

        /// <summary>
        /// Returns the live internal list, so changes made by callers affect the carried bullets.
        /// </summary>
        public List<CSBullet> f_arrBullet
        {
            get { return m_arrBullet; }
        }

        public string f_sImpacts
        {
            get { return m_sImpacts; }
        }

        public string f_sAttackSolidersType
        {
            get { return m_sAttackSolidersType; }
        }

        #endregion
        public List<CSBaseSufferer> f_lstTarget
        {
            get { return m_lstTarget; }
            set { m_lstTarget = value; }
        }

        /// <summary>
        /// Falls back to 1 (no scaling) while no property has been set.
        /// </summary>
        public float f_fAttackCDScale { get {
            return m_property != null ? m_property.f_fAttackCDScale : 1; }
        }
    }
}
