/*
 * Stores and reads a hero line-up string for each game mode in save data under "逻辑数据", choosing
 * the key by matching substrings of a field ID. SaveSoldierGroup maps the ID to a key with
 * GetDataInfo and writes to it. GetSoldierGroup first rewrites any Snatch ID to "Snatch" plus
 * CSSnatch.ms_CurFightType, so reads follow the current snatch type. ResetSoldierGroup writes
 * empty strings to nine fixed keys, three of them Snatch keys.
 */
using UnityEngine;
using GameEngine.SaveData;
using GameLogic.Framework;
using GameLogic.SDK.AndroidSDK;
using GameLogic.Snatch;

namespace GameLogic.Scene.SoldierGroup
{
    class CSSoldierGroup
    {
        public static void SaveSoldierGroup(string sNames, string sFieldID = "")
        {
            string sSaveName = GetDataInfo(sFieldID);
            CSSaveData.saveData(sSaveName, sNames, "逻辑数据");
        }

        public static void ResetSoldierGroup()
        {
            CSSaveData.saveData("pvp上阵英雄", "", "逻辑数据");
            CSSaveData.saveData("threeMinutes上阵英雄", "", "逻辑数据");
            CSSaveData.saveData("FightGoldHill上阵英雄", "", "逻辑数据");
            CSSaveData.saveData("NewGamingType上阵英雄", "", "逻辑数据");
            CSSaveData.saveData("上阵英雄", "", "逻辑数据");
            CSSaveData.saveData("Woodcutting上阵英雄", "", "逻辑数据");           
            CSSaveData.saveData("Snatch食物上阵英雄", "", "逻辑数据");
            CSSaveData.saveData("Snatch金币上阵英雄", "", "逻辑数据");
            CSSaveData.saveData("Snatch卷轴上阵英雄", "", "逻辑数据");
        }

        public static string GetSoldierGroup(string sFieldID = "")
        {
            // Saving does not do this rewrite, so a save and a later read with the same ID can use
            // different keys. For example, saving with "Snatch" writes "Snatch上阵英雄", but reading
            // with "Snatch" uses "Snatch" plus the current fight type plus "上阵英雄".
            sFieldID = sFieldID.Contains("Snatch") ? "Snatch" + CSSnatch.ms_CurFightType : sFieldID;
            string sSaveName = GetDataInfo(sFieldID);
            string sHaveSoldiers = I_Unity2Dll.RetClientDataInfo(sSaveName);
            return sHaveSoldiers;
        }
        private static string GetDataInfo(string sFieldID)
        {
            string sSaveName = "";
            // The checks run in order and the first substring match wins, so an ID such as
            // "pvpSnatch" maps to the pvp key. An ID that matches nothing, including the empty
            // default, falls through to "上阵英雄".
            if (sFieldID.Contains("pvp"))
            {
                sSaveName = "pvp上阵英雄";
            }
            else if (sFieldID.Contains("threeMinutes"))
            {
                sSaveName = "threeMinutes上阵英雄";
            }
            else if (sFieldID.Contains("FightGoldHill"))
            {
                sSaveName = "FightGoldHill上阵英雄";
            }
            // the dragon's field is named by the server for a games-hall level, whose line-up it reads
            else if (sFieldID.Contains("NewGamingType") || sFieldID.Contains("FightThreeHeadsDragon"))
            {
                sSaveName = "NewGamingType上阵英雄";
            }
            else if (sFieldID.Contains("Woodcutting"))
            {
                sSaveName = "Woodcutting上阵英雄";
            }
            else if (sFieldID.Contains("Snatch"))  
            {
                // The whole field ID is kept in the key, so every distinct Snatch ID gets its own
                // key; for example, "SnatchA" gives "SnatchA上阵英雄".
                sSaveName = sFieldID + "上阵英雄";
            }
            else
            {
                sSaveName = "上阵英雄";
            }
            return sSaveName;
        }      
    }

}
