/*
 * Works out how many fetter seats are open. It starts from the configured initial seat count and,
 * for each fight-value threshold that the locally saved fight value strictly exceeds, adds that
 * threshold's seats to the window manager's initial seat. It also records the running seat total,
 * keyed 0 for the start and i+1 after threshold i.
 */
using System.Collections.Generic;
using GameLogic.Config;


namespace GameLogic.InitData
{
    class CSFightValueData
    {
        public static Dictionary<float, float> m_fFightValueData
        {
            get;
            set;
        }

        public static Dictionary<float, float> ms_fUnlockSeatedIndex { get; set; }

        public static void SetSeatNum()
        {
            // New dictionaries are made on every call, so calling again does not hit duplicate
            // keys in Add.
            m_fFightValueData = new Dictionary<float, float>();
            ms_fUnlockSeatedIndex = new Dictionary<float, float>();
            ms_fUnlockSeatedIndex.Clear();
            ms_fUnlockSeatedIndex.Add(0, CSBattleValueCfg.GetData("羁绊初始配置座位数").f_fNum);
            SCR_CurFetterStateWndMgr.f_instance.f_uInitialSeat = 0;
            SCR_CurFetterStateWndMgr.f_instance.f_uInitialSeat += CSBattleValueCfg.GetData("羁绊初始配置座位数").f_fNum;

            //设置
            float dbLocalFigValue = CSUserData.m_fFightValueData;//本地读取的战斗力数值

            //循环判断
            for (int i = 0; i < CSFightValueCfg.ms_fHeroFightValueIndex.Count; i++)
            {
                if (dbLocalFigValue > CSFightValueCfg.ms_fHeroFightValueIndex[i])     //根据顺序判断是否达到了条件
                {
                    SCR_CurFetterStateWndMgr.f_instance.f_uInitialSeat += CSFightValueCfg.ms_fHeroFightData[CSFightValueCfg.ms_fHeroFightValueIndex[i]];
                }

                // Example: 3 initial seats and thresholds 100 and 200 worth 1 seat each give keys
                // 0→3, 1→4 and 2→5 whatever the fight value, while a fight value of 150 raises the
                // initial seat only to 4.
                ms_fUnlockSeatedIndex.Add(i + 1, ms_fUnlockSeatedIndex[i] + CSFightValueCfg.ms_fHeroFightData[CSFightValueCfg.ms_fHeroFightValueIndex[i]]);
            }
        }
    }
}
