/*
 * Gives this character a one-time split: on the first update with HP below half, it spawns two
 * extra soldiers beside itself with a particle effect, then the base AI runs as usual. In the
 * battle show field the clones are also registered with CSBattleShowMgr.
 */
using UnityEngine;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.AI;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Skill;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.Update;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.AI.CheckTarget;

namespace GameLogic.AI
{
    class CSNinjiaAI : CSBaseAttackerAI
    {

        CSCharacter m_character;
        bool bSkill1 = true;
        public CSNinjiaAI(CSBaseAttacker character) : base(character) 
        {
            m_character = character as CSCharacter;
        }

        public override void OnUpdate()
        {
                // bSkill1 is cleared even when the spawn is skipped for an immediate or skill
                // soldier, so the check fires at most once, e.g. at 900 of 2000 HP.
                if (bSkill1&&m_character.f_Property.m_fCurHP < m_character.f_Property.m_fMaxHP * 0.5f)
                {
                    if (m_character.f_bIsImmediately == false && m_character.f_IsSkillSoldier == false)
                    {
                        CSEffectControler.CreateParticleEffect("FenShen", m_character.f_position, 2, 1.5f);
                        Vector3 vPos = m_character.f_position + Vector3.forward;
                        // The first clone goes one unit forward unless that would pass the
                        // ground's upper width bound less one, in which case it goes back. The
                        // second clone checks the lower bound plus one the same way and otherwise
                        // goes back.
                        vPos = (m_character.f_position + Vector3.forward).x > CSTopRefreshSoldiers._GroundWidthMax - 1 ? (m_character.f_position + Vector3.back) : (m_character.f_position + Vector3.forward);

                        var obj1 = CSBattleMgr.f_instance.RecruitSoldiers("忍者", 1, vPos, m_character.f_bIsPlayer, false, false, false, false, 0, 0.9f, CSSceneMgr.f_sCurFieldId == "battleShow", false, true);
                        vPos = (m_character.f_position + Vector3.forward).x < CSTopRefreshSoldiers._GroundWidthMin + 1 ? (m_character.f_position + Vector3.forward) : (m_character.f_position + Vector3.back);

                        var obj2 = CSBattleMgr.f_instance.RecruitSoldiers("忍者", 1, vPos, m_character.f_bIsPlayer, false, false, false, false, 0, 0.9f, CSSceneMgr.f_sCurFieldId == "battleShow", false, true);

                        if (CSSceneMgr.f_sCurFieldId == "battleShow")
                        {
                            // Only the first entry of each recruit result is used, cast to
                            // CSCharacter.
                            CSBattleShowMgr.AddCharacter((CSCharacter)obj1[0]);
                            CSBattleShowMgr.AddCharacter((CSCharacter)obj2[0]);
                        }
                    }
                    bSkill1 = false;

                }



            base.OnUpdate();

        }
    }
}
