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

namespace Tests
{
    /// <summary>
    /// A listener in place of the game server, on a free loopback port. It speaks the wire layout written
    /// out here (frame = int32 LE body length, ushort LE message id, protobuf body; ShellRpcCmd (id 1).message
    /// = ushort id, ushort id ^ 55555, ushort length, arguments) and names the RPCs by their line in the
    /// shipped Resources/Rpc/*ProList.txt (CRLF lines; blank and "@@" lines take no id).
    /// </summary>
    public sealed class FakeServer : IDisposable
    {
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient m_client;
        // "on Name: LINE" rules of a server script (stubs/GameServer/account.txt), as the server stand-in answers them
        private readonly Dictionary<string, List<string>> m_dicAnswers = new Dictionary<string, List<string>>();
        // "as Name: Other" rules: Name is answered with Other's answers
        private readonly Dictionary<string, string> m_dicAlias = new Dictionary<string, string>();

        // the shell RPCs received by Serve, oldest first
        public readonly List<KeyValuePair<string, object[]>> f_lstRecv = new List<KeyValuePair<string, object[]>>();

        public FakeServer()
        {
            m_listener.Start();
        }

        public int f_uPort
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        // The client closes its connections as the game does without telling the logic; waiting until its
        // socket is closed and draining what it queued keeps this connection from reaching a later test.
        public void Dispose()
        {
            if (m_client != null)
            {
                SCR_AsyncConnClient.ShutDownAllConn(null);
                byte[] discard = new byte[4096];
                Pump(() => { }, () =>
                {
                    try
                    {
                        return m_client.Client.Poll(0, SelectMode.SelectRead) && m_client.Client.Receive(discard) == 0;
                    }
                    catch (SocketException)
                    {
                        return true;
                    }
                });
                TThreadMsgMgr<CSConnClientResult>.f_Inst.HandleMsg();
                m_client.Close();
            }
            m_listener.Stop();
        }

