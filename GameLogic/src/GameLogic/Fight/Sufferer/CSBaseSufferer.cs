using System.Collections.Generic;
using UnityEngine;
using GameLogic.Entity;
using GameLogic.Config;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Character.AttackImpact;
using GameLogic.Scene.BattleScene;

namespace GameLogic.Fight.Sufferer
{
    /// <summary>
    /// 受击者：可被攻击的实体（士兵、基地、建筑、围墙、怪物）。
    /// Holds the team, the death flag and the type strings the target searches read, keeps the
    /// observers that aim at it and turns a hit into a damage value for its property.
    /// </summary>
    abstract class CSBaseSufferer : CSBaseEntity
    {
        /// <summary>
        /// 所属队伍
        /// </summary>
        protected CSTeam m_team;

        protected bool m_bIsDie = false;

        /// <summary>
        /// 受击者类型：敌人、箭塔、建筑...
        /// </summary>
        protected string m_suffererType = "";

        /// <summary>
        /// 兵种层：地面、天空、地下
        /// </summary>
        protected string m_sSoliderType = "";

        protected string m_sAIType = "";

        protected string m_sAITypeNeed = "";

        protected string m_sAIAttackRule = "";

        protected CSAttackImpactManager m_implactManager;

        /// <summary>
        /// 以自己为目标的观察者（攻击者、子弹）
        /// </summary>
        protected List<IBattlerObserver> m_lstBattlerObserver = new List<IBattlerObserver>();

        private IBaseSufferer m_sufferer;

        //被拉扯中
        private bool m_bDrag = false;
        //冲出了前排
        private bool m_bIsBreakFront = false;

        //最近一次近身伤害自己的攻击者和时间
        private CSBaseAttacker m_LastNearAttker;
        private float m_fLastSuffererTime;

        //瞄准的目标
        private CSBaseSufferer m_AimTarget;

        public CSBaseSufferer(IBaseSufferer sufferer)
            : base(sufferer)
        {
            m_sufferer = sufferer;
        }

        /// <summary>
        /// Works the damage out from the attacker unless a value is given, then hands it to the
        /// property. A hit from the sufferer's own side heals: the cure rule passes its ATK here.
        /// </summary>
        public virtual void Hurt(CSBaseAttacker attacker, Vector3 vecDir, Vector3 vecPos, float fBattleDis = 0f, bool bUseValue = false, float fDamage = 0f, bool bDirectDie = false, string sSkillName = " ", string sDebuff = " ", float fDebuffTime = 1f)
        {
            if (m_bIsDie || f_Property == null)
            {
                return;
            }

            float fDmg = bUseValue ? fDamage : GetAttackDamage(attacker);
            if (attacker != null && (object)attacker != (object)this && attacker.f_bIsPlayer == f_bIsPlayer)
            {
                fDmg = -fDmg;
            }
            else if (attacker != null)
            {
                SetLastNearAttacker(attacker);
            }

            f_Property.Damage(attacker, fDmg, vecDir, vecPos, bDirectDie, sDebuff, fDebuffTime, sSkillName);
        }

        /// <summary>
        /// ATK scaled by this unit's counter ratio for the attacker's attack kind.
        /// </summary>
        private float GetAttackDamage(CSBaseAttacker attacker)
        {
            if (attacker == null)
            {
                return 0f;
            }
            float fDmg = attacker.ATK;
            CSCharacter self = this as CSCharacter;
            CSCharacter attackerChar = attacker as CSCharacter;
            if (self != null && attackerChar != null && self.f_dicRestrainRatio != null)
            {
                CSSoldierCfg cfg = CSSoldierCfg.GetData(attackerChar.f_sModelName);
                if (cfg != null && self.f_dicRestrainRatio.ContainsKey(cfg.f_sSpecificAttack))
                {
                    fDmg *= self.f_dicRestrainRatio[cfg.f_sSpecificAttack];
                }
            }
            return fDmg;
        }

        /// <summary>
        /// Remembers an attacker that hits from within its own attack range; the run-away AI
        /// keeps fleeing it until its next attack is due.
        /// </summary>
        private void SetLastNearAttacker(CSBaseAttacker attacker)
        {
            float fDis = attacker.GetBattleDistance(f_position, f_fRadius);
            if (fDis >= 0 && fDis <= attacker.attackRange)
            {
                m_LastNearAttker = attacker;
                m_fLastSuffererTime = Time.time + attacker.attackCD / 1000f;
            }
        }

        /// <summary>
        /// Dies once. bNotify off (used when a neutral wall is swapped for the other side's)
        /// skips the side effects a subclass ties to a real kill.
        /// </summary>
        public virtual void Death(Vector3 vecDir, Vector3 vecPos, bool bPlayAction = true, bool bNotify = true, bool bBattleShow = false, CSBaseAttacker attacker = null)
        {
            if (m_bIsDie)
            {
                return;
            }
            m_bIsDie = true;

            OnDie(vecDir, vecPos, bPlayAction, bBattleShow, attacker);

            // Everything aiming at this one looks for a new target.
            ReleaseObservers(true);
        }

        protected virtual void OnDie(Vector3 vecDir, Vector3 vecPos, bool bPlayAction = true, bool bBattleShow = false, CSBaseAttacker attacker = null)
        {
        }

        public void AddBattlerObserver(IBattlerObserver observer)
        {
            if (!m_lstBattlerObserver.Contains(observer))
            {
                m_lstBattlerObserver.Add(observer);
            }
        }

        public void RemoveBattlerObserver(IBattlerObserver observer)
        {
            m_lstBattlerObserver.Remove(observer);
        }

