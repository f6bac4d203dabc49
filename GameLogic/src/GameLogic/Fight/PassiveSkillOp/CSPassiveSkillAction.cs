/*
 * Makes a character perform one action clip with its AI stopped, then hands control back. The
 * constructor stops the AI, starts the action and registers for updates only if the character
 * exists and is alive. OnUpdate adds the time since the last checkpoint until the total reaches
 * the clip length, then unregisters and resumes the AI unless the game is over. If the character
 * dies first, it unregisters without resuming the AI.
 */
using GameLogic.ConcretEntity.Character;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameEngine.TimeMgr;
using GameLogic.Config.PassiveSkill;

namespace GameLogic.Fight.PassiveSkillOp
{
    class CSPassiveSkillAction : IUpdateObserver
    {
        private CSCharacter m_character;
        private float m_fTime;
        private CSTimeCheckPoint  m_timeCheckPoint;
        private float m_fCount;

        public CSPassiveSkillAction(CSCharacter character,EActionState eActionState,bool bClampForever = false)
        {
            if (character != null && !character.f_bIsDie)
            {                
                m_character = character;
                character.StopAI();
                character.DoActionState(eActionState,bClampForever);
                // The clip length of the chosen state is the only timing used; a clamped clip
                // still frees the AI after this time.
                m_fTime = character.GetClipLength(eActionState);
                m_timeCheckPoint = new CSTimeCheckPoint();
                m_fCount = 0;
                GameLogic.Scene.BattleScene.Update.CSUpdateMgr.RegisterUpdate(this);
            }
        }

       

        public void OnUpdate()
        {
            if (m_character != null && !m_character.f_bIsDie) 
            {
                // The end check comes before adding time, so the AI resumes one tick after the
                // total first reaches the clip length.
                if (m_fCount >= m_fTime)
                {
                    m_fCount = 0;
                    GameLogic.Scene.BattleScene.Update.CSUpdateMgr.UnRegisterUpdate(this);
                    if (!m_character.f_bIsGameOver)
                    {
                        m_character.ResumeAI(true);
                    }
                    return;
                }

                m_fCount += m_timeCheckPoint.GetElapse();
                m_timeCheckPoint.SetCheckPoint();
            }
            else if (m_character.f_bIsDie)
            {
                m_fCount = 0;
                GameLogic.Scene.BattleScene.Update.CSUpdateMgr.UnRegisterUpdate(this);
            }
        }
    }
}
