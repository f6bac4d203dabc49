// Stands in for UnityEngine.Debug: logs to the console and to the Application.RegisterLogCallback handler.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// The context argument is ignored in this stub; Unity uses it only to link the message to
        /// an object in the Editor console.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }

        public static void LogException(Exception exception)
        {
            Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        static void Write(LogType type, object message)
        {
            string s = message == null ? "Null" : message.ToString();
            Emit(type, s, Application.m_logCallback == null ? "" : new System.Diagnostics.StackTrace(2, false).ToString());
        }

        static void Emit(LogType type, string condition, string stackTrace)
        {
            if (UnityHost.LogToConsole)
            {
                if (type == LogType.Log) Console.Out.WriteLine(condition);
                else Console.Error.WriteLine(type + ": " + condition + (type == LogType.Exception ? "\n" + stackTrace : ""));
            }
            Application.LogCallback cb = Application.m_logCallback;
            if (cb != null) cb(condition, stackTrace, type);
        }
    }
}