        // runs step (frames of the client) until done, failing after 120 s (a battle runs thousands of frames)
        public static void Pump(Action step, Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < 120000, "timed out");
                step();
                Thread.Sleep(2);
            }
        }

        public void Accept(Action step)
        {
            Pump(step, () => m_listener.Pending());
            m_client = m_listener.AcceptTcpClient();
        }

        // the next shell RPC the client sent: its name and arguments (core messages are skipped)
        public KeyValuePair<string, object[]> ReadRpc(Action step)
        {
            while (true)
            {
                BinaryReader head = new BinaryReader(new MemoryStream(Read(6, step)));
                int uLength = head.ReadInt32();
                ushort uMsgId = head.ReadUInt16();
                byte[] body = Read(uLength, step);
                if (uMsgId != 1)
                {
                    continue;
                }
                BinaryReader r = new BinaryReader(new MemoryStream(Serializer.Deserialize<ShellRpcCmd>(new MemoryStream(body)).message));
                ushort uId = r.ReadUInt16();
                Assert.Equal(uId ^ 55555, r.ReadUInt16());
                Assert.Equal(r.BaseStream.Length - 6, r.ReadUInt16());
                string[] rpc = ProList("Gac2GasProList")[uId - 1];
                return new KeyValuePair<string, object[]>(rpc[0], rpc[1].Select(c => ReadArg(r, c)).ToArray());
            }
        }

        // reads the "on Name: LINE" rules of a server script
        public void Script(string sFile)
        {
            foreach (string sLine in File.ReadAllLines(sFile))
            {
                if (sLine.StartsWith("as ") && sLine.Contains(':'))
                {
                    m_dicAlias[sLine.Substring(3, sLine.IndexOf(':') - 3).Trim()] = sLine.Substring(sLine.IndexOf(':') + 1).Trim();
                }
                if (!sLine.StartsWith("on "))
                {
                    continue;
                }
                int iColon = sLine.IndexOf(':');
                string sName = sLine.Substring(3, iColon - 3).Trim();
                if (!m_dicAnswers.ContainsKey(sName))
                {
                    m_dicAnswers[sName] = new List<string>();
                }
                m_dicAnswers[sName].Add(sLine.Substring(iColon + 1).Trim());
            }
        }

        // the script's answers to an RPC the client sent
        public void Answer(string sName)
        {
            List<string> lstAnswers;
            string sAlias;
            if (m_dicAlias.TryGetValue(sName, out sAlias))
            {
                sName = sAlias;
            }
            if (m_dicAnswers.TryGetValue(sName, out lstAnswers))
            {
                lstAnswers.ForEach(SendLine);
            }
        }

        // reads what the client has sent so far (without waiting), keeping the shell RPCs and answering them by the script
        public void Serve()
        {
            while (m_client != null && m_client.Connected && m_client.Available >= 6)
            {
                KeyValuePair<string, object[]> rpc = ReadRpc(() => { });
                f_lstRecv.Add(rpc);
                Answer(rpc.Key);
            }
        }

        // a line "Name arg1 arg2 ..." of a server script, its arguments by the letters of the RPC's ProList line
        public void SendLine(string sLine)
        {
            List<string> lstTok = new List<string>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(sLine, "\"((?:[^\"\\\\]|\\\\.)*)\"|(\\S+)"))
            {
                lstTok.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
            }
            string sTypes = Array.Find(ProList("Gas2GacProList"), rpc => rpc[0] == lstTok[0])[1];
            Assert.True(sTypes.Length == lstTok.Count - 1, sLine + ": takes \"" + sTypes + "\"");
            object[] args = new object[sTypes.Length];
            for (int i = 0; i < args.Length; i++)
            {
                string s = lstTok[i + 1];
                args[i] = sTypes[i] == 'i' ? int.Parse(s) : sTypes[i] == 'b' ? (object)(s == "1" || (s != "0" && bool.Parse(s))) : s;
            }
            Send(lstTok[0], args);
        }

        // sends a core message (a protobuf message of 001, e.g. CGas2GacGC_Tell_Error), framed as the server stand-in does
        public void SendCore(object msg)
        {
            m_client.GetStream().Write(GameEngine.NetWork.TCP.CSProtoPackage.f_instance.PackMessage(msg));
        }

        // sends the server-to-client RPC with string, int and bool arguments
        public void Send(string sName, params object[] args)
        {
            ushort uId = (ushort)(Array.FindIndex(ProList("Gas2GacProList"), rpc => rpc[0] == sName) + 1);
            MemoryStream payload = new MemoryStream();
            BinaryWriter w = new BinaryWriter(payload);
            foreach (object arg in args)
            {
                if (arg is string)
                {
                    w.Write((ushort)Encoding.UTF8.GetByteCount((string)arg));
                    w.Write(Encoding.UTF8.GetBytes((string)arg));
                }
                else if (arg is int) w.Write((int)arg);
                else w.Write((bool)arg);
            }
            MemoryStream shell = new MemoryStream();
            BinaryWriter ws = new BinaryWriter(shell);
            ws.Write(uId);
            ws.Write((ushort)(uId ^ 55555));
            ws.Write((ushort)payload.Length);
            ws.Write(payload.ToArray());
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, new ShellRpcCmd { message = shell.ToArray() });
            MemoryStream frame = new MemoryStream();
            BinaryWriter wf = new BinaryWriter(frame);
            wf.Write((int)body.Length);
            wf.Write((ushort)1);
            wf.Write(body.ToArray());
            m_client.GetStream().Write(frame.ToArray());
        }

        private byte[] Read(int uCount, Action step)
        {
            Pump(step, () => m_client.Available >= uCount);
            byte[] bytes = new byte[uCount];
            m_client.GetStream().ReadExactly(bytes, 0, uCount);
            return bytes;
        }

        // { name, parameter letters } per id - 1
        private static string[][] ProList(string sFile)
        {
            string sText = File.ReadAllText(Path.Combine(UnityEngine.Resources.RootFolder, "Rpc", sFile + ".txt"));
            return sText.Split("\r\n").Where(s => s.Length > 0 && !s.Contains("@@"))
                .Select(s => new[] { s.Substring(0, s.IndexOf(',')), s.Split('"')[1] }).ToArray();
        }

        // the server drops the connection; the client's reconnection is taken with Accept
        public void Drop()
        {
            m_client.Close();
            m_client = null;
        }

        // the script's answers to sName stop (a restarted server without the script)
        public void Unanswer(string sName)
        {
            m_dicAnswers.Remove(sName);
        }

        private static object ReadArg(BinaryReader r, char cType)
        {
            switch (cType)
            {
                case 's': return Encoding.UTF8.GetString(r.ReadBytes(r.ReadUInt16()));
                case 'i': return r.ReadInt32();
                case 'I': return r.ReadUInt32();
                case 'b': return r.ReadBoolean();
                case 'f': return r.ReadSingle();
                case 'c': return r.ReadSByte();
                default: throw new NotSupportedException("type " + cType);
            }
        }
    }
}
