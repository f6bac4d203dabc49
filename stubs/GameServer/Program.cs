// Stands in for the game's server (Gas), with no game rules: it listens on 127.0.0.1, speaks the
// client's protocol (CSProtoPackage frames, ShellRpcCmd, shell RPC ids from the ProList files),
// prints what each client sends and sends the server-to-client messages it is given.
//
// usage: GameServer PORT [SCRIPT]
//   the ProList files are read from Rpc in the Resources folder, found as the Unity stand-in
//   finds it (UNITY_RESOURCES_PATH or GameLogic)
//   SCRIPT  lines sent to each client when it connects; a line "on Name: LINE" instead sends LINE
//           each time a client sends Name (a shell RPC or a core message)
//   stdin   lines sent at once to every connected client; "on Name: LINE" adds an answer
//   "as Name: Other" answers Name with Other's answers (e.g. the SDK login as the account login)
// LINE is "Name arg1 arg2 ...": a Gas2Gac shell RPC with one argument per letter of its ProList
// line, or a core message (e.g. Gas2GacSetPingTime 30) with its fields in tag order. Arguments
// holding spaces, and empty strings, go in double quotes. Blank lines and "#" lines are skipped.
// Prints "recv Name arg1 ...", "send Name arg1 ...", "connect N ADDRESS", "disconnect N".
// Gac2GasPingServer gets no answer: the client has no handler for one (it only pings).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GameEngine.NetWork.TCP;
using ProtoBuf;

namespace GameServer
{
    public class Program
    {
        private class Rpc
        {
            public string m_sName;
            public string m_sTypes;
        }

        private class Client
        {
            public int m_uId;
            public TcpClient m_tcp;
            public NetworkStream m_stream;
        }

        private static Dictionary<ushort, Rpc> ms_dicGac2Gas = new Dictionary<ushort, Rpc>();
        private static Dictionary<string, Rpc> ms_dicGas2Gac = new Dictionary<string, Rpc>();
        private static List<string> ms_lstOnConnect = new List<string>();
        private static Dictionary<string, List<string>> ms_dicAnswers = new Dictionary<string, List<string>>();
        private static Dictionary<string, string> ms_dicAlias = new Dictionary<string, string>();
        private static List<Client> ms_lstClients = new List<Client>();
        private static object ms_lock = new object();
        private static int ms_uLastClient = 0;

