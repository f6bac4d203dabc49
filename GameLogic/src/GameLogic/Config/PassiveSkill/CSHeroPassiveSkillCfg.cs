/*
 * Groups passive skill rows by hero name, so each hero maps to a list of its skills, each with a
 * skill-order string and a numeric display order. Rows are appended to the hero's list in file
 * order, and nothing here sorts by display order, so callers that need that order must sort the
 * list. GetData returns the stored list, or null for a hero with no rows.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config.PassiveSkill
{
	/// <summary>
	/// 英雄被动技能配置
	/// </summary>
	class CSHeroPassiveSkillCfg
	{
		/// <summary>
		/// 英雄名
		/// </summary>
		private string m_sHeroName;
		/// <summary>
		/// 英雄技能名
		/// </summary>
		private string m_sPassiveSkillName;
		/// <summary>
		/// 技能顺序
		/// </summary>
		private string m_sHeroOrder;
        /// <summary>
        /// 技能展示顺序
        /// </summary>
        private int m_sShowOrder;
		// 静态文件数据字典
		static private Dictionary<string , List<CSHeroPassiveSkillCfg>> m_dicPassiveSkill;
		
		// 静态构造初始化
		static CSHeroPassiveSkillCfg()
		{
			m_dicPassiveSkill = new Dictionary<string , List<CSHeroPassiveSkillCfg>>();
			Load("Fight/Skill/PassiveSkill/HeroPassiveSkillCfg");
		}
		
		// 导入数据文件
		private static void Load(string sFileName)
		{
			List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(sFileName);
			for (int i=1; i<records.Count; ++i)
			{
				Dictionary<string, string> oneRecord = records[i];
				CSHeroPassiveSkillCfg info = new CSHeroPassiveSkillCfg();
				
				info.m_sHeroName = oneRecord["英雄名"];
				info.m_sPassiveSkillName = oneRecord["技能名"];
				// A null cell and an empty cell both become the empty string, so f_sHeroOrder is
				// never null for a loaded row.
				info.m_sHeroOrder = (oneRecord["技能顺序"] == null) || (oneRecord["技能顺序"] == "") ? "" : oneRecord["技能顺序"];
                info.m_sShowOrder = int.Parse(oneRecord["显示顺序"]);
				// The list is created at the hero's first row; later rows for that hero, even when
				// not adjacent, join the same list.
				if(!m_dicPassiveSkill.ContainsKey(info.m_sHeroName))
				{
					m_dicPassiveSkill[info.m_sHeroName] = new List<CSHeroPassiveSkillCfg>();
				}
				m_dicPassiveSkill[info.m_sHeroName].Add(info);
			}	
		}
		
		// 成员属性
		public string f_sPassiveSkillName
		{
			get{ return m_sPassiveSkillName; }
		}

        /// <summary>
        /// 技能顺序
        /// </summary>
		public string f_sHeroOrder
		{
			get{ return m_sHeroOrder; }
		}

        /// <summary>
        /// 技能展示顺序
        /// </summary>
        public int f_sShowOrder
        {
            get { return m_sShowOrder; }
        }

        /// <summary>
        /// 外部访问接口
        /// </summary>
        /// <param name="sHeroName"></param>
        /// <returns></returns>
		public static List<CSHeroPassiveSkillCfg> GetData(string sHeroName)
		{
			if(m_dicPassiveSkill.ContainsKey(sHeroName))
            {
                // Returns the stored list itself, so a caller that sorts or edits it changes it
                // for every later caller.
                return m_dicPassiveSkill[sHeroName];
            }
            return null;
		}
	}
}
