using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Packs the arguments of one client-to-server shell RPC. Packers are registered from the
    /// Gac2GasProList file, one per RPC name, with the id the RPC has on the wire and its parameter
    /// type string: one letter per argument, in order:
    ///   b bool (1 byte, 0 or 1)   c sbyte   i int   I uint   f float
    ///   s string (ushort byte count, then UTF-8 bytes)
    /// All numbers are little-endian. Write checks each argument against its letter and logs a
    /// mismatch; the bytes written always follow the argument's own type.
    /// </summary>
    public class CSDataTypePack
    {
        private static Dictionary<string, CSDataTypePack> ms_dicPacker = new Dictionary<string, CSDataTypePack>();

        private string m_sName;
        private string m_sParamTypes;
        private ushort m_uId;
        private int m_uParamIndex;
        private MemoryStream m_stream = new MemoryStream();
        private BinaryWriter m_writer;

        private CSDataTypePack(string sName, string sParamList, ushort uId)
        {
            m_sName = sName;
            m_sParamTypes = sParamList;
            m_uId = uId;
            m_writer = new BinaryWriter(m_stream);
        }

        /// <summary>
        /// Registers the packer of an RPC; a name registered again gets the new id and types.
        /// </summary>
        public static void AddPacker(string sName, string sParamList, ushort uId)
        {
            ms_dicPacker[sName] = new CSDataTypePack(sName, sParamList, uId);
        }

        /// <summary>
        /// The packer of the RPC, emptied for a new call. Throws for a name never registered.
        /// </summary>
        public static CSDataTypePack GetPacker(string sName)
        {
            CSDataTypePack pack;
            if (!ms_dicPacker.TryGetValue(sName, out pack))
            {
                throw new KeyNotFoundException("rpc函数未注册，函数名：" + sName);
            }
            pack.BeginWrite();
            return pack;
        }

        /// <summary>
        /// The RPC's id on the wire.
        /// </summary>
        public ushort f_uId
        {
            get { return m_uId; }
        }

        /// <summary>
        /// Starts a new argument list.
        /// </summary>
        public void BeginWrite()
        {
            m_stream.SetLength(0);
            m_stream.Position = 0;
            m_uParamIndex = 0;
        }

        /// <summary>
        /// A copy of the arguments written since BeginWrite.
        /// </summary>
        public byte[] ToArray()
        {
            m_writer.Flush();
            return m_stream.ToArray();
        }

        public void Write(bool value)
        {
            CheckType('b');
            m_writer.Write(value);
        }

        public void Write(sbyte value)
        {
            CheckType('c');
            m_writer.Write(value);
        }

        public void Write(int value)
        {
            CheckType('i');
            m_writer.Write(value);
        }

        public void Write(uint value)
        {
            CheckType('I');
            m_writer.Write(value);
        }

        public void Write(float value)
        {
            CheckType('f');
            m_writer.Write(value);
        }

        /// <summary>
        /// A null string is written as an empty one. Over 65535 UTF-8 bytes throws.
        /// </summary>
        public void Write(string value)
        {
            CheckType('s');
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
            if (bytes.Length > ushort.MaxValue)
            {
                throw new Exception("rpc字符串参数太长，函数名：" + m_sName);
            }
            m_writer.Write((ushort)bytes.Length);
            m_writer.Write(bytes);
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
