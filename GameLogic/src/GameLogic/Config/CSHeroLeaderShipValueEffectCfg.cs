/*
 * Loads the hero leadership table, one config per leadership value giving the skill unlocked and
 * its relative effect increase, and keeps every value in file order. GetData looks a value up
 * directly. GetAllLeaderShipValue joins the recorded values into one comma-separated string.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
	// 英雄领导力影响表
	class CSHeroLeaderShipValueEffectCfg
	{
		// 英雄领导力值
		private int m_sHeroLeaderShipValue;
		
		// 获得技能
		private string m_sNewSkill;
		
		// 技能增幅相对值
		private float m_sSkillEffectValue;

        private static List<int> m_LeaderShipValuelist;
		
		// KEY -- 领导力值
		private static Dictionary<int, CSHeroLeaderShipValueEffectCfg> m_dictTextData;
		
		static CSHeroLeaderShipValueEffectCfg()
		{
            m_LeaderShipValuelist = new List<int>();
			m_dictTextData = new Dictionary<int,CSHeroLeaderShipValueEffectCfg>();
			CSHeroLeaderShipValueEffectCfg.Load("Hero/HeroLeaderShipValueEffectCfg");
		}
		
		public static void Load(string fileName)
        {
			List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
			for (int i = 1; i < data.Count; i++)
			{	
				CSHeroLeaderShipValueEffectCfg cfg = new CSHeroLeaderShipValueEffectCfg();
				
				cfg.m_sHeroLeaderShipValue = int.Parse(data[i]["领导力值"]);
                // Added for every row, so a repeated value appears twice in the list, while the
                // dictionary keeps only the later row.
                m_LeaderShipValuelist.Add(cfg.m_sHeroLeaderShipValue);
				cfg.m_sNewSkill = data[i]["获得技能"];
				cfg.m_sSkillEffectValue = float.Parse(data[i]["相对增加值"]);
				
				m_dictTextData[cfg.m_sHeroLeaderShipValue] = cfg;
			}
        }
		
		public static CSHeroLeaderShipValueEffectCfg GetData(int m_sHeroLeaderShipValue)
		{
			// Throws KeyNotFoundException for a value not in the table. It does not fall back to
			// the nearest listed value.
			return m_dictTextData[m_sHeroLeaderShipValue];
		}

        public static string GetAllLeaderShipValue()
        {
            string aLeaderShipValue = "";
            if (m_LeaderShipValuelist.Count > 0)
            {
                // Appends every value but the last with a trailing comma, then appends the last on
                // its own. Values 10, 20, 30 give 10,20,30, a single value gives just that value,
                // and an empty list gives an empty string.
                for (int i = 0; i < m_LeaderShipValuelist.Count - 1; ++i)
                {
                    aLeaderShipValue = aLeaderShipValue + m_LeaderShipValuelist[i] + ",";
                }
                aLeaderShipValue = aLeaderShipValue + m_LeaderShipValuelist[m_LeaderShipValuelist.Count - 1];
            }
            return aLeaderShipValue;
        }

        /// <summary>
        /// 英雄领导力值
        /// </summary>
        public int f_sHeroLeaderShipValue
		{
            get { return m_sHeroLeaderShipValue; }
		}
		
		/// <summary>
		/// 获得技能
		/// </summary>
		public string f_sNewSkill
		{
            get { return m_sNewSkill; }
		}
		
		/// <summary>
		/// 技能增幅相对值
		/// </summary>
		public float f_sSkillEffectValue
		{
            get { return m_sSkillEffectValue; }
		}
	}
}
