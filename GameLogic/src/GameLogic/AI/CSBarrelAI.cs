/*
 * Drives a barrel unit on top of CSTranslateAI. While recently damaged it holds a looping hurt
 * pose, and it heals itself over time once HP falls below a configured percentage. It also makes
 * nearby characters target it at intervals and plays a delayed death explosion. Taunt, taunt
 * release, repair, attack/move transitions and death each run on ticks registered with
 * CSBattleMgr; the handlers unregister themselves or are cancelled in OnDie. OnUpdate starts the
 * repair tick, keeps its effect on the barrel, and hands control to the base AI only when the
 * barrel is not in its hurt pose.
 */
namespace GameLogic.AI
{
    using System.Collections.Generic;
    using UnityEngine;
    using GameEngine.Tick;
    using GameLogic.Fight.MagicEffect;
    using Config;
    using ConcretEntity.Character;
    using InitData;
    using GameLogic.Common;
    using GameLogic.Fight.Attacker;
    using GameLogic.Scene.BattleScene;
    using GameLogic.Fight.Sufferer;
    using GameLogic.AI.CheckTarget;

    class CSBarrelAI : CSTranslateAI
    {
        GameEngine.Tick.CSTick m_tickDie;
        private string m_sDieEffextFx;
        /// <summary>
        /// Seconds after the last HP drop during which the barrel counts as being hit.
        /// </summary>
        private float m_fSufferTime = 1f;
        private float m_fLastSufferTime = -999f;
        private float m_fLastHp = -999f;
        /// <summary>
        /// Time the barrel last left the hurt pose. It stays at -999 while the barrel is in the
        /// pose, so the 0.5 s check in OnUpdate keeps passing.
        /// </summary>
        private float m_fLastStandeTime = -999f;
        private float m_fStandeTime = 0.5f;
        private Transform m_Repair;
        private CSTick m_tickRepair;
        private CSTick m_tickDoTaunt;
        private CSTick m_tickReleaseTaunt;
        private float m_tauntRange;
        private float m_fRepairNum;
        private float m_fRepairAdd;
        private float m_fRepairPrecent;
        private float m_fRepairTime;
        /// <summary>
        /// Percentage of max HP restored on each repair tick, recomputed whenever a repair cycle
        /// starts.
        /// </summary>
        private float m_fAllRepair;
        /// <summary>
        /// Repair ticks run in the current cycle; reset to 0 when the cycle ends or the barrel
        /// dies.
        /// </summary>
        private int m_uCurRepairCount;
        private int m_tauntCD;
        private int m_tauntingTime;
        /// <summary>
        /// Sufferers forced onto this barrel by the latest DoTaunt; ReleaseTaunt resets their
        /// targets and empties the list.
        /// </summary>
        private List<CSBaseSufferer> m_lstTauntedTarget;


        public CSBarrelAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_bReadyAttack = false;
            m_bCanMove = false;
            m_bTransAttack = true;
            m_bTransMove = true;
            m_fAllRepair = 0f;
            m_uCurRepairCount = 0;

            // Player and non-player barrels use different death effects.
            m_sDieEffextFx = m_attacker.f_bIsPlayer ? "Hero33_die" : "Hero33_die_h";

            m_tauntRange = CSBattleValueCfg.GetData("木桶嘲讽范围").f_fNum;
            m_tauntCD = CSBattleValueCfg.GetData("木桶嘲讽CD").f_uNum;
            m_tauntingTime = CSBattleValueCfg.GetData("木桶嘲讽持续时间").f_uNum;

            m_fRepairNum = CSSkillValueCfg.GetData("木桶恢复基数").f_fNum;
            m_fRepairAdd = CSSkillValueCfg.GetData("木桶恢复系数").f_fNum;
            m_fRepairPrecent = CSSkillValueCfg.GetData("木桶恢复触发百分比").f_fNum;
            m_fRepairTime = CSSkillValueCfg.GetData("木桶恢复时间").f_fNum;

            // The repair effect object exists only when the hero owns the skill; a null m_Repair
            // makes OnUpdate skip healing entirely.
            if (CSHeroSkillData.CheckIsHaveSkill(m_character.f_sSkillName, m_character.f_bIsPlayer))
            {
                m_Repair = CSPrefabMgr.CreateGameObject("Hero30Repair").transform;
                m_Repair.gameObject.SetActive(false);
            }

