/*
 * Runs the startup resource update. InitUpData reads a base URL from a Resources text asset and
 * downloads a name file. The zip name in its first line is compared with the name kept from the
 * last run, and that zip is downloaded into persistentDataPath/AssetBundle when needed. The
 * WebClient callbacks update the static progress, message and completion flag that
 * SCR_UpDateLoading polls. Once f_bLoadComplete is true, LoadInitFile unpacks the zip through the
 * native 7z library and loads each data bundle found in that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Scene.LoginScene;
using GameLogic.Scene;
using GameEngine;
using GameEngine.Loader;
using GameLogic.Rpc;
using GameLogic.Map;

namespace GameLogic.Load
{
    public class CSUpDataGame
    {
        /// <summary>
        /// InitUpData replaces this with the text asset's content plus a platform folder before any
        /// request is built.
        /// </summary>
        private static string pathUrl = "http://203.0.113.102/builds/Test/";

        static string m_sLocalPath = Application.persistentDataPath;
        /// <summary>
        /// Holds the zip name from the last run; it is read at start and then overwritten by the
        /// downloaded copy.
        /// </summary>
        static string m_sFilePath = Application.persistentDataPath + "/AssetBundle/UpZipName.txt";

        static string m_sZiplocalFilePath = "";

        static string m_sOldZipFileName = "";
        static string m_sNewZipFileName = "";
        static string m_sZipServerPath = "";

        /// <summary>
        /// Set to true by every final branch of the download callbacks, including the error
        /// branches, so the loading flow moves on either way.
        /// </summary>
        static bool m_bIsLoadComplete = false;
        public static bool f_bLoadComplete 
        { 
            get
            {
                return m_bIsLoadComplete;
            }
            set
            {
                m_bIsLoadComplete = value; 
            } 
        }

        /// <summary>
        /// Stays between 0 and 99 while downloading, because ProceChange caps it; only a successful
        /// unpack sets 100.
        /// </summary>
        static int m_uUpDataProgress = 0;
        public static int f_uUpDataProgress
        {
            get
            {
                return m_uUpDataProgress;
            }
        }
        public static string f_sUpDataShowMsg
        {
            get
            {
                return m_sUpDataShowMsg;
            }
        }

        static string m_sUpDataShowMsg = "";

        /// <summary>
        /// Native unpack call; DecompressZipFile treats a return value of 0 as success. The
        /// destination folder is passed as a wide string.
        /// </summary>
        [DllImport("7z", EntryPoint = "Decompress")]
        private static extern int Decompress(string strZipFile, [MarshalAs(UnmanagedType.LPWStr)]string strDestDir, string strLogFileName);

        /// <summary>
        /// The etc/AssetBundleURL text asset must exist, since its text is read without a check.
        /// The platform folder is fixed to Android here.
        /// </summary>
        public static void InitUpData()
        {
            TextAsset textURL = (TextAsset)Resources.Load("etc/AssetBundleURL", typeof(TextAsset));

            pathUrl = textURL.text;
            pathUrl += "Android/";


            UpDataUpZipFile();
        }

        static void UpDataUpZipFile()
        {
            if (!Directory.Exists(m_sLocalPath + "/AssetBundle"))
            {
                Directory.CreateDirectory(m_sLocalPath + "/AssetBundle");
            }

            // The previous zip name must be read before the file is deleted, because the download
            // below writes the new name to the same path.
            if (File.Exists(m_sFilePath))
            {
                StreamReader thesr = new StreamReader(m_sFilePath, Encoding.UTF8);
                string sLine = thesr.ReadLine();
                if (sLine != null)
                {
                    sLine = sLine.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                    m_sOldZipFileName = sLine;
                }
                thesr.Close();
                thesr.Dispose();
            }

            if (File.Exists(m_sFilePath))
            {
                File.Delete(m_sFilePath);
            }
            m_sUpDataShowMsg = "下载更新列表:";
            //生成更新文件
            WebClient theWebClient = new WebClient();
            Debug.Log(new Uri(pathUrl + "UpZipName.txt"));
            // Both handlers are attached before DownloadFileAsync starts, so no progress or
            // completion event is missed.
            theWebClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadFileCompletedCallback);
            theWebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadFileProgressChangedCallback);
            theWebClient.DownloadFileAsync(new Uri(pathUrl + "UpZipName.txt"), m_sFilePath);
        }

        static void DownloadFileProgressChangedCallback(object sender, System.Net.DownloadProgressChangedEventArgs e)         //更新进度
        {
            Action<System.Net.DownloadProgressChangedEventArgs> callback = ProceChange;
            callback(e);
        }

        /// <summary>
        /// Caps progress at 99 so that 100 only appears after a finished unpack. For example, 100
        /// becomes 99 and 57 stays 57.
        /// </summary>
        protected static void ProceChange(System.Net.DownloadProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage > 99)
            {
                m_uUpDataProgress = 99;
                return;
            }

            m_uUpDataProgress = e.ProgressPercentage;
        }

        /// <summary>
        /// Reads the new zip name from the downloaded file and keeps it only if it resolves inside
        /// the AssetBundle folder; otherwise the name becomes empty and no zip is downloaded.
        /// </summary>
        static void DownloadFileCompletedCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                StreamReader thesr = new StreamReader(m_sFilePath, Encoding.UTF8);
                string NewZipFileName = thesr.ReadLine();
                if (NewZipFileName != null)
                {
                    NewZipFileName = NewZipFileName.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                    m_sNewZipFileName = IsInAssetBundleDir(NewZipFileName) ? NewZipFileName : "";
                }

                thesr.Close();
                thesr.Dispose();
                // Downloads when the name changed since the last run, or when a file of that name
                // is already in the folder. An empty name skips the download in both cases.
                // Example: old "a.zip", new "b.zip" downloads b.zip.
                if (m_sOldZipFileName != m_sNewZipFileName || File.Exists(m_sLocalPath + "/AssetBundle/" + m_sNewZipFileName))    //服务器更新了文件
                {
                    if (m_sNewZipFileName != null && m_sNewZipFileName != "")
                    {
                        m_sZipServerPath = pathUrl + m_sNewZipFileName;
                        m_sZiplocalFilePath = m_sLocalPath + "/AssetBundle/" + m_sNewZipFileName;
                        DownloadzipFile();
                        return;
                    }
                }

                // No download is needed, so loading continues with whatever is on disk.
                m_bIsLoadComplete = true;

            }
            else
            {
                // A failed name download is logged and treated as complete. m_sNewZipFileName
                // keeps its earlier value, which is empty on a first run, so nothing is unpacked.
                Debug.Log(e.Error);
                m_bIsLoadComplete = true;
            }
        }

        /// <summary>
        /// Resolves the full path and checks that it starts with the folder path plus a separator.
        /// A name with .. segments, or a rooted path, that points outside the folder returns false,
        /// and any path exception also returns false. Example: "x.zip" gives true, "../x.zip" gives
        /// false.
        /// </summary>
        private static bool IsInAssetBundleDir(string sFileName)
        {
            try
            {
                string sDir = Path.GetFullPath(m_sLocalPath + "/AssetBundle");
                string sFull = Path.GetFullPath(Path.Combine(sDir, sFileName));
                return sFull.StartsWith(sDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        static void DownloadzipFile()
        {
            m_sUpDataShowMsg = "下载更新资源:";
            //下载zip压缩包
            WebClient theWebClient = new WebClient();
            theWebClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadzipCompletedCallback);
            theWebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadZipProgressChangedCallback);
            theWebClient.DownloadFileAsync(new Uri(m_sZipServerPath), m_sZiplocalFilePath);
        }

        static void DownloadZipProgressChangedCallback(object sender, System.Net.DownloadProgressChangedEventArgs e)         //更新进度
        {
            Action<System.Net.DownloadProgressChangedEventArgs> callback = ProceChange;
            callback(e);
        }

        /// <summary>
        /// The flag is set either way. On error the name file is deleted, so the next start reads
        /// an empty old name and sees a change, which causes the download to be tried again.
        /// </summary>
        static void DownloadzipCompletedCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                m_bIsLoadComplete = true;
            }
            else
            {
                Debug.Log(e.Error);
                if (File.Exists(m_sFilePath))
                {
                    File.Delete(m_sFilePath);
                }
                m_bIsLoadComplete = true;
            }
        }

        /// <summary>
        /// The zip is unpacked first so that every loader after it reads the updated bundles.
        /// </summary>
        public static void LoadInitFile()
        {
            DecompressZipFile();
            LoadAssetBundleList();
            LoadGasServerList();
            LoadFileFilePathList();
            LoadCfgFile();
            LoadRpcFile();
            LoadAStarPathFile();
        }

        static void DecompressZipFile()
        {
            // Runs only when a new zip name was accepted during this session.
            if (m_sNewZipFileName != "")
            {

                m_sUpDataShowMsg = "资源解压中:";
                string strDestDirName = m_sLocalPath + "/AssetBundle";
                string strLocalZipFile = strDestDirName + "/" + m_sNewZipFileName;

                string strLogFile = m_sLocalPath + "/log.txt";

                if (File.Exists(strLocalZipFile))
                {
                    int nRet = Decompress(strLocalZipFile, strDestDirName, strLogFile);

                    // On success the zip is deleted and progress reads 100; on failure the zip
                    // stays and only the message changes.
                    if (nRet == 0)
                    {
                        m_uUpDataProgress = 100;
                        File.Delete(strLocalZipFile);
                        m_sUpDataShowMsg = "资源解压成功";

                    }
                    else
                    {
                        m_sUpDataShowMsg = "资源解压失败";
                        Debug.LogError("解压失败");
                    }
                }

            }
        }

        /// <summary>
        /// Appends each non-empty line of the unpack log to SCR_InitGame.testStr, each on a new
        /// line.
        /// </summary>
        static void ReadTestFile()
        {
            StreamReader thesr = new StreamReader(m_sLocalPath + "/log.txt", Encoding.UTF8);

            while (!thesr.EndOfStream)
            {
                string sFileName = thesr.ReadLine();
                if (sFileName != null && sFileName != "")
                {
                    SCR_InitGame.testStr += "\n" + sFileName;
                }
            }
            thesr.Close();
            thesr.Dispose();
        }


        /// <summary>
        /// Parses tab-separated lines holding a path and an integer into SCR_ResourcesLoad's bundle
        /// map, after stripping a fixed prefix, then rebuilds its URL file list. Example:
        /// "AssetBundle/Assets/Resources/ui/x.prefab\t3" gives key "ui/x.prefab" with value 3. A
        /// repeated key keeps the last value.
        /// </summary>
        static void LoadAssetBundleList()
        {
            string strAssetBundleFilePath = m_sLocalPath + "/AssetBundle" + "/AssetBundleList.unity3d";

            if (System.IO.File.Exists(strAssetBundleFilePath))
            {
                Dictionary<string, int> dicAssetBundle = new Dictionary<string, int>();

                AssetBundle AssetBundle = AssetBundle.CreateFromFile(strAssetBundleFilePath);

                TextAsset AssetBundleListAsset = AssetBundle.Load("AssetBundleList", typeof(TextAsset)) as TextAsset;
                string sFilePathList = AssetBundleListAsset.text;

                String[] records = sFilePathList.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < records.Length; i++)
                {
                    records[i] = records[i].Replace("AssetBundle/Assets/Resources/", "");
                    string[] item = records[i].Split(new char[] { '\t' });

                    dicAssetBundle[item[0]] = int.Parse(item[1]);
                }

                // Unload(false) frees the bundle but keeps the TextAsset, whose text has already
                // been read.
                AssetBundle.Unload(false);

                SCR_ResourcesLoad.f_dicAssetBundle = dicAssetBundle;
                SCR_ResourcesLoad.SetLoadURLFileList();
            }
        }

        /// <summary>
        /// The TextAsset is stored in CSLoginMgr before the bundle is unloaded; Unload(false) keeps
        /// it usable.
        /// </summary>
        static void LoadGasServerList()
        {
            string strAssetBundleFilePath = m_sLocalPath + "/AssetBundle" + "/GacServerList.unity3d";

            if (System.IO.File.Exists(strAssetBundleFilePath))
            {
                AssetBundle AssetBundle = AssetBundle.CreateFromFile(strAssetBundleFilePath);

                TextAsset GacServerListAsset = AssetBundle.Load("GacServerList", typeof(TextAsset)) as TextAsset;

                CSLoginMgr.f_GacServerListAsset = GacServerListAsset;

                AssetBundle.Unload(false);
            }
        }

        static void LoadFileFilePathList()
        {
            string strAssetBundleFilePath = m_sLocalPath + "/AssetBundle" + "/FilePathList.unity3d";

            if (System.IO.File.Exists(strAssetBundleFilePath))
            {
                AssetBundle AssetBundle = AssetBundle.CreateFromFile(strAssetBundleFilePath);

                TextAsset FilePathListAsset = AssetBundle.Load("FilePathList", typeof(TextAsset)) as TextAsset;

                string sFilePathList = FilePathListAsset.text;
                Dictionary<string, string[]> dicFilePathList = ReadFilePathList(sFilePathList);

                I_Unity2Dll.SetFilePathList(dicFilePathList);

                AssetBundle.Unload(false);
            }
           
        }

        /// <summary>
        /// Each TextAsset in the bundle is registered under its asset name.
        /// </summary>
        static void LoadCfgFile()
        {
            string localAssetPath = m_sLocalPath + "/AssetBundle" + "/Cfg.unity3d";

            if (System.IO.File.Exists(localAssetPath))
            {
                AssetBundle localAsset = AssetBundle.CreateFromFile(localAssetPath);

                foreach (UnityEngine.Object obj in localAsset.LoadAll(typeof(TextAsset)))
                {
                    TextAsset textAsset = obj as TextAsset;
                    CSCfgLoad.SetCfgRes(textAsset.name, textAsset.text);
                }

                localAsset.Unload(false);
            }
        }

        /// <summary>
        /// Every TextAsset in the bundle is handed to the RPC registry.
        /// </summary>
        static void LoadRpcFile()
        {
            string localRpcPath = m_sLocalPath + "/AssetBundle" + "/Rpc.unity3d";

            if (System.IO.File.Exists(localRpcPath))
            {
                AssetBundle localAsset = AssetBundle.CreateFromFile(localRpcPath);

                foreach (UnityEngine.Object obj in localAsset.LoadAll(typeof(TextAsset)))
                {
                    TextAsset textAsset = obj as TextAsset;
                    CSRegisterRpcFunc.f_Inst.SetRpcTextAsset(textAsset);
                }

                localAsset.Unload(false);
            }
        }

        /// <summary>
        /// Each TextAsset is registered with CSSceneMgr under its asset name.
        /// </summary>
        static void LoadAStarPathFile()
        {
            string localAStarPath = m_sLocalPath + "/AssetBundle" + "/AStarPath.unity3d";

            if (System.IO.File.Exists(localAStarPath))
            {
                AssetBundle localAsset = AssetBundle.CreateFromFile(localAStarPath);

                foreach (UnityEngine.Object obj in localAsset.LoadAll(typeof(TextAsset)))
                {
                    TextAsset textAsset = obj as TextAsset;
                    CSSceneMgr.SetAStar(textAsset.name, textAsset);
                }

                localAsset.Unload(false);
            }
        }

        static Dictionary<string, string[]> ReadFilePathList(string sFilePathListStr)
        {
            Dictionary<string, string[]> dicFilePathList = new Dictionary<string, string[]>();
            String[] records = sFilePathListStr.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < records.Length; i++)
            {
                string[] item = records[i].Split(new char[] { '|' });

                item[0] = item[0].Replace("\\", "/");
                item[0] = item[0].Replace("Assets/Resources/", "");


                item[1] = item[1].Replace("\\", "/");
                string[] temparr = item[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                dicFilePathList[item[0]] = temparr;

            }

            return dicFilePathList;
        }
       
    }
}
