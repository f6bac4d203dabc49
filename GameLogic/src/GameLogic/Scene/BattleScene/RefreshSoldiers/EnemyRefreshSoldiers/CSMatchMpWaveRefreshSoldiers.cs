/*
 * Runs the type-2 refresh configs of a field as an ordered chain of waves; each wave reuses the
 * base MP roster calculation but spawns with its own wave index. InitMatchMpWaveRefreshSolider
 * builds the waves from last to first so each holds a link to its successor, and
 * StartRefreshSolider arms only wave 0. When a wave spawns, RefreshSoliderEnd starts the next
 * wave's timer and the shared ms_uWaveIndex points at that next wave. A wave can be pulled forward
 * early through RefreshNextWaveSoliders whenever the enemy population is below a configured
 * minimum. This happens either on a soldier death or from a two-second check on fields whose id
 * contains threeMinutes.
 */
#region

using System.Collections.Generic;
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;
using UnityEngine;

#endregion

namespace GameLogic.Scene.BattleScene.RefreshSoldiers.EnemyRefreshSoldiers
{
    internal class CSMatchMpWaveRefreshSoldiers : CSMatchMpRefreshSoldiers
    {
        /// <summary>
        /// Waves keyed by index from 0; wave 0 runs first.
        /// </summary>
        private static Dictionary<int, CSMatchMpWaveRefreshSoldiers> ms_dictRefreshSolider;

        /// <summary>
        /// Index of the next wave to pull forward. It is set to the spawned wave's index plus one
        /// and reset to 0 by each constructor.
        /// </summary>
        private static int ms_uWaveIndex;
        private CSMatchMpWaveRefreshSoldiers m_nextWaveSoliders;
        /// <summary>
        /// Shared by all waves, so at most one population check is pending; OnSoliderDie skips its
        /// own check while one is.
        /// </summary>
        private static CSTick m_tickCheckNextWave = null;
        private CSTick m_tickShowBtn;
        private float m_fShowBtnTime;
        private int m_uWaveIndex;
        private bool m_bHaveNextWaveSolider;

        private CSMatchMpWaveRefreshSoldiers(CSMatchMpRefreshSoliderCfg soliderCfg, CSMatchMpWaveRefreshSoldiers nextSolider, int uWaveIndex)
            : base(soliderCfg)
        {
            m_fShowBtnTime = soliderCfg.f_fWaveBtnTime;
            m_nextWaveSoliders = nextSolider;
            // False only for the last wave, which is built first and has no successor.
            m_bHaveNextWaveSolider = !(m_nextWaveSoliders == null);
            m_uWaveIndex = uWaveIndex;
            ms_uWaveIndex = 0;
        }

        public override void OnStartRefreshSolider()
        {
            base.OnStartRefreshSolider();
        }

        /// <summary>
        /// Also cancels the button tick.
        /// </summary>
        public override void OnStopRefreshSolider()
        {
            base.OnStopRefreshSolider();
            if (m_tickShowBtn != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickShowBtn);
            }
        }

