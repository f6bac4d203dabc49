/*
 * Holds a bullet's game-side state and forwards everything visual to an IBullet. The constructor
 * copies the shooter's settings, binds the visual object to the owner's bone and reads CSBulletCfg
 * for material swap, bounce values, the hurt style and whether the bullet follows its target. Init
 * must run afterwards to choose the target position, load speed, effect and sounds, build the AI
 * and movement through their factories and start the AI. Each Move refreshes the target position
 * for following bullets before stepping the movement, OnBulletBombHurt hands damage to the hurt
 * style, and DestroyBullet stops the AI, removes the track and despawns the visual.
 */
using System;
using UnityEngine;
using GameLogic.Entity;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.Attacker;
using GameLogic.ConcretEntity.Character;
using GameLogic.AI;
using GameLogic.AI.BulletAI;
using GameLogic.Movement;
using GameLogic.Config;

/// <summary>
/// 子弹对象,是游戏中逻辑对目标的封装
/// 继承CSBaseEntity基础对象，降低与IBaseentity之间的耦合度
/// 通过此对象将所有表现相关的内容委托给子弹接口处理，实现针对不同表现效果的泛型
/// </summary>
namespace GameLogic.ConcretEntity.Bullet
{
    class CSBullet : CSBaseEntity, IBattlerObserver, IMoveableEntity
    {
        /// <summary>
        /// Visual side: position, rotation, effects and destruction are all delegated to it.
        /// </summary>
        private IBullet m_bullet;

        private CSBaseAttacker m_owner;
        private CSBaseSufferer m_target;
        private CSBaseBulletAI m_ai;
        private CSBaseMovement m_movement;
        private CSParabolicMoveTrack m_moveTrack;
        private CSBaseBulletHurt m_bulletHurt;

        private string m_sImplacts;
        private string m_sEffectName;
        private string m_sBulletName;             // 指定子弹模式
        private string m_sLaunchSound;
        private string m_sExplosionSound;
        private string m_sSkillName;
        private string m_sSkillEffect;
        private string m_sDebuff;

        private float m_fDebuffTime;
        private float m_fHurtRange;
        private float m_fCriticalScale;
        private float m_fMoveSpeed;
        private float m_fEffectScale;
        /// <summary>
        /// The constructor always overwrites this with fAddDamage, which defaults to 0.
        /// </summary>
        private float m_fAddDamage = -1;            //额外增加的伤害
        /// <summary>
        /// Defaults used unless the config's bullet AI is the bounce type, which sets a random
        /// length and two bounces.
        /// </summary>
        private float m_fBounceLength = 2f;         //弹跳长度

        private bool m_bFollow;
        private bool m_bIsPlayer;

        private int m_uBounceNum = 1;               //弹跳次数

        private Vector3 m_targetPosition;

        /// <summary>
        /// 子弹构造
        /// </summary>
        /// <param name="owner"></param>
        public CSBullet(IBullet bullet, CSBaseAttacker owner, string sBulletName, string tarBone, int uBulletNum = -1, bool bShowMoveTrack = false, string sDebuff = " ", float fDebuffTime = 1, float fCriticalScale = 1, float fAddDamage = 0, string sSkillName = " ")
            : base(bullet)
        {
            m_bullet = bullet;
            m_owner = owner;
            m_sBulletName = sBulletName;
            m_bFollow = false;
            m_sDebuff = sDebuff;
            m_fDebuffTime = fDebuffTime;
            m_fCriticalScale = fCriticalScale;
            m_fAddDamage = fAddDamage;
            m_sSkillName = sSkillName;
            m_bIsPlayer = owner.f_bIsPlayer;

            m_sSkillEffect = " ";

            //由于woody可能在战车上 作为子弹  获取到的战斗范围可能为 战车的损坏范围 目前先这样处理
            m_fHurtRange = owner.f_fhurtRange;
            // For the one bullet name tested here the hurt range is fixed at 7 instead of the
            // owner's.
            if ("核弹" == sBulletName) //核弹需要范围
            {
                m_fHurtRange = 7;
            }

            // Only a skill name other than the single-space default looks up a hit effect;
            // otherwise m_sSkillEffect stays a single space.
            if (m_sSkillName != " ")
                m_sSkillEffect = CSHeroFightSkillCfg.GetData(m_sSkillName).f_sSkillHuetEffect;

            // Binds the visual object to the owner's bone before any config is read; uBulletNum -1
            // skips attack-slot placement.
            m_bullet.InitBulletInfo(this, tarBone, uBulletNum, owner);

            CSBulletCfg bulletCfg = CSBulletCfg.GetData(sBulletName);
            if (bulletCfg.f_bExchange)
            {
                m_bullet.SetMaterial(m_owner.f_bIsPlayer);
            }

            //目前只在反弹子弹使用
            if (bulletCfg.f_sBulletAI == "反弹子弹")
            {
                float value1 = bulletCfg.f_fMinDis;
                float value2 = bulletCfg.f_fMaxDis;

                // Float Random.Range includes both ends, so min 1 and max 3 give any length from 1
                // to 3.
                m_fBounceLength = UnityEngine.Random.Range(value1, value2);
                m_uBounceNum    = 2;
            }

            m_bulletHurt = CSBulletHurtFactory.CreateBulletHurtStyle(this, bulletCfg.f_sHurtStyle);

            // Following bullets have m_targetPosition updated from the live target on each Move.
            if (bulletCfg.f_sTargetType == "目标")
            {
                m_bFollow = true;
            }

            if (bShowMoveTrack)
            {
                // Needs a MoveTrack child on the owner and an aim target; the track runs from that
                // child to the aim target's position.
                GameObject empty = owner.GetChildren("MoveTrack");
                m_moveTrack = new CSParabolicMoveTrack(empty.transform.position, m_owner.f_AimTarget.f_position, "兵种子弹", 12);
            }
        }