            // Starts the taunt cycle after m_tauntCD milliseconds; only OnDie unregisters this
            // tick.
            m_tickDoTaunt = CSBattleMgr.f_instance.RegisterTick(DoTaunt, m_tauntCD);
        }

        public override void OnUpdate()
        {

            bool bSufferIn = true;

            // On the first frame the comparison uses max HP, so a barrel that starts damaged is
            // treated as just hit.
            if (m_fLastHp < 0f)
                m_fLastHp = m_character.maxHP;

            if (m_fLastHp > m_character.curHP)
                m_fLastSufferTime = Time.time;

            m_fLastHp = m_character.curHP;

            if (Time.time - m_fLastSufferTime >= m_fSufferTime)
            {
                bSufferIn = false;
            }
            // Example: a hit at t=10, with the barrel out of the hurt pose for over 0.5 s. Every
            // frame until t=11 plays the looped Skill01 clip, stops movement and returns before
            // repair and base logic. At t=11 a stand window opens, and a new hit before t=11.5
            // only takes effect once 0.5 s of the window has passed.
            if (bSufferIn && Time.time - m_fLastStandeTime > m_fStandeTime)
            {
                m_character.PlayAni(EActionState.eAS_Skill01, true);
                m_character.DoStopMove();
                m_fLastStandeTime = -999f;
                return;
            }

            // Opens a new stand window on the first frame after the hurt pose ends.
            if (m_fLastStandeTime < 0)
                m_fLastStandeTime = Time.time;

            if(m_Repair != null)
            {
                float a = m_character.curHP;
                float b = m_character.maxHP;
                // Example: 30 of 200 HP gives 15; with a trigger of 20, a repair cycle starts.
                float curPrecent = a / b * 100;
                // The null check stops a running cycle from restarting. Once a cycle ends, the
                // next frame can start another if HP is still at or below the trigger.
                if(m_tickRepair == null && curPrecent <= m_fRepairPrecent)
                {
                    // Heal percent grows linearly with skill level: base 5, step 1 and level 3
                    // give 7 percent of max HP per tick.
                    m_fAllRepair = m_fRepairNum + (CSHeroSkillProperty.f_dicHeroSkillProperty[m_character.f_sModelName][1].f_uSkillLevel - 1) * m_fRepairAdd;
                    m_Repair.gameObject.SetActive(true);
                    // A 1000 ms tick. OnTickRepairHp counts its own calls and unregisters itself,
                    // so it relies on the tick repeating until then.
                    m_tickRepair = CSBattleMgr.f_instance.RegisterTick(OnTickRepairHp, 1000);
                }
				
                if(m_Repair.gameObject.activeSelf)
                {
                    m_Repair.position = m_character.f_position;
                }
            }

            base.OnUpdate();
        }

        void RepairHp()
        {
            // Example: 7 percent of a 200 max HP heals 14, clamped so current HP never exceeds
            // max.
            float repairDamage = m_fAllRepair * m_character.maxHP/ 100;
            m_character.f_Property.m_fCurHP = Mathf.Min(m_character.f_Property.m_fCurHP + repairDamage, m_character.f_Property.m_fMaxHP);
            m_character.RefreshHP(m_character.curHP, m_character.maxHP);
            m_uCurRepairCount++;
        }

