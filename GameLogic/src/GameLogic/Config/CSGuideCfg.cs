/*
 * Loads the tutorial guide table and expands each row into one or more guide steps, each linked to
 * its previous and next guide. A row whose event column contains '-' holds several steps, and its
 * guide, previous and next columns are split the same way. An X in a link column means the link is
 * filled from the neighbouring row through DynamicGetGuide. Steps go into DictTextData in file
 * order and into GuideInfoDict by guide name. The public static flags are shared navigation state
 * that Clear resets.
 */
using System.Linq;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
	// 指引配置
	class CSGuideCfg
	{
		// 触发事件
		private string m_sEventName;
		
		// 指引界面
		private string m_sGuideName;

        // 上一个指引
        private string m_sPreGuideName;

        // 下一个指引
        private string m_sNextGuideName;

        private string m_sIsExitGuide;

        public static bool _bIsGuideBack = false;
        public static string _sBackCommunication = "";
        public static bool _bIsFromBattle = false;
        public static bool _bIsShowChapterAwardPanel = false;
        public static bool _bIsBackToSelectLevelPanel = true;

        public static void Clear()
        {
            _bIsGuideBack = false;
            _sBackCommunication = "";
            _bIsFromBattle = false;
            _bIsShowChapterAwardPanel = false;
            // Restores the same values as the field initializers, so the back-to-level-select flag
            // returns to true, not false.
            _bIsBackToSelectLevelPanel = true;
        }

		/// <summary>
		/// Despite its name, this is a list with one entry per expanded step, in file order, and it
		/// can hold several steps with the same guide name.
		/// </summary>
		private static List<CSGuideCfg> m_dictTextData;

		/// <summary>
		/// Keyed by guide name. When a name repeats, the first step added under it is kept and
		/// later ones are ignored.
		/// </summary>
		private static Dictionary<string, CSGuideCfg> guideInfoDict;
		
		static CSGuideCfg()
		{
			m_dictTextData = new List<CSGuideCfg>();
			guideInfoDict = new Dictionary<string, CSGuideCfg>();
			CSGuideCfg.Load("Guide/GuideCfg");
		}
		
		public static void Load(string fileName)
        {
			List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
			for (int i = 1; i < data.Count; i++)
			{
                string eventName = data[i]["指引事件"];
                string guideName = data[i]["指引名称"];
                string preGuideName = data[i]["上个指引"];
                string nextGuideName = data[i]["下个指引"];
               
				string exit = "";
				// An empty or null exit cell is stored as the literal string NULL, so readers test
				// for that text rather than for null.
				if (data[i]["强制退出"] == null || data[i]["强制退出"] == "")
				{
					exit = "NULL";
				}
				else
				{
					exit = data[i]["强制退出"];
				}

               // Only the event column decides whether the row is split. The guide, previous and
               // next columns must then split into at least as many parts, or indexing them throws
               // IndexOutOfRangeException.
               if(eventName.Contains("-"))
               {
                   string[] arraryEventName = eventName.Split('-');
                   string[] arrayGuideName = guideName.Split('-');
                   string[] arrayPreGuideName = preGuideName.Split('-');
                   string[] arrayNextGuideName = nextGuideName.Split('-');

                   for (int j = 0, jLen = arraryEventName.Length; j < jLen; j++)
                   {
                       CSGuideCfg cfg = new CSGuideCfg();
                       // Only the first step can take its previous link from the row above, and
                       // only the last step can take its next link from the row below. Example:
                       // guide names A-B-C, previous links X-A-B and next links B-C-X, with P1-P2
                       // in the row above and N in the row below. A gets previous P2, C gets next
                       // N, and B keeps A and C.
                       if (j == 0 && arrayPreGuideName[j] == "X")
                       {
                           string strPreGuide = "";
                           // Index 0 is not a data row, so an X on the first data row leaves the
                           // previous link empty.
                           if (i - 1 >= 1)
                           {
                               string strPreGuideNameStr = data[i - 1]["指引名称"];
                               strPreGuide = DynamicGetGuide(strPreGuideNameStr, false);
                           }
                           cfg.m_sPreGuideName = strPreGuide;
                           cfg.m_sNextGuideName = arrayNextGuideName[j];
                       }
                       else if(j == jLen - 1 && arrayNextGuideName[j] == "X")
                       {
                           string strNextGuide = "";
                           // The last data row has no row below it, so an X there leaves the next
                           // link empty.
                           if (i + 1 <= data.Count - 1)
                           {
                               strNextGuide = DynamicGetGuide(data[i + 1]["指引名称"], true);
                           }
                           cfg.m_sPreGuideName = arrayPreGuideName[j];
                           cfg.m_sNextGuideName = strNextGuide;
                       }
                       else
                       {
                           cfg.m_sPreGuideName = arrayPreGuideName[j];
                           cfg.m_sNextGuideName = arrayNextGuideName[j];
                       }
                       cfg.m_sEventName = arraryEventName[j];
                       cfg.m_sGuideName = arrayGuideName[j];
                       cfg.m_sIsExitGuide = exit;
                       if (!m_dictTextData.Contains<CSGuideCfg>(cfg))
                       {
                           m_dictTextData.Add(cfg);
                       }

                       if (!guideInfoDict.ContainsKey(arrayGuideName[j]))
                       {
                           guideInfoDict.Add(arrayGuideName[j], cfg);
                       }
                   }
               }
               else
               {
                   // A row without '-' in its event column becomes a single step. An X in either
                   // link column is resolved the same way as for a split row.
                   CSGuideCfg cfg = new CSGuideCfg();

                   cfg.m_sEventName = eventName;
                   cfg.m_sGuideName = guideName;
                   cfg.m_sIsExitGuide = exit;
                   cfg.m_sPreGuideName = preGuideName;
                   if (preGuideName == "X")
                   {
                       string strPreGuide = "";
                       if (i - 1 >= 1)
                       {
                           string strPreGuideNameStr = data[i - 1]["指引名称"];
                           strPreGuide = DynamicGetGuide(strPreGuideNameStr, false);
                       }
                       cfg.m_sPreGuideName = strPreGuide;
                   }
                   cfg.m_sNextGuideName = nextGuideName;
                   if (nextGuideName == "X")
                   {
                       string strNextGuide = "";
                       if (i + 1 <= data.Count - 1)
                       {
                           string strNextGuideNameStr = data[i + 1]["指引名称"];
                           strNextGuide = DynamicGetGuide(strNextGuideNameStr, true);
                       }
                       cfg.m_sNextGuideName = strNextGuide;
                   }

                   if (!m_dictTextData.Contains<CSGuideCfg>(cfg))
                   {
                       m_dictTextData.Add(cfg);
                   }

                   if (!guideInfoDict.ContainsKey(guideName))
                   {
                       guideInfoDict.Add(guideName, cfg);
                   }
               }
			}
        }

        /// <summary>
        /// 动态获取引导按钮
        /// </summary>
        /// <param name="guideName">当前引导按钮</param>
        /// <param name="GetStart">判断需要获取的引导按钮，上一个还是下一个</param>
        private static string DynamicGetGuide(string guideName, bool GetStart)
        {
            string result = "";
            if (guideName.Contains('-') == true)
            {
                string[] arrayGuideName = guideName.Split('-');

                // GetStart true picks the first step of a split name and false picks the last, so
                // P1-P2 gives P1 or P2. A name without '-' is returned whole.
                if (GetStart == true)
                {
                    result = arrayGuideName[0];
                }
                else
                {
                    result = arrayGuideName[arrayGuideName.Length -1];
                }
            }
            else
            {
                result = guideName;
            }

            return result;
        }
		
		/// <summary>
		/// 触发事件
		/// </summary>
		public string f_sEventName
		{
            get { return m_sEventName; }
		}
		
		/// <summary>
		/// 指引界面
		/// </summary>
		public string f_sGuideName
		{
            get { return m_sGuideName; }
		}

        /// <summary>
        /// 上一个指引
        /// </summary>
        public string f_sPreGuideName
        {
            get { return m_sPreGuideName; }
        }

        /// <summary>
        /// 强制退出
        /// </summary>
        public string SIsExitGuide
        {
            get { return m_sIsExitGuide; }
        }

        /// <summary>
        /// 下一个指引
        /// </summary>
        public string SNextGuideName
        {
            get { return m_sNextGuideName; }
        }

		/// <summary>
		/// 获取m_dictTextData
		/// </summary>
		public static List<CSGuideCfg> DictTextData
		{
            // Returns the live list, not a copy, so changes made by a caller alter the shared
            // table.
            get { return CSGuideCfg.m_dictTextData; }
		}

		//下一步引导信息
		public static Dictionary<string, CSGuideCfg> GuideInfoDict
		{
			get { return guideInfoDict; }
		}
	}
}
