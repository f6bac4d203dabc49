/*
 * Runs the recall as two timed passes over the caster's own floor, sky and under lists, with
 * m_bIncome selecting the pass. Do loads the config and calls DoSKill, which switches the super
 * state off, spawns the first effect and a rise effect on each character, and schedules OnTick 500
 * ms later. OnTick creates a CSGankStopAIMOP mover for every character toward m_vecFinalPos and
 * schedules OnEndTick. The first OnEndTick moves m_vecFinalPos near the own fort, clears m_bIncome
 * and schedules OnTick again; the second resumes AI and may restore the super state. DoPress and
 * DoPutup do nothing.
 */
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.MagicOp.MOP;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.SuperMan;
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Pool;
using GameLogic.Fight.Attacker;
using GameEngine.Tick;
using GameLogic.ConcretEntity.Character;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    /// <summary>
    /// Recall skill: pulls the caster's whole team up and away, then redeploys it in front of its
    /// own fort.
    /// </summary>
    class CSPassiveGankPSOP : CSFunctionPassiveSkillOp
    {
        /// <summary>
        /// Caster whose f_ownTeam supplies the moved lists and fort position, and whose f_enemyTeam
        /// supplies the first effect's position.
        /// </summary>
        private CSBaseSufferer m_battler;
        /// <summary>
        /// The three lists are read once in DoSKill; both OnTick passes and the final AI resume
        /// iterate these same stored references.
        /// </summary>
        private List<CSBaseSufferer> m_lstFloorMembers;
        private List<CSBaseSufferer> m_lstSkyMembers;
        private List<CSBaseSufferer> m_lstUnderMembers;
        private GameObject m_goEffect;
        /// <summary>
        /// Pending OnTick registration; OnTick unregisters it and sets it to null.
        /// </summary>
        private CSTick m_tick;
        private CSTick m_tickEnd;
        /// <summary>
        /// Target handed to each mover; DoSKill sets it for the first pass and OnEndTick replaces
        /// it before the second OnTick.
        /// </summary>
        private Vector3 m_vecFinalPos;
        /// <summary>
        /// 是否是收信技能
        /// </summary>
        private bool m_bIncome = false;
        private CSHeroPassiveSkillDetailCfg m_detailCfg;
        /// <summary>
        /// 是否正在释放技能
        /// </summary>
        private bool m_bIsSkilling = false;

        public override void Do(CSBaseSufferer battler)
        {
            // A dead caster does nothing: no phase flag, config or effect is set.
            if (battler.f_bIsDie)
            {
                return;
            }
            // Two phases: the first, income pass hides the team; the second, set in OnEndTick,
            // redeploys it.
            m_bIncome = true;
            m_battler = battler;
            m_detailCfg = CSHeroPassiveSkillDetailCfg.GetData("英雄被动回城");
            DoSKill();
        }

        private void DoSKill()
        {
            // The super state stays off for the whole recall and is switched back on only at the
            // end of the second pass.
            CSSuperMan.ms_Instance.ChangeSuperState(false);
            m_bIsSkilling = true;
            CSSuperMan.ms_Instance.f_bIsEndSkill = false;
            Vector3 vec = m_battler.f_enemyTeam.f_vec3FortTopPos;
            // The effect plays at the caster's side front line, at the height of the enemy fort
            // top.
            float x = m_battler.f_bIsPlayer ? SCR_BattleCameraMove.f_instance.f_fPlayerFrontPosX : SCR_BattleCameraMove.f_instance.f_fEnemyFrontPosX;
            // Fixed height 3.5 and z offset +3 from the enemy fort top; x is then replaced by the
            // caster side's front line.
            vec.y = 3.5f;
            vec.z = vec.z + 3;
            vec.x = x;
            this.m_vecFinalPos = vec;
            m_lstFloorMembers = m_battler.f_ownTeam.f_lstFloorMembers;
            m_lstSkyMembers = m_battler.f_ownTeam.f_lstSkyMembers;
            m_lstUnderMembers = m_battler.f_ownTeam.f_lstUnderMembers;

            string particlename = m_detailCfg.f_sPrafabName;
            CSAudioMgr.PlaySound("技能特效");
            m_goEffect = CSEffectControler.CreateParticleEffect(particlename, vec, 8, 1);

            // Characters that are not CSCharacter are skipped by SetEffect, so they get no rise
            // effect and, in OnTick, no mover.
            SetEffect(m_lstFloorMembers);
            SetEffect(m_lstSkyMembers);
            SetEffect(m_lstUnderMembers);

            // Team members start moving 500 ms after the effect starts.
            m_tick = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(OnTick), 500);

            if (m_battler.f_bIsPlayer)
            {
                // The camera freezes only for the player side; OnEndTick resumes it in both
                // passes.
                SCR_BattleCameraMove.f_instance.SetCarameFeeeze(vec);
            }
        }

        public override void DoPress(string sHeroName)
        {

        }

        public override void DoPutup()
        {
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

        void OnTick()
        {
            SetCharacterPos(m_battler, m_lstFloorMembers);
            SetCharacterPos(m_battler, m_lstSkyMembers);
            SetCharacterPos(m_battler, m_lstUnderMembers);

            // End phase runs 600 ms after the movers are created.
            m_tickEnd = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(OnEndTick), 600);
            // Unregistering here makes each registration fire OnTick once.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
        }

        
        private void OnEndTick()
        {
            // OnEndTick also unregisters its own tick, so it runs once per OnTick.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickEnd);
            SCR_BattleCameraMove.f_instance.ResumCarameState();

            // The current pass's effect is despawned before the second one is created, so at most
            // one recall effect is alive.
            CSPoolManager.Despawn(m_goEffect);

            // After the first phase this switches to redeploy: a new effect 10 units ahead of the
            // own fort, then OnTick runs again.
            if (m_bIncome)
            {
                Vector3 vec = m_battler.f_ownTeam.f_vec3FortTopPos;
                vec.y = 3.5f;
                vec.z = vec.z + 3;
                if (m_battler.f_bIsPlayer)
                {
                    // The redeploy point is 10 units in front of the own fort: +X for the player,
                    // -X for the enemy.
                    vec.x = vec.x + 10f;
                }
                else
                {
                    vec.x = vec.x - 10f;
                }

                this.m_vecFinalPos = vec;

                string strPrefabName = GameLogic.Config.PassiveSkill.CSHeroPassiveSkillDetailCfg.GetData("英雄被动回城").f_sPrafabName;
                m_goEffect = CSEffectControler.CreateParticleEffect(strPrefabName, vec, 8, 1f);
                m_tick = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(OnTick), 600);

                if (m_battler.f_bIsPlayer)
                {
                    SCR_BattleCameraMove.f_instance.SetCarameFeeeze(vec);
                }
                // Cleared after scheduling, so the second OnTick builds movers in redeploy mode
                // and the next OnEndTick takes the else branch.
                m_bIncome = false;
            }
            else
            {
                ResetCharacterPos(m_battler, m_lstFloorMembers);
                ResetCharacterPos(m_battler, m_lstSkyMembers);
                ResetCharacterPos(m_battler, m_lstUnderMembers);
                
                
                // The super state is given back only when no other passive skill is still running.
                CSBaseAttacker SuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
                if (SuperMan != null)
                {
                    // m_bIsSkilling is cleared before the manager is asked whether any passive
                    // skill is still releasing, and only when the player team has a SuperMan.
                    m_bIsSkilling = false;
                    bool bIsSkilling = CSHeroPassiveSkillOpMgr.IsReleaseSkill();
                    if (!bIsSkilling)
                    {
                        CSSuperMan.ms_Instance.ChangeSuperState(true);
                        CSSuperMan.ms_Instance.f_bIsEndSkill = true;
                        CSSuperMan.ms_Instance.Clear();
                    }  
                }
            }
        }

        /// <summary>
        /// Builds one CSGankStopAIMOP per character; the object is not stored here and gets the
        /// current phase flag and target point.
        /// </summary>
        private void SetCharacterPos(CSBaseSufferer battler, List<CSBaseSufferer> lstBaseSuffer)
        {
            for (int i = 0; i < lstBaseSuffer.Count; i++)
            {
                CSCharacter character = lstBaseSuffer[i] as CSCharacter;
                if (character != null)
                {
                    // AI is stopped only when recalling; redeploying keeps the stand action
                    // without stopping the AI again.
                    if (m_bIncome) 
                    { 
                        character.StopAI();
                    }
                    character.DoActionState(EActionState.eAS_Stand01, false);
                    CSGankStopAIMOP passiveAI = new CSGankStopAIMOP(character, battler, this.m_vecFinalPos, m_bIncome);
                }
            }
        }

        private void ResetCharacterPos(CSBaseSufferer battler, List<CSBaseSufferer> lstBaseSuffer)
        {
            for (int i = 0; i < lstBaseSuffer.Count; i++)
            {
                CSCharacter character = lstBaseSuffer[i] as CSCharacter;
                // This method is only called after m_bIncome is cleared, so the flag check passes
                // for every character.
                if (character != null && !m_bIncome)
                {
                    CSBaseAttacker SuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
                    if (SuperMan != null)
                    {
                        // The player's SuperMan character is left without resumed AI.
                        if ((SuperMan as CSCharacter) != character)
                        {
                            character.ResumeAI(true);
                        }
                    }
                    else
                    {
                        character.ResumeAI(true);
                    }
                }
            }
        }

        /// <summary>
        /// The rise effect is scaled by the CSResSoldierScaleCfg model scale for the character's
        /// model name.
        /// </summary>
        private void SetEffect(List<CSBaseSufferer> lstBaseSuffer)
        {
            for (int i = 0; i < lstBaseSuffer.Count; i++)
            {
                CSCharacter character = lstBaseSuffer[i] as CSCharacter;
                if (character != null)
                {
                    CSEffectControler.CreateParticleEffect("HuiChengUp", character.f_position, 5,CSResSoldierScaleCfg.GetData(character.f_sModelName).modelScale);
                }
            }
        }
    }
}
