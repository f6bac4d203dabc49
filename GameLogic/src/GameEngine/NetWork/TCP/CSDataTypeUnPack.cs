using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Reads the arguments of one server-to-client shell RPC and runs its handler. Unpackers are
    /// registered from the Gas2GacProList file, one per RPC id, with the handler method
    /// (static void Name(ushort eConnID, CSDataTypeUnPack dt)) and the parameter type string, in
    /// the layout CSDataTypePack describes. The handler reads its arguments itself, in order;
    /// each read is checked against its letter and a mismatch is logged.
    /// </summary>
    public class CSDataTypeUnPack
    {
        public delegate void ShellRpcFunc(ushort eConnID, CSDataTypeUnPack dt);

        private static Dictionary<ushort, CSDataTypeUnPack> ms_dicUnPacker = new Dictionary<ushort, CSDataTypeUnPack>();

        private ShellRpcFunc m_func;
        private string m_sName;
        private string m_sParamTypes;
        private int m_uParamIndex;
        private BinaryReader m_reader;

        private CSDataTypeUnPack(MethodInfo method, string sParamList, string sName)
        {
            m_func = (ShellRpcFunc)Delegate.CreateDelegate(typeof(ShellRpcFunc), method);
            m_sName = sName;
            m_sParamTypes = sParamList;
        }

        /// <summary>
        /// Registers the handler of an RPC id; an id registered again gets the new handler.
        /// </summary>
        public static void AddUnPacker(MethodInfo method, string sParamList, string sName, ushort uId)
        {
            ms_dicUnPacker[uId] = new CSDataTypeUnPack(method, sParamList, sName);
        }

        /// <summary>
        /// The unpacker of the RPC id. Throws for an id never registered.
        /// </summary>
        public static CSDataTypeUnPack GetUnPacker(ushort uId)
        {
            CSDataTypeUnPack unpack;
            if (!ms_dicUnPacker.TryGetValue(uId, out unpack))
            {
                throw new KeyNotFoundException("rpc函数未注册，协议id：" + uId);
            }
            return unpack;
        }

        /// <summary>
        /// Starts reading the arguments; null means none.
        /// </summary>
        public void BeginRead(byte[] aryParam)
        {
            m_reader = new BinaryReader(new MemoryStream(aryParam ?? new byte[0], false));
            m_uParamIndex = 0;
        }

        /// <summary>
        /// Runs the handler on the arguments given to BeginRead.
        /// </summary>
        public void DoFunc(ushort eConnID)
        {
            m_func(eConnID, this);
        }

        public bool ReadBool()
        {
            CheckType('b');
            return m_reader.ReadBoolean();
        }

        public int ReadInt32()
        {
            CheckType('i');
            return m_reader.ReadInt32();
        }

        public string ReadString()
        {
            CheckType('s');
            ushort uLen = m_reader.ReadUInt16();
            byte[] bytes = m_reader.ReadBytes(uLen);
            if (bytes.Length != uLen)
            {
                throw new EndOfStreamException("rpc字符串参数不完整，函数名：" + m_sName);
            }
            return Encoding.UTF8.GetString(bytes);
        }

        private void CheckType(char cType)
        {
            if (m_uParamIndex >= m_sParamTypes.Length || m_sParamTypes[m_uParamIndex] != cType)
            {
                Debug.LogError("rpc参数类型不符，函数名：" + m_sName + "，第" + (m_uParamIndex + 1) + "个参数：" + cType + "，应为：" + m_sParamTypes);
            }
            ++m_uParamIndex;
        }
    }
}
