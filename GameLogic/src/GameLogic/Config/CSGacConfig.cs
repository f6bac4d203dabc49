/*
 * Holds client settings read from the etc/GacConfig text asset on a single lazily created
 * instance. GetConfigInfo asks SCR_ResourcesLoad for the asset and, in its load callback, parses
 * the rows into a key-value map. It then sets the test-client, stress-test and platform fields and
 * derives the debug switches from the test-client flag before invoking the caller's callback.
 * Until that has run, GetConfigValue returns null and every flag keeps its default. The debug
 * switches can be changed later through their setters.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Load;

namespace GameLogic.Config
{
    /// <summary>
    /// GacConfig.txt配置数据
    /// </summary>
    public class CSGacConfig
    {
        private static CSGacConfig m_Inst;
        /// <summary>
        /// The instance is created on first access. The private constructor makes this the only way
        /// to obtain one.
        /// </summary>
        public static CSGacConfig f_Inst
        {
            get 
            {
                if (m_Inst == null)
                {
                    m_Inst = new CSGacConfig();
                }
                return CSGacConfig.m_Inst; 
            }
        }

        /*
         GacConfig.txt数据以键值对存储
         */
        private Dictionary<string, string> m_dicGacConfig = null;

        private bool m_bIsTestClient = false;
        public bool f_bIsTestClient
        {
            get 
            {
                return m_bIsTestClient;
            }
            set 
            {
                m_bIsTestClient = value;
            }
        }

        private bool m_bStressTest = false;
        public bool f_bStressTest
        {
            get { return m_bStressTest; }
        }

        private int m_uPlatformID;//平台ID
        public int f_uPlatformID
        {
            get 
            {
                return m_uPlatformID; 
            }
        }

        private bool m_bIsOpenGM = false;
        public bool f_bIsOpenGM
        {
            get { return m_bIsOpenGM; }
            set { m_bIsOpenGM = value; }
        }

        private bool m_bIsOpenGacErrorMsg = false;
        public bool f_bIsOpenGacErrorMsg
        {
            get { return m_bIsOpenGacErrorMsg; }
            set { m_bIsOpenGacErrorMsg = value; }
        }

        private bool m_bIsOpenGasErrorMsg = false;
        public bool f_bIsOpenGasErrorMsg
        {
            get { return m_bIsOpenGasErrorMsg; }
            set { m_bIsOpenGasErrorMsg = value; }
        }

        private bool m_bIsOpenMEMShow = false;
        public bool f_bIsOpenMEMShow
        {
            get { return m_bIsOpenMEMShow; }
            set { m_bIsOpenMEMShow = value; }
        }

        private bool m_bIsOpenFightMsg = false;
        public bool f_bIsOpenFightMsg
        {
            get { return m_bIsOpenFightMsg; }
            set { m_bIsOpenFightMsg = value; }
        }

        private bool m_bIsOpenFPSShow = false;
        public bool f_bIsOpenFPSShow
        {
            get { return m_bIsOpenFPSShow; }
            set
            {
                m_bIsOpenFPSShow = value;
            }
        }

        private bool m_bIsGasRetOpenDebugToolsMsg = false;
        public bool f_bIsGasRetOpenDebugToolsMsg
        {
            get { return m_bIsGasRetOpenDebugToolsMsg; }
            set { m_bIsGasRetOpenDebugToolsMsg = value; }
        }

        private CSGacConfig()
        {
        }

        /// <summary>
        /// The value of a GacConfig row, or null when the row is missing or the file not loaded.
        /// </summary>
        public string GetConfigValue(string sKey)
        {
            string sValue = null;
            if (m_dicGacConfig != null)
            {
                m_dicGacConfig.TryGetValue(sKey, out sValue);
            }
            return sValue;
        }


        public  void  GetConfigInfo(AppConfigCallBack callback)
        {
            // Once the map exists, the callback runs at once, synchronously, with no reload.
            if (m_dicGacConfig != null)
            {
                callback();
                return;
            }

            SCR_ResourcesLoad.ResourcesLoadCallback loadResCallback = delegate(UnityEngine.Object obj)
            {
                // The map is assigned before parsing. If parsing below throws, later calls still
                // see a non-null map and invoke their callback immediately.
                m_dicGacConfig = new Dictionary<string, string>();

                TextAsset iniText = obj as TextAsset;
                // Rows are split only on \r\n, and every space and tab is removed, so values
                // cannot contain spaces. For example, the row PlatformID , 3 becomes PlatformID,3.
                string sIniText = iniText.text.Replace("\r\n", "&").Replace(" ", "").Replace("\t", "");
                string[] arrayIniText = sIniText.Split('&');

                foreach (string stringPair in arrayIniText)
                {
                    // Any row that contains // anywhere is skipped as a comment, including a row
                    // with // inside its value.
                    if (!stringPair.Contains("//") && !stringPair.Equals(string.Empty))
                    {
                        // The key is the text before the first comma and the value is everything
                        // after it, so A,b,c gives key A and value b,c. A row with no comma makes
                        // Substring throw, and a repeated key makes Add throw.
                        int iIndex = stringPair.IndexOf(",");
                        string sKey = stringPair.Substring(0, iIndex);
                        string sValue = stringPair.Substring(iIndex + 1);
                        m_dicGacConfig.Add(sKey, sValue);
                    }
                }

                // These three keys must be present and parse. Otherwise KeyNotFoundException or
                // FormatException is thrown here and the caller's callback is not invoked.
                m_bIsTestClient = bool.Parse(m_dicGacConfig["TestClient"]);
                m_bStressTest = bool.Parse(m_dicGacConfig["StressTest"]);
                m_uPlatformID = int.Parse(m_dicGacConfig["PlatformID"]);

                // Must follow the TestClient parse, since every switch is copied from that flag.
                SetDebugToolIsOpen();

                callback();
            };

            SCR_ResourcesLoad.ResourcesLoad(loadResCallback, "etc/GacConfig", typeof(TextAsset));
        }


        private void  SetDebugToolIsOpen()
        {
            // Each debug switch starts equal to the test-client flag. m_bIsGasRetOpenDebugToolsMsg
            // is not touched here and keeps its current value.
            m_bIsOpenGM = m_bIsTestClient;
            m_bIsOpenGacErrorMsg = m_bIsTestClient;
            m_bIsOpenGasErrorMsg = m_bIsTestClient;
            m_bIsOpenMEMShow = m_bIsTestClient;
            m_bIsOpenFightMsg = m_bIsTestClient;

            m_bIsOpenFPSShow = m_bIsTestClient;
        }
    }
}
