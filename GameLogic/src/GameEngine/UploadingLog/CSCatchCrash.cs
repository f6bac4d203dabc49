/*
 * Captures logged errors, asserts and exceptions into two per-session files in the persistent data
 * folder, and uploads the files left there at startup. WriteLogMsg filters by log type and fetches
 * the outside IP once. It then calls createORwriteConfigFile, which appends a deduplicated .info
 * record keyed by an MD5 of message plus stack, and a .comm line for every occurrence.
 * GetfileInFolder runs once per process and posts every .info and .comm file asynchronously.
 * UploadFileCompletedCallback counts successes against uNeedUploadNum, and then DeleteFile removes
 * all but the current session's pair. The session GUID, the dedup dictionaries and the upload
 * counters are static state shared by these methods.
 */
using System;
using System.IO;
using UnityEngine;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using GameLogic.Config;

namespace GameEngine.UploadingLog
{
    public class CSCatchCrash
    {
        static string m_Path;
        static int uFinishUploadNum = 0;
        static int uNeedUploadNum = 0;
        static string m_HOST = "http://crashlog.example/loginfo/index.php";
        static string[] m_errorType = {"Error","Assert","Warning","Log","Exception"};
        static string m_currentTime = "";
        /// <summary>
        /// Fresh for each process; it names this session's files and is how DeleteFile tells them
        /// apart from the older ones.
        /// </summary>
        static string m_sGUID = "";
        /// <summary>
        /// Set true by the static constructor and cleared by the first GetfileInFolder call, so the
        /// upload pass runs at most once per process.
        /// </summary>
        static bool m_bIsGameStartUpLog = false;
        /// <summary>
        /// Keyed by message plus stack trace, with the MD5 hex id as value; both dictionaries live
        /// only for the process, so after a restart the same error gets a fresh .info record in the
        /// new session's file.
        /// </summary>
        static Dictionary<string, string> m_DataMessage = new Dictionary<string, string>();
        /// <summary>
        /// Occurrence count per key, written into every .comm line, so the third repeat of an error
        /// writes count 3.
        /// </summary>
        static Dictionary<string, int> m_DataMessageTime = new Dictionary<string, int>();

        static string m_sVersionNumber = "0";
        static string ms_sIP;
    
        /// <summary>
        /// Runs before the first static access, so the folder path and session GUID exist before
        /// any log is written.
        /// </summary>
        static CSCatchCrash()
        {
            m_Path = UnityEngine.Application.persistentDataPath;
            m_sGUID = Guid.NewGuid().ToString();
            m_bIsGameStartUpLog =true;         
        }

        static void WriteLogMsgInit()
        {
            try
            {
                // IPQueryURL in GacConfig: the page that tells the outside IP, without "http://".
                string accessURL = "http://" + CSGacConfig.f_Inst.GetConfigValue("IPQueryURL");
                Uri url = new Uri(accessURL);
                WebRequest wr = WebRequest.Create(url);
                Stream s = wr.GetResponse().GetResponseStream();
                StreamReader sr = new StreamReader(s, Encoding.Default);
                string all = sr.ReadToEnd(); //读取网站的数据
                // IndexOf returns -1 when there is no '[', so i becomes 0 and the slice is taken
                // from the start of the text.
                int i = all.IndexOf("[") + 1;
                // 15 characters fits the longest dotted IPv4 address; for a shorter one the slice
                // runs into trailing text, and the replacements below remove ']', spaces and '<'
                // from it.
                string tempip = all.Substring(i, 15);//获取本机过外网ip
                string ip = tempip.Replace("]", "").Replace(" ", "").Replace("<", "");
                ms_sIP = ip;
            }
            catch
            {
                // Any failure in the request, the read or the slice (Substring throws when fewer
                // than 15 characters follow) falls back to the address Unity reports for this
                // device.
                ms_sIP = Network.player.ipAddress;
            }	
        }

        //写入拦截到的数据
        public static void WriteLogMsg(string message, string stacktrace, LogType type)
        {
            // Only Error, Assert and Exception entries go on to be written.
            if (type == LogType.Warning || type == LogType.Log)
            {
                return;
            }

            // The IP lookup is a blocking web request, done lazily on the first kept log rather
            // than at startup.
            if (ms_sIP == null)
            {
                WriteLogMsgInit();
            }

            m_currentTime = GetcurrentTime() + "";

            string sMessage = message;
            string sStacktrace = stacktrace;
            // Indexes by Unity's LogType values (Error 0, Assert 1, Warning 2, Log 3, Exception
            // 4), which the array order follows.
            string sType = m_errorType[(int)type];
            string sCurrentTime = m_currentTime;
            string sDevice = SystemInfo.deviceModel;
            string sIdentifier = SystemInfo.deviceUniqueIdentifier;

            if (sStacktrace != "")
            {
                createORwriteConfigFile(sMessage, sStacktrace, sType, sCurrentTime, sDevice, sIdentifier, m_sVersionNumber);
            }
        }


