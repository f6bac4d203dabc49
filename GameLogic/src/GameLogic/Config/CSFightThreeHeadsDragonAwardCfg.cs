/*
 * Loads the three-headed dragon dungeon award table and merges consecutive rows that share a wave
 * type into one config per wave. Money and EXP come from the first row of each run. Item type, max
 * number and probability are joined with '/' in row order, so the same position in each string
 * describes one drop. Callers read the merged configs through DictTextData and split the strings
 * themselves.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
	// 三头龙副本奖励表
	class CSFightThreeHeadsDragonAwardCfg
	{
		// 刷新波数
		private string m_sWaveType;
		
		// 物品类型
		private string m_sItemType;
		
		// 最大数量
		private string m_sMaxNum;
		
		// 概率
		private string m_sProbability;

        //金钱
        private string m_sMoney;

        //经验
        private string m_sEXP;

        public static string[] itemTypes = null;
        public static string[] itemNums = null;
		
		// KEY -- 刷新波数
		private static Dictionary<string, CSFightThreeHeadsDragonAwardCfg> m_dictTextData;
		
		
		static CSFightThreeHeadsDragonAwardCfg()
		{
			m_dictTextData = new Dictionary<string,CSFightThreeHeadsDragonAwardCfg>();
			CSFightThreeHeadsDragonAwardCfg.Load("Scene/Award/FightThreeHeadsDragonAwardCfg");
		}

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            // currWave doubles as the "no wave open" marker: when it is empty, the next row starts
            // a new group.
            string currWave = "";
            string money = "";
            string exp = "";
            string iType = "";
            string iNum = "";
            string probability = "";
            // One instance collects the open wave. A fresh one is created each time a wave is
            // stored, so the dictionary entry is not overwritten by the next wave.
            CSFightThreeHeadsDragonAwardCfg cfg = new CSFightThreeHeadsDragonAwardCfg();
            for (int i = 1; i < data.Count; i++)
            {
                if (currWave == "")
                {
                    currWave = data[i]["WaveType"];
                    money = data[i]["Money"];
                    exp = data[i]["EXP"];

                    // Each value gets a trailing '/', which Remove(Length - 1, 1) strips when the
                    // wave is stored.
                    iType += data[i]["ItemType"] + "/";
                    iNum += data[i]["MaxNum"] + "/";
                    probability += data[i]["Probability"] + "/";
                }
                else
                {
                    // A change of wave type closes the open group. For example, take rows (W1, A,
                    // 2, 0.5), (W1, B, 1, 0.3) and (W2, C, 5, 1). Reaching W2 stores W1 with item
                    // types A/B, max numbers 2/1 and probabilities 0.5/0.3, then starts W2 from
                    // the C row.
                    if (currWave != data[i]["WaveType"])
                    {
                        cfg.m_sWaveType = currWave;
                        cfg.m_sMoney = money;
                        cfg.m_sEXP = exp;

                        cfg.m_sItemType = iType.Remove(iType.Length - 1, 1);
                        cfg.m_sMaxNum = iNum.Remove(iNum.Length - 1, 1);
                        cfg.m_sProbability = probability.Remove(probability.Length - 1, 1);
                        
                        // Only consecutive rows are merged. A wave type that reappears later in
                        // the file replaces this entry with its later run.
                        m_dictTextData[currWave] = cfg;

                        cfg = new CSFightThreeHeadsDragonAwardCfg();
                        currWave = "";
                        money = "";
                        exp = "";
                        iType = "";
                        iNum = "";
                        probability = "";

                        currWave = data[i]["WaveType"];
                        // The row that opens a wave supplies its money and EXP. Those columns in
                        // later rows of the same run are ignored.
                        money = data[i]["Money"];
                        exp = data[i]["EXP"];

                        iType += data[i]["ItemType"] + "/";
                        iNum += data[i]["MaxNum"] + "/";
                        probability += data[i]["Probability"] + "/";
                    }
                    else
                    {
                        // The last row is added and stored here only when it belongs to the
                        // current wave. If it starts a new wave, the branch above handles it
                        // instead, so that final wave is stored after the loop.
                        if (i == data.Count - 1)
                        {
                            iType += data[i]["ItemType"] + "/";
                            iNum += data[i]["MaxNum"] + "/";
                            probability += data[i]["Probability"] + "/";

                            cfg.m_sWaveType = currWave;
                            cfg.m_sMoney = money;
                            cfg.m_sEXP = exp;

                            cfg.m_sItemType = iType.Remove(iType.Length - 1, 1);
                            cfg.m_sMaxNum = iNum.Remove(iNum.Length - 1, 1);
                            cfg.m_sProbability = probability.Remove(probability.Length - 1, 1);

                            m_dictTextData[currWave] = cfg;
                        }
                        else
                        {
                            iType += data[i]["ItemType"] + "/";
                            iNum += data[i]["MaxNum"] + "/";
                            probability += data[i]["Probability"] + "/";
                        }
                    }
                }
            }

            // Stores the wave still open when the loop ends, such as W2 in the example above. If
            // the final row continued its wave, this writes the same key again with identical
            // strings. With no data rows, currWave stays empty and nothing is stored.
            if (currWave != "")
            {
                cfg.m_sWaveType = currWave;
                cfg.m_sMoney = money;
                cfg.m_sEXP = exp;

                cfg.m_sItemType = iType.Remove(iType.Length - 1, 1);
                cfg.m_sMaxNum = iNum.Remove(iNum.Length - 1, 1);
                cfg.m_sProbability = probability.Remove(probability.Length - 1, 1);

                m_dictTextData[currWave] = cfg;
            }

           
        }

        /// <summary>
        /// 刷怪波数
        /// </summary>
        public string SWaveType
        {
            get { return m_sWaveType; }
        }
        /// <summary>
        /// 物品类型
        /// </summary>
        public string SItemType
		{
            get { return m_sItemType; }
		}

        /// <summary>
        /// 最大数量
        /// </summary>
        public string SMaxNum
        {
            get { return m_sMaxNum; }
        }
        /// <summary>
        /// 概率
        /// </summary>
        public string SProbability
		{
            get { return m_sProbability; }
		}
		
		/// <summary>
		/// 金钱
		/// </summary>
		public string SMoney
		{
            get { return m_sMoney; }
		}

		/// <summary>
		/// 经验
		/// </summary>
		public string SEXP
		{
            get { return m_sEXP; }
		}
        /// <summary>
        /// dictTextData
        /// </summary>
        public static Dictionary<string, CSFightThreeHeadsDragonAwardCfg> DictTextData
        {
            get { return m_dictTextData; }
        }
	}
}