        public static int Main(string[] args)
        {
            int uPort;
            if (args.Length < 1 || !int.TryParse(args[0], out uPort))
            {
                Console.Error.WriteLine("usage: GameServer PORT [SCRIPT]");
                return 2;
            }
            if (UnityEngine.Resources.RootFolder == null)
            {
                Console.Error.WriteLine("no GameLogic/Resources found; set UNITY_RESOURCES_PATH");
                return 2;
            }
            string sRpcDir = Path.Combine(UnityEngine.Resources.RootFolder, "Rpc");
            LoadProList(Path.Combine(sRpcDir, "Gac2GasProList.txt"), true);
            LoadProList(Path.Combine(sRpcDir, "Gas2GacProList.txt"), false);
            if (args.Length > 1)
            {
                foreach (string sLine in File.ReadAllLines(args[1]))
                {
                    AddLine(sLine, false);
                }
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, uPort);
            listener.Start();
            Print("listening 127.0.0.1:" + uPort);
            new Thread(AcceptLoop) { IsBackground = true }.Start(listener);

            string sInput;
            while ((sInput = Console.ReadLine()) != null)
            {
                AddLine(sInput, true);
            }
            // Without an input (run by a test or in the background) it serves until stopped.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Reads a ProList file as CSRegisterRpcFunc does: CRLF lines, blank and "@@" lines take no
        /// id, every other line takes the next id from 1.
        /// </summary>
        private static void LoadProList(string sFile, bool bGac2Gas)
        {
            string[] arrLines = File.ReadAllText(sFile).Replace("\r\n", "&").Split('&');
            ushort uId = 1;
            foreach (string sLine in arrLines)
            {
                if (sLine.Contains("@@") || sLine.Equals(string.Empty))
                {
                    continue;
                }
                int iComma = sLine.IndexOf(",");
                int iQuote = sLine.IndexOf("\"");
                if (iComma != -1 && iQuote != -1)
                {
                    string sList = sLine.Substring(iQuote + 1, sLine.LastIndexOf("\"") - iQuote - 1);
                    Rpc rpc = new Rpc { m_sName = sLine.Substring(0, iComma), m_sTypes = sList };
                    if (bGac2Gas)
                    {
                        ms_dicGac2Gas[uId] = rpc;
                    }
                    else
                    {
                        ms_dicGas2Gac[rpc.m_sName] = rpc;
                        CSDataTypePack.AddPacker(rpc.m_sName, sList, uId);
                    }
                }
                uId++;
            }
        }

        /// <summary>
        /// A script or input line: an answer rule, or a message to send (now to every client, or
        /// else to each client when it connects).
        /// </summary>
        private static void AddLine(string sLine, bool bNow)
        {
            sLine = sLine.Trim();
            if (sLine.Length == 0 || sLine.StartsWith("#"))
            {
                return;
            }
            try
            {
                if (sLine.StartsWith("as ") && sLine.Contains(':'))
                {
                    int iAs = sLine.IndexOf(':');
                    lock (ms_lock)
                    {
                        ms_dicAlias[sLine.Substring(3, iAs - 3).Trim()] = sLine.Substring(iAs + 1).Trim();
                    }
                    return;
                }
                if (sLine.StartsWith("on "))
                {
                    int iColon = sLine.IndexOf(':');
                    if (iColon < 0)
                    {
                        throw new FormatException("\"on Name: LINE\" needs the colon");
                    }
                    string sTrigger = sLine.Substring(3, iColon - 3).Trim();
                    string sAnswer = sLine.Substring(iColon + 1).Trim();
                    Build(sAnswer);
                    lock (ms_lock)
                    {
                        if (!ms_dicAnswers.ContainsKey(sTrigger))
                        {
                            ms_dicAnswers[sTrigger] = new List<string>();
                        }
                        ms_dicAnswers[sTrigger].Add(sAnswer);
                    }
                    return;
                }
                Build(sLine);
                if (!bNow)
                {
                    ms_lstOnConnect.Add(sLine);
                    return;
                }
                List<Client> lstClients;
                lock (ms_lock)
                {
                    lstClients = new List<Client>(ms_lstClients);
                }
                if (lstClients.Count == 0)
                {
                    Print("error no client connected: " + sLine);
                }
                foreach (Client c in lstClients)
                {
                    Send(c, sLine);
                }
            }
            catch (Exception e)
            {
                Print("error " + e.Message + ": " + sLine);
            }
        }

        private static void AcceptLoop(object oListener)
        {
            TcpListener listener = (TcpListener)oListener;
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                Client c = new Client { m_uId = Interlocked.Increment(ref ms_uLastClient), m_tcp = tcp, m_stream = tcp.GetStream() };
                lock (ms_lock)
                {
                    ms_lstClients.Add(c);
                }
                Print("connect " + c.m_uId + " " + tcp.Client.RemoteEndPoint);
                new Thread(ClientLoop) { IsBackground = true }.Start(c);
            }
        }

        private static void ClientLoop(object oClient)
        {
            Client c = (Client)oClient;
            byte[] buf = new byte[65536];
            CSRecvMsgBuffer recvBuffer = new CSRecvMsgBuffer();
            try
            {
                foreach (string sLine in ms_lstOnConnect)
                {
                    Send(c, sLine);
                }
                int uRead;
                while ((uRead = c.m_stream.Read(buf, 0, buf.Length)) > 0)
                {
                    recvBuffer.Append(buf, uRead);
                    object msg;
                    while ((msg = recvBuffer.PopMsg()) != null)
                    {
                        OnMessage(c, msg);
                    }
                }
            }
            catch (Exception e)
            {
                Print("error client " + c.m_uId + ": " + e.Message);
            }
            lock (ms_lock)
            {
                ms_lstClients.Remove(c);
            }
            c.m_tcp.Close();
            Print("disconnect " + c.m_uId);
        }

