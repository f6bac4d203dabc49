/*
 * Builds and sends client-to-server stress commands on a given connection. Each method gets a pack
 * named after the command, writes its fields and sends it through SCR_AsyncConnClient. LoginGame
 * adds the device and network details Unity reports, so every simulated client in one process
 * sends the same device values.
 */
using System;
using GameEngine.NetWork.TCP;
using GameLogic.Common;
using GameLogic.InitData;
using GameLogic.Config;
using UnityEngine;

namespace GameLogic.StressTest
{
    /// <summary>
    /// 压测没必要记录 CSClient 信息的函数
    /// </summary>
    public class CSGac2GasStressShellCall
    {
        /// <summary>
        /// 上报登录信息.
        /// </summary>
        public static void LoginGame(UInt16 eConnID, string sServerId, string sUserName, string sPasswordMD5, bool bIsFirstLogin, int sGameId)
        {
            string uuid = SystemInfo.deviceUniqueIdentifier;
            string model = SystemInfo.deviceModel;
            string platform = SystemInfo.deviceType.ToString();
            int memory = SystemInfo.systemMemorySize;
            string deviceName = SystemInfo.graphicsDeviceName;
            string os = SystemInfo.operatingSystem;
            string language = Application.systemLanguage.ToString();
            // The reachability enum is sent as its integer value.
            int ntype = (int)Application.internetReachability;

            // Fields are written in this exact order, so adding, removing or reordering one
            // changes the message layout.
            CSDataTypePack dt = SCR_AsyncConnClient.GetDataTypePack("LoginGame");
            dt.Write(sServerId);
            dt.Write(sUserName);
            dt.Write(sPasswordMD5);
            dt.Write(uuid);
            dt.Write(model);
            dt.Write(platform);
            dt.Write(memory);
            dt.Write(deviceName);
            dt.Write(os);
            dt.Write(language);
            dt.Write(ntype);
            dt.Write(bIsFirstLogin);
            dt.Write(sGameId);
            SCR_AsyncConnClient.SendShellCmd(eConnID, dt);
        }

        /// <summary>
        /// 获取随机卡位ID.
        /// </summary>
        public static void GetRandomCard(UInt16 eConnID)
        {
            // A bare request carrying only the command name.
            CSDataTypePack dt = SCR_AsyncConnClient.GetDataTypePack("GetRandomCard");
            SCR_AsyncConnClient.SendShellCmd(eConnID, dt);
        }

        /// <summary>
        /// 存储卡牌信息.
        /// </summary>
        public static void SaveCardInfo(UInt16 eConnID, int uConsumeType)
        {
            CSDataTypePack dt = SCR_AsyncConnClient.GetDataTypePack("SaveCardInfo");
            dt.Write(uConsumeType);
            SCR_AsyncConnClient.SendShellCmd(eConnID, dt);
        }
    }
}
