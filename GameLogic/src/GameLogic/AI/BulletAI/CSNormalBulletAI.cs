/*
 * Steers a normal bullet each frame and detonates it on contact. The hit test compares the
 * distance to the target point against half the distance travelled since the last frame plus the
 * target's radius, so a fast bullet does not step over its target between frames. On a hit it
 * picks an impact effect and position, scales the effect by the owner's model config, plays the
 * explosion sound, applies damage through the bullet and destroys it. Otherwise it calls the
 * bullet's own Move. The time checkpoint is reset at the end of every frame that does not hit, so
 * each elapsed time covers one frame.
 */
using GameLogic.ConcretEntity.Bullet;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameEngine.TimeMgr;
using GameLogic.Config;
using GameLogic.Fight.MagicEffect;
using GameLogic.Common.Audio;
using GameLogic.ConcretEntity.Building.Wall;

namespace GameLogic.AI.BulletAI
{
    class CSNormalBulletAI : CSBaseBulletAI
    {
        public CSNormalBulletAI(CSBullet bullet)
            : base(bullet)
        {
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        public override void OnUpdate()
        {
            if (!m_bBone)
            {
                Vector3 _argetPosition = m_bullet.f_targetPosition;
                // Live targets use their own radius; a missing or dead target falls back to 0.5.
                float _targetRadius = (m_bullet.target != null && !m_bullet.target.f_bIsDie) ? m_bullet.target.f_fRadius : 0.5f;
                // Example: 0.02 s elapsed at speed 10 gives 0.1, so with a target radius of 0.5
                // the bullet hits once it is closer than 0.6.
                m_fMinDis = m_timeCheckPoint.GetElapse() * m_bullet.f_fMoveSpeed * 0.5f;

                if ((m_bullet.target) is CSCharacter && (m_bullet.target as CSCharacter).f_sAIType == "飞机")
                {
                    // For that AI type the threshold turns negative, so the bullet must get 0.2
                    // closer than the target's radius before it hits.
                    m_fMinDis = -0.2f;
                }

                Vector3 _distance = _argetPosition - m_bullet.f_position;

                // Default impact point is 0.3 above the bullet. The checks below override it per
                // effect name and for walls, and the wall check runs last so it wins.
                Vector3 _bulletPos = m_bullet.f_position + Vector3.up * 0.3f;

                if (m_bullet.f_sEffectName != null)
                {
                    if (m_bullet.f_sEffectName == "Hero36Suffer")
                    {
                        // This effect appears 0.5 above the target point instead of at the bullet.
                        _bulletPos = _argetPosition + Vector3.up * 0.5f;
                    }
                    else if (m_bullet.f_sEffectName == "Hero34Suffer" && (m_bullet.target == null || m_bullet.target.f_sSoliderType == "地面"))
                    {
                        // Only for ground targets or no target: the effect goes on the floor under
                        // the target point if the target is gone, or under the target's current
                        // position otherwise.
                        if (m_bullet.target == null || m_bullet.target.f_bIsDie)
                        {
                            _bulletPos = CSBattleMgr.f_instance.GetFloorHeight(_argetPosition);
                        }
                        else
                        {
                            _bulletPos = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.target.f_position);
                        }
                    }
                }
                CSWall _CSWall = (m_bullet.target as CSWall);
                if (_CSWall != null && !_CSWall.f_bIsDie)
                {
                    _bulletPos = m_bullet.target.f_position + Vector3.up * 0.5f;
                }

                if (_distance.magnitude < (m_fMinDis + _targetRadius))
                {
                    // Any skill effect value other than a single space takes priority over
                    // f_sEffectName.
                    if (m_bullet.f_sSkillEffect != " ")
                    {
                        float size = 1f;
                        // Scale defaults to 1. When the owner's model has a soldier config, it
                        // becomes suffer scale times particle scale, e.g. 2 × 0.5 = 1.
                        if (CSSoldierCfg.GetData(m_bullet.owner.f_sModelName) != null)
                        {
                            CSResSoldierScaleCfg ccfg = CSResSoldierScaleCfg.GetData(m_bullet.owner.f_sModelName);
                            size = ccfg.f_fSufferScale * ccfg.f_fParticleScale;
                        }
                        CSEffectControler.CreateParticleEffect(m_bullet.f_sSkillEffect, _bulletPos, 8, size);
                    }
                    else
                    {
                        if (m_bullet.f_sEffectName != null &&
                        m_bullet.f_sEffectName.Length != 0)
                        {
                            float size = 1f;
                            if (CSSoldierCfg.GetData(m_bullet.owner.f_sModelName) != null)
                            {
                                CSResSoldierScaleCfg ccfg = CSResSoldierScaleCfg.GetData(m_bullet.owner.f_sModelName);
                                size = ccfg.f_fSufferScale * ccfg.f_fParticleScale;
                            }
                            CSEffectControler.CreateParticleEffect(m_bullet.f_sEffectName, _bulletPos, 8,size);
                        }
                    }

                    //子弹爆炸音效播放
                    if (m_bullet.f_sExplosionSound != null && m_bullet.f_sExplosionSound.Length > 0)
                    {
                        // For this owner model the sound plays only once per owner: the first hit
                        // sets f_bPlayBulletSound, and later hits skip the sound.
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
                    m_bullet.DestroyBullet();

                    // Returns before SetCheckPoint; the bullet has already been destroyed.
                    return;
                }
                else
                {
                    m_bullet.Move();
                }
            }
            else
            {
                m_bullet.f_position = m_bullet.f_position + m_bullet.f_fMoveSpeed * m_bDir * m_timeCheckPoint.GetElapse();
                m_fFlyTime += m_timeCheckPoint.GetElapse();

                if (m_fFlyTime >= 1)
                {
                    m_bullet.DestroyBullet();
                }
            }

            // Marks now so the next frame's GetElapse measures only that frame, which both the hit
            // threshold and the movement scale by.
            m_timeCheckPoint.SetCheckPoint();

        }

        #region 定义字段
        /// <summary>
        /// Created in the constructor; measures the time between updates.
        /// </summary>
        private CSTimeCheckPoint m_timeCheckPoint;

        /// <summary>
        /// Recomputed every frame: half the distance covered in the last frame, or -0.2 for the
        /// special AI type.
        /// </summary>
        private float m_fMinDis;

        private float m_fFlyTime;

        private Vector3 m_bDir = Vector3.zero;

        private bool m_bBone = false;


        #endregion
    }
}
