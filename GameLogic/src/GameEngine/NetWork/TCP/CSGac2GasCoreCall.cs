/*
 * Builds client-to-server core commands and sends them on the main connection. Each one is created
 * through SCR_AsyncConnClient.CreateCoreCmd, filled in, and passed to SendCoreCmd with the same
 * type.
 */
using GameLogic.StressTest;
using System.Net.Sockets;
using GameLogic.Scene.LoginScene;


namespace GameEngine.NetWork.TCP
{
    public class CSGac2GasCoreCall
    {
        public static void Gac2GasPingServer()
        {
            Gac2GasPingServer msg = SCR_AsyncConnClient.CreateCoreCmd<Gac2GasPingServer>();
            SCR_AsyncConnClient.SendCoreCmd<Gac2GasPingServer>(EConnClient.eCC_Main, msg);
        }

		public static void Gac2GasTestRpc1()
        {
            // The fields get fixed sample values, so every call sends an identical test payload.
            Gac2GasTestRpc1 msg = SCR_AsyncConnClient.CreateCoreCmd<Gac2GasTestRpc1>();
            msg.id = 123;
            msg.user = "testuser";
            msg.pass = "123456";
            msg.age = 27f;
            msg.adult = true;
            SCR_AsyncConnClient.SendCoreCmd<Gac2GasTestRpc1>(EConnClient.eCC_Main, msg);
        }
    }
}
