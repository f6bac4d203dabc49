/*
 * Runs the hand-off from the battle start prompt to live combat. Show restores time scale and
 * shows the task goal for the current field. DestroyTips prepares the arms button panel and
 * schedules BattleStart after a delay, which is longer on the OneVSSeven field. BattleStart shows
 * forts, enables fight controls, starts enemy refreshes and MP recovery, and pushes both
 * population counters to the UI. It then begins survival or field-specific logic. Despawn returns
 * the pooled prompt object, if one is held.
 */
using GameEngine.Pool;
using GameEngine.Tick;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Magic;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.UI.Demo2Scene.Fort;
using UnityEngine;
using GameLogic.Framework;


namespace GameLogic.Scene.BattleScene
{
	/// <summary>
	/// 开战提示
	/// </summary>
    internal class CSBattleStartTips
    {
        private GameObject m_goUIBattleStart = null;
		private CSTick m_tickBattleStart = null;

        public void Reset()
        {
            Despawn();
        }

        public void DestroyTips()
        {
            CSDll2Unity.InitArmsBtnPanel();

            // The handle is kept so BattleStart can unregister the tick after its first call,
            // making it fire once.
            m_tickBattleStart = CSBattleMgr.f_instance.RegisterTick(BattleStart, 1000);
            if (CSSceneMgr.f_sCurFieldId == "OneVSSeven")
            {
                OneVSSevenShowMp();
            }
        }

        private void OneVSSevenShowMp()
        {
            // On this field the 1000 tick is replaced by a 5000 one before the MP display call, so
            // the start waits longer.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickBattleStart);
            m_tickBattleStart = null;

            m_tickBattleStart = CSBattleMgr.f_instance.RegisterTick(BattleStart, 5000);

            SCR_SetCurMagicValue.f_instance.OneVSSevenShowMp();
        }

        private void BattleStart()
        {
            CSBattleMgr.f_instance.ShowFort();

			// Unregistering inside the callback turns the repeating tick into a one-shot.
			CSBattleMgr.f_instance.UnRegisterTick(m_tickBattleStart);

	       SCR_BattleScene.m_scrBattleStartEffect.PrologueGuide();

            // 开始操作按钮可以使用
            CSDll2Unity.OnBattleStart();
            CSDll2Unity.ShowAutoFightBtn();

            SCR_EnemyBattleSoldiersMgr.f_instance.Init();

            CSRefreshSoldiersMgr.instance.StartEnemyRefreshSoliders();

            CSBattleMgr.f_instance.f_playerTeam.f_fort.StartRecoverMp();
            if (CSBattleMgr.f_instance.f_enemyTeam.f_fort != null)
            {
                CSBattleMgr.f_instance.f_enemyTeam.f_fort.StartRecoverMp();
            }

            Despawn();

            CSFort playerFort = CSBattleMgr.f_instance.f_playerTeam.f_fort;
            CSBaseAttacker enemyFort;
            // Without an enemy fort, the boss's team supplies the enemy population figures.
            if (CSBattleMgr.f_instance.f_enemyTeam.f_fort == null)
            {
                enemyFort = CSBattleMgr.f_instance.f_enemyTeam.f_Boss;
            }
            else
            {
                enemyFort = CSBattleMgr.f_instance.f_enemyTeam.f_fort;
            }

            // Each side gets its team's current population, f_bMaxGatherNum and that side's
            // population limit from the current field's config.
            CSDll2Unity.SetPopulation(true, playerFort.f_ownTeam.f_uCurPopulation, playerFort.f_ownTeam.f_bMaxGatherNum, CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit);
            CSDll2Unity.SetPopulation(false, enemyFort.f_ownTeam.f_uCurPopulation, enemyFort.f_ownTeam.f_bMaxGatherNum, CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uEmenyPopulationLimit);

            CSBattleMgr.f_instance.SetRest(false, false, false);

			CSPVPMgr.SetPVPAutoFish();

			// GameStart runs only when a survival task is flagged and an instance exists.
			if (CSTaskGoalStar.ms_bSurvivalTask && CSTaskGoalStar.f_instance != null)
			{
				CSTaskGoalStar.f_instance.GameStart();
			}

            if (CSSceneMgr.f_sCurFieldId == "OneVSSeven")
            {
                CSBattleStartRefreshSoldier.BattleStartRefreshSoldier(CSSceneMgr.f_sCurFieldId);
            }
        }

        public void PrologueGuideEnd()
        {
            // Restores normal game speed and clears soldier cooldowns.
            SCR_GameMain.SetTimeScale(1.0f);
            CSDll2Unity.ClearSoldierCD();
        }

        public void Show(float fTime = 1.0f)
        {
            SCR_GameMain.SetTimeScale(1.0f);

			TriggerTaskGoal();
        }


		private void TriggerTaskGoal()
		{
			string sFieldId = CSSceneMgr.f_sCurFieldId;
			// Field ids containing one of these markers share the task goal entry named by the
			// marker. Checks run in order, so the first match wins; for example, "threeMinutes_2"
			// becomes "threeMinutes".
			if (sFieldId.Contains("threeMinutes"))
			{
				sFieldId = "threeMinutes";
			}
            else if (sFieldId.Contains("NewGamingType"))
            {
                sFieldId = "NewGamingType";
            }
            else if (sFieldId.Contains("FightGoldHill"))
            {
                sFieldId = "FightGoldHill";
            }

            if (CSBattleTaskGaolCfg.HasTaskGoal(sFieldId))
            {
                CSTaskGoalStar.ShowTaskGoal(true, sFieldId);
            }
            else
            {
                // Without a task goal, the panel is hidden and ShowDown(false) is called on the
                // scene object.
                CSTaskGoalStar.ShowTaskGoal(false, sFieldId);
                SCR_Demo2SceneObj.f_instance.ShowDown(false);
            }
		}

        /// <summary>
        /// Nulling the field after despawning makes a second call, from Reset or BattleStart, do
        /// nothing.
        /// </summary>
        private void Despawn()
        {
            if (m_goUIBattleStart != null)
            {
                CSPoolManager.Despawn(m_goUIBattleStart);
                m_goUIBattleStart = null;
            }
        }
    }
}
