/*
 * Drives each bullet kind frame by frame: every OnUpdate moves the bullet with CSBullet.Move,
 * tests whether it has arrived, and on arrival spawns a particle effect when an effect name is
 * set, plays the explosion sound when one is set, calls OnBulletBombHurt and then
 * DestroyBullet(true). The kinds differ mainly in the arrival test: two compare the bullet's
 * height with the floor height, and the others compare its distance to the target position with a
 * threshold. The sputtering kind tests arrival before moving and sizes its threshold from the time
 * since its last move. Extra work on impact is specific to a kind: recruiting soldiers, or pulling
 * nearby small soldiers toward the impact point. The base class holds the one bullet each AI
 * drives, and OnUpdate runs once the AI is started through CSBaseAI.
 */
using System.Collections.Generic;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using UnityEngine;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Common.Audio;
using GameLogic.AI.CheckTarget;
using GameEngine.TimeMgr;
using GameLogic.ConcretEntity.Bullet;

namespace GameLogic.AI.BulletAI
{
    /// <summary>
    /// AI抽象
    /// </summary>
    abstract class CSBaseBulletAI : CSBaseAI
    {
        //=============
        //  成员变量
        //=============

        protected CSBullet m_bullet;

        protected string m_sImplacts;

        /// <summary>
        /// The bullet is fixed for the AI's lifetime; every subclass reads its position, target,
        /// effect and sound settings from this reference.
        /// </summary>
        public CSBaseBulletAI(CSBullet bullet)
        {
            m_bullet = bullet;
        }

        //=============
        //  属性
        //=============
        public string f_sImplacts { set { m_sImplacts = value; } }
    }

    /// <summary>
    /// 飞行器子弹AI
    /// </summary>
    class CSCatapultAddSolidersBulletAI : CSBaseBulletAI
    {
        public CSCatapultAddSolidersBulletAI(CSBullet bullet) : base(bullet) { }
       
        /// <summary>
        /// Moves first and then checks landing against the floor under the current position with a
        /// 0.1 tolerance; for example, with a floor at y 2.0, a bullet at y 2.08 lands because 2.08
        /// &lt;= 2.1.
        /// </summary>
        public override void OnUpdate()
        {               
            m_bullet.Move();
            
           
            float yTerrain = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.f_position).y;
            if (m_bullet.f_position.y <= yTerrain + 0.1f)
            {
                // Impact order is CanaleAim on the owner, recruiting, effect, sound, damage, then
                // destroy; destroy comes last so every earlier step still works on a live bullet.
                m_bullet.owner.CanaleAim();
                AddSoliders();
                if (m_bullet.f_sEffectName != null && m_bullet.f_sEffectName.Length != 0)
                {
                    float fSelfScale = 1.0f;
                    // The effect is lifted 0.3 above the landing point rather than placed on the
                    // floor.
                    CSEffectControler.CreateParticleEffect(m_bullet.f_sEffectName, m_bullet.f_position + Vector3.up * 0.3f, 8, fSelfScale, false);
                }
                
                if (m_bullet.f_sExplosionSound != null && m_bullet.f_sExplosionSound.Length > 0)
                {
                    CSAudioMgr.PlaySound(m_bullet.f_sExplosionSound);
                }
                m_bullet.OnBulletBombHurt();
                m_bullet.DestroyBullet(true);
            }        
        }

