/*
 * Moves the last character of a shared list along a parabola, one frame at a time. DoJump stores
 * the duration, forward speed and vertical acceleration, resets the clock and registers with the
 * update manager. OnUpdate then applies each frame's displacement until the duration has passed or
 * the character has left the floor. When the duration ends, the character's AI is resumed, the
 * character is removed from the list and IsEndJump turns true.
 */
using GameEngine.TimeMgr;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using UnityEngine;
using System.Collections.Generic;

namespace GameLogic.Fight.Magic
{
    class CSArcMoveMagic : IUpdateObserver
    {
        private float m_fSpeedZ;
        private float m_fAccelerationY;
        private float m_fTime;
        private float m_fCurTime;
        private float m_fLastTime;
        /// <summary>
        /// Starts true so IsEndJump reports idle before any jump; DoJump clears it, and only the
        /// timed-out branch of OnUpdate sets it again.
        /// </summary>
        private bool m_bEndJump = true;
        private List<CSCharacter> m_lstFissionChar;
        private CSCharacter m_character;
        private int m_nCount;

        private CSTimeCheckPoint m_timeCheckPoint;

        public CSArcMoveMagic(List<CSCharacter> lstFissionChar, CSCharacter character)
        {
            m_lstFissionChar = lstFissionChar;
            m_character = character;
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        public void DoJump(float fTime, float fSpeedZ, float fAccelerationY)
        {
            m_bEndJump = false;

            m_fTime = fTime;
            m_fSpeedZ = fSpeedZ;
            m_fAccelerationY = fAccelerationY;
            m_fCurTime = 0.0f;
            m_fLastTime = 0.0f;

            CSUpdateMgr.RegisterUpdate(this);

            m_timeCheckPoint.SetCheckPoint();
        }

        public void OnUpdate()
        {
            // The moving character is always the list's last entry, so the list must be non-empty
            // while registered; removing it at the end makes the previous entry the last one.
            m_nCount = m_lstFissionChar.Count - 1;

            // If that character is no longer among its own team's floor members, updates stop
            // without resuming its AI or setting m_bEndJump.
            if (!m_character.f_ownTeam.f_lstFloorMembers.Contains(m_lstFissionChar[m_nCount]))
            {
                CSUpdateMgr.UnRegisterUpdate(this);
                return;
            }

            if (m_fCurTime > m_fTime)
            {
                CSUpdateMgr.UnRegisterUpdate(this);
                m_lstFissionChar[m_nCount].ResumeAI(true);
                m_lstFissionChar.Remove(m_lstFissionChar[m_nCount]);
                m_bEndJump = true;
                m_timeCheckPoint.SetCheckPoint();
                return;
            }
            // Position is v·t forward and a·t²/2 vertically, and only the change since the last
            // frame is added. E.g. speed 2, acceleration 4, t from 0.1 to 0.2: dy = 0.08 − 0.02 =
            // 0.06 and dz = 0.2 − 0.4 = −0.2, so a positive speed moves toward −Z.
            var fNowZ = m_fSpeedZ * m_fCurTime;
            var fNowY = m_fAccelerationY * m_fCurTime * m_fCurTime / 2.0f;
            var fLastZ = m_fSpeedZ * m_fLastTime;
            var fLastY = m_fAccelerationY * m_fLastTime * m_fLastTime / 2.0f;
            m_lstFissionChar[m_nCount].f_position += new Vector3(0, fNowY - fLastY, fLastZ - fNowZ);

            m_fLastTime = m_fCurTime;

            // Time advances after the move, so the first update after DoJump moves nothing (both
            // times are 0); the end check runs before moving, so movement past m_fTime is never
            // applied.
            m_fCurTime += m_timeCheckPoint.GetElapse();
            m_timeCheckPoint.SetCheckPoint();
        }

        public bool IsEndJump()
        {
            return m_bEndJump;
        }
    }
}
