/*
 * Attack rule for a fort. Each Attack plays a sound and starts a per-frame tilt toward the target.
 * It then either fires a bullet or damages every live sufferer that the sector check reports.
 * PlayAction plays the fort's named attack animation. OnUpdate runs only from the moment
 * Changebool registers it until the tilt reaches its goal, at which point it unregisters itself.
 */
using UnityEngine;
using GameLogic.AI.CheckTarget;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Config;
using GameLogic.Common.Audio;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Building.Fort;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSFortBulletAttackRule : CSBaseAttackRule,IUpdateObserver
    {
        private bool m_bChangeAngel = false;
        private Vector3 VecPo = Vector3.one;
        private float Anglel = 0;
        private float m_fAngel = 120*Mathf.PI / 180;
        // This rule drives a fort, not a character: the attacker is read under this name here.
        private new Fight.Attacker.CSBaseAttacker m_character { get { return m_attacker; } }
        public CSFortBulletAttackRule(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {
            
        }

        override protected void Attack()
        {
            CSAudioMgr.PlaySound("基地攻击");
            Changebool();
            // In scene ids containing either of these names, a non-player fort fires one bullet
            // instead of making the sector hit, and returns before reaching it.
            string sSceneId = Scene.CSSceneMgr.f_sCurFieldId;
            if (sSceneId.Contains("FightThreeHeadsDragon")
                || sSceneId.Contains("NewGamingType"))
            {
                if (!m_character.f_bIsPlayer)
                {
                    m_character.LoadBullet(1, " ", " ", " ", false, 1, 1, -1, " ");
                    m_character.LaunchBullet(-1, 1);
                    return;
                }

            }

            CSCheckTarget.CheckSectorHurtTarget(m_character, AddTarget, true);
        }

        private void AddTarget(Fight.Sufferer.CSBaseSufferer target)
        {
            if (target == null || target.f_bIsDie)
            {
                return;
            }
            target.Hurt(m_character, Vector3.zero, Vector3.zero, 0, false, 0, false, " ", " ", 1.0f);
        }


        override protected void PlayAction()
        {
            CSFort temp = m_character as CSFort;
            // Only a live CSFort plays the animation; other attackers do nothing here.
            if (temp != null && !temp.f_bIsDie)
            {
                temp.PlayAniByName("攻击");
            }
        }

        #region Update Obserber
        /// <summary>
        /// 马格丽特 根据攻击方向和目标位置不同，向量改变方式不同，Y轴旋转
        /// </summary>
        public void OnUpdate()
        {

            if (m_bChangeAngel)
            {
                // The rotation's w component moves by 0.01 per frame toward cos(Anglel / 2): it
                // goes down while the new angle is at least the last one and up while it is
                // smaller. Example: m_fAngel starts at 120 degrees (about 2.09 rad); a target at
                // the same height gives Anglel = acos(0) = pi/2, so w rises until it reaches
                // cos(pi/4), about 0.707.
                if (Anglel >= m_fAngel)
                {
                    float w = Mathf.Cos(Anglel / 2);
                    Quaternion qua = m_character.f_quaRotation;
                    qua.w = qua.w - 0.01f;
                    m_character.f_quaRotation = new Quaternion(qua.x, qua.y, qua.z, qua.w);
                    if (qua.w <= w)
                    {
                        // Remembering the reached angle decides the direction of the next tilt.
                        m_fAngel = Anglel;
                        m_bChangeAngel = false;
                        CSUpdateMgr.UnRegisterUpdate(this);
                    }
                }
                if (Anglel < m_fAngel)
                {
                    float w = Mathf.Cos(Anglel / 2);
                    Quaternion qua = m_character.f_quaRotation;
                    qua.w = qua.w + 0.01f;
                    m_character.f_quaRotation = new Quaternion(qua.x, qua.y, qua.z, qua.w);
                    if (qua.w >= w)
                    {
                        m_fAngel = Anglel;
                        m_bChangeAngel = false;
                        CSUpdateMgr.UnRegisterUpdate(this);
                    }
                }
            }
        }
        private void Changebool()
        {
            CSUpdateMgr.RegisterUpdate(this);
            VecPo = m_character.f_position;
            Vector3 VecTarPo = m_character.f_target.f_position;
            // length is the attack range plus both radii, and the angle is the arc cosine of the
            // height difference over that length; Mathf.Acos needs the ratio within [-1, 1], and
            // f_target must be set before Attack calls this method.
            float length = m_character.attackRange + m_character.f_target.f_fRadius + m_character.f_fRadius;
            Anglel = Mathf.Acos((VecTarPo.y - VecPo.y) / length);
            m_bChangeAngel = true;
        }
        #endregion
    }
}
