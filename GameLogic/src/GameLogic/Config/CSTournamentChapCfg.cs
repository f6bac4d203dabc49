using System.Collections.Generic;
using GameEngine.Loader;


namespace GameLogic.Config
{
	/// <summary>
	/// 总决赛（通天塔）关卡配置
	/// </summary>
	class CSTournamentChapCfg
	{
        /// <summary>
        /// 关卡ID Format:0:1
        /// </summary>
        private string m_sFieldID;
		/// <summary>
		/// 是否是本章最后一关
		/// </summary>
		private string m_sIsLast; 
		/// <summary>
		/// 敌方头像
		/// </summary>
		private string m_sEnemyIcon;
		/// <summary>
		/// 敌方姓名
		/// </summary>
		private string m_sEnemyName;	
		/// <summary>
		/// 章节BOSS名字
		/// </summary>
		private string m_sChapterBoss;
		/// <summary>
		/// 敌方技能说明，如此关无技能说明则默认为wait
		/// </summary>
		private string m_sEnemySkillDesc;	

		/* 成员属性 */

		/// <summary>
		/// 是否最后一关
		/// </summary>
		public bool f_bIsLast
		{
			// Only the exact text "是" counts as true; any other value, including empty, reads as
			// false.
			get{ return m_sIsLast == "是" ? true : false; }
		}
        /// <summary>
		/// 敌方头像
		/// </summary>
		public string f_sEnemyIcon
		{
			get{ return m_sEnemyIcon; }
		}
		/// <summary>
		/// 敌方姓名
		/// </summary>
		public string f_sEnemyName
		{
			get{ return m_sEnemyName; }
		}	
		/// <summary>
		/// 章节BOSS名字
		/// </summary>
		public string f_sChapterBoss
		{
			get{ return m_sChapterBoss; }
		}
		/// <summary>
		/// 敌方技能说明，如此关无技能说明则默认为wait
		/// </summary>
		public string f_sEnemySkillDesc
		{
			get{ return m_sEnemySkillDesc; }
		}	

		
		/* 静态成员与方法 */
		// 文件数据字典 引索:关卡ID
		static private Dictionary<string, CSTournamentChapCfg> m_dictTextData; 

		
		// 静态构造初始化
		static CSTournamentChapCfg()
		{
			m_dictTextData = new Dictionary<string, CSTournamentChapCfg>();
			
			// 文本数据载入
			Load("Chapter/Tournament/Normal/TournamentChapCfg");
		}
		
		// 导入关卡数据文件
		public static void Load(string fileName)
		{
			List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
			// Row 0 is skipped, so data starts at row 1.
			for (int i=1; i<records.Count; ++i)
			{
			// 一行数据
				Dictionary<string, string> oneRecord = records[i];
				
				CSTournamentChapCfg info = new CSTournamentChapCfg();				
				info.m_sFieldID = oneRecord["关卡ID"];
				info.m_sIsLast = oneRecord["是否是本章最后一关"];
				info.m_sEnemyIcon = oneRecord["敌方头像"];
				info.m_sEnemyName = oneRecord["敌方姓名"];				
				info.m_sChapterBoss = oneRecord["章节Boss"];
				info.m_sEnemySkillDesc = oneRecord["敌方技能说明"];
				// Keyed by the raw stage ID string, so callers must pass the same text form; a
				// duplicate ID keeps the last row.
				m_dictTextData[info.m_sFieldID] = info;
			}	
		}
		
		// 外部访问接口：通过关卡ID
		public static CSTournamentChapCfg GetData(string sFieldName)
		{
			// An unknown stage ID returns null, so callers must check before use.
			if (!m_dictTextData.ContainsKey(sFieldName))
			{
				return null;
			}
			return m_dictTextData[sFieldName];
		}		
    }
}
