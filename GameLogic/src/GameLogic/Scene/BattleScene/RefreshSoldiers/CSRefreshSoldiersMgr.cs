using System.Collections.Generic;
using UnityEngine;
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.RefreshSoldiers.EnemyRefreshSoldiers;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;

namespace GameLogic.Scene.BattleScene.RefreshSoldiers
{
    /// <summary>
    /// Runs the soldier refreshing of a battle: the enemy's timed groups and waves from the field
    /// config, the automatic refreshing of a side (the player's in auto fight, the enemy's in the
    /// arena), the arena enemy's hero levels, and the list of enemy soldier kinds the player has
    /// already been warned about.
    /// </summary>
    class CSRefreshSoldiersMgr
    {
        private static CSRefreshSoldiersMgr ms_instance;

        //竞技场敌人信息：是否机器人、机器人配置与等级、真实玩家的英雄信息
        public static bool _isRobot;
        public static int _configId;
        public static int _robotLevel;
        public static string _pvpPlayerSoldierInfo = "";

        //自动刷兵检查间隔（毫秒）
        private const int AUTO_REFRESH_TIME = 500;
        //敌方基地每损失这么多血量百分比提前刷出下一波
        private const int WAVE_PERCENTAGE_STEP = 20;

        private Dictionary<string, int> m_dictPvpEnemyPlayerSoldierInfos = new Dictionary<string, int>();
        private List<string> m_sHeroNamelst = new List<string>();
        private bool m_bHeroNameRequested;
        private int m_uHeroCreatIndex;
        private string m_sEnemyType = "";

        //自动刷兵：兵种权重、剩余刷兵次数、冷却结束时间
        private Dictionary<string, float> m_dictPlayerSoliderWeight = new Dictionary<string, float>();
        private Dictionary<string, int> m_dictPlayerSoliderRefreshCount = new Dictionary<string, int>();
        private Dictionary<string, float> m_dictPlayerSoliderCDEnd = new Dictionary<string, float>();
        private Dictionary<string, float> m_dictEnemySoliderCDEnd = new Dictionary<string, float>();
        private bool m_bPlayerAutoFight;
        private CSTick m_tickPlayerAuto;
        private CSTick m_tickEnemyAuto;

        private int m_uWaveIndex;
        private int m_uLastPercentage = 100;

        public static CSRefreshSoldiersMgr instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSRefreshSoldiersMgr();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// 星级 of a robot hero: one more every 10 levels, from 1 to 5.
        /// </summary>
        public static int StarLevel(int uLevel)
        {
            return Mathf.Clamp(uLevel / 10 + 1, 1, 5);
        }

        /// <summary>
        /// Stage of a robot hero: one more every 20 levels, from 1 to 5.
        /// </summary>
        public static string StagePicture(int uLevel)
        {
            return Mathf.Clamp(uLevel / 20 + 1, 1, 5).ToString();
        }

        /// <summary>
        /// Readies the field's enemy groups and waves; nothing runs until
        /// StartEnemyRefreshSoliders.
        /// </summary>
        public void InitRefreshSoldiersMgr()
        {
            GameOverStopRefreshSoliders();
            string sFieldId = CSSceneMgr.f_sCurFieldId;
            CSMatchMpRefreshSoldiers.InitMatchMpRefreshSolider(sFieldId);
            CSMatchMpWaveRefreshSoldiers.InitMatchMpWaveRefreshSolider(sFieldId);
            m_uWaveIndex = 0;
            m_uLastPercentage = 100;
            m_bPlayerAutoFight = false;
            m_dictPlayerSoliderCDEnd.Clear();
            m_dictEnemySoliderCDEnd.Clear();
            // a placement match (pvp1..) fights the instructor: PVPValue 教官士兵 {name/level/star/stage,...}
            if (sFieldId.StartsWith("pvp") && sFieldId != "pvp0")
            {
                string sGuide = CSPVPValueCfg.GetData("教官士兵").s_sPVPValue;
                _isRobot = false;
                _pvpPlayerSoldierInfo = sGuide.Substring(1, sGuide.Length - 2);
                SetEnemyPvpInfo("", "教官");
            }
        }

        /// <summary>
        /// In arena fields the enemy's heroes are sent out automatically instead.
        /// </summary>
        public void StartEnemyRefreshSoliders()
        {
            if (CSSceneMgr.f_bPVPRefreshStyle)
            {
                if (m_tickEnemyAuto == null)
                {
                    m_tickEnemyAuto = CSBattleMgr.f_instance.RegisterTick(OnTickEnemyAuto, AUTO_REFRESH_TIME);
                }
                return;
            }
            CSMatchMpRefreshSoldiers.StartRefreshSolider();
            CSMatchMpWaveRefreshSoldiers.StartRefreshSolider();
        }

