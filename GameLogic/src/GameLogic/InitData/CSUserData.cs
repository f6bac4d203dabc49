/*
 * Holds the signed-in player's name, portrait sprite, level, experience and VIP level as static
 * state, and reacts when the server pushes new values. SetPlayerInfo treats its first call as the
 * initial load and later calls as changes. On a change it may show a VIP upgrade window, set the
 * level-up flag and move the previous level into f_uLastLevel. It then forwards the values to
 * CSInitIntegral and refreshes the daily task, achievement and chapter button prompts when those
 * exist. PlayerUpLevelShow builds and starts the level-up effect separately.
 */
using UnityEngine;
using GameLogic.Config;

namespace GameLogic.InitData 
{
    class CSUserData
    {
        private static string ms_sPlayerName = "";

        private static string ms_sPlayerIdSprite = "";

        private static int ms_uLevel = 1;

        private static int ms_uLevelExp = 0;

        private static int ms_uLastLevel = 0;

        private static int ms_uVIPLevel = 0;

        /// <summary>
        /// True until the first SetPlayerInfo call, which records the values without treating them
        /// as an increase.
        /// </summary>
        private static bool ms_bIsFastSetLevel = true;

        /// <summary>
        /// Recomputed on each later SetPlayerInfo call, so it stays true only until the next update
        /// that does not raise the level, unless it is reset through f_bPlayerUpLevel.
        /// </summary>
        private static bool ms_bPlayerUpLevel = false;

        public static float m_fFightValueData = 0;//战力值得临时存取值

        /** 玩家当前拥有的体力 */
        public static float ms_fFoodCurNum = 0;

        public static void SetPlayerName(string sName)
        {
            ms_sPlayerName = sName;
            // The portrait is copied from the current player picture when the name is set and is
            // not tracked afterwards.
            ms_sPlayerIdSprite = GameLogic.Scene.BattleScene.PVP.PlayerTeam.CSPlayerTeam.ms_CurPlayerPicture;
        }

        public static void SetPlayerInfo(int level, int levelExp, int uVIPLevel, bool SendToCreatObj = false, bool CheckWhetherNeed = false)
        {
            if(ms_bIsFastSetLevel)
            {
                ms_bIsFastSetLevel = false;
                ms_uLastLevel = level;
                ms_uLevel = level;
                ms_uVIPLevel = uVIPLevel;
            }
            else
            {
                if (ms_uVIPLevel < uVIPLevel)
                {
                    Scene.MainlineScene.VIP.CSVIPMgr.f_instance.ShowVIPUpgradeWnd(uVIPLevel, ms_uVIPLevel);
                }

                // Example: a push taking level 10 to 11 sets the flag, f_uLastLevel to 10 and
                // f_uLevel to 11. A second push of 11 clears the flag and sets f_uLastLevel to 11.
                ms_bPlayerUpLevel = (level > ms_uLevel);

                ms_uLastLevel = ms_uLevel;
                ms_uLevel = level;
                ms_uVIPLevel = uVIPLevel;
            }

            ms_uLevelExp = levelExp;
            
            CSInitIntegral.NotifyPlayerLevelInfo(ms_uLevel, ms_uLevelExp, ms_uVIPLevel, SendToCreatObj, CheckWhetherNeed);

			if(SCR_DayTask.f_instance != null)
                SCR_DayTask.f_instance.ResetItemBubble();

            if (SCR_OpenAchievement.f_instance != null)
                SCR_OpenAchievement.f_instance.SetPromptState(Scene.MainlineScene.Achievement.CSAchievementMgr.f_instance.IsShowPrompt());
            if (SCR_BelowChapterBtn.f_instance != null)
                SCR_BelowChapterBtn.f_instance.SetAchievementTipsState(Scene.MainlineScene.Achievement.CSAchievementMgr.f_instance.IsShowPrompt());

            if (ms_bPlayerUpLevel)
            {
                // Runs after the notifications above and uses the new level.
                GameLogic.Snatch.CSSnatch.AutoSetDefenceLine(ms_uLevel);
            }
        }

        public static void PlayerUpLevelShow()
        {
            // Needs an object tagged UIRoot in the scene. The popup and its success animation are
            // parented under it at zero offset and unit scale.
            GameObject goUNIROOT = GameObject.FindGameObjectWithTag("UIRoot");
            GameObject obj = GameLogic.Common.CSPrefabMgr.CreateGameObject("PlayerUpLevel");
            obj.name = "PlayerUpLevel";
            obj.transform.parent = goUNIROOT.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            GameObject goSusseedAni = Common.CSPrefabMgr.CreateGameObject("SusseedAni");
            goSusseedAni.transform.parent = obj.transform;
            goSusseedAni.transform.localPosition = Vector3.zero;
            goSusseedAni.transform.localScale = Vector3.one;
            GameLogic.UI.Common.SCR_PlayerUpLevelShow m_scr_PlayerUpLevelShow = obj.GetComponent<GameLogic.UI.Common.SCR_PlayerUpLevelShow>();
            m_scr_PlayerUpLevelShow.PlayerUpLevelShow();
            obj.SetActive(true);
            Framework.I_Unity2Dll.PlaySound("玩家升级");
        }


        public static int f_uLevel
        {
            get
            {
                return ms_uLevel;
            }
        }

        public static int f_uLastLevel
        {
            get
            {
                return ms_uLastLevel;
            }
        }

        public static int f_uLevelExp
        {
            get
            {
                return ms_uLevelExp;
            }
        }

        public static bool f_bPlayerUpLevel
        {
            get 
            { 
                return ms_bPlayerUpLevel; 
            }
			set 
			{ 
				ms_bPlayerUpLevel = value; 
			}
        }

        public static string f_sPlayerName
        {
            get
            {
                return ms_sPlayerName;
            }

            set
            {
                ms_sPlayerName = value;
            }
        }
        public static string f_sPlayerIdSprite
        {
            get
            {
                return ms_sPlayerIdSprite;
            }
            set
            {
                ms_sPlayerIdSprite = value;
            }

        }
        public static int f_uVIPLevel
        {
            get
            {
                return ms_uVIPLevel;
            }
            set
            {
                ms_uVIPLevel = value;
            }
        }
    }
}
