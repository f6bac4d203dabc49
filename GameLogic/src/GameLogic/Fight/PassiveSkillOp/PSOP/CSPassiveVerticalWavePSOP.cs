/*
 * Launches the vertical shock-wave passive skill and tracks whether it is still running. Do reads
 * the value and detail config under one fixed key and spawns a CSShockWavePassiveSkill ahead of
 * the battler. It plays a celebrate action if the battler is a living character, then marks the
 * skill as running. The wave keeps this op and clears f_bIsSkilling through the setter when it
 * ends. DoPress and DoPutup drive a CSVerticalWavePrompt that shows the aiming lines while the
 * skill button is held.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    class CSPassiveVerticalWavePSOP : CSFunctionPassiveSkillOp
    {
        private CSBaseSufferer m_battler;
        //方向引导
        private CSVerticalWavePrompt m_prompt;
        //是否正在释放技能
        private bool m_bIsSkilling;

        /// <summary>
        /// 技能实现函数
        /// </summary>
        public override void Do(CSBaseSufferer battler)
        {
            m_battler = battler;

            CSHeroPassiveSKillValueCfg valueCfg = CSHeroPassiveSKillValueCfg.GetData("英雄被动纵向冲击波");
            CSHeroPassiveSkillDetailCfg detailCfg = CSHeroPassiveSkillDetailCfg.GetData("英雄被动纵向冲击波");
            // The spawn x is the battler's x plus the configured attack range, with z fixed at 3;
            // for example, a battler at x=2 with attack range 5 gives x=7, which the wave then
            // shifts back by its bullet radius.
            Vector3 effectPos = new Vector3(battler.f_position.x + valueCfg.f_fAttackRange, m_battler.f_position.y, 3);
            string sPrafaname = detailCfg.f_sPrafabName;
            // The wave registers itself for updates in its constructor, so no reference to it is
            // kept here.
            new CSShockWavePassiveSkill(effectPos, battler.f_enemyTeam, valueCfg, sPrafaname, this);

            CSCharacter cha = m_battler as CSCharacter;
            if (cha != null)
            {
                if (cha.f_bIsDie == false)
                {
                    new CSPassiveSkillAction(cha, EActionState.eAs_Celebrate, true);
                }
            }
            // The flag is set only after the wave is created; the wave resets it to false through
            // f_bIsSkilling once its time runs out.
            m_bIsSkilling = true;
        }

        //按下技能提示
        public override void DoPress(string sHeroName)
        {
            m_prompt = new CSVerticalWavePrompt();
            m_prompt.DoPress(sHeroName);
        }

        //放开技能提示
        public override void DoPutup()
        {
            // This guard covers a release with no earlier press.
            if (m_prompt != null)
                m_prompt.DoPutup();
        }

        public override bool f_bIsSkilling
        {
            get
            {
                return m_bIsSkilling;
            }
            set
            {
                m_bIsSkilling = value;
            }
        }
    }
}
