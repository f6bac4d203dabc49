// Stands in for UnityEngine.Application: platform facts, data folders, log callback and level loading.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback m_logCallback;
        internal static string m_sLoadedLevelName = "";

        public static int targetFrameRate = -1;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Chinese; } }
        public static string loadedLevelName { get { return m_sLoadedLevelName; } }

        // a local folder: UNITY_PERSISTENT_DATA_PATH, else ./PersistentData; created on demand
        public static string persistentDataPath
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(s)) s = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(s);
                return s.Replace('\\', '/');
            }
        }

        // the folder holding Resources (GameLogic), as the editor's Assets folder
        public static string dataPath
        {
            get
            {
                string res = Resources.RootFolder;
                return res == null ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(res).Replace('\\', '/');
            }
        }

        // one handler, as Unity's (null unregisters)
        public static void RegisterLogCallback(LogCallback handler) { m_logCallback = handler; }

        // takes effect at the end of the frame
        public static void LoadLevel(string name) { UnityHost.RequestLoadLevel(name); }
    }
}
