using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Log files of the connection stress test, under Application.persistentDataPath/NetWorkLog:
    /// one per connection of this client (Conn_&lt;group index&gt;.txt, the group index being
    /// Conn_Max_Count * (Client_No - 1) + connection number) and one of the operations done
    /// (Opr_&lt;client number&gt;.txt). Each line starts with the time.
    /// </summary>
    public class CSLogNetWork
    {
        private static Dictionary<int, string> ms_dicConnLogFile = new Dictionary<int, string>();
        private static string ms_sOprLogFile;

        /// <summary>
        /// Starts new, empty log files for this client's connections and its operations.
        /// </summary>
        public static void CreateLogFiles(int uClientNo, int uConnMaxCount)
        {
            string sDir = Path.Combine(Application.persistentDataPath, "NetWorkLog");
            Directory.CreateDirectory(sDir);

            ms_dicConnLogFile.Clear();
            for (int i = 0; i < uConnMaxCount; ++i)
            {
                int uGroupIdx = uConnMaxCount * (uClientNo - 1) + i;
                string sFile = Path.Combine(sDir, "Conn_" + uGroupIdx + ".txt");
                File.WriteAllText(sFile, "");
                ms_dicConnLogFile[uGroupIdx] = sFile;
            }

            ms_sOprLogFile = Path.Combine(sDir, "Opr_" + uClientNo + ".txt");
            File.WriteAllText(ms_sOprLogFile, "");
        }

        /// <summary>
        /// A line in the log of one connection; ignored before CreateLogFiles or for a group index
        /// that is not this client's.
        /// </summary>
        public static void LogConn(int uGroupIdx, string sMsg)
        {
            string sFile;
            if (ms_dicConnLogFile.TryGetValue(uGroupIdx, out sFile))
            {
                AppendLine(sFile, sMsg);
            }
        }

        /// <summary>
        /// A line in the operation log; ignored before CreateLogFiles.
        /// </summary>
        public static void LogOpr(string sMsg)
        {
            if (ms_sOprLogFile != null)
            {
                AppendLine(ms_sOprLogFile, sMsg);
            }
        }

        private static void AppendLine(string sFile, string sMsg)
        {
            File.AppendAllText(sFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + sMsg + Environment.NewLine);
        }
    }
}
