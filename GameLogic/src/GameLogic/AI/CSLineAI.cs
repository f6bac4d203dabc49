/*
 * Turns an enemy into a sheep through a beam. DoShowLine draws a line from this unit's attack
 * point to the target's chest and schedules DoChangeSheep 300 ms later. DoChangeSheep hides the
 * line and, if the target is unchanged and alive, spawns one sheep on the target's side at its
 * position and kills the target. The line object is created once in the constructor, hidden on
 * rest and returned to the pool on death.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameEngine.Pool;
using UnityEngine;
using GameEngine.Tick;

namespace GameLogic.AI
{
    /// <summary>
    /// 27号AI
    /// </summary>
    class CSLineAI : CSBaseAttackerAI
    {
        CSCharacter m_character;
        CSCharacter m_ChangeSheepTarget;
        GameObject m_Line;
        LineRenderer m_LineRenderer;
        CSTick m_tickDoChangeSheep;

        public LineRenderer f_LineRenderer
        {
            get { return m_LineRenderer; }
        }
        public CSLineAI(CSBaseAttacker character)
            : base(character)
        {
            m_character = m_attacker as CSCharacter;
            m_Line = m_character.AddLineRenderer(1);
            if (m_Line != null)
            {
                m_LineRenderer = m_Line.GetComponentInChildren<LineRenderer>();
            }
            // The line starts collapsed to zero, so nothing is drawn until DoShowLine sets real
            // endpoints.
            m_character.SetLinePosition(Vector3.zero, Vector3.zero, m_LineRenderer);
        }

        public override void OnDie()
        {
            base.OnDie();
            if (m_Line != null)
            {
               CSPoolManager.Despawn(m_Line);
            }
        }

        public override void OnRest()
        {
            m_character.SetLineActive(false, m_LineRenderer);
            base.OnRest(); 
        }
        public void DoShowLine()
        {
            // A pending tick blocks new beams, so only one conversion is in progress at a time.
            if (m_tickDoChangeSheep == null)
            {
                // The target is remembered now so the delayed callback can check that the unit
                // still has the same target.
                m_ChangeSheepTarget = m_character.f_target as CSCharacter;
                m_character.SetLineActive(true, m_LineRenderer);
                m_character.SetLinePosition(m_character.f_goGongji.transform.position, (m_character.f_target as CSCharacter).f_goChest.transform.position, m_LineRenderer);
                m_tickDoChangeSheep = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(DoChangeSheep), 300);
            }
        }

        void DoChangeSheep()
        {
            m_character.SetLineActive(false, m_LineRenderer);
            // The tick is unregistered inside its own callback, so the conversion runs only once
            // per beam.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickDoChangeSheep);
            m_tickDoChangeSheep = null;
            CSBaseSufferer finalTarget = m_character.f_target;

            //条件
            //1.目标还存在，并未发生血量等变化
            //2.目标没有死亡
            //3.换阵营的不是羊羊羊
            if (m_ChangeSheepTarget == null || m_ChangeSheepTarget.f_bIsDie ||
                finalTarget != m_ChangeSheepTarget || m_ChangeSheepTarget.GetModelName().Contains("羊羊羊"))
            {
                return;
            }
            CSEffectControler.CreateParticleEffect("Bian", m_ChangeSheepTarget.f_position, 3f, 1f, false, null, default(UnityEngine.Quaternion), false, false, true, true);
            m_ChangeSheepTarget.f_bIsImmediately = true;          
            // The sheep is recruited from the target's position and side before Death removes the
            // target.
            CSBattleMgr.f_instance.RecruitSoldiers("羊羊羊", 1, m_ChangeSheepTarget.f_position, m_ChangeSheepTarget.f_bIsPlayer, false, true, false, false, 0, 1f, false, false, false);
            m_ChangeSheepTarget.Death(Vector3.zero, Vector3.zero, false, true, false, null);
        }
    }
}
