using UnityEngine;

namespace GameLogic.InitData
{
    /// <summary>
    /// Countdown to the next stamina refill, advanced in FixedUpdate once Init runs.
    /// </summary>
    public class SCR_PlayerHPReply : MonoBehaviour
    {
        private static float  ms_flastFixedTime;//开始的时间
        private static float ms_fSurplusTime;//剩余的时间
        private static bool ms_bIsBeginTime = false;
        static public float f_fSurplusTime
        {
            get
            {
                return ms_fSurplusTime;
            }
            set
            {
                ms_fSurplusTime = value;
            }
        }


    
        /// <summary>
        /// 游戏运行中的FixedUpdate
        /// </summary>
        void FixedUpdate()
        {
            if (ms_bIsBeginTime)
            {
                    // ms_flastFixedTime is set in Init, so the first tick after Init subtracts only
                    // the fixed time since Init.
                    float fdeltaTime = Time.fixedTime - ms_flastFixedTime;//运行时间
                    ms_flastFixedTime = Time.fixedTime;//记录当前运行的时间
                    ms_fSurplusTime -= fdeltaTime;//减去运行所消耗的时间

                    if (ms_fSurplusTime <= 0)//如果剩余时间小于0的话
                    {
                        // The value is configured in minutes; e.g. 6 gives a 360-second countdown.
                        // The leftover overshoot is discarded.
                        ms_fSurplusTime = Config.CSUserValueCfg.GetData("每次恢复体力时间").f_fNum * 60;//重新设置每个时间倒计时
                    }
            }
        }

        public static void Init()
        {
            ms_flastFixedTime = Time.fixedTime;
            ms_bIsBeginTime = true;
        }

        
    }
}