        /// <summary>
        /// Drops every observer and makes each pick a target again, e.g. when this unit hides or
        /// leaves the wall.
        /// </summary>
        public void ClearObserver()
        {
            ReleaseObservers(false);
        }

        // drops every observer; each live one picks a target again (told of the death first when bDie)
        private void ReleaseObservers(bool bDie)
        {
            IBattlerObserver[] arrObserver = m_lstBattlerObserver.ToArray();
            m_lstBattlerObserver.Clear();
            for (int i = 0; i < arrObserver.Length; i++)
            {
                CSBaseSufferer observer = arrObserver[i] as CSBaseSufferer;
                if (observer != null && observer.f_bIsDie)
                {
                    continue;
                }
                if (bDie)
                {
                    arrObserver[i].ObserverDie();
                }
                arrObserver[i].ResetTarget();
            }
        }

        /// <summary>
        /// 被击退：力量减重量为击退距离，方向背离攻击者
        /// </summary>
        public void SetMove(CSCharacter attacker, int uAttackerForce, int uSuffererWeight)
        {
            CSCharacter self = this as CSCharacter;
            if (self == null || attacker == null || m_bIsDie)
            {
                return;
            }
            Vector3 vecDir = f_position - attacker.f_position;
            vecDir.y = 0;
            self.f_AI.MakeSuffererMove(uAttackerForce - uSuffererWeight, vecDir.normalized);
        }

        public void SetAim(CSBaseSufferer target)
        {
            m_AimTarget = target;
        }

        public void CanaleAim()
        {
            m_AimTarget = null;
        }

        /// <summary>
        /// Ground distance from vec3Pos to the nearest point of this sufferer, less fRadius.
        /// </summary>
        public virtual float GetBattleDistance(Vector3 vec3Pos, float fRadius = 0)
        {
            Vector3 nearest = GetNearestPos(vec3Pos);
            return Vector3.Distance(new Vector3(nearest.x, 0, nearest.z), new Vector3(vec3Pos.x, 0, vec3Pos.z)) - fRadius;
        }

        public override Vector3 GetNearestPos(Vector3 vec3Pos)
        {
            return m_sufferer.GetNearestPos(vec3Pos);
        }

        public string GetModelName()
        {
            return m_sufferer.GetModelName();
        }

        public virtual GameObject GetChildren(string sName)
        {
            return m_sufferer.GetChildren(sName);
        }

        /// <summary>
        /// 在受击点上播放受击特效；多个受击点时随机取一个
        /// </summary>
        public void CreateSufferEffect(string sEffectName, float fScale, bool bBinding)
        {
            List<GameObject> lstSufferPoints;
            bool bMulSufferPoints;
            m_sufferer.SetSufferEffectPoint(out lstSufferPoints, out bMulSufferPoints);

            GameObject goPoint = null;
            if (lstSufferPoints != null && lstSufferPoints.Count > 0)
            {
                goPoint = bMulSufferPoints ? lstSufferPoints[Random.Range(0, lstSufferPoints.Count)] : lstSufferPoints[0];
            }
            Vector3 pos = goPoint != null ? goPoint.transform.position : f_position;
            CSEffectControler.CreateParticleEffect(sEffectName, pos, 1f, fScale, bBinding && goPoint != null, goPoint);
        }

        public void ChangeMaxHp(float fMaxHp)
        {
            f_Property.ChangeMaxHp(fMaxHp);
        }

        public virtual void GameOverStopAI()
        {
        }

        public virtual void ReseumSoliderAI()
        {
        }

        #region 属性

        public new CSBaseSuffererProperty f_Property
        {
            get { return base.f_Property as CSBaseSuffererProperty; }
        }

        public bool f_bIsDie
        {
            get { return m_bIsDie; }
        }

        public bool f_bIsPlayer
        {
            get { return m_bIsPlayer; }
        }

        public CSTeam f_ownTeam
        {
            get { return m_team; }
        }

        public CSTeam f_enemyTeam
        {
            get { return m_team != null ? m_team.f_targetTeam : null; }
        }

        public string f_suffererType
        {
            get { return m_suffererType; }
        }

        public string f_sSoliderType
        {
            get { return m_sSoliderType; }
        }

        public string f_sAIType
        {
            get { return m_sAIType; }
        }

        public string f_sAITypeNeed
        {
            get { return m_sAITypeNeed; }
        }

        public string f_sAIAttackRule
        {
            get { return m_sAIAttackRule; }
        }

        public CSAttackImpactManager f_implactManager
        {
            get { return m_implactManager; }
        }

        public bool f_bDrag
        {
            get { return m_bDrag; }
            set { m_bDrag = value; }
        }

        public bool f_bIsBreakFront
        {
            get { return m_bIsBreakFront; }
            set { m_bIsBreakFront = value; }
        }

        public CSBaseAttacker f_LastNearAttker
        {
            get { return m_LastNearAttker; }
            set { m_LastNearAttker = value; }
        }

        /// <summary>
        /// Seconds left until the last near attacker's next attack; zero or less once it is over.
        /// </summary>
        public float f_fLastSuffererTime
        {
            get { return m_fLastSuffererTime - Time.time; }
        }

        public CSBaseSufferer f_AimTarget
        {
            get { return m_AimTarget; }
        }

        public virtual float f_fHeight
        {
            get { return 0f; }
        }

        public virtual float f_fMoveSpeed
        {
            get { return 0f; }
            set { }
        }

        public virtual Quaternion f_quaRotation
        {
            get { return Quaternion.identity; }
            set { }
        }

        #endregion
    }
}
