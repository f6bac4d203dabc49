/*
 * Handlers for commands from the server; each takes a connection id and casts the message object
 * to its expected type. OnShellRpcCmd unpacks a generic shell message and hands it to the unpacker
 * registered for its command id. The other handlers act directly on heartbeat, error and test
 * messages.
 */
using GameLogic.Scene.LoginScene;
using GameLogic.Scene;
using GameLogic.Framework;
using GameLogic.Config;


namespace GameEngine.NetWork.TCP
{
    public class CSGas2GacCoreDef
    {
		// 外壳接口通知C#
        public static void OnShellRpcCmd(ushort eConnID, object message)
        {
            ShellRpcCmd msg = message as ShellRpcCmd;
		    byte[] byteParamaterList = msg.message;
            // The stream comes from a pool and goes back to it once the header and parameters are
            // read, before dispatch.
            CSReadStream stream = CSReadStream.Pop();
            stream.WriteToMemory(byteParamaterList, 0, byteParamaterList.Length);
            stream.SetStreamPosition(0);
            // Layout: command id, check value and parameter length, all ushort, then that many
            // parameter bytes.
            ushort uCmd = stream.ReadUShort();
            ushort uCrcCheck = stream.ReadUShort();

            // The check value must equal the command id XORed with 55555; e.g. id 1 needs check
            // 55554. A mismatch closes every connection and drops the message.
            if (uCmd != (uCrcCheck ^ 55555))
            {
                SCR_AsyncConnClient.ShutDownAllConn("消息校验失败。协议id："+uCmd);
                return;
            }

            ushort uParamLen = stream.ReadUShort();
            byte[] byteParam = null;
            // A zero length leaves byteParam null, and that null is what BeginRead receives for
            // parameterless commands.
            if (uParamLen != 0)
            {
                byteParam = stream.ReadBytes(uParamLen);
            }
		    CSReadStream.Push(stream);

            CSDataTypeUnPack reader = SCR_AsyncConnClient.GetDataTypeUnPack(uCmd);
            reader.BeginRead(byteParam);
            reader.DoFunc(eConnID);
        }

        /// <summary>
        /// 心跳
        /// </summary>
        public static void OnGas2GacSetPingTime(ushort eConnID, object message)
        {
            Gas2GacSetPingTime msg = message as Gas2GacSetPingTime;
            // The server supplies the ping time that starts the client heartbeat.
            SCR_AsyncConnClient.StartUpPingServer(msg.time);
        }

        public static void OnCGas2GacGC_Tell_Error(ushort eConnID, object message)
        {
            CGas2GacGC_Tell_Error msg = message as CGas2GacGC_Tell_Error;
            string strError = msg.strError;
		    {
                GameLogic.Gm.SCR_GasErrorMsg.SetGasErrorMsg(strError);
		    }
        }

		public static void OnGas2GacTestRpc1(ushort eConnID, object message)
        {
            Gas2GacTestRpc1 msg = message as Gas2GacTestRpc1;
            	int id = msg.id;
            	string user = msg.user;
            	string pass = msg.pass;
            	float age= msg.age;
            	bool adult = msg.adult;

        }
    }
}
