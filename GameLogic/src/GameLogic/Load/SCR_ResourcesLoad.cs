/*
 * Loads assets either from Resources or from downloaded asset bundles. A path found in the bundle
 * map is queued as a CSLoadMsg, and requests are served one at a time by the instance set in
 * Awake. Each request opens its listed bundles from persistentDataPath/AssetBundle, registers them
 * with CSAssetBundleData, passes the last bundle's main asset to the callback, and then moves to
 * the next request. Paths that are not in the map load from Resources straight away.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.Scene.LoginScene;
using GameLogic.Scene;
using GameEngine.Loader;
using GameLogic.Buff;

namespace GameLogic.Load
{
    public class SCR_ResourcesLoad: MonoBehaviour
    {
        /// <summary>
        /// Only whether a key is present is checked when routing requests; SetLoadURLFileList
        /// copies the values into m_dicLoadURLFile.
        /// </summary>
        private static Dictionary<string, int> m_dicAssetBundle = new Dictionary<string, int>();

        public static Dictionary<string, int> f_dicAssetBundle { set { m_dicAssetBundle = value; } }
        /// <summary>
        /// True while the queue is being drained, so new requests are only added to the queue.
        /// </summary>
        private static bool bIsLoadingAssetBundle = false;
        private static Dictionary<string, string[]> m_dicFilePathList = new Dictionary<string, string[]>();
        private static Dictionary<string, string[]> m_dicLocalFilePathList = new Dictionary<string, string[]>();
        private static List<CSLoadMsg> lstLoadMsg = new List<CSLoadMsg>();


        public static Dictionary<string, string[]> f_dicFilePathList { set { m_dicFilePathList = value; } }
        public static Dictionary<string, string[]> f_dicLocalFilePathList { set { m_dicLocalFilePathList = value; } }
        public static bool m_bIsDevelop = true;         // false for  relase 
        public static bool f_bIsDevelop { set { m_bIsDevelop = value; } }

        private static string m_sLocalBundlePath = Application.persistentDataPath + "/AssetBundle/";


        /// <summary>
        /// Set in Awake. A SCR_ResourcesLoad component must have woken before the first bundle
        /// request arrives.
        /// </summary>
        private static SCR_ResourcesLoad g_ResourcesLoad;
        void Awake()
        {
            g_ResourcesLoad = this;
        }

        public delegate void ResourcesLoadCallback(Object obj);


        /// <summary>
        /// 加载资源
        /// </summary>
        public static void ResourcesLoad(ResourcesLoadCallback Callback, string sPath, System.Type typeFile)
        {
            // Resources path: the callback runs before ResourcesLoad returns, and receives null
            // when nothing is found.
            if (!m_dicAssetBundle.ContainsKey(sPath))
            {
                //默认加载本地资源
                Object o = Resources.Load(sPath, typeFile);
                if (Callback != null)
                {
                    Callback(o);
                }   
            }
            else
            {
                // The path must also be in m_dicFilePathList, since it is looked up without a
                // check.
                string[] arrPath = m_dicFilePathList[sPath];
                CSLoadMsg csLoadMsg = new CSLoadMsg(Callback, sPath, arrPath, typeFile);
                lstLoadMsg.Add(csLoadMsg);
                if (!bIsLoadingAssetBundle)
                {
                    g_ResourcesLoad.LoadAssetBundle();
                }
            }
        }

        /// <summary>
        /// Serves the head request. LoadAsset calls back into this method after removing that
        /// request, so the queue drains until it is empty, and then the busy flag is cleared.
        /// </summary>
        void LoadAssetBundle()
        {
            if (lstLoadMsg.Count > 0)
            {
                bIsLoadingAssetBundle = true;
                SCR_ResourcesLoad.ResourcesLoadCallback Callback = lstLoadMsg[0].f_funCallBack;
                string[] arrPath = lstLoadMsg[0].f_arrfilePath;
                System.Type typeFile = lstLoadMsg[0].f_typeFile;
                string sPath = lstLoadMsg[0].f_sLoadfilePath;
                LoadAsset(Callback, sPath, arrPath, typeFile);
            }
            else
            {
                bIsLoadingAssetBundle = false;
            }
        }

        static Dictionary<string, Object> dicAlreadyLoadAsset = new Dictionary<string, Object>();
        static Dictionary<string, AssetBundle> m_dicRelyOnAsset = new Dictionary<string, AssetBundle>();
        static Dictionary<string, int> m_dicLoadURLFile = new Dictionary<string, int>();

        /// <summary>
        /// Opens each listed bundle that is neither open nor listed in m_dicLoadURLFile. Its main
        /// asset is cached by bundle name, and the bundle is kept in m_dicRelyOnAsset until
        /// CSAssetBundleData removes it. The asset returned comes from the last bundle name.
        /// </summary>
        void LoadAsset(ResourcesLoadCallback Callback, string sLoadFilePath, string[] arrPath, System.Type typeFile)
        {
            string sLocalPath = "";
            string sLoadBundleFilePath = "";
            if (m_sLocalBundlePath != null)
            {
                for (int i = 0; i < arrPath.Length; i++)
                {
                    if (!m_dicRelyOnAsset.ContainsKey(arrPath[i]) && !m_dicLoadURLFile.ContainsKey(arrPath[i]))
                    {
                        string sBundleName = arrPath[i];
                        
                        sLocalPath = m_sLocalBundlePath + sBundleName;

                        AssetBundle AssetBundle = AssetBundle.CreateFromFile(sLocalPath);
                        dicAlreadyLoadAsset[sBundleName] = AssetBundle.mainAsset;
                        if (!m_dicRelyOnAsset.ContainsKey(sBundleName))
                        {
                            m_dicRelyOnAsset[sBundleName] = AssetBundle;
                        }

                        CSAssetBundleData.AddBundleInNowScene(sBundleName, AssetBundle);
                    }

                }

                sLoadBundleFilePath = arrPath[arrPath.Length - 1];
            }
                      
            Object Asset;

            if (dicAlreadyLoadAsset.ContainsKey(sLoadFilePath))
            {
                Asset = dicAlreadyLoadAsset[sLoadBundleFilePath];
            }
            else
            {
                Asset = m_dicRelyOnAsset[sLoadBundleFilePath].mainAsset;
            }

            // The head request is removed before the callback, so any request the callback adds
            // waits behind the rest and the next LoadAssetBundle call reads the right entry.
            lstLoadMsg.RemoveAt(0);
            Callback(Asset);


            LoadAssetBundle();

        }


        /// <summary>
        /// 将配置中的文件路径 xx/xx/xx.prefab 加密为的ab名称重组
        /// </summary>
        public static void SetLoadURLFileList()
        {
            // For each key "dir/name.ext" this builds "dir/Assets_Resources_dir_name.ext" and
            // keeps the same value. Example: "ui/a.prefab" becomes
            // "ui/Assets_Resources_ui_a.prefab".
            string fileName;
            string dirName;
            foreach (var record in m_dicAssetBundle)
            {
                dirName = Path.GetDirectoryName(record.Key);
                fileName = "Assets_Resources_" + record.Key.Replace("/", "_");
                fileName = dirName + "/" + fileName;

                m_dicLoadURLFile[fileName] = record.Value;
            }
        }

        /// <summary>
        /// Forgets the open bundle so that a later request reopens it; the main asset cached in
        /// dicAlreadyLoadAsset stays.
        /// </summary>
        public static void RemoveAlreadyLoadAsset(string sBundleLoadFilePath)
        {
            m_dicRelyOnAsset.Remove(sBundleLoadFilePath);
        }
    }
}
