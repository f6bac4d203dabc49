/*
 * Drives a hero that throws a hand on a line at an enemy character, stuns it and drags it back.
 * Each frame OnUpdate runs a priority chain. The base AI picks a target, and when that target is a
 * character, the most expensive one in skill range becomes the catch candidate. When CanUseSkill
 * and the debuff check pass, the out clip plays and OnOutTick then spawns or reuses the hand.
 * DoSkill moves the hand out and back each frame, OnBackTick frees the target and aims at it, and
 * OnDie tears everything down.
 */
namespace GameLogic.AI
{
    using ConcretEntity.Character;
    using GameEngine.Pool;
    using Config;
    using Common;
    using GameEngine.TimeMgr;
    using GameEngine.Tick;
    using InitData;
    using Fight.Attacker;
    using Fight.MagicEffect;
    using Fight.Sufferer;
    using GameLogic.Scene.BattleScene;
    using Performance;
    using UnityEngine;

    class CSDragonTurtleAI : CSBaseAttackerAI
    {
        private CSUpdateController m_updateController;
        private GameLogic.Config.CSHeroFightSkillCfg m_SkillOneCfg;
        private CSTimeCheckPoint m_checkPoint;
        private CSCharacter m_catchTarget;
        GameEngine.Tick.CSTick m_tick;
        GameEngine.Tick.CSTick m_backTick;
        /// <summary>
        /// Thrown hand object, created on the first cast and reused after that; it flies between
        /// m_goAttackHand and the catch target.
        /// </summary>
        private Transform m_goHand;
        /// <summary>
        /// Child anchor on the turtle's model where the hand starts and returns.
        /// </summary>
        Transform m_goAttackHand;
        GameObject m_goHandEffect;
        LineRenderer m_goHandLine;
        private string m_sSkillName;
        private float m_fModelScal = 1;
        /// <summary>
        /// Stun duration applied to the target when the hand reaches it, read from skill config.
        /// </summary>
        private float m_fJiYunTime = CSSkillValueCfg.GetData("龙龟牵引眩晕").f_fNum;
        /// <summary>
        /// True from the start of a cast until OnBackTick or death; keeps the base AI branch from
        /// running in between.
        /// </summary>
        private bool m_bIsPlaySkill;
        /// <summary>
        /// Set by OnOutTick; while true, OnUpdate calls DoSkill every frame.
        /// </summary>
        private bool m_bDoSkill;
        /// <summary>
        /// Phase flags for DoSkill: m_bOut while the hand flies to the target, m_bBack while it
        /// returns dragging it. Both are false while the back clip plays.
        /// </summary>
        private bool m_bOut;
        private bool m_bBack;

        public CSDragonTurtleAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_sSkillName = this.m_selfCharacter.f_sSkillName;
            m_updateController = new CSUpdateController();
            m_SkillOneCfg = CSHeroFightSkillCfg.GetData(m_sSkillName);
            m_checkPoint = new CSTimeCheckPoint();
            m_goAttackHand = this.m_selfCharacter.GetChildren("AttackHand").transform;
            // Per-model scale, applied to the hand so it matches the turtle's size.
            m_fModelScal = CSResSoldierScaleCfg.GetData(this.m_selfCharacter.GetModelName()).modelScale;
			this.m_catchTarget = null;
        }

