/*
 * Static state for the ball game that other code sets and reads; GetNextResetTiem picks the next
 * award reset time of day from _lstResetAwardTime.
 */
using GameLogic.Config;
using System.Collections.Generic;

namespace GameLogic.Scene.BattleScene.Activities
{
    class CSBallGameMgr
    {
        public static List<string> _lstAwardItem = new List<string>();

        public static List<string> _lstHoleAwardItem = new List<string>();

        public static List<string> _lstResetAwardTime = new List<string>();

        public static int _uGoldNum = 5;

        public static int _uGoldCDTime = 0;

        public static int _uBuyNum = 0;

        public static bool _NeedGetBallGameData = false;

        public static bool _OpenBallGame = false;

        public static bool _UpdateBallGame = false;

        public static bool _UseGM = false;

        public static string GetNextResetTiem()
        {
            // On an empty list it calls the refresh time config for "BallAward1" and ignores the
            // return value, then goes on with the list as it stands.
            if(_lstResetAwardTime.Count == 0)
            {
                CSRefreshTimeCfg.GetData("BallAward1");
            }
            for (int i = 0; i < _lstResetAwardTime.Count; i++)
            {
                // Each entry is read by position: characters 0–1 are hours, 3–4 minutes and 6–7
                // seconds, so every entry needs at least eight characters with two-digit fields.
                int uHourTime = int.Parse(_lstResetAwardTime[i].Substring(0, 2));
                int uMinTime = int.Parse(_lstResetAwardTime[i].Substring(3, 2));
                int uSecondTime = int.Parse(_lstResetAwardTime[i].Substring(6, 2));

                int uHourCurTime = System.DateTime.Now.Hour;
                int uMinCurTime = System.DateTime.Now.Minute; 
                int uSecondCurTime = System.DateTime.Now.Second;

                int uTime = uHourTime * 3600 + uMinTime * 60 + uSecondTime;
                int uCurTime = uHourCurTime * 3600 + uMinCurTime * 60 + uSecondCurTime;

                // Both times are compared as seconds since midnight, and the first entry later
                // than now in list order wins, so the list should be ascending. Example: with
                // "12:00:00" and "21:00:00", at 15:30:00 (55800 s) the result is "21:00:00" (75600
                // s).
                if(uCurTime < uTime)
                {
                    return _lstResetAwardTime[i];
                }
            }

            // When every entry has passed today, the first entry is returned as the next day's
            // first reset.
            return _lstResetAwardTime[0];
        }
    }
}
