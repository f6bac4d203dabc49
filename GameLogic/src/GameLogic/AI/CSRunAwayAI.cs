/*
 * Makes this character back away from whatever last attacked it. While DoRunAway has it fleeing,
 * OnUpdate skips the base AI. The run ends once the last damage time reaches zero or the attacker
 * is gone or dead, and the cached speed and RVO rotation are then restored.
 */
using UnityEngine;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Scene.BattleScene;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.InitData;

namespace GameLogic.AI
{
    class CSRunAwayAI : CSBaseAttackerAI, IUpdateObserver
    {
        CSCharacter m_character;
        bool m_bRunAway;
        float m_fSpeed;
        CSFort m_ownFort;

        public CSRunAwayAI(GameLogic.Fight.Attacker.CSBaseAttacker attacker)
            : base(attacker)
        {
            m_character = attacker as CSCharacter;
            m_character.f_LastNearAttker = null;
            // The configured move speed is scaled by 0.01 and cached, and fleeing uses a tenth of
            // it.
            m_fSpeed = CSHeroProperyData.GetData(m_character.f_sModelName, m_character.f_bIsPlayer).f_fMoveSpeed*0.01f;
            m_ownFort = m_character.f_ownTeam.f_fort;
           
        }

        public override void OnUpdate()
        {
            if (!m_bRunAway)
                base.OnUpdate();
        }

        void DoRunAway()
        {
            if (m_character.f_LastNearAttker != null && !m_character.f_LastNearAttker.f_bIsDie)
            {
                m_bRunAway = true;
                m_character.f_bCanUpdateRVORotation = false;
                float fSpeed = m_fSpeed / 10;//很慢的跑
                m_character.f_fMoveSpeed = fSpeed;
                // dir points at the attacker on the ground plane, so the unit steps one unit the
                // other way while still facing it.
                Vector3 dir = (m_attacker.f_LastNearAttker.f_position - m_attacker.f_position).normalized;
                dir.y = 0;
                Vector3 pos = m_character.f_position - dir;
                m_character.DoMoveByPos(m_character.f_position - dir);
                m_character.f_quaRotation = Quaternion.LookRotation(dir);
                // f_fLastSuffererTime at or below zero ends the run within this same call.
                if (m_attacker.f_fLastSuffererTime <= 0)
                {
                    m_bRunAway = false;
                    m_attacker.f_LastNearAttker = null;
                    m_character.f_fMoveSpeed = m_fSpeed;
                    m_character.f_bCanUpdateRVORotation = true;
                }

            }
            else
            {
                m_bRunAway = false;
                m_attacker.f_LastNearAttker = null;
                m_character.f_fMoveSpeed = m_fSpeed;
                m_character.f_bCanUpdateRVORotation = true;
            }
        }
       
    }
}