        /// <summary>
        ///  子弹 对象 初始化
        /// </summary>
        /// <param name="bSetTarPos">指定目标或位置</param>
        /// <param name="target"></param>
        public void Init(bool bSetTarPos = true, CSBaseSufferer target = null, bool bIsParabolaBattle = false, float fMoveSpeedRatio = 1)
        {
            // Starts from the owner's current target; if the owner is already dead the visual is
            // destroyed and nothing else, not even the AI, is created.
            m_target = m_owner.f_target;
            if (m_owner.f_bIsDie)
            {
                m_bullet.DestroyBullet();
                return;
            }
     
            m_bIsPlayer = m_owner.f_bIsPlayer;
            m_bullet.AddTailEffect(m_sBulletName, m_owner.f_sModelName); ;
            m_bullet.UnLockBullet();

            // With bSetTarPos false, m_targetPosition keeps whatever the caller set, as the
            // position overload does.
            if (bSetTarPos)
            {
                // Assigned directly, bypassing the target setter, so no battler observer is
                // registered here.
                if (target == null) m_target = m_owner.f_target;
                else m_target = target;

                // For one model name the target must also be close: with attack range 4 and radii
                // 0.5 each, the distance must stay under 6 + 1 = 7.
                float fCache = m_owner.attackRange * 1.5f;
                if (m_target != null && !m_target.f_bIsDie && (m_owner.f_sModelName != "骷髅" || Vector3.Distance(this.f_position, m_target.f_position) < fCache + m_target.f_fRadius + m_owner.f_fRadius))
                {
                    m_targetPosition = m_target.f_position;
                }
                else
                {
                    // No AI exists yet, so only the visual needs destroying.
                    m_bullet.DestroyBullet();
                    return;
                }
            }

            CSBulletCfg bulletCfg = CSBulletCfg.GetData(m_sBulletName);
            // Speed is the configured speed times fMoveSpeedRatio, e.g. 20 × 0.5 = 10.
            m_fMoveSpeed     = bulletCfg.f_fSpeed * fMoveSpeedRatio;
            m_sEffectName    = bulletCfg.f_sEffect;
            m_sLaunchSound   = bulletCfg.f_sLaunchSound;
            m_sExplosionSound= bulletCfg.f_sExplosionSound;
            m_fEffectScale   = bulletCfg.f_fEffectScale;

            m_ai       = CSAIFactory     .CreateBulletAI(this, bulletCfg.f_sBulletAI);
            m_movement = CSMovementFactory.CreateMovement(this, bulletCfg.f_sMovement);

            // Started only once both AI and movement have been created.
            m_ai.StartAI();

            if (m_sLaunchSound != null && m_sLaunchSound.Length > 0)
            {
                GameLogic.Common.Audio.CSAudioMgr.PlaySound(m_sLaunchSound);
            }
        }

        /// <summary>
        /// Aims at a fixed point; the owner's target is still stored, but bSetTarPos false skips
        /// the target checks.
        /// </summary>
        public void Init(Vector3 tarPos, float moveSpeedRatio = 1)
        {
            m_targetPosition = tarPos;
            Init(false, null, false, moveSpeedRatio);
        }

        public void OnBulletBombHurt()
        {
            // Does nothing when the factory returned no hurt style.
            if (m_bulletHurt != null)
            {
                m_bulletHurt.OnHurt();
            }
        }


        public void DestroyBullet(bool bStopAI = true)
        {
            // Goes through the setter, which removes this bullet from the old target's observers.
            target = null;
            m_target = null;
            // bStopAI false leaves the AI's running state to the caller.
            if (bStopAI && m_ai != null)
            {
                m_ai.StopAI();
            }
            DestroyMoveTrack();
            m_bullet.DestroyBullet();
        }

