/*
 * Reads the skill table once, on first use of the type, into a dictionary keyed by skill name and
 * a parallel list of names in file order, then answers lookups by name. Each row carries
 * description text, picture-in-picture prefab and animation names, a consumed item with its count,
 * and two icon names. Load fills both collections in the same pass, so a caller that walks
 * f_lstSkillNames can look up each name with GetData.
 */
using System.Collections.Generic;
using GameEngine.Loader;


namespace GameLogic.Config{
	// 技能配置
	class CSSkillCfg
	{
		// 技能名
		private string m_sSkillName;
		// 技能描述
		private string m_sSkillDesc;
		// 画中画技能预设名
		private string m_sPIPPrafabName;
		// 画中画技能动画名
		private string m_sPIPAniName;
		// 消耗物品
		private string m_sConsumeItem;
		// 消耗物品数量
		private int    m_uConsumeCount;	
		// 未消耗时图标
		private string m_sNormalPropn;
		// 消耗时图标
		private string m_sDisabledPropn;
		/* 成员属性 */
		// 技能名
		public string f_sSkillName
		{
			get{ return m_sSkillName; }
		}
		
		// 技能描述
		public string f_sSkillDesc
		{
			get{ return m_sSkillDesc; }
		}
		
		// 画中画技能预设名
		public string f_sPIPPrafabName
		{
			get{ return m_sPIPPrafabName; }
		}
		
		// 画中画技能动画名
		public string f_sPIPAniName
		{
			get{ return m_sPIPAniName; }
		}
		
		// 消耗物品
		public string f_sConsumeItem
		{
			get{ return m_sConsumeItem; }
		}
		
		// 消耗物品数量
		public int f_uConsumeCount
		{
			get{ return m_uConsumeCount; }
		}
		
		// 未消耗时图标
		public string f_sNormalPropn
		{
			get{ return m_sNormalPropn; }
		}
		
		// 已消耗时图标
		public string f_sDisabledPropn
		{
			get{ return m_sDisabledPropn; }
		}
		
		/* 静态成员与方法 */
		// 文件数据字典 引索:技能名
		static private Dictionary<string, CSSkillCfg> m_dictTextData; 
		// 技能列表
		static private List<string> ms_lstSkillName = new List<string>();
		/// <summary>
		/// Returns the live list, not a copy, so a caller that adds or removes names changes what
		/// every later reader sees.
		/// </summary>
		static public List<string> f_lstSkillNames
		{
			get{ return ms_lstSkillName; }
		}		
		
		// 静态构造初始化
		static CSSkillCfg()
		{
			m_dictTextData = new Dictionary<string,CSSkillCfg>();
			
			// 文本数据载入
			Load("Fight/Skill/SkillCfg");
		}
		
		// 导入技能数据文件
		public static void Load(string fileName)
		{
			List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
			for (int i=1; i<records.Count; ++i)
			{
			// 一行数据
				Dictionary<string, string> oneRecord = records[i];
				
				CSSkillCfg info = new CSSkillCfg();
				info.m_sSkillName = oneRecord["技能名"];
				info.m_sSkillDesc = oneRecord["技能描述"];
				info.m_sPIPPrafabName = oneRecord["画中画预设"];
				info.m_sPIPAniName = oneRecord["画中画动画名"];
				info.m_sConsumeItem = oneRecord["消耗物品"];
				info.m_uConsumeCount = int.Parse(oneRecord["消耗物品数量"]);
				info.m_sNormalPropn = oneRecord["未消耗时道具图标"];
				info.m_sDisabledPropn = oneRecord["已消耗时道具图标"];
				// A name is appended for every row, so a repeated name in the file, or a second
				// Load call, puts it in the list twice while the dictionary keeps only the last
				// row.
				ms_lstSkillName.Add(info.m_sSkillName);
				m_dictTextData[info.m_sSkillName] = info;
			}	
		}
		
		// 外部访问接口
		public static CSSkillCfg GetData(string sSkillIndex)
		{
			// An unknown name makes the indexer throw KeyNotFoundException instead of returning
			// null.
			return m_dictTextData[sSkillIndex];
		}
	}
}
