using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Binds each core message the server sends to its handler in CSGas2GacCoreDef, the static
    /// method named "On" + the message name, e.g. ShellRpcCmd -> OnShellRpcCmd.
    /// </summary>
    public class CSServerCoreCmd
    {
        public delegate void CoreCmdFunc(ushort eConnID, object message);

        private static CSServerCoreCmd ms_Inst;

        private Dictionary<string, CoreCmdFunc> m_dicCoreCmd = new Dictionary<string, CoreCmdFunc>();

        public static CSServerCoreCmd f_Inst
        {
            get
            {
                if (ms_Inst == null)
                {
                    ms_Inst = new CSServerCoreCmd();
                }
                return ms_Inst;
            }
        }

        /// <summary>
        /// Binds every core message that has a handler; messages the client only sends have none.
        /// </summary>
        public void RegisterCoreCmd()
        {
            CSConvertMsgId.f_instance.RegisterMsgId();
            m_dicCoreCmd.Clear();
            foreach (Type msgType in CSConvertMsgId.f_instance.GetMsgTypes())
            {
                MethodInfo method = typeof(CSGas2GacCoreDef).GetMethod("On" + msgType.Name, BindingFlags.Public | BindingFlags.Static);
                if (method != null)
                {
                    m_dicCoreCmd[msgType.Name] = (CoreCmdFunc)Delegate.CreateDelegate(typeof(CoreCmdFunc), method);
                }
            }
        }

        /// <summary>
        /// Runs the handler of the message; a message without one is logged.
        /// </summary>
        public void DoCoreCmd(string sCmdName, ushort eConnID, object message)
        {
            CoreCmdFunc func;
            if (!m_dicCoreCmd.TryGetValue(sCmdName, out func))
            {
                Debug.LogError("核心消息未注册处理函数：" + sCmdName);
                return;
            }
            func(eConnID, message);
        }
    }
}
