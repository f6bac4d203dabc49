/*
 * Keeps the auto-fight switch and a per-field list of soldier weights, and moves those weights
 * between a local save store and the battle UI. GetCurFieldIdType reduces a field id to a save
 * key. LoginSetAtuoFightData reads the comma-joined weights saved under that key, and
 * SaveAutoFightData writes the weights from SCR_AutoFightFishResetSolider back under the same key.
 * Both paths clear m_SoliderWeightlst first and go no further unless the account holds the 开启自动战斗
 * entry. The switch itself is sent to and requested from the server through Rpc calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;
using GameLogic.Item.Hero;
using GameLogic.Item.Counsellor;

namespace GameLogic.InitData
{
    class CSAutoFightData
    {
        public static bool m_bAutoFight { get; set; }
        public static Dictionary<string, int> m_dicSoliderRefreshTimes = new Dictionary<string, int>();
        public static Dictionary<string, int> m_dicEnemySoliderRefreshTimes = new Dictionary<string, int>();
        /// <summary>
        /// Weights in the order they appear in the saved comma-joined string; both the load and the
        /// save path refill it, so it holds whatever the last of them produced.
        /// </summary>
        public static List<float> m_SoliderWeightlst = new List<float>();
        
        //存战斗权重
        public static void SaveAutoFightSetData()
        {
            Rpc.CSGac2GasShellCall.SaveAutoFightSetData(m_bAutoFight);
        }
        //获取自动战斗权重
        public static void SendToGetAutoFightSetData()
        {
            Rpc.CSGac2GasShellCall.SendToGetAutoFightSetData();
        }
        //权重置为false
        public static void ClearCurAutoFightSetData()
        {
            m_bAutoFight = false;
        }
        //接受权重设置
        public static void ReceiveAutoFightSetData(bool bAutoFight)
        {
            m_bAutoFight = false;
        }
        /// <summary>
        /// Maps a field id to its save key by substring, testing in the order written so the first
        /// match wins; an id containing both threeMinutes and pvp yields threeMinutes. An id
        /// matching none is returned unchanged, so that field gets its own key. A null id throws at
        /// Contains.
        /// </summary>
        public static string GetCurFieldIdType(string sFieldId)
        { 
            string str = sFieldId;
            if(sFieldId.Contains("普通")||sFieldId.Contains("精英")||sFieldId.Contains("测试"))
            {
               str = "主线";
            }
            else if(sFieldId.Contains("threeMinutes"))
            {
               str = "threeMinutes";
            }
            else if(sFieldId.Contains("FightGoldHill"))
            {
               str = "FightGoldHill";
            }
            else if (sFieldId.Contains("NewGamingType"))
            {
                str = "NewGamingType";
            }
            else if (sFieldId.Contains("Woodcutting"))
            {
                str = "Woodcutting";
            }
            else if (sFieldId.Contains("pvp"))
            {
                str = "pvp";
            }
            return str;
        }
        //登陆时初始化自动战斗的数据（主要是权重配置）
        public static void LoginSetAtuoFightData()
        {
            m_SoliderWeightlst.Clear();
            if (!Scene.SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("开启自动战斗"))
            {
                return;
            }
            string sCurFieldIdType = GetCurFieldIdType(Scene.CSSceneMgr.f_sCurFieldId);


            //读取本地存储的权重配置
            Dictionary<string, string> dicStatData = GameEngine.SaveData.CSSaveData.readData(sCurFieldIdType);
            // When nothing is saved for this category, non-pvp fields fall back to the 主线 weights,
            // while pvp returns with the list left empty.
            if (dicStatData == null || dicStatData.Count == 0)
            {
                if (sCurFieldIdType == "pvp")
                {
                    return;
                }
                sCurFieldIdType = "主线";
                dicStatData = GameEngine.SaveData.CSSaveData.readData(sCurFieldIdType);
                if (dicStatData == null || dicStatData.Count == 0)
                {
                    return;
                }
            }
            string sMsg = "";
            if (dicStatData.ContainsKey("sMsg"))
            {
               sMsg = dicStatData["sMsg"];
            }
            if (sMsg != "")
            {
                if (m_SoliderWeightlst == null)
                {
                    m_SoliderWeightlst = new List<float>();
                }
                string[] strArr3;
                // Example: sMsg 1.5,2,0.5 adds 1.5, 2 and 0.5 in that order. float.Parse throws on
                // any entry that is not a number in the current culture's format.
                if (sMsg.Contains(","))
                {
                    strArr3 = sMsg.Split(',');
                }
                else
                {
                    strArr3 = new string[1] { sMsg};
                }
                for (int i = 0; i < strArr3.Length; i++)
                {
                    m_SoliderWeightlst.Add(float.Parse(strArr3[i]));
                }
            }

        }
        //关闭战斗ui的时候存储权重配置
        public static void SaveAutoFightData()
        {
            m_SoliderWeightlst.Clear();
            string sCurFieldIdType = GetCurFieldIdType(Scene.CSSceneMgr.f_sCurFieldId);
            if (!Scene.SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("开启自动战斗") ||
                         (Scene.CSSceneMgr.f_sCurFieldId.Contains("Snatch")))
            {
                return;
            }
            string sMsg = "";
            Dictionary<string, float> soliderWeightInfo = SCR_AutoFightFishResetSolider.f_instance.f_dictSoliderWeight;
            if (soliderWeightInfo != null)
            {
                // index counts down from the entry count, so only the last value gets no trailing
                // comma; the values 1, 2 and 3 give 1,2,3.
                int index = soliderWeightInfo.Count;
                if (m_SoliderWeightlst != null)
                {
                    m_SoliderWeightlst.Clear();
                }
                else
                {
                    m_SoliderWeightlst = new List<float>();
                }
                foreach (var item in soliderWeightInfo)
                {
                    m_SoliderWeightlst.Add(item.Value);
                    if (index > 1)
                    {
                        sMsg = sMsg + item.Value.ToString() + ",";
                    }
                    else
                    {
                        sMsg = sMsg + item.Value.ToString();
                    }
                    index--;
                };
            }
            // An empty message is written before the built one. When the weight dictionary is
            // null, sMsg stays empty and that empty string is what gets saved.
            GameEngine.SaveData.CSSaveData.saveData(sCurFieldIdType, "", "逻辑数据");
            GameEngine.SaveData.CSSaveData.saveData(sCurFieldIdType, sMsg, "逻辑数据");
        }
    }
}