        public override void OnUpdate()
        {
            // Order matters: being moved or stunned suspends everything, and a cast in progress
            // skips the base AI.
            if (m_bSuffererMove)
            {
                SuffererMove();
                return;
            }
            else if (!m_bSuffererMove && m_bVertigo)
            {
                return;
            }
            else if (this.m_selfCharacter == null)
            {
                return;
            }
            else if (CanUseSkill())
            {
                // The debuff check uses the skill level for player heroes and the unit level
                // otherwise, compared against the target's level. Failing it only shows a miss
                // effect on the target.
                if(CSHeroSkillMgr.CheckCanAddDebuff(this.m_selfCharacter.f_sSkillName, this.m_selfCharacter.f_bIsPlayer ? CSHeroSkillData.GetSkillLevel(this.m_selfCharacter.f_sSkillName) : this.m_selfCharacter.f_uLevel, this.m_catchTarget.f_uLevel))
                {
                    this.m_selfCharacter.DoStopMove();
                    m_bIsPlaySkill = true;
                    this.m_selfCharacter.PlayAni(EActionState.eAS_Out, false);
                    // The target's AI and RVO avoidance are switched off so DoSkill can set its
                    // position directly; OnBackTick or OnDie switches them back on.
                    this.m_catchTarget.StopAI();
                    this.m_catchTarget.SetRvoControllerActive(false);
                    // OnOutTick fires when the out clip ends; the clip length is converted from
                    // seconds to milliseconds.
                    m_tick = CSBattleMgr.f_instance.RegisterTick(OnOutTick, (int)(this.m_selfCharacter.GetClipLength(EActionState.eAS_Out) * 1000));
                }
                else
                {
                    CSEffectControler.CreateParticleEffect("Miss", Vector3.zero, 3, 1, true, this.m_catchTarget.f_goTitle, default(Quaternion), false, false, false, true);
                }
            }
            else if (m_bDoSkill)
            {
                if (this.m_catchTarget != null)
                    DoSkill();
            }
            else if(m_bIsPlaySkill == false)
            {
                base.OnUpdate();
                // Only a character target leads to a catch candidate, which is chosen separately
                // from m_target within the skill range.
                if (this.m_target != null  && this.m_target is CSCharacter)
                {
                    // catch最贵的目标
                    this.m_catchTarget = CheckTarget.CSCheckTarget.CheckMostExpensiveTarget(this.m_selfCharacter, true, m_SkillOneCfg.f_fSkillRange, true) as CSCharacter;
                }
            }

            // Reached on every path except the early returns for movement, stun and a missing
            // character.
            m_checkPoint.SetCheckPoint();
        }

        void DoSkill()
        {
            if (m_bOut == true)
            {
                // The hand moves at 20 units per second, about 0.33 units a frame at 60 frames per
                // second. Getting within 1 unit of the target switches to the back phase and stuns
                // the target.
                Vector3 viewVec = this.m_catchTarget.f_position - m_goHand.position;
                if (viewVec.magnitude < 1)
                {
                    m_bOut = false;
                    m_bBack = true;
                    this.m_catchTarget.f_AI.SetVertigo(m_fJiYunTime);
                }
                m_goHand.position = m_goHand.position + viewVec.normalized * 20 * Time.deltaTime;
                // Drag and break-front flags are set again on every out frame; OnBackTick or OnDie
                // clears f_bDrag.
                this.m_catchTarget.f_bDrag = true;
                this.m_catchTarget.f_bIsBreakFront = true;
            }
            else if (m_bBack == true)
            {
                Vector3 viewVec = m_goAttackHand.position - m_goHand.position;
                // The return ends once the hand is within 0.5 plus the target's radius of the
                // anchor. The hand is then hidden, the back clip plays with OnBackTick scheduled
                // for its end, and m_bBack is cleared so this runs once.
                if (viewVec.magnitude < (0.5f + this.m_catchTarget.f_fRadius))
                {
                    m_goHand.gameObject.SetActive(false);
                    m_goHandEffect.SetActive(false);
                    this.m_selfCharacter.PlayAni(EActionState.eAS_Back, false);
                    m_backTick = CSBattleMgr.f_instance.RegisterTick(OnBackTick, 
                        (int)(this.m_selfCharacter.GetClipLength(EActionState.eAS_Back) * 1000));
                    m_bBack = false;
                }
                m_goHand.position = m_goHand.position + viewVec.normalized * 20 * Time.deltaTime;
                // The target moves in the hand's direction at the same speed only while it is
                // farther than 0.5 plus both radii from the turtle; radii of 0.5 and 0.4 leave it
                // 1.4 units away.
                if(Vector3.Distance(this.m_catchTarget.f_position, this.m_selfCharacter.f_position) > 0.5f + this.m_selfCharacter.f_fRadius + this.m_catchTarget.f_fRadius)
                {
                    this.m_catchTarget.f_position = this.m_catchTarget.f_position + viewVec.normalized * 20 * Time.deltaTime;
                }
            }
            // The line is redrawn between hand and anchor every frame, including after both phase
            // flags are cleared.
            m_goHandLine.SetPosition(0, m_goHand.position);
            m_goHandLine.SetPosition(1, m_goAttackHand.position);
        }

