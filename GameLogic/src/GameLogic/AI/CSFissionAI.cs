/*
 * On death, recruits up to three fission soldiers at the character's position, wraps them in a
 * CSArcMoveMagic and schedules OnTick after a stay time read from CSBattleValueCfg. OnTick looks
 * at the last recruited soldier: if the list is empty or that soldier is no longer among the
 * team's floor members, it stops the tick and unregisters the arc move. Otherwise it starts a jump
 * when the previous one has ended and reschedules itself every 500 while more than one soldier was
 * recruited.
 */
using System;
using System.Collections.Generic;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Magic;
using GameEngine.Tick;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.AI
{
    class CSFissionAI : CSBaseAttackerAI
    {
        private CSCharacter m_character;
        private CSTick m_tick;
        private int m_nCount         = 0;
        private int m_nTime;

        private List<CSCharacter> m_lstFissionChar = new List<CSCharacter>();
        private CSArcMoveMagic m_arcMove;

        public CSFissionAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_character = attacker as CSCharacter;
            m_character.f_bIsImmediately = false;
            m_nTime = CSBattleValueCfg.GetData("裂变停留时间").f_uNum;
        }

        /// <summary>
        /// 死亡执行技能
        /// </summary>
        public override void DeathImplact(Vector3 MoveDis)
        {
            m_lstFissionChar = CSBattleMgr.f_instance.RecruitFissionSoldiers(m_sSoliderName, 3, m_character.f_position, m_character.f_bIsPlayer, true);
            if (m_lstFissionChar.Count == 0)
            {
                return;
            }
            m_arcMove = new CSArcMoveMagic(m_lstFissionChar, m_character);
            // Keeps a second DeathImplact call from registering another tick while one is pending.
            if (m_tick == null)
                m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, m_nTime);

        }

        private void OnTick()
        {
            // Index of the last soldier; -1 when none were recruited, which the check below turns
            // into a stop.
            m_nCount = m_lstFissionChar.Count - 1;

            //小兵站到队伍外时停止瞬移
            if (m_nCount < 0 || !m_character.f_ownTeam.f_lstFloorMembers.Contains(m_lstFissionChar[m_nCount]))
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
                m_tick = null;
                CSUpdateMgr.UnRegisterUpdate(m_arcMove);
                return;
            }

            // Example with radius 0.5 and three soldiers: fMaxX 3, fMinX -2, fMaxTime 1, fGravity
            // -4.
            float fMaxX = ((m_lstFissionChar[m_nCount].f_fRvoRadius * 2) * m_lstFissionChar.Count);          //横坐标总长度
            float fMinX = -(m_lstFissionChar[m_nCount].f_fRvoRadius * 2) * m_nCount;                         //最小起始点
            float fMaxY = 3;                                                                                 //纵坐标总长度
            float fMaxTime = fMaxX / fMaxY;                                                                  //跳跃总时间
            float fGravity = (fMinX * 2 / (fMaxTime * fMaxTime));                               
            
            if (m_nCount >= 0 && m_arcMove.IsEndJump())
            {
                m_arcMove.DoJump(fMaxTime, fMaxY, fGravity);
            }

            // The current tick is always dropped and only re-registered while m_nCount is above 0.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
            if (m_nCount > 0)
            {
                m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, 500);
            }
        }
    }
}