        public void OneVSSevenStart()
        {
            StartEnemyRefreshSoliders();
        }

        public void GameOverStopRefreshSoliders()
        {
            CSMatchMpRefreshSoldiers.StopRefreshSolider();
            CSMatchMpWaveRefreshSoldiers.StopRefreshSolider();
            if (m_tickPlayerAuto != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickPlayerAuto);
                m_tickPlayerAuto = null;
            }
            if (m_tickEnemyAuto != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickEnemyAuto);
                m_tickEnemyAuto = null;
            }
        }

        /// <summary>
        /// Each 20% of HP the enemy fort loses calls up its next wave at once.
        /// </summary>
        public void OnPercentageUpdate(int uCurPercentage)
        {
            while (m_uLastPercentage - uCurPercentage >= WAVE_PERCENTAGE_STEP)
            {
                m_uLastPercentage -= WAVE_PERCENTAGE_STEP;
                RefreshNextWave(m_uWaveIndex);
            }
        }

        public void OnWaveSoldierDie(int uWaveIndex, CSCharacter character)
        {
            CSMatchMpWaveRefreshSoldiers.WaveSoliderDie(uWaveIndex);
        }

        /// <summary>
        /// Sends the given wave now (the next-wave button).
        /// </summary>
        public void RefreshNextWave(int uWaveIndex)
        {
            CSMatchMpWaveRefreshSoldiers.RefreshNextWaveSoliders(uWaveIndex);
            m_uWaveIndex = uWaveIndex + 1;
        }

        #region 竞技场敌人
        /// <summary>
        /// A robot's heroes all have the robot's level; a real player's info reads
        /// "name/level/star/stage,...".
        /// </summary>
        public void SetEnemyPvpInfo(string sType, string sEnemyName)
        {
            m_sEnemyType = sType;
            CSPVPMgr.ms_sEnemyName = sEnemyName;
            m_dictPvpEnemyPlayerSoldierInfos.Clear();
            if (_isRobot)
            {
                string[] arrHero = CSPVPMgr.ms_sEnemyHero.Split(',');
                for (int i = 0; i < arrHero.Length; i++)
                {
                    if (arrHero[i].Length != 0)
                    {
                        m_dictPvpEnemyPlayerSoldierInfos[arrHero[i]] = _robotLevel;
                    }
                }
                return;
            }
            string[] arrInfo = (_pvpPlayerSoldierInfo ?? "").Split(',');
            for (int i = 0; i < arrInfo.Length; i++)
            {
                string[] arrPart = arrInfo[i].Split('/');
                int uLevel;
                if (arrPart[0].Length != 0 && arrPart.Length > 1 && int.TryParse(arrPart[1], out uLevel))
                {
                    m_dictPvpEnemyPlayerSoldierInfos[arrPart[0]] = uLevel;
                }
            }
        }

        /// <summary>
        /// Sends out one affordable enemy hero that is off cooldown, the heroes taking turns in
        /// list order.
        /// </summary>
        private void OnTickEnemyAuto()
        {
            if (CSBattleMgr.f_instance.f_bGameOver || CSPVPMgr.ms_bPVPStartPre)
            {
                return;
            }
            foreach (string sName in m_dictPvpEnemyPlayerSoldierInfos.Keys)
            {
                if (TryRefresh(sName, false, m_dictEnemySoliderCDEnd))
                {
                    return;
                }
            }
        }
        #endregion

        #region 自动战斗
        public void ChangeAutoFightState(bool bAutoFight)
        {
            m_bPlayerAutoFight = bAutoFight;
            if (bAutoFight && m_tickPlayerAuto == null)
            {
                m_tickPlayerAuto = CSBattleMgr.f_instance.RegisterTick(OnTickPlayerAuto, AUTO_REFRESH_TIME);
            }
            else if (!bAutoFight && m_tickPlayerAuto != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickPlayerAuto);
                m_tickPlayerAuto = null;
            }
        }

        /// <summary>
        /// A soldier still on its button cooldown when auto fight starts waits out the rest.
        /// </summary>
        public void AutoFightBegin(string sSoldierName, int uLeftCDTime)
        {
            m_dictPlayerSoliderCDEnd[sSoldierName] = Time.time + uLeftCDTime / 1000f;
        }

        public void ResetAutoPlayerSoliderWeight(Dictionary<string, float> dictSoliderWeight)
        {
            m_dictPlayerSoliderWeight = new Dictionary<string, float>(dictSoliderWeight);
        }

        public void ResetAutoPlayerSoliderWeightRefreshCount(Dictionary<string, int> dictRefreshCount)
        {
            m_dictPlayerSoliderRefreshCount = new Dictionary<string, int>(dictRefreshCount);
        }

        public void ClearPlayerSoliderWeigh()
        {
            m_dictPlayerSoliderWeight.Clear();
            m_dictPlayerSoliderRefreshCount.Clear();
        }

        /// <summary>
        /// Picks a soldier at random by weight among those off cooldown with refreshes left, and
        /// sends it if the fort can pay.
        /// </summary>
        private void OnTickPlayerAuto()
        {
            if (!m_bPlayerAutoFight || CSBattleMgr.f_instance.f_bGameOver)
            {
                return;
            }
            float fTotal = 0;
            List<string> lstReady = new List<string>();
            foreach (KeyValuePair<string, float> pair in m_dictPlayerSoliderWeight)
            {
                int uCount;
                if (pair.Value <= 0 || (m_dictPlayerSoliderRefreshCount.TryGetValue(pair.Key, out uCount) && uCount <= 0))
                {
                    continue;
                }
                float fCDEnd;
                if (m_dictPlayerSoliderCDEnd.TryGetValue(pair.Key, out fCDEnd) && fCDEnd > Time.time)
                {
                    continue;
                }
                lstReady.Add(pair.Key);
                fTotal += pair.Value;
            }
            if (lstReady.Count == 0)
            {
                return;
            }
            float fRoll = Random.Range(0f, fTotal);
            string sPick = lstReady[lstReady.Count - 1];
            for (int i = 0; i < lstReady.Count; i++)
            {
                fRoll -= m_dictPlayerSoliderWeight[lstReady[i]];
                if (fRoll <= 0)
                {
                    sPick = lstReady[i];
                    break;
                }
            }
            if (TryRefresh(sPick, true, m_dictPlayerSoliderCDEnd) && m_dictPlayerSoliderRefreshCount.ContainsKey(sPick))
            {
                m_dictPlayerSoliderRefreshCount[sPick]--;
            }
        }

        private bool TryRefresh(string sSoldierName, bool bPlayer, Dictionary<string, float> dictCDEnd)
        {
            float fCDEnd;
            if (dictCDEnd.TryGetValue(sSoldierName, out fCDEnd) && fCDEnd > Time.time)
            {
                return false;
            }
            if (!CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP(sSoldierName, Vector3.zero, bPlayer, true))
            {
                return false;
            }
            dictCDEnd[sSoldierName] = Time.time + I_Unity2Dll.RetSolidersCDNum(sSoldierName);
            return true;
        }
        #endregion

        #region 已出现的兵种
        /// <summary>
        /// The list comes from the server once; until then it is asked for.
        /// </summary>
        public void GetAllHeroUser()
        {
            if (!m_bHeroNameRequested)
            {
                SendToGetRefreshHeroName();
            }
        }

        public void SendToGetRefreshHeroName()
        {
            m_bHeroNameRequested = true;
            CSGac2GasShellCall.SendToGetRefreshHeroName();
        }

        /// <summary>
        /// Saves the kind added last.
        /// </summary>
        public void SendToSaveRefreshHeroName()
        {
            if (m_sHeroNamelst.Count > 0)
            {
                CSGac2GasShellCall.SendToSaveRefreshHeroName(m_sHeroNamelst[m_sHeroNamelst.Count - 1]);
            }
        }

        public void ClearRefreshHeroName()
        {
            m_sHeroNamelst.Clear();
        }

        public void GetRefreshHeroNameData(string sHeroName)
        {
            if (!m_sHeroNamelst.Contains(sHeroName))
            {
                m_sHeroNamelst.Add(sHeroName);
            }
        }
        #endregion

        public Dictionary<string, int> f_dictPvpEnemyPlayerSoldierInfos
        {
            get { return m_dictPvpEnemyPlayerSoldierInfos; }
        }

        public List<string> f_sHeroNamelst
        {
            get { return m_sHeroNamelst; }
        }

        public int f_HeroCreatIndex
        {
            get { return m_uHeroCreatIndex; }
            set { m_uHeroCreatIndex = value; }
        }
    }
}