        private void OnOutTick()
        {
            m_bDoSkill = true;
            // The first cast builds the hand and its line effect; later casts reactivate them.
            if (this.m_goHand == null)
            {
                m_goHand = CSPrefabMgr.CreateGameObject("Hero32Hand").transform;
                m_goHand.localScale *= m_fModelScal;
                m_goHandEffect = CSEffectControler.CreateParticleEffect("Hero32HandLine", Vector3.zero, -1, 1, false, null, default(Quaternion), false, false, true, true);
                m_goHandLine = m_goHandEffect.GetComponentInChildren<LineRenderer>();  // 必须在创建之后获取
            }
            else
            {
                m_goHand.gameObject.SetActive(true);
                m_goHandEffect.SetActive(true);
            }
            m_goHand.position = m_goAttackHand.position;
            m_goHand.rotation = m_goAttackHand.rotation;
            m_goHandLine.SetPosition(0, m_goHand.position);
            m_goHandLine.SetPosition(1, m_goAttackHand.position);

            this.m_selfCharacter.PlayAni(EActionState.eAS_Skill02, true);
            m_bOut = true;
            // The out tick is unregistered after its first call, so it fires once per cast.
            if (m_tick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            }
        }

        /// <summary>
        /// Ends the cast. It restores the target's drag flag, avoidance and AI, and keeps the
        /// target still if its stun is active. It then makes the target this AI's target and clears
        /// the cast flags so OnUpdate resumes the base AI.
        /// </summary>
        void OnBackTick()
        {
            if (this.m_catchTarget != null)
            {
                this.m_catchTarget.f_bDrag = false;
                this.m_catchTarget.SetRvoControllerActive(true);
                this.m_catchTarget.ResumeAI(false);
                if (this.m_catchTarget.f_AI.f_bVertigo)
                {
                    this.m_catchTarget.DoStopMove();
                }
                SetTarget(this.m_catchTarget);
            }
            m_bDoSkill = false;
            m_bIsPlaySkill = false;
            if (m_backTick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_backTick);
            }
        }

        /// <summary>
        /// Requires a catch candidate of a fixed sufferer type and a different model from the
        /// turtle's own. The turtle must be in its run or stand clip, and the skill manager must
        /// approve; any failed check rejects the cast.
        /// </summary>
        private bool CanUseSkill()
        {
            if (this.m_catchTarget == null)
            {
                return false;
            }

            if (this.m_catchTarget.f_suffererType != "敌人")
            {
                return false;
            }

            if (!this.m_selfCharacter.IsPlaying(EActionState.eAS_Run01) && !this.m_selfCharacter.IsPlaying(EActionState.eAS_Stand01))
            {
                return false;
            }

            if (this.m_catchTarget.GetModelName() == this.m_selfCharacter.GetModelName())
            {
                return false;
            }

            if (!CSHeroSkillMgr.CheckPlaySkill(this.m_sSkillName, this.m_selfCharacter, this.m_catchTarget, ""))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Destroys the hand and returns the line effect to the pool. It frees a held target as
        /// OnBackTick does, but without retargeting, then clears the cast flags and unregisters
        /// pending ticks.
        /// </summary>
        public override void OnDie()
        {
            base.OnDie();
            if (m_goHand != null)
            {
                Object.Destroy(m_goHand.gameObject);
            }
            if (m_goHandEffect != null)
            {
                CSPoolManager.Despawn(m_goHandEffect);
            }
            if (this.m_catchTarget != null)
            {
                this.m_catchTarget.f_bDrag = false;
                this.m_catchTarget.SetRvoControllerActive(true);
                this.m_catchTarget.ResumeAI(false);
                if (this.m_catchTarget.f_AI.f_bVertigo)
                {
                    this.m_catchTarget.DoStopMove();
                }
            }
            m_bIsPlaySkill = false;
            m_bDoSkill = false;
            m_bOut = false;
            m_bBack = false;
            if (m_tick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            }
            if (m_backTick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_backTick);
            }
        }
    }
}
