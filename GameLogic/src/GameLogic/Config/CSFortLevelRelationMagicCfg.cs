/*
 * Loads the fort level table, one config per level holding MP recovered per second, magic bonus,
 * cast cost and max MP. GetData looks a level up directly, and f_uMaxLevel derives the highest
 * loaded level by scanning the keys.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
	// 堡垒等级，魔法加成影响表
	class CSFortLevelRelationMagicCfg
	{
		// 堡垒等级
		private int m_uLevel;
		
		// 一秒恢复魔法值
		private int m_uSecondRecover;
		
		// 魔法加成
		private int m_uExtraValue;
		
		// 施法消耗
		private int m_uConsumeValue;
		
		// 最大值
		private int m_uMaxMP;
		
		// KEY -- 堡垒等级
		private static Dictionary<int, CSFortLevelRelationMagicCfg> m_dictTextData;
		
		static CSFortLevelRelationMagicCfg()
		{
			m_dictTextData = new Dictionary<int,CSFortLevelRelationMagicCfg>();
			CSFortLevelRelationMagicCfg.Load("Fight/Fort/FortTechRelationMPCfg");
		}
		
		public static void Load(string fileName)
        {
			List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
			for (int i = 1; i < data.Count; i++)
			{	
				CSFortLevelRelationMagicCfg cfg = new CSFortLevelRelationMagicCfg();
				
				cfg.m_uLevel = int.Parse(data[i]["Level"]);
				cfg.m_uSecondRecover = int.Parse(data[i]["SecondRecover"]);
				cfg.m_uExtraValue = int.Parse(data[i]["ExtraValue"]);
				cfg.m_uConsumeValue = int.Parse(data[i]["ConsumeValue"]);
				cfg.m_uMaxMP = int.Parse(data[i]["MaxMP"]);
				
				// A repeated level overwrites the earlier row, so the last one in the file wins.
				m_dictTextData[cfg.m_uLevel] = cfg;
			}
        }
		
		public static CSFortLevelRelationMagicCfg GetData(int level)
		{
			// Throws KeyNotFoundException for a level not in the table. Nothing clamps the
			// argument to the loaded range.
			return m_dictTextData[level];
		}
		
        /// <summary>
        /// 堡垒等级
        /// </summary>
        public int f_uLevel
		{
            get { return m_uLevel; }
		}
		
		/// <summary>
		/// 一秒恢复魔法值
		/// </summary>
		public int f_uSecondRecover
		{
            get { return m_uSecondRecover; }
		}
		
		/// <summary>
		/// 魔法加成
		/// </summary>
		public int f_uExtraValue
		{
            get { return m_uExtraValue; }
		}
		
		/// <summary>
		/// 施法消耗
		/// </summary>
		public int f_uConsumeValue
		{
            get { return m_uConsumeValue; }
		}
		
		/// <summary>
		/// 最大值
		/// </summary>
		public int f_uMaxMP
		{
            get { return m_uMaxMP; }
		}

		/// <summary>
		/// 最高堡垒等级
		/// </summary>
		public static int f_uMaxLevel
		{
			get
			{
				// Starts at 0 and scans every key on each call. Levels 1, 2 and 5 give 5, an empty
				// table gives 0, and a negative level is never returned.
				int uMaxLevel = 0;
				foreach (int uLevel in m_dictTextData.Keys)
				{
					if (uLevel > uMaxLevel)
						uMaxLevel = uLevel;
				}
				return uMaxLevel;
			}
		}
	}
}
