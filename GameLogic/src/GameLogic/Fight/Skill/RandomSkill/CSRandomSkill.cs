/*
 * A configurable skill: its cooldown, trigger probability, duration, repeat interval, start and
 * end triggers and effect units are all read from CSHeroSkillRandomLibraryCfg by skill name.
 * DoSkill is the entry point: while the skill is active it checks only the end trigger, and
 * otherwise it checks cooldown, the start trigger and a random roll. OnSkillBegin applies the
 * start units and registers battle ticks for repeats, automatic end and cooldown; OnSkillEnd
 * removes the repeat and end ticks and applies the end units. m_bHasDoneSkill marks a running cast
 * and limits once-only units to its first application.
 */
using System.Collections.Generic;
using GameEngine.Tick;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config.HeroSkillRandom;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Skill.Framework;
using GameLogic.Fight.Skill.Framework.SkillTrigger;
using GameLogic.Fight.Skill.RandomSkill.SkillUnit;
using GameLogic.Scene.BattleScene;
using UnityEngine;

namespace GameLogic.Fight.Skill.RandomSkill
{
    internal class CSRandomSkill : CSBaseSkill
    {
        /// <summary>
        /// Both lists stay null when the config has no units of that kind; the Do methods check for
        /// null before iterating.
        /// </summary>
        List<CSBaseSkillUnit> m_lstSkillBeginUnit;
        List<CSBaseSkillUnit> m_lstSkillEndUnit;
        public CSRandomSkill(CSBaseAttacker attacker, string name, ESkillType eSkillType)
            : base(attacker, name, eSkillType)
        {
            m_uCDTime = CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_uCDTime;
            m_fTriggerProbability = CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_fTriggerProbability;
            m_uDurationTime = CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_uSkillDurationTime;
            // A "无" condition yields a null trigger. A null start trigger means DoSkill never
            // starts the skill, and a null end trigger means the skill ends only through its
            // duration tick.
            m_beginSkillTrigger = CSSkillTriggerFactory.Create(this, m_attacker,
                CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_sBeginCondition,
                CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_fBeginValue);
            m_endSkillTrigger = CSSkillTriggerFactory.Create(this, m_attacker,
                CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_sEndCondition,
                CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_fEndValue);
            m_uIntervalTime = CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_uIntervalTime;
            CreateSkillUnitList();
        }
        private void CreateSkillUnitList()
        {
            if (CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_dicSkillBeginUnit.Count > 0)
            {
                m_lstSkillBeginUnit = new List<CSBaseSkillUnit>();
                // Each dictionary key is a unit type for CSSkillUnitFactory and its value holds
                // that unit's settings; units run in the dictionary's key enumeration order.
                foreach (string key in CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_dicSkillBeginUnit.Keys)
                {
                    Dictionary<string, string> data = CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_dicSkillBeginUnit[key];
                    m_lstSkillBeginUnit.Add(CSSkillUnitFactory.Create(this, key, data));
                }
            }

            if (CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_dicSkillEndUnit.Count > 0)
            {
                m_lstSkillEndUnit = new List<CSBaseSkillUnit>();
                foreach (string key in CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_dicSkillEndUnit.Keys)
                {
                    Dictionary<string, string> data = CSHeroSkillRandomLibraryCfg.GetData(m_sName).f_dicSkillEndUnit[key];
                    m_lstSkillEndUnit.Add(CSSkillUnitFactory.Create(this, key, data));
                }
            }
        }
        protected override void OnSkillEnd()
        {
            // Ending removes the repeat and auto-end ticks so neither fires again, while the
            // cooldown tick is left running.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickInterval);
            m_tickInterval = null;
            CSBattleMgr.f_instance.UnRegisterTick(m_tickAutoEnd);
            m_tickAutoEnd = null;
            DoSkillEndUnit();
            // Cleared after the end units run, so the next cast's first DoSkillBeginUnit call
            // applies once-only units again.
            m_bHasDoneSkill = false;
            m_attacker.f_AttackRule.OnSkillEnd(m_sName, m_eSkillType);
        }
        protected override bool OnSkillBegin()
        {
            m_attacker.f_AttackRule.OnSkillBegin(m_sName, m_eSkillType);
            DoSkillBeginUnit();
            if (m_uIntervalTime > 0)
            {
                m_tickInterval = CSBattleMgr.f_instance.RegisterTick(DoSkillBeginUnit, m_uIntervalTime);
            }

            m_tickAutoEnd = CSBattleMgr.f_instance.RegisterTick(OnSkillEnd, m_uDurationTime);
            // A recast may come while the last cooldown tick still runs; it is replaced, not leaked.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickCD);
            m_tickCD = CSBattleMgr.f_instance.RegisterTick(EndCD, m_uCDTime);
            // Set last on purpose: the DoSkillBeginUnit call above saw false and applied every
            // unit, while later interval calls see true and skip once-only units.
            m_bHasDoneSkill = true;

            return true;
        }
        void EndCD()
        {
            CSBattleMgr.f_instance.UnRegisterTick(m_tickCD);
            m_tickCD = null;
        }
        void DoSkillEndUnit()
        {
            if (m_lstSkillEndUnit == null)
            {
                return;
            }
            for (int idx = 0; idx < m_lstSkillEndUnit.Count; idx++)
            {
                CSBaseSkillUnit unit = m_lstSkillEndUnit[idx];
                unit.Do(this, m_attacker);
            }
        }
        void DoSkillBeginUnit()
        {
            if (m_lstSkillBeginUnit == null)
            {
                return;
            }
            for (int idx = 0; idx < m_lstSkillBeginUnit.Count; idx++)
            {
                CSBaseSkillUnit unit = m_lstSkillBeginUnit[idx];
                // Example: with unit A (once) and unit B (repeat) and a nonzero interval, the
                // first call applies A and B, and each interval call applies only B.
                if (!m_bHasDoneSkill || !unit.f_bIsOnce)
                {
                    unit.Do(this, m_attacker);
                }
            }
        }

        private bool CheckTriggerProbability()
        {
            if (m_fTriggerProbability == 100)
            {
                return true;
            }
            // Unity's integer Random.Range excludes the upper bound, so the roll is 1 to 99. A
            // probability of 30 passes on rolls 1 to 30, which is 30 of 99 outcomes.
            float random = Random.Range(1, 100);
            if (random <= m_fTriggerProbability)
            {
                return true;
            }
            return false;
        }
        public override bool DoSkill()
        {
            if (m_tickAutoEnd != null)                               //表示技能处于生效状态
            {
                if (m_endSkillTrigger != null && m_endSkillTrigger.CanTrigger())  //检查技能的触发条件，如果条件满足，则触发技能的结束状态
                {
                    // When the end trigger holds, the skill ends and the same call goes on to the
                    // cooldown and start checks, so it may start again at once.
                    OnSkillEnd();
                }
                else
                {
                    return false;
                }
            }

            if (m_tickCD != null && m_bHasDoneSkill) //如果处于技能CD之中，则技能无法生效
            {
                return false;
            }

            // DoSkill returns true only when OnSkillBegin runs; every other path returns false.
            if (m_beginSkillTrigger != null && m_beginSkillTrigger.CanTrigger())   //检查技能触发条件，如果触发条件判断失败，则技能无法生效
            {
                if (!CheckTriggerProbability())
                {
                    return false;
                }

                return OnSkillBegin();
            }
            else
            {
                return false;
            }
        }
    }
}
