/*
 * Drags the caster's current drag target toward the caster's head, hurts it on arrival and lowers
 * it back down, driven by a battle tick. Do puts both characters into drag state, stops the
 * caster's AI, records the caster's height, attaches a line renderer and registers OnTick. OnTick
 * moves the target each tick by the time elapsed since the previous tick. One drag runs per
 * instance: m_character is non-null while it lasts, and every path that ends it clears m_character
 * and unregisters the tick so Do can start again.
 */
namespace GameLogic.Fight.MagicOp
{
    using GameEngine.Pool;
    using GameEngine.TimeMgr;
    using GameEngine.Tick;
    using GameLogic.AI.CheckTarget;
    using GameLogic.Common;
    using GameLogic.Config;
    using GameLogic.ConcretEntity.Character;
    using GameLogic.Fight.Sufferer;
    using GameLogic.InitData;
    using GameLogic.Scene.BattleScene;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSComeHereMOP : CSDoMOP
    {
        private CSCharacter m_character;
        private CSTimeCheckPoint m_timeCheckPoint;
        private CSTick m_tick;
        private float m_DragTime;
        /// <summary>
        /// Pull speed: the edge gap at cast time divided by the configured drag time.
        /// </summary>
        private float m_fNum;
        /// <summary>
        /// The caster's height at cast; the target is lowered back to this height, not its own.
        /// </summary>
        private float m_fPosY;
        /// <summary>
        /// False while pulling, true while lowering after the hit.
        /// </summary>
        private bool m_bDown;

        public void OnTick()
        {
            // If the caster is gone or dead, the effect ends at once without touching the target
            // or the line.
            if ((this.m_character != null) && !this.m_character.f_bIsDie)
            {
                this.m_character.PlayAnimation(EActionState.eAS_Skill02, true);
                if ((this.m_character.f_DragSufferer != null) && !this.m_character.f_DragSufferer.f_bIsDie)
                {
                    if (!this.m_bDown)
                    {
                        // Direction from the target to the head, recomputed every tick so the pull
                        // follows the head if it moves.
                        Vector3 normalized = (this.m_character.f_goHead.transform.position - this.m_character.f_DragSufferer.f_position).normalized;
                        // Moves at twice m_fNum: with m_fNum 3 and 0.05 elapsed, the target moves
                        // 0.3 toward the head.
                        this.m_character.f_DragSufferer.f_position += ((normalized * this.m_timeCheckPoint.GetElapse()) * this.m_fNum) * 2f;
                        this.m_character.SetLinePosition(this.m_character.f_goHead.transform.position, this.m_character.f_DragSufferer.f_position, this.m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                        // Arrival means the head is inside the target's radius. The hit happens
                        // once, then m_bDown switches to lowering.
                        if (Vector3.Distance(this.m_character.f_goHead.transform.position, this.m_character.f_DragSufferer.f_position) < this.m_character.f_DragSufferer.f_fRadius)
                        {
                            float oneSkillAtk = CSHeroSkillProperty.GetOneSkillAtk(this.m_character.GetModelName(), this.m_character.f_bIsPlayer);
                            this.m_character.f_DragSufferer.Hurt(this.m_character, normalized.normalized, Vector3.zero, 0f, true, oneSkillAtk, false, this.m_character.f_sModelName + 1, " ", 1f);
                            this.m_character.SetLinePosition(Vector3.zero, Vector3.zero, this.m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                            // The line is returned to the pool and the field cleared, so later
                            // paths skip it.
                            CSPoolManager.Despawn(this.m_character.f_LineRender.gameObject);
                            this.m_character.f_LineRender = null;
                            this.m_character.PlayAnimation(EActionState.eAS_Skill03, false);
                            this.m_bDown = true;
                        }
                    }
                    else
                    {
                        // Lowers the target 5 units per unit of elapsed time until it passes below
                        // the recorded height.
                        this.m_character.f_DragSufferer.f_position -= (Vector3.up * this.m_timeCheckPoint.GetElapse()) * 5f;
                        if (this.m_character.f_DragSufferer.f_position.y < this.m_fPosY)
                        {
                            // Snaps to the recorded height so the target does not end up beneath
                            // it.
                            this.m_character.f_DragSufferer.f_position = new Vector3(this.m_character.f_DragSufferer.f_position.x, this.m_fPosY, this.m_character.f_DragSufferer.f_position.z);
                            (this.m_character.f_DragSufferer as CSCharacter).SetRvoControllerActive(true);
                            this.m_character.f_bDrag = false;
                            this.m_character.f_DragSufferer.f_bDrag = false;
                            this.m_character.f_DragSufferer = null;
                            this.m_character.ResumeAI(true);
                            this.m_character = null;
                            CSBattleMgr.f_instance.UnRegisterTick(this.m_tick);
                            this.m_bDown = false;
                        }
                    }
                }
                else
                {
                    // Target lost or dead mid-drag: the line may already be gone after a hit, so
                    // it is cleaned up only if present.
                    if (this.m_character.f_LineRender != null)
                    {
                        this.m_character.SetLinePosition(Vector3.zero, Vector3.zero, this.m_character.f_LineRender.GetComponentInChildren<LineRenderer>());
                        CSPoolManager.Despawn(this.m_character.f_LineRender.gameObject);
                        this.m_character.f_LineRender = null;
                    }
                    this.m_character.PlayAnimation(EActionState.eAS_Skill03, false);
                    this.m_character.ResumeAI(true);
                    this.m_character.f_bDrag = false;
                    this.m_character.f_DragSufferer = null;
                    this.m_character = null;
                    this.m_bDown = false;
                    CSBattleMgr.f_instance.UnRegisterTick(this.m_tick);
                }
            }
            else
            {
                this.m_bDown = false;
                this.m_character = null;
                CSBattleMgr.f_instance.UnRegisterTick(this.m_tick);
            }
            // Reset on every tick so GetElapse always measures the time since the previous tick.
            this.m_timeCheckPoint.SetCheckPoint();
        }

        public override void Do(GameObject MagicEffectObject)
        {
            // A cast that arrives while a drag is running is ignored.
            if (this.m_character == null)
            {
                // Expects f_DragSufferer to be set on the caster already; Do reads it but never
                // assigns it.
                this.m_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
                this.m_character.f_bDrag = true;
                this.m_character.f_bIsBreakFront = true;
                this.m_character.f_DragSufferer.f_bDrag = true;
                this.m_character.f_DragSufferer.f_bIsBreakFront = true;
                this.m_character.StopAI();
                this.m_fPosY = this.m_character.f_position.y;
                this.m_tick = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(this.OnTick), 20);
                this.m_character.f_LineRender = this.m_character.AddLineRenderer(1).transform;
                (this.m_character.f_DragSufferer as CSCharacter).SetRvoControllerActive(false);
                this.m_timeCheckPoint = new CSTimeCheckPoint();
                this.m_DragTime = CSBattleValueCfg.GetData("小狗拉人时间").f_fNum;
                // Speed = (battle distance − both radii) / drag time. For example, distance 8 with
                // radii 1 and 1 and time 2 gives (8 − 1 − 1) / 2 = 3.
                this.m_fNum = (this.m_character.GetBattleDistance(this.m_character.f_DragSufferer.f_position, 0f) - this.m_character.f_fRadius) - this.m_character.f_DragSufferer.f_fRadius;
                this.m_fNum /= this.m_DragTime;
            }
        }
    }
}
