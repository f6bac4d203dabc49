/*
 * Drives a bomb-type bullet each update. It moves until its height reaches the floor height under
 * its target, then plays any set effect and explosion sound, applies the blast damage and destroys
 * the bullet. A non-empty effect name also starts a slow-motion beat: time scale drops to 0.5, and
 * a tick registered with the battle manager later calls OnTick. OnTick restores normal speed and
 * camera state and unregisters itself, so it fires once.
 */
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameLogic.Fight.MagicEffect;
using GameLogic.Config;
using GameLogic.Framework;
using GameEngine.Tick;


namespace GameLogic.AI.BulletAI
{
    class CSBobmBulletAI : CSBaseBulletAI
    {
        public CSBobmBulletAI(CSBullet bullet)
            : base(bullet)
        {
            m_fHurtNum = CSBattleValueCfg.GetData("核爆伤害").f_fNum;
        }

        public override void OnUpdate()
        {
            m_bullet.Move();

            // Only height is compared, so the bullet detonates on its first update at or below the
            // floor height of the target point, whatever its horizontal position.
            Vector3 _targetPos = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.f_targetPosition);
            if (m_bullet.f_position.y <= _targetPos.y)
            {
                if (m_bullet.f_sEffectName != null &&
                    m_bullet.f_sEffectName.Length != 0)
                {
                    Vector3 pos = CSBattleMgr.f_instance.GetFloorHeight(m_bullet.f_position);
                    // The effect spawns at the floor point under the bullet, but at a fixed height
                    // of 0.32.
                    pos.y = 0.32f;
                    CSEffectControler.CreateParticleEffect(m_bullet.f_sEffectName, pos, 8, 1.5f);

                    SCR_GameMain.SetTimeScale(0.5f);
                    // The returned handle is kept so OnTick can unregister this same tick.
                    m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, 2000);
                    I_Unity2Dll.SetBackgroundBlack(false);
                    I_Unity2Dll.SetCameraExposure(true);
                }

                //子弹爆炸音效播放
                if (m_bullet.f_sExplosionSound != null && m_bullet.f_sExplosionSound.Length > 0)
                {
                    Common.Audio.CSAudioMgr.PlaySound(m_bullet.f_sExplosionSound);
                }
                m_bullet.OnBulletBombHurt();
                m_bullet.DestroyBullet();
            }

        }

        private void OnTick()
        {
            // Undoes the slow motion set on impact; unregistering here makes the tick one-shot.
            SCR_GameMain.SetTimeScale(1);
            SCR_BattleCameraMove.f_instance.ResumCarameState();
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
        }

        private CSTick m_tick;
        private float m_fHurtNum;
    }
}
