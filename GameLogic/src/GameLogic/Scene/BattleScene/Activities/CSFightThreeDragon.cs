/*
 * Spawns a battle wave as a chain of timed groups. CreateWaveSoldiers reads the wave's config row,
 * sums its soldier count and registers a battle tick after the first delay. Each tick runs
 * CreateWaveSoldier, which drops one group above the enemy fort and registers a fresh tick with
 * the next group's delay until all groups are out. The shared _instace holds the wave state, and
 * starting a new wave unregisters the pending tick and resets the group counter.
 */
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Fb;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Activities
{
    /// <summary>
    /// 三头龙
    /// </summary>
    class CSFightThreeDragon
    {
        public static CSFightThreeDragon _instace = new CSFightThreeDragon();
        CSTick m_tick;
        // m_tick's index at registration: the battle's tick reset pools the tick, and a reused one
        // gets a new index
        long m_uTickIndex = 0;
        /// <summary>
        /// 每波兵领分小波加兵
        /// </summary>
        int smallWaveRound = 0;

        /// <summary>
        /// 刷兵类型
        /// </summary>
        string fieldType = "";
        /// <summary>
        /// 总共要造多少兵
        /// </summary>
        public int amountWaveNum = 0;
        /// <summary>
        /// 目前第几波
        /// </summary>
        public int waveCount;

        /// <summary>
        /// 目前刷兵的等级
        /// </summary>
        public int _currentGrade = 0;

        /// <summary>
        /// 创建兵
        /// </summary>
        public void CreateWaveSoldiers(int vaveNum)
        {
            CSFbItemAward.ms_bHasGiveAward = false;
            fieldType = "";
            // The config row key is the wave number followed by "Wave"; for example, 3 gives
            // "3Wave". An unknown key leaves the wave unstarted.
            fieldType = vaveNum + "Wave";
            waveCount = vaveNum;
            if (!CSFightThreeHeadsDragonSoldierCfg.DictTextData.ContainsKey(fieldType))
            {

            }
            else
            {
                // Each field holds one value per group, separated by '/', and the number of groups
                // is taken from the delay field. Example: counts "5/3" with delays "2/4" give
                // amountWaveNum 8 and a first group after 2000 ms.
                string[] USoldierNum = CSFightThreeHeadsDragonSoldierCfg.DictTextData[fieldType].USoldierNum.Split('/');
                string[] UCreateDelayTime = CSFightThreeHeadsDragonSoldierCfg.DictTextData[fieldType].UCreateDelayTime.Split('/');
                float fMaxDelayTime = System.Convert.ToSingle(UCreateDelayTime[0]);
                smallWaveRound = 0;
                amountWaveNum = 0;

                for (int i = 0; i < UCreateDelayTime.Length; i++)
                {
                    int waveNum = System.Convert.ToInt32(USoldierNum[i]);
                    amountWaveNum += waveNum;
                }

                // Any tick still pending from a previous wave is unregistered before the new one
                // starts; a handle left from an earlier battle is not ours any more.
                if (m_tick != null && m_tick.m_uIndex == m_uTickIndex)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tick);
                }
                m_tick = null;

                if (m_tick == null)
                {
                    m_tick = CSBattleMgr.f_instance.RegisterTick(CreateWaveSoldier, (int)(fMaxDelayTime * 1000));
                    m_uTickIndex = m_tick.m_uIndex;
                }
            }
        }

        void CreateWaveSoldier()
        {
            string[] SSoldierType = CSFightThreeHeadsDragonSoldierCfg.DictTextData[fieldType].SSoldierType.Split('/');
            string[] USoldierGrade = CSFightThreeHeadsDragonSoldierCfg.DictTextData[fieldType].USoldierGrade.Split('/');
            string[] USoldierNum = CSFightThreeHeadsDragonSoldierCfg.DictTextData[fieldType].USoldierNum.Split('/');
            string[] UCreateDelayTime = CSFightThreeHeadsDragonSoldierCfg.DictTextData[fieldType].UCreateDelayTime.Split('/');

            // This branch runs on the tick after the last group, when the counter equals the group
            // count; it drops the tick and ends the chain.
            if (smallWaveRound == UCreateDelayTime.Length)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
                m_tick = null;
                return;
            }

            string sSoldierType = SSoldierType[smallWaveRound];
            _currentGrade = System.Convert.ToInt32(USoldierGrade[smallWaveRound]);
            int uNumOfSoildiers = System.Convert.ToInt32(USoldierNum[smallWaveRound]);
            float fDelayTime = 0.0f;

            // The wait before the next tick is the next group's delay entry. After the last group
            // it stays 0, so the ending check runs on the following tick. Example for delays
            // "2/4": group 0 spawns and waits 4000 ms, group 1 spawns and waits 0 ms, and the
            // third tick stops.
            if (smallWaveRound < UCreateDelayTime.Length - 1)
            {
                fDelayTime = System.Convert.ToSingle(UCreateDelayTime[smallWaveRound + 1]);
            }

            for (int i = 0; i < uNumOfSoildiers; i++)
            {
                // Soldiers are recruited one call each at a point 7 units above the enemy fort.
                CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP(sSoldierType, CSBattleMgr.f_instance.f_vec3EnemyFortPos + Vector3.up * 7f, false, false, true, false);
            }
            smallWaveRound++;

            // A new tick is registered for every group instead of reusing the old one, and
            // m_uTickIndex is updated so CreateWaveSoldiers can tell the handle still belongs to
            // this chain.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;

            m_tick = CSBattleMgr.f_instance.RegisterTick(CreateWaveSoldier, (int)(fDelayTime * 1000));
            m_uTickIndex = m_tick.m_uIndex;
        }
    }
}