        /// <summary>
        /// Asks the battle manager to recruit soldiers for this bullet; in the "battleShow" field
        /// the first recruited character is also handed to CSBattleShowMgr.
        /// </summary>
        private void AddSoliders()
        {
            List<CSCharacter> characters = CSBattleMgr.f_instance.RecruitSoldiers(m_bullet);

            #region 新手引导
            if (CSSceneMgr.f_sCurFieldId == "battleShow")
                CSBattleShowMgr.AddCharacter(characters[0]);
            #endregion
        }
    }

    /// <summary>
    /// 弹射子弹Ai
    /// </summary>
    class CSBounceBulletAI : CSBaseBulletAI
    {        
        /// <summary>
        /// Radius, read from config, within which targets are gathered on impact; it is passed to
        /// CheckGatherSoldiersTarget.
        /// </summary>
        private float m_GatherRange;        

        /// <summary>
        /// 聚集兵移动距离
        /// </summary>
        private float m_GatherMoveDistance;

        /// <summary>
        /// Both gather values are looked up in CSBattleValueCfg once per bullet, when the AI is
        /// created.
        /// </summary>
        public CSBounceBulletAI(CSBullet bullet)
            : base(bullet) 
        {
            m_GatherRange = CSBattleValueCfg.GetData("小钢炮聚兵范围").f_fNum;
            m_GatherMoveDistance = CSBattleValueCfg.GetData("小钢炮聚兵拉扯距离").f_fNum;
        }

        public override void OnUpdate()
        {
            
            m_bullet.Move();
            // Distance from the current position to the target point, measured after this frame's
            // move.
            float dis = (m_bullet.f_targetPosition - m_bullet.f_position).magnitude;
            // The threshold adds the bullet radius and this frame's step to 0.3, so a fast bullet
            // does not step past the point unnoticed; for example, radius 0.2, speed 10 and
            // deltaTime 0.02 give 0.3 + 0.2 + 0.2 = 0.7, so a distance of 0.65 counts as a hit.
            if (dis < 0.3f + m_bullet.f_fRadius + m_bullet.f_fMoveSpeed * Time.deltaTime)
            {
                if (m_bullet.f_sEffectName != null && m_bullet.f_sEffectName.Length != 0)
                {
                    // The effect is skipped only when both the owner's model is "投石机" and the
                    // bullet name is "投石机左子弹"; either mismatch lets it play.
                    if (m_bullet.owner.GetModelName() != "投石机" || m_bullet.f_sBulletName != "投石机左子弹")
                    {
                        // The effect is placed at floor height under the bullet, not at the
                        // bullet's own height.
                        Vector3 attackEffectVector3 = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.f_position);
                        CSEffectControler.CreateParticleEffect(m_bullet.f_sEffectName, attackEffectVector3, 8, m_bullet.f_fEffectScale, false);
                    }
                }

                if (m_bullet.f_sExplosionSound != null && m_bullet.f_sExplosionSound.Length > 0)
                {
                    CSAudioMgr.PlaySound(m_bullet.f_sExplosionSound);
                }
                m_bullet.OnBulletBombHurt();

                // Runs after the damage call and passes GatherSoldiers as the callback for targets
                // found within m_GatherRange.
                CSCheckTarget.CheckGatherSoldiersTarget(m_bullet, m_GatherRange, GatherSoldiers);

                m_bullet.DestroyBullet(true);
            }
        }

        /// <summary>
        /// Only characters whose soldier config gives a specific defense of "小型" are told to move
        /// toward the impact position; other sufferers, and targets that are not characters, are
        /// ignored.
        /// </summary>
        private void GatherSoldiers(CSBaseSufferer target)
        {
            CSCharacter character = target as CSCharacter;
            if (character != null && CSSoldierCfg.GetData(character.f_sModelName).f_sSpecificDefense == "小型")
            {
                character.f_AI.RegisterDoMoveTick(m_bullet.f_position);
            }
        }
    }

    /// <summary>
    /// 喷射子弹AI
    /// </summary>
    class CSSputteringBulletAI : CSBaseBulletAI
    {
        /// <summary>
        /// Marks the time of the last move; GetElapse against it sets this frame's arrival margin.
        /// </summary>
        private CSTimeCheckPoint m_timeCheckPoint;
        private Vector3 m_bDir = Vector3.zero;
        private float m_fMinDis;
        public CSSputteringBulletAI(CSBullet bullet)
            : base(bullet)
        {
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        /// <summary>
        /// Checks arrival before moving, with threshold = elapsed time × speed × 0.5 + radius; for
        /// example, 0.04 s elapsed at speed 10 gives 0.2, and with a 0.5 radius the bullet explodes
        /// within 0.7 of the target.
        /// </summary>
        public override void OnUpdate()
        {
            Vector3 endPos = m_bullet.f_targetPosition;
            // A fallback radius of 0.5 is used when there is no target or the target is dead;
            // otherwise the target's own radius is used.
            float radius = m_bullet.target == null || m_bullet.target.f_bIsDie ? 0.5f : m_bullet.target.f_fRadius;
            m_fMinDis = m_timeCheckPoint.GetElapse() * m_bullet.f_fMoveSpeed * 0.5f;
            Vector3 dir = endPos - m_bullet.f_position;
            Vector3 pos = m_bullet.f_position + Vector3.up * 0.3f;
            if (dir.magnitude < m_fMinDis + radius)
            {
                // The skill effect takes precedence, and the plain effect name is only tried in
                // the else branch.
                if (m_bullet.f_sSkillEffect != " ")
                {
                    float fSelfScale = 1.0f;
                    // The scale stays 1.0 unless the owner's model has a soldier config, and then
                    // it is suffer scale × particle scale, for example 1.2 × 0.5 = 0.6.
                    if (CSSoldierCfg.GetData(m_bullet.owner.f_sModelName) != null)
                    {
                        CSResSoldierScaleCfg scaleData = CSResSoldierScaleCfg.GetData(m_bullet.owner.f_sModelName);
                        fSelfScale = scaleData.f_fSufferScale * scaleData.f_fParticleScale;
                    }
                    CSEffectControler.CreateParticleEffect(m_bullet.f_sSkillEffect, pos, 8, fSelfScale, false);
                }
                else if (m_bullet.f_sEffectName != null && m_bullet.f_sEffectName.Length != 0)
                {
                    float fSelfScale = 1.0f;
                    if (CSSoldierCfg.GetData(m_bullet.owner.f_sModelName) != null)
                    {
                        CSResSoldierScaleCfg scaleData = CSResSoldierScaleCfg.GetData(m_bullet.owner.f_sModelName);
                        fSelfScale = scaleData.f_fSufferScale * scaleData.f_fParticleScale;
                    }
                    CSEffectControler.CreateParticleEffect(m_bullet.f_sEffectName, pos, 8, fSelfScale, false);
                }
                if (m_bullet.f_sExplosionSound != null && m_bullet.f_sExplosionSound.Length > 0)
                {
                    // For a "蛋壳" owner the sound plays only on the first explosion, because the
                    // owner's flag is set here and nothing in this class resets it.
                    if (m_bullet.owner.f_sModelName == "蛋壳")
                    {
                        if (!m_bullet.owner.f_bPlayBulletSound)
                        {
                            m_bullet.owner.f_bPlayBulletSound = true;
                            CSAudioMgr.PlaySound(m_bullet.f_sExplosionSound);
                        }
                    }
                    else
                    {
                        CSAudioMgr.PlaySound(m_bullet.f_sExplosionSound);
                    }

                }
                m_bullet.OnBulletBombHurt();
                m_bullet.DestroyBullet(true);
            }
            else
            {
                // Moves only while the bullet has not arrived, then resets the checkpoint so that
                // the next frame's elapsed time covers just this move.
                m_bullet.Move();
                m_timeCheckPoint.SetCheckPoint();
            }
        }
    }

    /// <summary>
    /// 战术类子弹AI
    /// 
    /// 该子弹的碰撞方式为：
    /// 到达目标位置后判定半径为0.5的范围内的敌方对象为目标对象
    /// </summary>
    class CSTacticalBulletAI : CSBaseBulletAI
    {
        public CSTacticalBulletAI(CSBullet bullet)
            : base(bullet)
        {
        }

        /// <summary>
        /// Moves, then treats any position within a fixed 0.5 of the target point as arrival,
        /// regardless of bullet or target radius.
        /// </summary>
        public override void OnUpdate()
        {
            m_bullet.Move();
            Vector3 endPos = m_bullet.f_targetPosition;

            if ((m_bullet.f_position - endPos).magnitude < 0.5f)
            {
                if (m_bullet.f_sEffectName != null && m_bullet.f_sEffectName.Length != 0)
                {
                    Vector3 effectVector3 = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.f_position);
                    CSEffectControler.CreateParticleEffect(m_bullet.f_sEffectName, effectVector3, 0.5f, m_bullet.f_fEffectScale, false);
                }

                if (m_bullet.f_sExplosionSound != null && m_bullet.f_sExplosionSound.Length > 0)
                {
                    CSAudioMgr.PlaySound(m_bullet.f_sExplosionSound);
                }
                m_bullet.OnBulletBombHurt();
                m_bullet.DestroyBullet(true);
            }
        }
    }

    /// <summary>
    /// 飞行器子弹AI
    /// </summary>
    class CSCatapultBulletAI : CSBaseBulletAI
    {
        public CSCatapultBulletAI(CSBullet bullet)
            : base(bullet) { }

        /// <summary>
        /// Lands once its height is at or below the floor under the target position rather than
        /// under its current position, with no tolerance.
        /// </summary>
        public override void OnUpdate()
        {
            m_bullet.Move();
            
            Vector3 yTerrain = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.f_targetPosition);
            if (m_bullet.f_position.y <= yTerrain.y)
            {
                if (m_bullet.f_sEffectName != null && m_bullet.f_sEffectName.Length != 0)
                {
                    Vector3 effectVector3 = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.f_position);
                    CSEffectControler.CreateParticleEffect(m_bullet.f_sEffectName, effectVector3, 5, m_bullet.f_fEffectScale, false);
                }
                if (m_bullet.f_sExplosionSound != null && m_bullet.f_sExplosionSound.Length > 0)
                {
                    CSAudioMgr.PlaySound(m_bullet.f_sExplosionSound);
                }
                m_bullet.OnBulletBombHurt();
                m_bullet.DestroyBullet(true);
            }
        }
    }
}
