using System;
using System.Collections.Generic;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// The ids of the core protobuf messages in the frame of CSProtoPackage, both ways:
    ///   1 ShellRpcCmd   2 Gac2GasPingServer   3 Gas2GacSetPingTime   4 CGas2GacGC_Tell_Error
    ///   5 Gac2GasGC_Tell_BeTesting   6 Gac2GasTestRpc1   7 Gas2GacTestRpc1
    /// </summary>
    public class CSConvertMsgId
    {
        private static CSConvertMsgId ms_instance;
        private static readonly object ms_lock = new object();

        private Dictionary<Type, ushort> m_dicTypeToId = new Dictionary<Type, ushort>();
        private Dictionary<ushort, Type> m_dicIdToType = new Dictionary<ushort, Type>();

        private CSConvertMsgId()
        {
            RegisterMsgId();
        }

        public static CSConvertMsgId f_instance
        {
            get
            {
                lock (ms_lock)
                {
                    if (ms_instance == null)
                    {
                        ms_instance = new CSConvertMsgId();
                    }
                    return ms_instance;
                }
            }
        }

        /// <summary>
        /// Fills the id tables; calling it again changes nothing.
        /// </summary>
        public void RegisterMsgId()
        {
            lock (ms_lock)
            {
                m_dicTypeToId.Clear();
                m_dicIdToType.Clear();
                Add(1, typeof(ShellRpcCmd));
                Add(2, typeof(Gac2GasPingServer));
                Add(3, typeof(Gas2GacSetPingTime));
                Add(4, typeof(CGas2GacGC_Tell_Error));
                Add(5, typeof(Gac2GasGC_Tell_BeTesting));
                Add(6, typeof(Gac2GasTestRpc1));
                Add(7, typeof(Gas2GacTestRpc1));
            }
        }

        /// <summary>
        /// The id of a message type; throws for a type that is not a core message.
        /// </summary>
        public ushort GetMsgId(Type msgType)
        {
            lock (ms_lock)
            {
                ushort uId;
                if (!m_dicTypeToId.TryGetValue(msgType, out uId))
                {
                    throw new KeyNotFoundException("未注册的消息：" + msgType.Name);
                }
                return uId;
            }
        }

        /// <summary>
        /// The message type of an id, or null for an unknown id.
        /// </summary>
        public Type GetMsgType(ushort uId)
        {
            lock (ms_lock)
            {
                Type msgType;
                m_dicIdToType.TryGetValue(uId, out msgType);
                return msgType;
            }
        }

        /// <summary>
        /// Every registered message type.
        /// </summary>
        public List<Type> GetMsgTypes()
        {
            lock (ms_lock)
            {
                return new List<Type>(m_dicIdToType.Values);
            }
        }

        private void Add(ushort uId, Type msgType)
        {
            m_dicTypeToId[msgType] = uId;
            m_dicIdToType[uId] = msgType;
        }
    }
}