        public void DestroyMoveTrack()
        {
            // Nulled after destroying, so repeated calls, including from the visual's OnDisable,
            // do nothing.
            if (m_moveTrack != null)
            {
                m_moveTrack.DestroyMoveTrack();
                m_moveTrack = null;
            }
        }

        /// <summary>
        /// 当目标死亡后重置目标
        /// </summary>
        public void ResetTarget()
        {
            // Clears the field without the setter, so no observer is removed.
            m_target = null;
        }

        /// <summary>
        /// Death of an observed target triggers nothing here.
        /// </summary>
        public void ObserverDie()
        {
        }

        public void UnLockButtle()
        {
            m_bullet.UnLockBullet();
        }

        public void SetImplacts(string impacts)
        {
            // Stored even before Init; reaches the AI only once it exists.
            m_sImplacts = impacts;
            if (m_ai == null)
            {
                return;
            }
            m_ai.f_sImplacts = impacts;
        }

        /// <summary>
        /// 移动逻辑由move来处理
        /// </summary>
        public void Move()
        {
            // Refresh happens before the step so the movement heads for where the target is now.
            if (m_bFollow)
            {
                if (m_target != null && !m_target.f_bIsDie)
                {
                    m_targetPosition = m_target.f_position;
                }
            }
            m_movement.Move();
            // Reset after stepping so the movement's next elapsed time counts from this step.
            m_movement.m_timeCheckPoint.SetCheckPoint();

            if (m_moveTrack != null)
                m_moveTrack.SetMaterialAlpha();
        }

        public void SelfRotate()
        {
            m_bullet.SelfRotate();
        }

        public void SetParticleRotation(Vector3 vecDir)
        {
            m_bullet.SetParticleRotation(vecDir);
        }

        #region IMoveableEntity interface

        /// <summary>
        /// Only the setter is overridden, forwarding to the visual; reads come from the base
        /// entity.
        /// </summary>
        public override Vector3 f_position 
        {
            set
            {
                m_bullet.f_position = value;
            }
        }

        public Quaternion f_direction
        {
            get { return m_bullet.dir; }
            set { m_bullet.dir = value; }
        }

        public Vector3 f_localEulerAngles
        {
            get { return m_bullet.localEulerAngles; }
            set { m_bullet.localEulerAngles = value; }
        }

        public Transform f_transform { get { return m_bullet.f_transform; } }

        #endregion


        public CSBaseAttacker owner             { get { return m_owner; }}
        public CSBaseSufferer target 
        {
            get { return m_target; }
            set
            {
                // Moves the observer registration from the old target to the new one; null on
                // either side is skipped.
                if (m_target != null)
                {
                    m_target.RemoveBattlerObserver(this);
                }
                m_target = value;
                if (m_target != null)
                {
                    m_target.AddBattlerObserver(this);
                }
            }
        }
        public Vector3 f_targetPosition         
        {
            get
            {
                return m_targetPosition;
            }
            set
            {
                m_targetPosition = value;
            } 
        }
        public string f_sEffectName             { get { return m_sEffectName; }}
        public float f_fMoveSpeed               { get { return m_fMoveSpeed; } set { m_fMoveSpeed = value; } }
        public string f_sBulletName             {get { return m_sBulletName; }}
        public string f_sName                   {get { return m_sBulletName; } set { m_sBulletName = value; } }
        public string f_sExplosionSound         {get { return m_sExplosionSound; }}
        public string f_sLaunchSound            {get { return m_sLaunchSound; }}
        public float f_fEffectScale             {get { return m_fEffectScale; } }

        public string f_sDebuff                 {get { return m_sDebuff; } }
        public float f_fDebuffTime              {get { return m_fDebuffTime; } }
        public float f_fCriticalScale           {get { return m_fCriticalScale; } }
        public float f_fHurtDamage              {get { return m_fAddDamage; } }                     //额外加的伤害
        public string f_sSkillName              {get { return m_sSkillName; } }
        public bool f_bIsPlayer                 {get { return m_bIsPlayer; } }
        public string f_sSkillEffect            {get { return m_sSkillEffect; } }
        public float f_fHurtRange               { get { return m_fHurtRange; } }
        public int f_uBounceNum                 { get { return m_uBounceNum; } }                    //反弹次数
        public float f_fBounceLength            { get { return m_fBounceLength; } }                 //反弹每段距离
        public string f_sImplacts               { get { return m_sImplacts; } }

        /// <summary>
        /// Log switch read from the visual object.
        /// </summary>
        public bool f_bLog { get { return m_bullet.f_bLog; } }
    }
}