        /// <summary>
        /// Spawns this wave now unless it has already spawned. OnRefreshTick cancels the pending
        /// timed refresh first, so the wave does not spawn a second time when its delay runs out.
        /// </summary>
        public void RefreshSolider()
        {
            if (m_bRefrshFinish)
            {
                return;
            }
            OnRefreshTick();
            if (m_fShowBtnTime > 0 && m_tickShowBtn != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickShowBtn);
            }
            CSDll2Unity.HideNextWaveBtn(m_uWaveIndex);
        }

        /// <summary>
        /// Unlike the base, units are recruited with this wave's index and no hero warning sign is
        /// shown.
        /// </summary>
        protected override void OnRefreshSolider()
        {
            foreach (var varSoliderCount in m_dictSoliderCount)
            {
                var varKey = varSoliderCount.Key;
                var varValue = varSoliderCount.Value;
                var cfg = CSSoldierCfg.GetData(varKey);
                varValue *= cfg.f_uRefreshNum;
                var uCreateX = SCR_BattleCameraMove.f_instance.f_CameraPosition.x + 5;
                var v3CreatePos = new Vector3(uCreateX, 3, 9);
                for (var i = 0; i < varValue; i++)
                {
                    CSParabolicRefreshSoldiers.RecruitSoldiersWaveIndex(varKey, v3CreatePos, true, m_uWaveIndex, false);
                }
            }
            // Advances the shared pointer before RefreshSoliderEnd arms the next wave, so a later
            // population check targets that wave.
            ms_uWaveIndex = m_uWaveIndex+1;
            RefreshSoliderEnd();
            // On these fields, a fresh check two seconds later, replacing any pending one, may
            // pull the next wave in early.
            if (CSSceneMgr.f_sCurFieldId.Contains("threeMinutes"))
            {
                if (m_tickCheckNextWave != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickCheckNextWave);
                }
                m_tickCheckNextWave = CSBattleMgr.f_instance.RegisterTick(OnTickCheckNextWave, 2000);
            }
        }

        /// <summary>
        /// Population check: unregisters itself, then brings the wave at ms_uWaveIndex forward if
        /// the enemy team's current population is below the configured minimum. An index past the
        /// last wave finds no entry and does nothing.
        /// </summary>
        private void OnTickCheckNextWave()
        {
            if (m_tickCheckNextWave != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickCheckNextWave);
                m_tickCheckNextWave = null;
            }
            var uMinLimit = CSActivitiesValueCfg.GetData("限时杀敌最小人口数").f_uNum;
            var currentLimit = CSBattleMgr.f_instance.f_enemyTeam.f_uCurPopulation;
            if (currentLimit < uMinLimit)
            {
                RefreshNextWaveSoliders(ms_uWaveIndex);
            }
        }

        /// <summary>
        /// Hides this wave's button and starts the successor's timer, which counts its own refresh
        /// delay from now.
        /// </summary>
        protected override void RefreshSoliderEnd()
        {
            CSDll2Unity.HideNextWaveBtn(m_uWaveIndex);
            if (m_bHaveNextWaveSolider)
            {
                m_nextWaveSoliders.OnStartRefreshSolider();
            }
        }

        public void RefreshNextWaveSoliders()
        {
            if (m_bHaveNextWaveSolider)
            {
                m_nextWaveSoliders.RefreshSolider();
            }
        }

        /// <summary>
        /// Death-driven version of the same population check; it runs only while no timed check is
        /// pending.
        /// </summary>
        public void OnSoliderDie()
        {
            if (m_tickCheckNextWave == null)
            {
                var uMinLimit = CSActivitiesValueCfg.GetData("限时杀敌最小人口数").f_uNum;
                var currentLimit = CSBattleMgr.f_instance.f_enemyTeam.f_uCurPopulation;
                if (currentLimit < uMinLimit)
                {
                    RefreshNextWaveSoliders(ms_uWaveIndex);
                }
            }
        }

        /// <summary>
        /// Unregisters its tick and passes this wave's index, button time and roster to the
        /// next-wave display.
        /// </summary>
        private void OnTickShowBtn()
        {
            if (m_tickShowBtn != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickShowBtn);
            }
            CSDll2Unity.NextWaveSoldiers(m_uWaveIndex, m_fShowBtnTime, m_dictSoliderCount);
        }

        /// <summary>
        /// Configs are walked backwards so each new wave can take the one built just before it as
        /// its successor. For example, three configs give wave 2 with no successor, then wave 1
        /// linked to 2, then wave 0 linked to 1.
        /// </summary>
        public static void InitMatchMpWaveRefreshSolider(string sFieldId)
        {
            if (ms_dictRefreshSolider == null)
            {
                ms_dictRefreshSolider = new Dictionary<int, CSMatchMpWaveRefreshSoldiers>();
            }
            else
            {
                ms_dictRefreshSolider.Clear();
            }
            var sRefreshSoliderType = CSBattlefieldSceneCfg.GetData(sFieldId).f_sRefreshSoldierType;
            var arrRis = CSMatchMpRefreshSoliderCfg.GetDataByType(sRefreshSoliderType, 2);
            if (arrRis == null)
            {
                return;
            }
            CSMatchMpWaveRefreshSoldiers nextSolider = null;
            for (var i = arrRis.Count - 1; i >= 0; i--)
            {
                var matchMpRefreshSolider = new CSMatchMpWaveRefreshSoldiers(arrRis[i], nextSolider, i);
                ms_dictRefreshSolider[i] = matchMpRefreshSolider;
                nextSolider = matchMpRefreshSolider;
            }
        }

        public static void StartRefreshSolider()
        {
            if (ms_dictRefreshSolider != null)
            {
                if (ms_dictRefreshSolider.ContainsKey(0))
                {
                    ms_dictRefreshSolider[0].OnStartRefreshSolider();
                }
            }
        }

        /// <summary>
        /// Stops every wave, including waves not yet started, and clears the shared check tick.
        /// </summary>
        public static void StopRefreshSolider()
        {
            if (ms_dictRefreshSolider != null)
            {
                foreach (var matchMpWaveRefreshSolider in ms_dictRefreshSolider)
                {
                    matchMpWaveRefreshSolider.Value.OnStopRefreshSolider();
                }
            }
            if (m_tickCheckNextWave != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickCheckNextWave);
                m_tickCheckNextWave = null;
            }
        }

        /// <summary>
        /// Both index-based entry points ignore indices with no wave and calls made before
        /// initialisation.
        /// </summary>
        public static void WaveSoliderDie(int uIndex)
        {
            if (ms_dictRefreshSolider != null && ms_dictRefreshSolider.ContainsKey(uIndex))
            {
                ms_dictRefreshSolider[uIndex].OnSoliderDie();
            }
        }

        public static void RefreshNextWaveSoliders(int uIndex)
        {
            if (ms_dictRefreshSolider != null && ms_dictRefreshSolider.ContainsKey(uIndex))
            {
                ms_dictRefreshSolider[uIndex].RefreshSolider();
            }
        }
    }
}
