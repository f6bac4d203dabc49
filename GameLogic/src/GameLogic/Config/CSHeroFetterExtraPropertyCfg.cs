/*
 * Loads the hero bond bonus table, one config per shared-skill name holding leadership, HP and
 * attack bonuses, and records every skill name in file order. GetData looks a name up directly,
 * and GetFetterSkillName returns the recorded names.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
	// 阵营允能加成表
	class CSHeroFetterExtraPropertyCfg
	{
        // 激活公有技能
        private string m_sFetterSkillName;

        // 领导力加成
        private float m_uExtraValue;

        // 生命加成
        private float m_uExtraHp;

        // 攻击加成
        private float m_uExtraAtk;
        
        //公有技能名称保存
        private static List<string> m_FetterNamelist;

		// KEY -- 激活公有技能
		private static Dictionary<string, CSHeroFetterExtraPropertyCfg> m_dictTextData;
		
		static CSHeroFetterExtraPropertyCfg()
		{
            m_FetterNamelist = new List<string>();
			m_dictTextData = new Dictionary<string,CSHeroFetterExtraPropertyCfg>();
			CSHeroFetterExtraPropertyCfg.Load("Hero/HeroFetterExtraPropertyCfg");
		}
		
		public static void Load(string fileName)
        {
			List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
			for (int i = 1; i < data.Count; i++)
			{	
				CSHeroFetterExtraPropertyCfg cfg = new CSHeroFetterExtraPropertyCfg();

                cfg.m_sFetterSkillName = data[i]["激活公有技能"];
                // The list keeps every non-null name, repeats included. The dictionary below keeps
                // only the last row for each name.
                if (cfg.m_sFetterSkillName != null)
                {
                    m_FetterNamelist.Add(cfg.m_sFetterSkillName);
                }

                // float.Parse uses the current culture, so the decimal separator in the file must
                // match it. An empty cell throws.
                cfg.m_uExtraHp = float.Parse(data[i]["生命值加成"]);
                cfg.m_uExtraAtk = float.Parse(data[i]["攻击力加成"]);
                cfg.m_uExtraValue = float.Parse(data[i]["领导力加成"]);
				
				// A null name skips the list above but throws ArgumentNullException here, since
				// Dictionary keys cannot be null.
				m_dictTextData[cfg.m_sFetterSkillName] = cfg;
			}
        }
		
		public static CSHeroFetterExtraPropertyCfg GetData(string FetterSkillName)
		{
			// Throws KeyNotFoundException for a name not in the table.
			return m_dictTextData[FetterSkillName];
		}

        public static List<string> GetFetterSkillName()
        {
            // Returns the live list, not a copy, so callers share it and can change it.
            return m_FetterNamelist;
        }

        /// <summary>
        /// 激活公有技能
        /// </summary>
        public string f_sFetterSkillName
        {
            get { return m_sFetterSkillName; }
        }


        /// <summary>
        /// 领导力加成
        /// </summary>
        public float f_uExtraValue
        {
            get { return m_uExtraValue; }
        }

        /// <summary>
        /// HP加成
        /// </summary>
        public float f_uExtraHp
        {
            get { return m_uExtraHp; }
        }

        /// <summary>
        /// 攻击力加成
        /// </summary>
        public float f_uExtraAtk
        {
            get { return m_uExtraAtk; }
        }
	}
}