        /// <summary>
        /// Both writers are opened on every call, append when their file already exists, and are
        /// closed before return.
        /// </summary>
        static void createORwriteConfigFile(string sMessage, string sStacktrace, string sType, string sCurrentTime, string sDevice, string sIdentifier, string sVersionNumber)
        {
            //创建写入日志文件
            StreamWriter sw = GetWriterFile(m_Path + "//gac_err_" + m_sGUID + ".info");
            StreamWriter sw2 = GetWriterFile(m_Path + "//gac_err_" + m_sGUID + ".comm");

            string str = sMessage + sStacktrace;
            if(!m_DataMessage.ContainsKey(str))
            {
                m_DataMessage[str] = getMd5(str);
                m_DataMessageTime[str] = 1;
                // Newlines become '$' so each record stays on one tab-separated line; the MD5
                // first column is the id that .comm lines refer to.
                sw.WriteLine(m_DataMessage[str] + "\t" +
                            sMessage.Replace("\n", "$") + "\t" +
                            sType.Replace("\n", "$") + "\t" +
                            sDevice.Replace("\n", "$") + "\t" +
                            sIdentifier.Replace("\n", "$") + "\t" +
                            sStacktrace.Replace("\n", "$") + "    IP:" + ms_sIP + "\t"
                            );
                sw.Close();
                sw.Dispose();
            }
            else
            {
                // On a repeat only the count grows; nothing new goes into .info.
                m_DataMessageTime[str] += 1;
                sw.Close();
            }            

            // Written for every occurrence: id, time, running count, version and IP.
            sw2.WriteLine(m_DataMessage[str] + "\t" +
                          sCurrentTime.Replace("\n", "$") + "\t" +
                          m_DataMessageTime[str] + "\t" +
                          sVersionNumber.Replace("\n", "$") + "\t" + ms_sIP
                          );
            sw2.Close();
            sw2.Dispose();

        }

        static string getMd5(string sKeyMessageStr)
        {
            byte[] btKeyMessageStr = Encoding.Default.GetBytes(sKeyMessageStr);

            btKeyMessageStr = new MD5CryptoServiceProvider().ComputeHash(btKeyMessageStr);

            string sMd5KeyStr = "";
            foreach (byte b in btKeyMessageStr)
            {
                // Format "x" drops a leading zero and PadLeft restores it: byte 10 gives "a",
                // which becomes "0a", keeping the id at 32 hex characters.
                sMd5KeyStr += b.ToString("x").PadLeft(2, '0');
            }

            return sMd5KeyStr;
        }

        /// <summary>
        /// 打开日志记录文件，准备写入日志信息
        /// </summary>
        /// <param name="sWriterFilePath">文件目录</param>
        /// <returns>流写入器</returns>
        static StreamWriter GetWriterFile(string sWriterFilePath)
        {
            StreamWriter sw;
            // The caller owns the returned writer and must close it; CreateText starts a new file,
            // AppendText adds to an existing one.
            FileInfo fFile = new FileInfo(sWriterFilePath);
            if (!fFile.Exists)
            {
                sw = fFile.CreateText();
            }
            else
            {
                sw = fFile.AppendText();
            }
            return sw;
        }


        static void UploadFileCompletedCallback(object sender, UploadFileCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Failed uploads are not counted, so if any upload in the single pass fails, the
                // threshold is not reached and no files are deleted.
                uFinishUploadNum++;
                // After every upload has succeeded, every .info and .comm file in the folder is
                // deleted, except the current session's pair, which is still being written to.
                if (uFinishUploadNum >= uNeedUploadNum)
                {
                    DeleteFile();
                }
            }             
        }

        static void DeleteFile()
        {          
            string[] myWords = Directory.GetFiles(m_Path, "*.info", SearchOption.TopDirectoryOnly);
            string[] myWords2 = Directory.GetFiles(m_Path, "*.comm", SearchOption.TopDirectoryOnly);
            uNeedUploadNum = myWords.Length + myWords2.Length;
            for (int i = 0; i < myWords.Length; i++)
            {              
                // Files whose name contains this session's GUID are still being written, so they
                // stay.
                if (!Path.GetFileName(myWords[i]).Contains(m_sGUID))
                    File.Delete(myWords[i]);
            }
            for (int j = 0; j < myWords2.Length; ++j)
            {
                if (!Path.GetFileName(myWords2[j]).Contains(m_sGUID))
                    File.Delete(myWords2[j]);
            }
        }

        static void uploadingFile(string sfileName)
        {
            // A new client is made for each file, and each completion raises the callback on its
            // own.
            WebClient client = new WebClient();
            client.UploadFileCompleted += new UploadFileCompletedEventHandler(UploadFileCompletedCallback);
            // Returns immediately; the POST runs in the background.
            client.UploadFileAsync(new Uri(m_HOST), "POST", sfileName);      
        }

        public static void GetfileInFolder()
        {
            if(m_bIsGameStartUpLog)
            {
                m_bIsGameStartUpLog = false;
                // Scans only the top folder, including any files this session already wrote before
                // this call.
                string[] myWords = Directory.GetFiles(m_Path, "*.info", SearchOption.TopDirectoryOnly);
                string[] myWords2 = Directory.GetFiles(m_Path, "*.comm", SearchOption.TopDirectoryOnly);
                // Set before any upload starts, so completions compare against the full total;
                // with no files nothing is posted and nothing is deleted.
                uNeedUploadNum = myWords.Length + myWords2.Length;
                for (int i = 0; i < myWords.Length; i++)
                {
                    uploadingFile(myWords[i]);
                }
                for (int j = 0; j < myWords2.Length; ++j)
                {
                    uploadingFile(myWords2[j]);
                }        
            }
        }

         public static string GetcurrentTime()
         {
             System.DateTime currentTime = System.DateTime.Now;
             // Local time with no zero padding, so five minutes past the hour shows as 5, not 05.
             return currentTime.Year.ToString() + "-" + currentTime.Month.ToString() + "-" + currentTime.Day.ToString() + " " + currentTime.Hour.ToString() + ":" + currentTime.Minute.ToString() + ":" + currentTime.Second.ToString();
         }

         /// <summary>
         /// Write-only; the value goes into each later .comm line and defaults to "0".
         /// </summary>
         public static string f_sVersionNumber
         {
             set { m_sVersionNumber = value; }
         }

         /// <summary>
         /// A new host applies to uploads started after the change.
         /// </summary>
         public static string f_sUploadingHost
         {
             get { return m_HOST; }
             set { m_HOST = value; }
         }

    }
}
