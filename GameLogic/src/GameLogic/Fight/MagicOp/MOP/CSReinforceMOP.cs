/*
 * Drops reinforcement soldiers onto the field, each built by an SCR_Reinforce component around a
 * model, optionally with a parachute on its head. Do adds the configured count to a pending
 * counter. When no spawn tick is running, it also picks one landing point near the front and
 * registers CreateSoldier. The tick then spawns one soldier per call until the counter reaches
 * zero. DoRefreshSolider instead spawns a single soldier at once from a supplied model and
 * position.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Magic;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using UnityEngine;
using GameLogic.Common;
using GameEngine.Tick;


namespace GameLogic.Fight.MagicOp.MOP
{
	/// <summary>
	/// 招兵操作
	/// </summary>
	internal class CSReinforceMOP : CSFunctionMagicOp
	{
        /// <summary>
        /// Soldiers still to spawn: Do adds to it and CreateSoldier subtracts one per call.
        /// </summary>
        private int uCount = 0;
        private GameObject m_goModel = null;
        private CSTick m_tick = null;
        private Vector3 m_vecBirthPos;
		private bool m_bPlayer = true;
        private string m_sHeroName = "";
        private float m_fBattlePosX;
        private bool m_bShowParachute;
        private bool m_bBatteryII;

		public override void Do(CSBaseSufferer battler)
		{
            // Adding rather than assigning lets a cast during a running tick extend that run
            // instead of starting a second tick.
            uCount += CSSkillValueCfg.GetData("招兵技能兵种数量").num;
			m_bPlayer = battler.f_bIsPlayer;

            if (m_tick == null && uCount > 0)
            {
                m_fBattlePosX = GetBattlePosX();

                // The landing point is picked once per tick run and shared by every soldier in it.
                // X is within 1 unit of the front line, height is fixed at 7, and Z is between
                // -1.6 and 6.5.
                float battlePosZ = Random.Range(-1.6f, 6.5f);
                float battlePosX = Random.Range(m_fBattlePosX - 1f, m_fBattlePosX + 1f);
                m_vecBirthPos = new Vector3(battlePosX, 7f, battlePosZ);
                m_tick = CSBattleMgr.f_instance.RegisterTick(CreateSoldier, 100);
            }
		}

        public void DoRefreshSolider(GameObject goModel, Vector3 BirthPos, bool bPlayer = true, bool bShowParachute = true, 
                                     string sSoldierName = "", bool bBatteryII = false)
        {
            // This forces exactly one spawn, so CreateSoldier brings the counter to zero. If a Do
            // tick is running, that zero also unregisters it.
            uCount = 1;
            m_bPlayer = bPlayer;
            m_vecBirthPos = BirthPos;
            m_goModel = goModel;
            m_bShowParachute = bShowParachute;
            m_sHeroName = sSoldierName;
            m_bBatteryII = bBatteryII;

            CreateSoldier();
        }

        private void CreateSoldier()
        {
            GameObject goModel = m_goModel;
            GameObject goParachute = null;

            CSResSoldierScaleCfg resSoldierScale = CSResSoldierScaleCfg.GetData(m_sHeroName);
            if (m_bShowParachute)
            {
                goParachute = CSPrefabMgr.CreateGameObject("Parachute");

                // The parachute is parented to the first child named Head. If none is found, the
                // parent is null and the parachute stays at the scene root at local offset 0.4 up.
                goParachute.transform.parent = GetHeadTransform(goModel);
                float vecScaleX = resSoldierScale.modelScale;
                goParachute.transform.localScale = Vector3.one;
                goParachute.transform.localPosition = 0.4f * Vector3.up;
            }

            SCR_Reinforce scr = CSPrefabMgr.CreateGameObject("CallSoldierObj").AddComponent<SCR_Reinforce>();
            scr.bShowParachute = m_bShowParachute;
            scr.m_Parachute = goParachute;
            scr.sHeroName = m_sHeroName;
            scr.m_Model = goModel;
            goModel.transform.position = m_vecBirthPos;
            scr.Init(false, m_bPlayer, m_bBatteryII);

            uCount--;

            // When the last pending soldier is out, the tick stops and the front line X is
            // cleared, so the next Do recomputes it.
            if (uCount == 0 && m_tick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
                m_tick = null;
                m_fBattlePosX = 0f;
            }
        }

        private Transform GetHeadTransform(GameObject goObj)
        {
            // GetComponentsInChildren includes the root and every descendant. The loop therefore
            // finds the first child named Head at any depth, scanning parents in hierarchy order.
            Transform[] tsChild = m_goModel.GetComponentsInChildren<Transform>();
            foreach (Transform model in tsChild)
            {
                for (int i = 0; i < model.childCount; i++)
                {
                    GameObject tsChild1 = model.GetChild(i).gameObject;
                    if (tsChild1.name == "Head")
                    {
                        return tsChild1.transform;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the X of the character with the greatest attack range among the chosen team's
        /// floor and under members, skipping non-characters and those inside the wall. Ties keep
        /// the first one found. With no candidate it falls back to one unit past the other team's
        /// fort edge, or to 0 if that fort is null.
        /// </summary>
        private float GetBattlePosX()
        {
            List<List<CSBaseSufferer>> lstMembers = new List<List<CSBaseSufferer>>();

            // For a player caster, members come from the enemy team and the fallback fort from the
            // player team; the reverse holds for an enemy caster.
            CSTeam myTeam = m_bPlayer ? CSBattleMgr.f_instance.f_enemyTeam : CSBattleMgr.f_instance.f_playerTeam;
            CSTeam yourTeam = m_bPlayer ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam;

            List<CSBaseSufferer> lstFloorMembers = myTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstUnderMembers = myTeam.f_lstUnderMembers;
            lstMembers.Add(lstFloorMembers);
            lstMembers.Add(lstUnderMembers);
            // MinValue marks no candidate yet, and any finite attack range beats fBattlePre on the
            // first eligible character.
            float fBattlePosX = float.MinValue;
            float fBattlePre = float.MinValue;
            for (int i = 0; i < lstMembers.Count; ++i)
            {
                for (int j = 0; j < lstMembers[i].Count; ++j)
                {
                    CSCharacter character = lstMembers[i][j] as CSCharacter;
                    if (character == null)
                    {
                        continue;
                    }
                    if (character.f_bInsideOfWall)
                    {
                        continue;
                    }
                    
                    if (character.attackRange > fBattlePre)
                    {
                        fBattlePre = character.attackRange;
                        fBattlePosX = character.f_position.x;
                    }
                }
            }

            if (fBattlePosX == float.MinValue)
            {
                CSFort yourFort = yourTeam.f_fort;

                if (yourFort == null)
                {
                    return 0f;
                }
                // For example, a fort at X 10 with radius 2 gives 13.
                fBattlePosX = yourFort.f_position.x + yourFort.f_fRadius + 1.0f;
            }

            return fBattlePosX;
        }
	}
}