        /// <summary>
        /// Prints a received message and sends the answers given for its name.
        /// </summary>
        private static void OnMessage(Client c, object msg)
        {
            string sName;
            List<string> lstArgs = new List<string>();
            ShellRpcCmd shell = msg as ShellRpcCmd;
            if (shell != null)
            {
                sName = DecodeShell(shell.message, lstArgs);
            }
            else
            {
                sName = msg.GetType().Name;
                foreach (PropertyInfo p in Fields(msg.GetType()))
                {
                    lstArgs.Add(Format(p.GetValue(msg)));
                }
            }
            lstArgs.Insert(0, "recv " + sName);
            Print(string.Join(" ", lstArgs));

            List<string> lstAnswers = null;
            lock (ms_lock)
            {
                if (ms_dicAlias.ContainsKey(sName))
                {
                    sName = ms_dicAlias[sName];
                }
                if (ms_dicAnswers.ContainsKey(sName))
                {
                    lstAnswers = new List<string>(ms_dicAnswers[sName]);
                }
            }
            if (lstAnswers != null)
            {
                foreach (string sLine in lstAnswers)
                {
                    Send(c, sLine);
                }
            }
        }

        /// <summary>
        /// Shell RPC: ushort id, ushort id ^ 55555, ushort length, arguments by the letters of the
        /// id's Gac2GasProList line. Returns the RPC name and fills the printed arguments.
        /// </summary>
        private static string DecodeShell(byte[] data, List<string> lstArgs)
        {
            BinaryReader head = new BinaryReader(new MemoryStream(data ?? new byte[0]));
            ushort uId = head.ReadUInt16();
            ushort uCheck = head.ReadUInt16();
            byte[] payload = head.ReadBytes(head.ReadUInt16());
            Rpc rpc;
            if (uCheck != (ushort)(uId ^ 55555) || !ms_dicGac2Gas.TryGetValue(uId, out rpc))
            {
                lstArgs.Add("<unknown id " + uId + ", check " + uCheck + ", " + payload.Length + " bytes>");
                return "?";
            }
            BinaryReader r = new BinaryReader(new MemoryStream(payload));
            int i = 0;
            try
            {
                for (; i < rpc.m_sTypes.Length; i++)
                {
                    lstArgs.Add(Format(Read(r, rpc.m_sTypes[i])));
                }
            }
            catch (EndOfStreamException)
            {
                lstArgs.Add("<missing " + rpc.m_sTypes.Substring(i) + ">");
            }
            long uLeft = payload.Length - r.BaseStream.Position;
            if (uLeft > 0)
            {
                lstArgs.Add("<" + uLeft + " bytes more>");
            }
            return rpc.m_sName;
        }

        // the letters that CSDataTypePack writes
        private static object Read(BinaryReader r, char cType)
        {
            switch (cType)
            {
                case 'b': return r.ReadBoolean();
                case 'c': return r.ReadSByte();
                case 'i': return r.ReadInt32();
                case 'I': return r.ReadUInt32();
                case 'f': return r.ReadSingle();
                case 's':
                    ushort uLen = r.ReadUInt16();
                    byte[] bytes = r.ReadBytes(uLen);
                    if (bytes.Length != uLen)
                    {
                        throw new EndOfStreamException();
                    }
                    return Encoding.UTF8.GetString(bytes);
            }
            throw new InvalidDataException("unknown parameter letter " + cType);
        }

        // the letters that the client's handlers read (CSDataTypeUnPack)
        private static void Write(CSDataTypePack pack, char cType, string s)
        {
            switch (cType)
            {
                case 'b': pack.Write(s == "1" || (s != "0" && bool.Parse(s))); return;
                case 'i': pack.Write(int.Parse(s, CultureInfo.InvariantCulture)); return;
                case 's': pack.Write(s); return;
            }
            throw new FormatException("unknown parameter letter " + cType);
        }

