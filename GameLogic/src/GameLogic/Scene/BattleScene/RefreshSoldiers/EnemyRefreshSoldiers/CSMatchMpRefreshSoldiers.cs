/*
 * Turns each enemy refresh config of the current field into a fixed roster of soldier types and
 * counts, paid for out of an MP budget, and spawns that roster once after a configured delay.
 * InitMatchMpRefreshSolider builds one instance per type-1 config into a shared static list, and
 * StartRefreshSolider and StopRefreshSolider then call every instance in it. Each instance
 * computes its roster in the constructor and, on start, arms a refresh tick and an optional
 * warning tick. When the refresh tick fires, it either shows a warning image whose callback spawns
 * the roster or spawns the roster directly. RefreshSoliderEnd is a hook that subclasses use to run
 * after spawning.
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
    internal class CSMatchMpRefreshSoldiers
    {
        /// <summary>
        /// Instances created by the last InitMatchMpRefreshSolider call; the static Start and Stop
        /// methods act on all of them.
        /// </summary>
        private static List<CSMatchMpRefreshSoldiers> ms_lstRefreshSolider;
        /// <summary>
        /// Maps a soldier config name to its number of refresh batches; each batch spawns
        /// f_uRefreshNum units of that type.
        /// </summary>
        protected Dictionary<string, int> m_dictSoliderCount;
        protected int m_uRefreshTime;
        protected int m_uRefreshType = 1;
        /// <summary>
        /// Set once the refresh tick has fired; after that, OnStopRefreshSolider does nothing.
        /// </summary>
        protected bool m_bRefrshFinish;
        /// <summary>
        /// Total units across the roster, that is, the sum of each batch count times f_uRefreshNum.
        /// </summary>
        protected int m_uSoliderCount;
        private CSTick m_tickSolider;
        private CSTick m_tickWarn;
        private string m_sWarnDes;
        private int m_uWarnTime;
        private bool m_bShowWarn;
        /// <summary>
        /// Guards OnStartRefreshSolider so its ticks are registered at most once; nothing here sets
        /// it back to false.
        /// </summary>
        private bool m_bStartRefresh;
        private bool m_bShowWarnImg;

        public CSMatchMpRefreshSoldiers(CSMatchMpRefreshSoliderCfg soliderCfg)
        {
            m_dictSoliderCount = new Dictionary<string, int>();
            m_uRefreshType = soliderCfg.f_uRefreshType;
            InitSoliderCount(soliderCfg);
        }

        private void InitSoliderCount(CSMatchMpRefreshSoliderCfg soliderCfg)
        {
            m_bStartRefresh = false;
            //刷兵攻击
            m_uRefreshTime = (int) (soliderCfg.f_fResfreshTime*1000);
            // Times are kept in milliseconds and the warning fires f_fWarnTime seconds before the
            // refresh. For example, a 10 s refresh with a 3 s warning gives m_uWarnTime 7000, and
            // a warning longer than the refresh delay makes it zero or negative.
            m_uWarnTime = m_uRefreshTime - (int) (soliderCfg.f_fWarnTime*1000);
            // A negative warning time turns the floating warning text off.
            m_bShowWarn = soliderCfg.f_fWarnTime >= 0;
            // The warning image is shown unless the image field is empty or equals the literal
            // checked here.
            m_bShowWarnImg = soliderCfg.f_sWarnImg.Length != 0 && soliderCfg.f_sWarnImg != "无";
            m_sWarnDes = soliderCfg.f_sWarnDes;
            var uSearchCount = soliderCfg.f_arrSoliderName.Length;
            float uFortLevel = CSFortLevelCfg.GetData(soliderCfg.f_uFortLevel).f_uSecondRecovery;
            // MP budget for this refresh: the fort level's per-second recovery times the
            // configured MP time and scale, e.g. 10 * 30 * 1 = 300.
            var fTotalMp = uFortLevel*soliderCfg.f_fMpTime*soliderCfg.f_fMpScale;
            var arrSoliderName = soliderCfg.f_arrSoliderName;
            var arrWeight = soliderCfg.f_arrWeight;
            var arrSoldierMpWeight = new float[uSearchCount];
            var arrNeedPlayerNumWeight = new float[uSearchCount];
            var fTotalMpUsed = 0.0f;
            var fTotalMpWeight = 0.0f;
            // First pass: a type's share weight is its config weight divided by the population of
            // one batch and by its MP cost, so cheaper, smaller types get more of the budget. The
            // weights are summed so they can be normalised below.
            for (var i = 0; i < uSearchCount; i++)
            {
                var uMpWeight = arrWeight[i];
                var sSoliderName = arrSoliderName[i];
                var cfg = CSSoldierCfg.GetData(sSoliderName);
                float uNeedMp = cfg.f_uArmsDamageFortMP;
                float uRefreshNum = cfg.f_uRefreshNum;
                var uPopulationNum = cfg.population*uRefreshNum;
                arrNeedPlayerNumWeight[i] = uMpWeight/uPopulationNum/uNeedMp;
                fTotalMpWeight += arrNeedPlayerNumWeight[i];
            }
            // Second pass: each type receives its normalised share of the budget and buys as many
            // whole batches as fit, truncating both share and cost to integers. Example with a
            // budget of 300, type A with weight 0.02 at cost 50 and type B with weight 0.005 at
            // cost 100: A gets 240 and buys 4, while B gets 60 and buys 0.
            for (var n = 0; n < uSearchCount; n++)
            {
                var sSoliderName = arrSoliderName[n];
                var fCurMpWeight = fTotalMp*(arrNeedPlayerNumWeight[n]/fTotalMpWeight);
                var cfg = CSSoldierCfg.GetData(sSoliderName);
                float uNeedMp = cfg.f_uArmsDamageFortMP;

                var uCurNum = (int) fCurMpWeight/(int) uNeedMp;
                // arrSoldierMpWeight holds count divided by share weight, which measures how far a
                // type is ahead of its target. Types that bought nothing get float.MinValue so the
                // leftover pass picks them first.
                arrSoldierMpWeight[n] = float.MinValue;
                if (uCurNum > 0)
                {
                    m_dictSoliderCount[sSoliderName] = uCurNum;
                    fTotalMpUsed += uNeedMp*uCurNum;
                    arrSoldierMpWeight[n] = uCurNum/arrNeedPlayerNumWeight[n];
                }
            }

            // In the example, 300 - 200 leaves 100 MP for the leftover pass.
            fTotalMp = fTotalMp - fTotalMpUsed;
            //leftMp
            while (fTotalMp > 0)
            {
                // Leftover pass: each round buys one batch of the affordable type with the lowest
                // arrSoldierMpWeight. A type is affordable while the remaining MP is at least half
                // its cost, so the last purchase can overdraw the budget by up to half a batch. In
                // the example B (MinValue) beats A (200), B's weight becomes 0 + 1/0.005 = 200 and
                // the MP drops to 0, giving A 4 batches and B 1.
                var bBreak = true;
                CSSoldierCfg selectSoldierData = null;
                var index = 0;
                var sPromiumSoldier = "";
                float fMinMpWeight = float.MaxValue;
                for (var n = 0; n < uSearchCount; n++)
                {
                    var sSoliderName = arrSoliderName[n];
                    var cfg = CSSoldierCfg.GetData(sSoliderName);
                    float uNeedMp = cfg.f_uArmsDamageFortMP;
                    if (!(fTotalMp < uNeedMp/2))
                    {
                        bBreak = false;
                        if (fMinMpWeight > arrSoldierMpWeight[n])
                        {
                            fMinMpWeight = arrSoldierMpWeight[n];
                            index = n;
                            selectSoldierData = cfg;
                            sPromiumSoldier = sSoliderName;
                        }
                    }
                }
                // No type is affordable any more, so the remaining MP is dropped.
                if (bBreak)
                {
                    break;
                }
                if (!m_dictSoliderCount.ContainsKey(sPromiumSoldier))
                {
                    m_dictSoliderCount[sPromiumSoldier] = 1;
                    // A newly added type restarts from zero instead of float.MinValue before the
                    // increment below.
                    arrSoldierMpWeight[index] = 0;
                }
                else
                {
                    ++m_dictSoliderCount[sPromiumSoldier];
                }
                float uNeedMpLeft = selectSoldierData.f_uArmsDamageFortMP;
                arrSoldierMpWeight[index] += 1/arrNeedPlayerNumWeight[index];
                fTotalMp -= uNeedMpLeft;
            }

            // Converts batch counts to units, e.g. 4 batches of a type with f_uRefreshNum 3 add
            // 12.
            foreach (var varSoliderCount in m_dictSoliderCount)
            {
                var varKey = varSoliderCount.Key;
                var varValue = varSoliderCount.Value;
                var cfg = CSSoldierCfg.GetData(varKey);
                varValue *= cfg.f_uRefreshNum;
                m_uSoliderCount += varValue;
            }
        }

        /// <summary>
        /// Arms the refresh and, when enabled, the warning. A refresh time of exactly zero runs
        /// OnRefreshTick at once, and a warning time of zero or less runs OnWarnTick at once. Later
        /// calls return early.
        /// </summary>
        public virtual void OnStartRefreshSolider()
        {
            if (m_bStartRefresh)
            {
                return;
            }
            m_bRefrshFinish = false;
            if (m_uRefreshTime == 0)
            {
                OnRefreshTick();
            }
            else
            {
                m_tickSolider = CSBattleMgr.f_instance.RegisterTick(OnRefreshTick, m_uRefreshTime);
            }
            //警告刷新兵
            if (m_bShowWarn)
            {
                if (m_uWarnTime <= 0)
                {
                    OnWarnTick();
                }
                else
                {
                    m_tickWarn = CSBattleMgr.f_instance.RegisterTick(OnWarnTick, m_uWarnTime);
                }
            }
            m_bStartRefresh = true;
        }

        /// <summary>
        /// Cancels any pending refresh and warning ticks unless the refresh has already fired.
        /// m_bStartRefresh stays true, so this instance cannot be started again.
        /// </summary>
        public virtual void OnStopRefreshSolider()
        {
            if (m_bRefrshFinish)
            {
                return;
            }
            if (m_tickSolider != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSolider);
                m_tickSolider = null;
            }
            if (m_tickWarn != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickWarn);
                m_tickWarn = null;
            }
        }

        /// <summary>
        /// Refresh tick callback: unregisters its own tick so it acts once and marks the refresh
        /// finished. It then spawns either through the warning image, which receives the delay in
        /// whole seconds and calls OnRefreshSolider back, or directly.
        /// </summary>
        protected void OnRefreshTick()
        {
            if (m_tickSolider != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSolider);
                m_tickSolider = null;
            }

            m_bRefrshFinish = true;
            //显示警告界面
            if (m_bShowWarnImg)
            {
                SCR_BattleDuration.f_instance.ShowWarnImg(m_uRefreshTime/1000, OnRefreshSolider);
            }
            else
            {
                OnRefreshSolider();
            }
        }

        /// <summary>
        /// Spawns every batch of the roster five units to the right of the camera x, placing all
        /// units of one type at the same point.
        /// </summary>
        protected virtual void OnRefreshSolider()
        {
            CSRefreshSoldiersMgr.instance.GetAllHeroUser();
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
                    var fieldID = CSSceneMgr.f_sCurFieldId;
                    // Announces the first unit of a type that is not yet in the shared hero name
                    // list. On fields whose parsed index exceeds that of the named reference
                    // field, it creates a warning sign, using f_sShowWarnSolider in place of
                    // non-player soldiers. It then records and saves the name so later refreshes
                    // skip it.
                    if (i == 0 && !CSRefreshSoldiersMgr.instance.f_sHeroNamelst.Contains(varKey))
                    {
                        var sk = varKey;
                        if (float.Parse(CSBattlefieldSceneCfg.GetData(fieldID).f_sFieldIndex) > float.Parse(CSBattlefieldSceneCfg.GetData("普通2_1").f_sFieldIndex))
                        {
                            if (!CSSoldierCfg.GetData(sk).f_bIsPlayer)
                            {
                                sk = CSSoldierCfg.GetData(sk).f_sShowWarnSolider;
                            }
                            SCR_Demo2SceneObj.f_instance.CreatNewSoliderWarningSign(sk);
                        }
                        CSRefreshSoldiersMgr.instance.f_sHeroNamelst.Add(varKey);
                        CSRefreshSoldiersMgr.instance.SendToSaveRefreshHeroName();
                    }
                    CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP(varKey, v3CreatePos, false, false, true);
                }
            }
            // Runs after every unit has been recruited; subclasses chain the next wave from here.
            RefreshSoliderEnd();
        }

        protected virtual void RefreshSoliderEnd()
        {
        }

        /// <summary>
        /// Warning tick callback: shows the configured description as a floating prompt, then
        /// unregisters its own tick.
        /// </summary>
        private void OnWarnTick()
        {
            //飘字
            CSDll2Unity.CreateFightPrompt(false, m_sWarnDes, "");
            if (m_tickWarn != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickWarn);
                m_tickWarn = null;
            }
        }

        /// <summary>
        /// Rebuilds the static list for a field: clears any previous instances and creates one per
        /// type-1 refresh config of the field's refresh soldier type. If no configs come back, the
        /// list stays empty.
        /// </summary>
        public static void InitMatchMpRefreshSolider(string sFieldId)
        {
            if (ms_lstRefreshSolider == null)
            {
                ms_lstRefreshSolider = new List<CSMatchMpRefreshSoldiers>();
            }
            else
            {
                ms_lstRefreshSolider.Clear();
            }
            var sRefreshSoliderType = CSBattlefieldSceneCfg.GetData(sFieldId).f_sRefreshSoldierType;
            var arrRis = CSMatchMpRefreshSoliderCfg.GetDataByType(sRefreshSoliderType, 1);
            if (arrRis == null)
            {
                return;
            }
            for (var i = 0; i < arrRis.Count; i++)
            {
                var matchMpRefreshSolider = new CSMatchMpRefreshSoldiers(arrRis[i]);
                ms_lstRefreshSolider.Add(matchMpRefreshSolider);
            }
        }

        /// <summary>
        /// Both static methods do nothing until InitMatchMpRefreshSolider has run once.
        /// </summary>
        public static void StartRefreshSolider()
        {
            if (ms_lstRefreshSolider != null)
            {
                for (var i = 0; i < ms_lstRefreshSolider.Count; i++)
                {
                    ms_lstRefreshSolider[i].OnStartRefreshSolider();
                }
            }
        }

        public static void StopRefreshSolider()
        {
            if (ms_lstRefreshSolider != null)
            {
                for (var i = 0; i < ms_lstRefreshSolider.Count; i++)
                {
                    ms_lstRefreshSolider[i].OnStopRefreshSolider();
                }
            }
        }
    }
}
