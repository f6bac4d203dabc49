/*
 * Attack rule for a plane that treats ground and air targets differently. Against a ground target,
 * Attack stores one aim point and starts a repeating tick on the battle manager that fires bullets
 * at the stored points. It also keeps a trail effect attached to the character. Against an air
 * target, it hands the shot to CSLaunchBullets. DoAttack, DoStopAttack, OnDie and Attack on a dead
 * character all release the trail effect through DestroyEffect.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Pool;
using GameEngine.Tick;
using GameLogic.Scene.BattleScene;
using GameLogic.Config;
using GameLogic.AI.CheckTarget;
using GameLogic.Common.Audio;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.MagicOp;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSPlaneAttackRule : CSBaseAttackRule
    {
        public CSPlaneAttackRule(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {
            m_lstTarget = new List<Fight.Sufferer.CSBaseSufferer>();
            m_lstTarPos = new List<Vector3>();
            // The skill config is looked up by the character's skill name, which requires the
            // attacker to be a CSCharacter.
            m_sSkillName = (m_character as CSCharacter).f_sSkillName;
            m_skillCfg = CSHeroFightSkillCfg.GetData(m_sSkillName);
        }

        /// <summary>
        /// Bullets fired per burst; OnTick reads m_lstTarPos at indexes 0 up to this value minus
        /// one, so the list needs at least this many entries.
        /// </summary>
        int m_uBulletNum = 1;
        List<Fight.Sufferer.CSBaseSufferer> m_lstTarget;
        List<Vector3> m_lstTarPos;
        GameObject m_goEffect = null;
        CSTick m_tickBullet = null;
        CSHeroFightSkillCfg m_skillCfg;
        string m_sSkillName;
        int m_uCurBulletNum = 0;


        public override void DoAttack(bool bIsDoStopMove = false)
        {
            base.DoAttack(bIsDoStopMove);
            CSCharacter tempChar = m_character as CSCharacter;
            if (tempChar == null || tempChar.f_bIsDie)
            {
                DestroyEffect();
                return;
            }
        }

        void     InitBulletPos()
        {
            // Rebuilt on every ground attack; it stays empty when there is no character or target,
            // and Attack then skips the burst.
            m_lstTarPos.Clear();
            CSCharacter tempChar = m_character as CSCharacter;
            if (tempChar == null || tempChar.f_target == null
                   || tempChar.f_target.f_position == null || tempChar.f_position == null)
            {
                return;
            }
            // The nearest point is measured from the character's position flattened to y = 0; for
            // example, standing at (3, 2, 4) asks for the nearest point to (3, 0, 4).
            Vector3 self = new Vector3(tempChar.f_position.x, 0, tempChar.f_position.z);
            Vector3 target = tempChar.f_target.GetNearestPos(self);
            m_lstTarPos.Add(target);
        }

        void     IntDoAttack()
        {
            m_uCurBulletNum = 0;
            m_character.ClearBullet();
            
            // Any running burst is cancelled before a new tick is registered, so only one tick
            // fires at a time.
            if (m_tickBullet != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickBullet);
                m_tickBullet = null;
            }
            m_tickBullet = CSBattleMgr.f_instance.RegisterTick(OnTick, 100);

            // An effect object that has become inactive is returned to the pool, so that a fresh
            // one is created and attached below.
            if (m_goEffect != null && !m_goEffect.activeSelf)
            {
                m_goEffect.transform.parent = null;
                CSPoolManager.Despawn(m_goEffect);
                m_goEffect = null;
            }
            if (m_goEffect == null)
            {
                Vector3 dir = (this.m_character.f_target.f_position - m_character.f_position).normalized;
                m_goEffect = CSEffectControler.CreateParticleEffect("Hero16Gongji", m_character.f_position,2.0f,4,false);
                if (m_goEffect != null)
                {
                    // The trail effect is parented to the character's trail object at zero local
                    // offset and faces f_vecDir.
                    m_goEffect.transform.parent = (m_character as CSCharacter).f_goTrail.transform;
                    m_goEffect.transform.rotation = Quaternion.LookRotation(m_character.f_vecDir);
                    m_goEffect.transform.localPosition = Vector3.zero;
                }                
            }
        }

        public override void DoStopAttack()
        {
            base.DoStopAttack();
            DestroyEffect();
        }

        public override void OnDie()
        {
            base.OnDie();
            DestroyEffect();
        }

        override protected void Attack()
        {
            CSCharacter tempChar = m_character as CSCharacter;
            if (tempChar == null || tempChar.f_bIsDie)
            {
                DestroyEffect();
                return;
            }

            if (!m_bIsDoSkill)
            {
                if (tempChar.f_target.f_sSoliderType == "地面")
                {
                    InitBulletPos();
                    if (m_lstTarPos.Count > 0)
                    {
                        IntDoAttack();                        
                    }
                }
                else if (tempChar.f_target.f_sSoliderType == "天空")
                {
                    string sType = "";
                    // Air shots use the launch type named after the rule only when the AI attack
                    // rule matches it, and an empty type otherwise.
                    if (m_character.f_sAIAttackRule == "飞机")
                    {
                        sType = "飞机";
                    }
                    CSLaunchBullets temp = new CSLaunchBullets(m_character, sType);
                    temp.Launch();
                }
            }
        }

        private void AddTarget(Fight.Sufferer.CSBaseSufferer target)
        {
            m_lstTarget.Add(target);
        }


        override protected void PlayAction()
        {
            m_character.PlayAni(EActionState.eAS_Attack01, false);
        }

        void    DestroyEffect()
        {
            if (m_goEffect != null)
            {
                m_goEffect.transform.parent = null;
                CSPoolManager.Despawn(m_goEffect);
                m_goEffect = null;
            }
        }

        void     OnTick()
        {
            // Each tick loads one bullet with the character's ATK and sends it to the stored point
            // for this index; after m_uBulletNum bullets, the tick unregisters itself.
            m_character.LoadBullet(1, " ", " ", " ", false, 1.0f, 1, m_character.ATK, " ");
            m_character.LaunchBullet(1, m_lstTarPos[m_uCurBulletNum], false);

            m_uCurBulletNum++;
            if (m_uCurBulletNum >= m_uBulletNum)
            {
                m_uCurBulletNum = 0;
                if (m_tickBullet != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickBullet);
                    m_tickBullet = null;
                }
            }
        }
    }
}