        /// <summary>
        /// The whole frame of a line "Name arg1 arg2 ...". Throws on a bad line.
        /// </summary>
        private static byte[] Build(string sLine)
        {
            List<string> lstTok = new List<string>();
            foreach (Match m in Regex.Matches(sLine, "\"((?:[^\"\\\\]|\\\\.)*)\"|(\\S+)"))
            {
                lstTok.Add(m.Groups[1].Success ? Regex.Replace(m.Groups[1].Value, "\\\\(.)", "$1") : m.Groups[2].Value);
            }
            string sName = lstTok[0];
            lstTok.RemoveAt(0);

            Rpc rpc;
            if (ms_dicGas2Gac.TryGetValue(sName, out rpc))
            {
                if (lstTok.Count != rpc.m_sTypes.Length)
                {
                    throw new FormatException(sName + " takes " + rpc.m_sTypes.Length + " arguments \"" + rpc.m_sTypes + "\"");
                }
                byte[] payload;
                ushort uId;
                // The packer of a name is one shared object.
                lock (rpc)
                {
                    CSDataTypePack pack = CSDataTypePack.GetPacker(sName);
                    for (int i = 0; i < lstTok.Count; i++)
                    {
                        Write(pack, rpc.m_sTypes[i], lstTok[i]);
                    }
                    payload = pack.ToArray();
                    uId = pack.f_uId;
                }
                MemoryStream stream = new MemoryStream();
                BinaryWriter w = new BinaryWriter(stream);
                w.Write(uId);
                w.Write((ushort)(uId ^ 55555));
                w.Write((ushort)payload.Length);
                w.Write(payload);
                ShellRpcCmd cmd = new ShellRpcCmd();
                cmd.message = stream.ToArray();
                return CSProtoPackage.f_instance.PackMessage(cmd);
            }

            Type msgType = CSConvertMsgId.f_instance.GetMsgTypes().Find(t => t.Name == sName);
            if (msgType == null)
            {
                throw new FormatException("unknown message " + sName);
            }
            PropertyInfo[] arrFields = Fields(msgType);
            if (lstTok.Count != arrFields.Length)
            {
                throw new FormatException(sName + " takes " + arrFields.Length + " fields");
            }
            object msg = Activator.CreateInstance(msgType);
            for (int i = 0; i < arrFields.Length; i++)
            {
                arrFields[i].SetValue(msg, Convert.ChangeType(lstTok[i], arrFields[i].PropertyType, CultureInfo.InvariantCulture));
            }
            return CSProtoPackage.f_instance.PackMessage(msg);
        }

        private static void Send(Client c, string sLine)
        {
            try
            {
                byte[] frame = Build(sLine);
                lock (c)
                {
                    c.m_stream.Write(frame, 0, frame.Length);
                }
                Print("send " + sLine);
            }
            catch (Exception e)
            {
                Print("error client " + c.m_uId + " " + e.Message + ": " + sLine);
            }
        }

        /// <summary>
        /// The protobuf fields of a core message, in tag order.
        /// </summary>
        private static PropertyInfo[] Fields(Type msgType)
        {
            return msgType.GetProperties()
                .Where(p => p.GetCustomAttribute<ProtoMemberAttribute>() != null)
                .OrderBy(p => p.GetCustomAttribute<ProtoMemberAttribute>().Tag)
                .ToArray();
        }

        private static string Format(object value)
        {
            string s = value as string;
            if (s != null)
            {
                bool bQuote = s.Length == 0 || s.Any(ch => char.IsWhiteSpace(ch) || ch == '"' || ch == '\\');
                return bQuote ? "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" : s;
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static void Print(string sLine)
        {
            lock (ms_lock)
            {
                Console.WriteLine(sLine);
            }
        }
    }
}
