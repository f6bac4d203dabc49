/*
 * Fires the sector shock wave and manages its aiming prompt. DoPress creates and starts a
 * CSSectorWavePrompt, DoPutup ends and drops it, and Do unregisters any prompt that is still held
 * after firing. Do switches the super state on, loads the value config and calls DoSkill. DoSkill
 * hands the value config, the enemy team, this op and the Skill03 clip length to a new
 * CSSectorPassive, then plays the Skill03 action; a dead or non-CSCharacter caster only clears
 * m_bIsSkilling.
 */
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Config.PassiveSkill;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.MagicOp;
using GameLogic.Fight.Sufferer;
using GameLogic.SuperMan;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Config;
using UnityEngine;
using GameLogic.Common.Audio;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    /// <summary>
    /// Sector shock wave skill: faces the hero right, plays Skill03 held on its last frame, and
    /// fires a sector passive timed to that clip.
    /// </summary>
    internal class CSPassiveSectorWavePSOP : CSFunctionPassiveSkillOp
    {
        private CSBaseSufferer m_battler;
        private CSSectorWavePrompt m_csSectorWave;
        /// <summary>
        /// Loaded in Do and again in DoSkill with the same key before CSSectorPassive receives it.
        /// </summary>
        private CSHeroPassiveSKillValueCfg m_valuecfg;
        private CSHeroPassiveSkillDetailCfg m_detailCfg;
        /// <summary>
        /// 是否正在释放技能
        /// </summary>
        private bool m_bIsSkilling = false;

        public override void Do(CSBaseSufferer battler)
        {
            CSSuperMan.ms_Instance.ChangeSuperState(true);
            m_battler = battler;
            m_valuecfg = CSHeroPassiveSKillValueCfg.GetData("英雄被动扇形冲击波");
            m_detailCfg = CSHeroPassiveSkillDetailCfg.GetData("英雄被动扇形冲击波");
            DoSkill();
            // Any aiming prompt from DoPress is unregistered once the skill has fired.
            if (m_csSectorWave != null)
            {
                m_csSectorWave.UnRegister();
            }
        }

        private void DoSkill()
        {
            // Set before the liveness check and cleared in the else branch, so a failed cast never
            // leaves the skill marked as running.
            m_bIsSkilling = true;
            m_valuecfg = CSHeroPassiveSKillValueCfg.GetData("英雄被动扇形冲击波");
            CSCharacter character = m_battler as CSCharacter;
            if (character != null && !character.f_bIsDie)
            {
                // The Skill03 clip length is passed to CSSectorPassive so the sector is timed to
                // the animation that plays next.
                float fSkill03Time = character.GetClipLength(EActionState.eAS_Skill03);
                new CSSectorPassive(m_valuecfg, m_battler, m_battler.f_enemyTeam, this, fSkill03Time);
                // The hero faces +X whichever side it is on.
                character.f_quaRotation = Quaternion.LookRotation(Vector3.right);
                new CSPassiveSkillAction(character, EActionState.eAS_Skill03, true);
            }
            else
            {
                m_bIsSkilling = false;
            }
        }

        public override void DoPress(string sHeroName)
        {
            // Each press creates a new prompt; DoPutup drops it.
            m_csSectorWave = new CSSectorWavePrompt();
            m_csSectorWave.DoPress(sHeroName);          
        }

        public override void DoPutup()
        {
            if (m_csSectorWave != null)
            {
                m_csSectorWave.DoPutup();
                // Setting it to null stops Do from unregistering a prompt that DoPutup has already
                // ended.
                m_csSectorWave = null;
            }
        }
        public override bool f_bIsSkilling
        {
            set
            {
                m_bIsSkilling = value;
            }
            get
            {
                return m_bIsSkilling;
            }
        }
    }
}
