/*
 * Drives a connection stress test from an on-screen button panel. Start reads the client number,
 * connection count, send interval and server address from a tab-separated text resource. The
 * numbered buttons register message ids and create logs, open the main connection and its record,
 * and send once or in per-connection coroutine loops. Others run or stop random pause, resume,
 * disconnect and reconnect actions, or pause or close everything. Each send builds a payload from
 * the connection's group digit, records it in that connection's CSTestNetClientObj and sends it
 * through SCR_AsyncConnClient.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using GameEngine.NetWork.TCP;

namespace GameLogic.Rpc
{
    public class SCR_TestConnStress : MonoBehaviour
    {
        /// <summary>
        /// Holds the boxed int indices that RandomDoSth has disconnected. Pause and resume skip
        /// these indices, and only these can be reconnected.
        /// </summary>
        public ArrayList ShutDownList = new ArrayList();
        private string ServerIp = "127.0.0.1";
        private int ServerPort = 52520;
        /// <summary>
        /// Seconds each loop coroutine waits between sends, read from config and shown on screen.
        /// </summary>
        private static float IntervalTime;

        public static int Client_No; //客户端编号
        public static int Conn_Max_Count; //所有连接的个数（应小于10）

        /// <summary>
        /// Holds one record per connection id. CreateDicNetWork adds only eCC_Main, so lookups for
        /// any other id find nothing and their sends are not recorded.
        /// </summary>
        public static Dictionary<EConnClient, CSTestNetClientObj> ms_dicNetClient = new Dictionary<EConnClient, CSTestNetClientObj>();

        // Use this for initialization
        void Start()
        {
            Init();
        }
	
        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Status strings drawn by OnGUI; Opr_Print_Log overwrites text with each random action.
        /// </summary>
        public static string err_text = "暂时无异常";
        public static string text = "请按顺序执行操作！";

        void OnGUI()
        {
            // The font sizes are set on the shared skin on every GUI event, before any control is
            // drawn.
            GUI.skin.button.fontSize = 30;
            GUI.skin.label.fontSize = 30;
            
            // GUI.Button returns true only on the event of its click, so each branch runs once per
            // click. Buttons are 80 pixels high and stacked at 80 * n.
            if (GUI.Button(new Rect(0, 0, 300, 80), "1.初始化配置"))
            {
                CSConvertMsgId.f_instance.RegisterMsgId();
                CSLogNetWork.CreateLogFiles(Client_No, Conn_Max_Count);
            }
            if (GUI.Button(new Rect(0, 80, 300, 80), "2.创建连接"))
            {
                // Group and user ids are computed from Client_No - 1, so connecting requires a
                // client number of at least 1.
                if (Client_No <= 0)
                {
                     text = "客户端编号必须大于0！";
                     return;
                }

                SCR_AsyncConnClient.CreateConnClient(EConnClient.eCC_Main, ServerIp, ServerPort);
                CreateDicNetWork();
            }
            if (GUI.Button(new Rect(0, 80 * 2, 300, 80), "发一次Lua消息"))
            {
                SendShellCmd(EConnClient.eCC_Main);
                SendShellCmd2(EConnClient.eCC_Main);
                SendShellCmd3(EConnClient.eCC_Main);
            }
            if (GUI.Button(new Rect(0, 80 * 3, 300, 80), "发一次C++消息"))
            {
                SendCoreCmd(EConnClient.eCC_Main);
            }
            if (GUI.Button(new Rect(0, 80*4, 300, 80), "3.协同循环To Lua"))
            {
                // Starts one send loop per index from 0 to Conn_Max_Count - 1; each loop runs
                // until StopAllCoroutines.
                for (int i = 0; i < Conn_Max_Count; i++)
                {
                    StartCoroutine("LoopSendShellCmd", i);
                }
            }
            if (GUI.Button(new Rect(0, 80 * 5, 300, 80), "4.协同循环To C++"))
            {
                for (int i = 0; i < Conn_Max_Count; i++)
                {
                    StartCoroutine("LoopSendCoreCmd", i);
                }
            }
            if (GUI.Button(new Rect(0, 80 * 6, 300, 80), "5.开始随机操作"))
            {
                // Calls RandomDoSth every second after a one-second delay, until button 6 cancels
                // every Invoke on this component.
                InvokeRepeating("RandomDoSth", 1.0f, 1.0f);
            }
            if (GUI.Button(new Rect(0, 80 * 7, 300, 80), "6.停止随机操作"))
            {
                CancelInvoke();
            }
            if (GUI.Button(new Rect(0, 80*8, 300, 80), "7.暂停所有发送"))
            {
                // Stops every send loop but sets the pause flag only on the main connection's
                // record.
                StopAllCoroutines();
                CSTestNetClientObj obj;
                if (ms_dicNetClient.TryGetValue(EConnClient.eCC_Main, out obj))
                {
                    obj.TEST_isPauseCmd = true;
                }

                // This is the first global index of this client; for example, 5 connections and
                // client 3 give 10.
                int GroupIdx = Conn_Max_Count * (Client_No - 1);
                CSLogNetWork.LogConn(GroupIdx, string.Format("Pause Send {0}", GroupIdx));
            }
            if (GUI.Button(new Rect(0, 80 * 9, 300, 80), "8.关闭所有连接"))
            {
                SCR_AsyncConnClient.ShutDownAllConn(null);
            }
            GUI.Label(new Rect(0, 80*10, 600, 100), text);
            GUI.Label(new Rect(350, 50, 300, 300), string.Format("客户端编号：{0}\r\n最大连接个数：{1}\r\n发送频率：{2}", Client_No, Conn_Max_Count, IntervalTime));

            GUI.Label(new Rect(350, 500, 300, 500), err_text);
        }

        /// <summary>
        /// Parses etc/NetWork: the key is the text before the first tab and the value is the text
        /// after the last tab, so middle columns are ignored. Lines without a tab and unknown keys
        /// are skipped. A malformed number makes Parse throw, and a missing resource leaves txt
        /// null, so reading its text throws.
        /// </summary>
        public void Init()
        {
            TextAsset txt = (TextAsset)Resources.Load("etc/NetWork", typeof(TextAsset));
            // Lines are split only on CRLF pairs.
            string allTxt = txt.text.Replace("\r\n", "&");
            string[] lines = allTxt.Split('&');
            foreach (var line in lines)
            {
                if (line.Equals(string.Empty))
                {
                    // This is return, not continue, so nothing after the first blank line is read.
                    return;
                }

                int i = line.IndexOf("\t");
                if (i != -1)
                {
                    string key = line.Substring(0, i);
                    int j = line.LastIndexOf("\t");
                    if (j != -1)
                    {
                        // For example, a line "ServerPort", tab, "52520" gives key ServerPort and
                        // value 52520.
                        string value = line.Substring(j + 1, line.Length - j - 1);
                        if (key == "Client_No")
                        {
                            Client_No = int.Parse(value);
                        }
                        if (key == "Conn_Max_Count")
                        {
                            Conn_Max_Count = int.Parse(value);
                        }
                        if (key == "IntervalTime")
                        {
                            IntervalTime = float.Parse(value);
                        }
                        if (key == "ServerIp")
                        {
                            ServerIp = value;
                        }
                        if (key == "ServerPort")
                        {
                            ServerPort = int.Parse(value);
                        }
                    }
                }
                
            }
        }

        public void CreateDicNetWork()
        {
            // Dictionary.Add throws if eCC_Main is already present, so a second press of button 2
            // throws after its connect call.
            ms_dicNetClient.Add(EConnClient.eCC_Main, new CSTestNetClientObj());
        }

        /// <summary>
        /// Stores the sent values in the connection's record; it does nothing for ids without one.
        /// </summary>
        public void TEST_SaveCoreCmd(EConnClient eConnID, int id, string user, string pass, float age, bool adult)
        {
            CSTestNetClientObj obj;
            if (ms_dicNetClient.TryGetValue(eConnID, out obj))
            {
                obj.SaveCoreCmd(id, user, pass, age, adult);
            }
        }
        public void TEST_SaveShellCmd(EConnClient eConnID, bool sp1, float sp2, int sp3, string sp4, UInt32 sp5, SByte sp6)
        {
            CSTestNetClientObj obj;
            if (ms_dicNetClient.TryGetValue(eConnID, out obj))
            {
                obj.SaveShellCmd(sp1, sp2, sp3, sp4, sp5, sp6);
            }
        }

        IEnumerator LoopSendCoreCmd(EConnClient eConnID)
        {
            while (true)
            {
                SendCoreCmd(eConnID);
                yield return new WaitForSeconds(IntervalTime);
            }
        }

        /// <summary>
        /// Each pass sends all three Shell packets, then waits IntervalTime seconds.
        /// </summary>
        IEnumerator LoopSendShellCmd(EConnClient eConnID)
        {
            while (true)
            {
                SendShellCmd(eConnID);
                SendShellCmd2(eConnID);
                SendShellCmd3(eConnID);
                yield return new WaitForSeconds(IntervalTime);
            }
        }

        public void SendCoreCmd(EConnClient eConnID)
        {
            int GroupIdx = (int)eConnID;
            // Uid is Client_No - 1 plus the connection id; for example, client 2 on connection 3
            // gives 4.
            int Uid = Client_No - 1 + (int)eConnID;
            
            // Reduces the id to its last decimal digit, for example 13 to 3 and 20 to 0. One pass
            // always suffices, since the remainder of division by 10 is a single digit.
            do
            {
                GroupIdx %= 10;
            } while (GroupIdx / 10 != 0);

            Gac2GasTestRpc1 rpcRet = SCR_AsyncConnClient.CreateCoreCmd<Gac2GasTestRpc1>();
            // Digits 1-3 get the group1 values, 4-6 the group2 values, and 7-9 or 0 the third set.
            // The conditions are exclusive, so exactly one block applies.
            if (GroupIdx == 1 || GroupIdx == 2 || GroupIdx == 3)
            {
                rpcRet.id = Uid;
                rpcRet.user = "group1";
                rpcRet.pass = "123";
                rpcRet.age = 123;
                rpcRet.adult = true;
            }
            if (GroupIdx == 4 || GroupIdx == 5 || GroupIdx == 6)
            {
                rpcRet.id = Uid;
                rpcRet.user = "group2";
                rpcRet.pass = "456";
                rpcRet.age = 456;
                rpcRet.adult = true;
            }
            if (GroupIdx == 7 || GroupIdx == 8 || GroupIdx == 9 || GroupIdx % 10 == 0)
            {
                rpcRet.id = Uid;
                rpcRet.user = "这是组3";
                rpcRet.pass = "7890";
                rpcRet.age = 789;
                rpcRet.adult = false;
            }

            // Recording before sending leaves the record holding the last values sent on this
            // connection.
            TEST_SaveCoreCmd(eConnID, rpcRet.id, rpcRet.user, rpcRet.pass, rpcRet.age, rpcRet.adult);
            SCR_AsyncConnClient.SendCoreCmd(eConnID, rpcRet);
        }

        public void SendShellCmd(EConnClient eConnID)
        {
            int GroupIdx = (int)eConnID;
            int Uid = Client_No - 1 + (int)eConnID;
            do
            {
                GroupIdx %= 10;
            }while(GroupIdx / 10 != 0);

            bool sp1 = true;
            float sp2 = 0;
            int sp3 = 0;
            string sp4 = "";
            UInt32 sp5 = 0;
            SByte sp6 = 0;
            if (GroupIdx == 1 || GroupIdx == 2 || GroupIdx == 3)
            {
                sp1 = true;
                sp2 = 123.123f;
                sp3 = Uid;
                sp4 = "This is 123";
                sp5 = 123123;
                sp6 = 1;
            }
            if (GroupIdx == 4 || GroupIdx == 5 || GroupIdx == 6)
            {
                sp1 = false;
                sp2 = 456.456f;
                sp3 = Uid;
                sp4 = "这是456";
                sp5 = 456456;
                sp6 = 4;
            }
            if (GroupIdx == 7 || GroupIdx == 8 || GroupIdx == 9 || GroupIdx % 10 == 0)
            {
                sp1 = true;
                sp2 = 789.789f;
                sp3 = Uid;
                sp4 = "这是7890";
                sp5 = 789789;
                sp6 = 7;
            }
            

            // The packet layout follows the write order: bool, float, int, string, uint, sbyte.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("TestRpcToGas");
            
            TEST_SaveShellCmd(eConnID, sp1, sp2, sp3, sp4, sp5, sp6);
            
            // BeginWrite starts the packet before any field is written.
            pack.BeginWrite();
            pack.Write(sp1);
            pack.Write(sp2);
            pack.Write(sp3);
            pack.Write(sp4);
            pack.Write(sp5);
            pack.Write(sp6);
            SCR_AsyncConnClient.SendShellCmd(eConnID, pack);
        }

        public void SendShellCmd2(EConnClient eConnID)
        {
            // A fixed payload that does not depend on the connection: five strings, a uint, a
            // string and a uint. It is not recorded.
            CSDataTypePack pack1 = SCR_AsyncConnClient.GetDataTypePack("TestRpcToGas2");
            UInt32 xx = 111;
            pack1.BeginWrite();
            pack1.Write("a");
            pack1.Write("a");
            pack1.Write("a");
            pack1.Write("a");
            pack1.Write("a");
            pack1.Write(xx);
            pack1.Write("a");
            pack1.Write(xx);
            SCR_AsyncConnClient.SendShellCmd(eConnID, pack1);
        }

        public void SendShellCmd3(EConnClient eConnID)
        {
            // A fixed, unrecorded payload: a uint, string, uint, string, int and string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("TestRpcToGas3");
            UInt32 xx = 111;
            int yy = 111;
            pack.BeginWrite();
            pack.Write(xx);
            pack.Write("b");
            pack.Write(xx);
            pack.Write("d");
            pack.Write(yy);
            pack.Write("f");
            SCR_AsyncConnClient.SendShellCmd(eConnID, pack);
        }

        
        //随机玩些骚操作
        public void RandomDoSth()
        {
            // Picks a random index from 0 to Conn_Max_Count - 1 and takes the EConnClient with
            // that value. If no member has that value, eCon stays eCC_Main while Num keeps the
            // random index.
            EConnClient eCon = EConnClient.eCC_Main;
            int Num = UnityEngine.Random.Range(0, Conn_Max_Count);
            foreach (EConnClient eConnKey in Enum.GetValues(typeof(EConnClient)))
            {
                if ((int)eConnKey == Num)
                {
                    eCon = eConnKey;
                }
            }

            // The int Random.Range excludes its upper bound, so ActNum is 1 to 4 and the default
            // branch is never reached.
            int ActNum = UnityEngine.Random.Range(1, 5); //1:暂停发送 2:继续发送 3:断开连接 4:连接
            // Global connection index across clients; for example, 5 per client, client 2 and
            // index 3 give 8.
            int GroupIdx = Conn_Max_Count * (Client_No - 1) + Num;
            
            CSTestNetClientObj obj;
            // Nothing happens for a connection without a record in ms_dicNetClient.
            if (ms_dicNetClient.TryGetValue(eCon, out obj))
            {
                switch (ActNum)
                {
                    case 1:
                        // The return skips the block below when the index is already shut down or
                        // already paused; otherwise the block runs.
                        if (ShutDownList.Contains(Num) || obj.TEST_isPauseCmd == true)
                            return;
                        {
                            Opr_Print_Log("Pause Send {0}", GroupIdx);
                            obj.TEST_isPauseCmd = true;
                            CSLogNetWork.LogConn(GroupIdx, string.Format("Pause Send {0}", GroupIdx));
                        }
                        break;
                    case 2:
                        if (ShutDownList.Contains(Num) || obj.TEST_isPauseCmd == false)
                            return;
                        {
                            Opr_Print_Log("Resume Send {0}", GroupIdx);
                            obj.TEST_isPauseCmd = false;
                            CSLogNetWork.LogConn(GroupIdx, string.Format("Resume Send {0}", GroupIdx));
                        }
                        break;
                    case 3:
                        if (ShutDownList.Contains(Num))
                            return;
                        {
                            Opr_Print_Log("DisConnect {0}", GroupIdx);
                            // Disconnects and clears the pause flag. The index stays on
                            // ShutDownList until case 4 reconnects it.
                            SCR_AsyncConnClient.ShutDownConn(eCon, null);
                            obj.TEST_isPauseCmd = false;
                            ShutDownList.Add(Num);
                        }
                        break;
                    case 4:
                        {
                            // Only indices this method disconnected are reconnected; live
                            // connections are left alone.
                            if (ShutDownList.Contains(Num))
                            {
                                Opr_Print_Log("Connect {0}", GroupIdx);
                                ShutDownList.Remove(Num);
                                SCR_AsyncConnClient.CreateConnClient(eCon, ServerIp, ServerPort);
                            }
                        }
                        break;
                    default:
                        return;
                }
            }
        }

        public void Opr_Print_Log(string msg, int index)
        {
            // msg needs a {0} placeholder for the index. The result replaces the on-screen status
            // and is also written to the operation log.
            text = string.Format(msg, index);
            CSLogNetWork.LogOpr(text);
        }

        
    }
}