        void OnTickRepairHp()
        {
            RepairHp();
            // m_fRepairTime acts as a tick count compared with the int counter: a value of 5 gives
            // five heals, about five seconds at the 1000 ms interval.
            if (m_uCurRepairCount >= m_fRepairTime)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickRepair);
                m_tickRepair = null;
                m_uCurRepairCount = 0;
                m_Repair.gameObject.SetActive(false);
            }
        }

        void ReleaseTaunt()
        {
            // Only characters have an AI to reset; other sufferers in the list are simply dropped
            // by Clear.
            foreach (CSBaseSufferer sufferer in m_lstTauntedTarget)
            {
                var character = sufferer as GameLogic.ConcretEntity.Character.CSCharacter;
                if (character != null)
                    character.f_AI.ResetTarget();
            }
            m_lstTauntedTarget.Clear();
            // Unregistering here makes each release fire once and lets the next DoTaunt schedule a
            // fresh one.
            if (m_tickReleaseTaunt != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickReleaseTaunt);
                m_tickReleaseTaunt = null;
            }
        }

        void DoTaunt()
        {
            // The list is replaced on every taunt, so a release only resets the targets found by
            // the latest taunt.
            m_lstTauntedTarget = CSCheckTarget.CheckSelfAroundTargets(m_attacker, m_tauntRange);
            foreach (CSBaseSufferer sufferer in m_lstTauntedTarget)
            {
                var character = sufferer as GameLogic.ConcretEntity.Character.CSCharacter;
                if (character != null)
                    character.f_AI.SetTarget(m_character);
            }
            // A release already pending is kept, so repeated taunts do not extend the taunt
            // duration.
            if (m_tickReleaseTaunt == null)
                m_tickReleaseTaunt = CSBattleMgr.f_instance.RegisterTick(ReleaseTaunt, m_tauntingTime);
         }

        protected override void ReadyAttack(GameLogic.ConcretEntity.Character.CSCharacter character)
        {
            // Cancels any pending move transition so only one of the two ticks is live. The attack
            // tick fires 100 ms before the close clip ends: a 0.8 s clip gives 700 ms.
            m_bCanMove = false;
            if (m_tickMove != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
                m_tickMove = null;
            }
            character.DoStopMove();
            m_character.PlayAnimation(EActionState.eAS_close, false);
            float clipLength = character.GetClipLength(EActionState.eAS_close);
            if (m_tickAttack == null)
                m_tickAttack = CSBattleMgr.f_instance.RegisterTick(OnTickAttack, (int)(clipLength * 1000f) - 100);

        }

        /// <summary>
        /// Mirror of ReadyAttack: cancels the attack tick, plays the open clip and schedules
        /// OnTickMove 100 ms before that clip ends.
        /// </summary>
        protected override void ReadyMove(GameLogic.ConcretEntity.Character.CSCharacter character)
        {
            m_bReadyAttack = false;
            if (m_tickAttack != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
                m_tickAttack = null;
            }
            character.DoStopMove();
            m_character.PlayAnimation(EActionState.eAS_open, false);
            float clipLength = character.GetClipLength(EActionState.eAS_open);
            if (m_tickMove == null)
                m_tickMove = CSBattleMgr.f_instance.RegisterTick(OnTickMove, (int)(clipLength * 1000f) - 100);
        }

        public override void OnDie()
        {
            base.OnDie();
            // Death stops the taunt cycle and any running repair, hiding the repair effect, before
            // scheduling the explosion at the end of the death clip.
            if (m_tickDoTaunt != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickDoTaunt);
                m_tickDoTaunt = null;
            }
            if (m_tickRepair != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickRepair);
                m_tickRepair = null;
                m_uCurRepairCount = 0;
                m_Repair.gameObject.SetActive(false);
            }
            int length = (int)(m_character.GetClipLength(EActionState.eAS_Die01) * 1000);
            m_tickDie = CSBattleMgr.f_instance.RegisterTick(DieBobm, length);
        }

        /// <summary>
        /// Spawns the death effect at the barrel's position with a per-model scale from config,
        /// then unregisters its tick so it fires once.
        /// </summary>
        void DieBobm()
        {
            float scale = CSResSoldierScaleCfg.GetData(m_character.GetModelName()).f_fHeroDieScale;
            CSEffectControler.CreateParticleEffect(m_sDieEffextFx, m_character.f_position, 1, scale, false, null, default(Quaternion), false, false, true, true);
            CSBattleMgr.f_instance.UnRegisterTick(m_tickDie);
        }

        /// <summary>
        /// Plays a fixed particle effect attached to the character's title object.
        /// </summary>
        public void ShowImmunization()
        {
            CSEffectControler.CreateParticleEffect("Mianyi", Vector3.zero, 3, 1, true, m_character.f_goTitle, default(Quaternion), false, false, false, true);
        }
    }
}
