/*
 * Keeps the current PVP team identity (player id, picture and team name) in statics and passes it
 * between the UI and the server. Saving goes out through GetPlayerTeamRelateedData. The server's
 * reply arrives at ReturnSavePlayerTeamData, which makes the team window request the data again.
 * GetPlayerTeamData then stores the data, copies it into the user data and enters PVP.
 */
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Rpc;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.PVP.PlayerTeam
{
    class CSPlayerTeam
    {
        private static System.Collections.Generic.List<int> ms_PlayerTeamOrderlst;

        public static string ms_CurPlayerId { get; set; }

        public static string ms_CurPlayerPicture { get; set; }

        public static string ms_CurPlayerTeamName { get; set; }

        public static void ShowPlayerTeamOrder()
        {
           // The team order list is taken from config and handed straight to the Unity side for
           // display.
           ms_PlayerTeamOrderlst= CSPlayTeamCfg.f_sPlayerTeamOrderlst;
           CSDll2Unity.ShowplayerTeamOrder(ms_PlayerTeamOrderlst);
        }
         
        public static void GetPlayerTeamRelateedData(string sPlayerId, string sPlayerPicture, string sPlayerTeamName)
        {

            // The current values are cleared before the save request, so they stay empty until
            // GetPlayerTeamData receives the data.
            ms_CurPlayerId = "";
            ms_CurPlayerPicture = "";
            ms_CurPlayerTeamName = "";
            CSGac2GasShellCall.SendToSavePlayerTeamData(sPlayerId, sPlayerPicture, sPlayerTeamName);
        }

        public static void ClearPlayerTeamData()
        {
            ms_CurPlayerId = "";
            ms_CurPlayerPicture = "";
            ms_CurPlayerTeamName = "";
        }

        public static void SendToGetPlayerTeamData()
        {
            CSGac2GasShellCall.SendToGetPlayerTeamData();
        }

        public static void GetPlayerTeamData(string sPlayerId, string sPlayerPicture, string sPlayerTeamName)
        {
            ms_CurPlayerId = sPlayerId;
            ms_CurPlayerPicture = sPlayerPicture;
            ms_CurPlayerTeamName = sPlayerTeamName;
            CSUserData.f_sPlayerName = sPlayerId;
            CSUserData.f_sPlayerIdSprite = sPlayerPicture;
            // Re-applies the player info with the existing level, experience and VIP level after
            // the name and picture are replaced.
            CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, false, false);
            I_Unity2Dll.EnterPVP();
        }

        public static void ReturnSavePlayerTeamData(string sPlayerId, string sPicture, string sPlayerTeamName)
        {

            // The reply's arguments are not used; if the team window is open, it requests the
            // saved data again.
            if (SCR_PlayerTeamWndMgr.f_instance != null)
            {
                SCR_PlayerTeamWndMgr.f_instance.SendToGetPlayerTeamData();
            }
        }
    }
}
