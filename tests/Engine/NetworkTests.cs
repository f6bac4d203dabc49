/*
 * Runs the real TCP client against a TcpListener on loopback. Connect registers the packers and
 * unpackers, connects eCC_Main and hands back the accepted server socket. The tests then compare
 * bytes from the client with frames built by Frame, Shell and Args, or write such frames and wait
 * for Gas2GacTestShell to record them. Results from the network thread only reach handlers when
 * DrainUntil pumps TThreadMsgMgr on this thread. ms_lstReceived and the network registration are
 * static, so they are shared across tests, and Connect clears the list each time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameEngine.NetWork.TCP;
using GameEngine.Threading;
using ProtoBuf;
using Xunit;

namespace Tests.Engine
{
    /// <summary>
    /// The real client against a listener in the test, which speaks the wire layout written out here:
    /// frame = int32 LE body length, ushort LE message id (1 = ShellRpcCmd), protobuf body;
    /// ShellRpcCmd.message = ushort id, ushort id ^ 55555, ushort length, arguments.
    /// </summary>
    public class NetworkTests
    {
        private const ushort GAC2GAS_ID = 60001;
        private const ushort GAS2GAC_ID = 60002;

        /// <summary>
        /// Static because the unpacker is registered with a static method; Connect clears it before
        /// each test.
        /// </summary>
        private static readonly List<string> ms_lstReceived = new List<string>();

        /// <summary>
        /// The reads follow the "is" format given to AddUnPacker: an int32 first, then a string.
        /// </summary>
        public static void Gas2GacTestShell(ushort eConnID, CSDataTypeUnPack dt)
        {
            ms_lstReceived.Add(eConnID + ":" + dt.ReadInt32() + ":" + dt.ReadString());
        }

        private class ConnEvents : IConnMgrHandler
        {
            public readonly List<string> m_lst = new List<string>();
            public void OnConnected(ushort eConnID, object userToken) { m_lst.Add("connected " + eConnID); }
            public void OnConnectedFailed(ushort eConnID, object userToken) { m_lst.Add("failed " + eConnID); }
            public void OnDisConnected(ushort eConnID, object userToken) { m_lst.Add("disconnected " + eConnID); }
        }

        // the main-thread drain, as SCR_AsyncConnClient.Update runs it each frame
        private static void DrainUntil(Func<bool> done)
        {
            // Fails the test after 5 seconds so that a frame which never arrives does not hang the
            // run.
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < 5000, "timed out");
                // Delivers the connection events and dispatched RPCs queued by the network thread;
                // without this call the done condition could never become true.
                TThreadMsgMgr<CSConnClientResult>.f_Inst.HandleMsg();
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// BinaryWriter writes little-endian, matching the layout in the class summary. The length
        /// field is only the payload size, so a 5-byte payload gives a 6 + 5 = 11-byte shell
        /// message.
        /// </summary>
        private static byte[] Shell(ushort uId, ushort uCheck, byte[] payload)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(uId);
            w.Write(uCheck);
            w.Write((ushort)payload.Length);
            w.Write(payload);
            return ms.ToArray();
        }

        private static byte[] Frame(byte[] shellMessage)
        {
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, new ShellRpcCmd { message = shellMessage });
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // The length counts only the protobuf body, not the 4-byte length or the 2-byte
            // message id that follow it.
            w.Write((int)body.Length);
            w.Write((ushort)1);
            w.Write(body.ToArray());
            return ms.ToArray();
        }

        private static byte[] Args(int i, string s, params bool[] aryB)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(i);
            // The length prefix is the UTF-8 byte count, not the character count: "汉a" gives 4
            // bytes, 3 + 1.
            w.Write((ushort)Encoding.UTF8.GetByteCount(s));
            w.Write(Encoding.UTF8.GetBytes(s));
            foreach (bool b in aryB)
            {
                // Each bool is written as one byte, in the order of the "b" letters in the pack
                // format.
                w.Write(b);
            }
            return ms.ToArray();
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] bytes = new byte[count];
            // Throws if the peer closes before count bytes arrive. The socket's ReceiveTimeout of
            // 5000 ms bounds the wait.
            stream.ReadExactly(bytes, 0, count);
            return bytes;
        }

        // registers the two test RPCs, starts the network and connects eCC_Main to a new listener
        private static TcpClient Connect(ConnEvents events)
        {
            CSServerCoreCmd.f_Inst.RegisterCoreCmd();
            // The format "isb" means int, string, bool, the same order that Args writes.
            CSDataTypePack.AddPacker("Gac2GasTestShell", "isb", GAC2GAS_ID);
            CSDataTypeUnPack.AddUnPacker(typeof(NetworkTests).GetMethod(nameof(Gas2GacTestShell)), "is", "Gas2GacTestShell", GAS2GAC_ID);
            ms_lstReceived.Clear();

            // Port 0 lets the system choose a free port, which is then read back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                SCR_AsyncConnClient.StartNetwork(events);
                SCR_AsyncConnClient.CreateConnClient(EConnClient.eCC_Main, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
                // the close of the previous test's connection may be reported first
                DrainUntil(() => events.m_lst.Count > 0 && events.m_lst[events.m_lst.Count - 1] != "disconnected 0");
                // Event messages report eCC_Main's connection as 0.
                Assert.Equal("connected 0", events.m_lst[events.m_lst.Count - 1]);
                events.m_lst.Clear();
                // The client's connection is already queued on the listener, so this accept
                // returns at once. The accepted socket keeps working after the listener is stopped
                // in finally.
                TcpClient server = listener.AcceptTcpClient();
                server.ReceiveTimeout = 5000;
                return server;
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AShellRpcGoesOutInTheWireLayoutAndOneSentBackReachesItsHandler()
        {
            MainThread.Run(() =>
            {
                ConnEvents events = new ConnEvents();
                using (TcpClient server = Connect(events))
                {
                    NetworkStream stream = server.GetStream();

                    CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("Gac2GasTestShell");
                    pack.Write(-7);
                    pack.Write("汉a");
                    pack.Write(true);
                    SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);

                    // The expected frame is built independently of the client's packer, so both
                    // the layout and the check value XOR 55555 are verified byte for byte.
                    byte[] expected = Frame(Shell(GAC2GAS_ID, GAC2GAS_ID ^ 55555, Args(-7, "汉a", true)));
                    Assert.Equal(expected, ReadExactly(stream, expected.Length));

                    stream.Write(Frame(Shell(GAS2GAC_ID, GAS2GAC_ID ^ 55555, Args(42, "好ok"))));
                    DrainUntil(() => ms_lstReceived.Count > 0);
                    Assert.Equal(new[] { "0:42:好ok" }, ms_lstReceived);
                }
            });
        }

        [Fact]
        public void FramesSplitOrJoinedOnTheSocketAreEachDispatchedOnceInOrder()
        {
            MainThread.Run(() =>
            {
                using (TcpClient server = Connect(new ConnEvents()))
                {
                    NetworkStream stream = server.GetStream();
                    byte[] a = Frame(Shell(GAS2GAC_ID, GAS2GAC_ID ^ 55555, Args(1, "a")));
                    byte[] b = Frame(Shell(GAS2GAC_ID, GAS2GAC_ID ^ 55555, Args(2, "b")));
                    byte[] c = Frame(Shell(GAS2GAC_ID, GAS2GAC_ID ^ 55555, Args(3, "c")));
                    // Three bytes cut b inside its four-byte length prefix, so the client must
                    // keep a partial header across reads.
                    stream.Write(a.Concat(b.Take(3)).ToArray());    // all of a and half of b's head
                    // The pause is meant to make the two writes arrive as separate socket reads.
                    Thread.Sleep(100);
                    stream.Write(b.Skip(3).Concat(c).ToArray());    // the rest of b and all of c
                    DrainUntil(() => ms_lstReceived.Count >= 3);
                    // A final drain after a short wait would catch a frame dispatched twice, which
                    // would make the list longer than three.
                    Thread.Sleep(50);
                    TThreadMsgMgr<CSConnClientResult>.f_Inst.HandleMsg();
                    Assert.Equal(new[] { "0:1:a", "0:2:b", "0:3:c" }, ms_lstReceived);
                }
            });
        }

        [Fact]
        public void ABadCheckCodeShutsTheConnectionAndTheLogicHearsOfAClosedOrRefusedConnection()
        {
            MainThread.Run(() =>
            {
                ConnEvents events = new ConnEvents();
                using (TcpClient server = Connect(events))
                {
                    // XOR with 1 changes the check value by one bit, so it no longer equals the id
                    // XOR 55555.
                    server.GetStream().Write(Frame(Shell(GAS2GAC_ID, GAS2GAC_ID ^ 55555 ^ 1, Args(3, "c"))));
                    byte[] one = new byte[1];
                    int uRead = -1;
                    // A poll that reports readable followed by a Receive of 0 bytes means the
                    // client has closed the connection.
                    DrainUntil(() => server.Client.Poll(0, SelectMode.SelectRead) && (uRead = server.Client.Receive(one)) >= 0);
                    Assert.Equal(0, uRead);                 // the client closed the socket
                    Assert.Empty(ms_lstReceived);
                }

                using (TcpClient server = Connect(events))
                {
                    server.Close();
                    DrainUntil(() => events.m_lst.Count > 0);
                    Assert.Equal(new[] { "disconnected 0" }, events.m_lst);
                }

                // A port is taken from a listener that is then stopped, so nothing listens there
                // and the connect is refused.
                TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                int uPort = ((IPEndPoint)closed.LocalEndpoint).Port;
                closed.Stop();
                events.m_lst.Clear();
                SCR_AsyncConnClient.CreateConnClient(EConnClient.eCC_Main, "127.0.0.1", uPort);
                DrainUntil(() => events.m_lst.Count > 0);
                Assert.Equal(new[] { "failed 0" }, events.m_lst);
            });
        }
    }
}
