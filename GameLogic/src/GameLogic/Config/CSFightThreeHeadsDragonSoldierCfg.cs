/*
 * Loads the dungeon monster spawn table and merges consecutive rows that share a stage type into
 * one config per stage. It also collects every soldier type seen anywhere in the table. Soldier
 * type, grade, number and spawn delay are each joined with '/' in row order, so position n across
 * the four strings describes one spawn entry. Callers read the merged configs through DictTextData
 * and the soldier list through OnBattleSoldiers.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
	// 学院副本怪物刷新表
	class CSFightThreeHeadsDragonSoldierCfg
	{
		// 关卡类型
		private string m_sFleidType;
		
		// 兵种ID
		private string m_sSoldierType;
		
		// 兵种的品阶
		private string m_uSoldierGrade;
		
		// 兵种的数目
		private string m_uSoldierNum;
		
		// 兵种创建的延迟时间,单位s
		private string m_uCreateDelayTime;
		
		// KEY -- 关卡类型
		private static Dictionary<string, CSFightThreeHeadsDragonSoldierCfg> m_dictTextData;

        /// <summary>
        /// Each soldier type appears in order of its first appearance in the file. Load appends to
        /// this list and never clears it.
        /// </summary>
        private static List<string> m_OnBattleSoldiers;//该场战斗中出现过的兵种
		
        public static bool isWinWave = false;
		static CSFightThreeHeadsDragonSoldierCfg()
		{
			m_dictTextData = new Dictionary<string,CSFightThreeHeadsDragonSoldierCfg>();
            m_OnBattleSoldiers = new List<string>();
			CSFightThreeHeadsDragonSoldierCfg.Load("Scene/FightThreeHeadsDragonSoldierCfg");
		}
		
		public static void Load(string fileName)
        {
			List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
			// An empty curField means no stage is open yet. It is set from the first data row and
			// afterwards only reassigned, never cleared, so this branch runs for the first row
			// alone.
			string curField = "";
            string sType = "";
			string sGrade = "";
			string sNum = "";
            string sDelay = "";
			
			CSFightThreeHeadsDragonSoldierCfg cfg = new CSFightThreeHeadsDragonSoldierCfg();
			
			for (int i = 1; i < data.Count; i++)
            {	
                if (curField == "")
                {
                    curField = data[i]["FieldType"];
                    cfg.m_sFleidType = data[i]["FieldType"];
                    sType = sType + data[i]["SoldierType"] + "/"; 
                    // The list starts empty from the static constructor, so the first type is
                    // added without a duplicate check.
                    m_OnBattleSoldiers.Add(data[i]["SoldierType"]);
                    sGrade = sGrade + data[i]["SoldierGrade"] + "/";
                    sNum = sNum + data[i]["SoldierNum"] + "/";
                    sDelay = sDelay + data[i]["CreateDelayTime"] + "/";
                }
                else
                {
                    // A new stage type closes the open one. For example, take rows (F1, S1, grade
                    // 1, num 3, delay 0), (F1, S2, 2, 5, 2) and (F2, S1, 1, 4, 0). Reaching F2
                    // stores F1 with S1/S2, 1/2, 3/5 and 0/2, then opens F2 from its S1 row.
                    if (curField != data[i]["FieldType"])
                    {
                        // Remove drops the trailing '/' left by the last appended value.
                        cfg.m_sSoldierType = sType.Remove(sType.Length - 1, 1);
                        cfg.m_uSoldierGrade = sGrade.Remove(sGrade.Length - 1, 1);
                        cfg.m_uSoldierNum = sNum.Remove(sNum.Length - 1, 1);
                        cfg.m_uCreateDelayTime = sDelay.Remove(sDelay.Length - 1, 1);
                        // Only consecutive rows are merged, so a stage type that reappears later
                        // replaces this entry with its later run.
                        m_dictTextData[cfg.m_sFleidType] = cfg;

                        sType = "";
                        sGrade = "";
                        sNum = "";
                        sDelay = "";
                        // A new instance is needed because the dictionary now holds a reference to
                        // the stored one.
                        cfg = new CSFightThreeHeadsDragonSoldierCfg();

                        curField = data[i]["FieldType"];
                        cfg.m_sFleidType = data[i]["FieldType"];
                        sType = sType + data[i]["SoldierType"] + "/";

                        // Soldier types are tracked across all stages, so S1 reappearing under F2
                        // in the example adds nothing, and the list ends as S1, S2.
                        if (!m_OnBattleSoldiers.Contains(data[i]["SoldierType"]))
                        {
                            m_OnBattleSoldiers.Add(data[i]["SoldierType"]);
                        }
                        
                        sGrade = sGrade + data[i]["SoldierGrade"] + "/";
                        sNum = sNum + data[i]["SoldierNum"] + "/";
                        sDelay = sDelay + data[i]["CreateDelayTime"] + "/";
                    }
                    else
                    {
                        // The final row is stored here if it continues the current stage. A final
                        // row that starts a new stage is stored after the loop.
                        if (i == data.Count - 1)
                        {
                            curField = data[i]["FieldType"];
                            cfg.m_sFleidType = data[i]["FieldType"];
                            sType = sType + data[i]["SoldierType"] + "/";

                            if (!m_OnBattleSoldiers.Contains(data[i]["SoldierType"]))
                            {
                                m_OnBattleSoldiers.Add(data[i]["SoldierType"]);
                            }

                            sGrade = sGrade + data[i]["SoldierGrade"] + "/";
                            sNum = sNum + data[i]["SoldierNum"] + "/";
                            sDelay = sDelay + data[i]["CreateDelayTime"] + "/";
                            cfg.m_sSoldierType = sType.Remove(sType.Length - 1, 1);
                            cfg.m_uSoldierGrade = sGrade.Remove(sGrade.Length - 1, 1);
                            cfg.m_uSoldierNum = sNum.Remove(sNum.Length - 1, 1);
                            cfg.m_uCreateDelayTime = sDelay.Remove(sDelay.Length - 1, 1);
                            m_dictTextData[cfg.m_sFleidType] = cfg;
                        }
                        else
                        {
                            sType = sType + data[i]["SoldierType"] + "/";

                            if (!m_OnBattleSoldiers.Contains(data[i]["SoldierType"]))
                            {
                                m_OnBattleSoldiers.Add(data[i]["SoldierType"]);
                            }

                            sGrade = sGrade + data[i]["SoldierGrade"] + "/";
                            sNum = sNum + data[i]["SoldierNum"] + "/";
                            sDelay = sDelay + data[i]["CreateDelayTime"] + "/";
                        }
                    }
                }
			}

			// Stores the stage still open after the last row. If that row continued the stage, the
			// stage was already stored and this writes the same strings again. An empty table
			// leaves curField empty and stores nothing.
			if (curField != "")
			{
				cfg.m_sSoldierType = sType.Remove(sType.Length - 1, 1);
				cfg.m_uSoldierGrade = sGrade.Remove(sGrade.Length - 1, 1);
				cfg.m_uSoldierNum = sNum.Remove(sNum.Length - 1, 1);
				cfg.m_uCreateDelayTime = sDelay.Remove(sDelay.Length - 1, 1);
				m_dictTextData[cfg.m_sFleidType] = cfg;
			}
        }
		
        /// <summary>
        /// 关卡类型
        /// </summary>
        public string SFleidType
		{
            get { return m_sFleidType; }
		}
		
		/// <summary>
		/// 兵种ID
		/// </summary>
		public string SSoldierType
		{
            get { return m_sSoldierType; }
		}
		
		/// <summary>
		/// 兵种的品阶
		/// </summary>
		public string USoldierGrade
		{
            get { return m_uSoldierGrade; }
		}
		
		/// <summary>
		/// 兵种的数目
		/// </summary>
		public string USoldierNum
		{
            get { return m_uSoldierNum; }
		}
		
		/// <summary>
		/// 兵种创建的延迟时间,单位s
		/// </summary>
		public string UCreateDelayTime
		{
            get { return m_uCreateDelayTime; }
		}

        /// <summary>
        /// Returns the live dictionary, not a copy, so a caller's changes affect every later
        /// reader.
        /// </summary>
        public static Dictionary<string, CSFightThreeHeadsDragonSoldierCfg> DictTextData
        {
            get { return m_dictTextData; }
        }

        /// <summary>
        /// Returns the live list built during Load, not a copy.
        /// </summary>
        public static List<string> OnBattleSoldiers
        {
            get { return m_OnBattleSoldiers; }
        }
	}
}
