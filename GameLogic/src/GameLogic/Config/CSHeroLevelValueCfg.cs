/*
 * Loads a table of per-level values (a scale value plus attack and HP values) into a static
 * dictionary keyed by level, once, when the type is first used, and returns rows by level. The
 * static constructor creates the dictionary before calling Load, so the table is filled before
 * GetData can run.
 */
using System.Collections.Generic;
using GameEngine.Loader;


namespace GameLogic.Config
{
	/// <summary>
	/// 英雄等级比例配置
	/// </summary>
	class CSHeroLevelValueCfg
	{
		// 静态文件数据文件
		static private Dictionary<int, CSHeroLevelValueCfg> m_dictTextData;
		
		// 等级据服务器比例
		private int m_uLevel;
		private float m_fLevelValue;
        // 不考虑系统开放比例
        private float m_fLevelSystemATK;
        private float m_fLevelSystemHp;

			
		// 静态构造初始化
		static CSHeroLevelValueCfg()
		{
			m_dictTextData = new Dictionary<int, CSHeroLevelValueCfg>();
			
			// 文本数据载入
			Load("Fight/Skill/HeroLevelValue");
		}
		
		// 导入数据文件
		public static void Load(string fileName)
		{
			List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
			// Starts at index 1, so the loader's first record never becomes an entry; a level that
			// appears twice keeps the later row.
			for (int i=1; i<records.Count; ++i)
			{
				// 一行数据
				Dictionary<string, string> oneRecord = records[i];
				
				CSHeroLevelValueCfg info = new CSHeroLevelValueCfg();
                info.m_uLevel = int.Parse(oneRecord["兵种等级"]);
                info.m_fLevelValue = float.Parse(oneRecord["值"]);
                info.m_fLevelSystemATK = float.Parse(oneRecord["不考虑系统开放攻击力"]);
                info.m_fLevelSystemHp = float.Parse(oneRecord["不考虑系统开放生命值"]);
				m_dictTextData[info.m_uLevel] = info;
			}	
		}

		// 成员参数
		public float f_fLevelValue
		{
			get{ return m_fLevelValue; }
		}
        public float f_fLevelSystemATK
        {
            get { return m_fLevelSystemATK; }
        }
        public float f_fLevelSystemHp
        {
            get { return m_fLevelSystemHp; }
        }

		
		// 外部访问接口
		public static CSHeroLevelValueCfg GetData(int uHeroLevel)
		{
			// An absent level makes the dictionary indexer throw KeyNotFoundException rather than
			// return null.
			return m_dictTextData[uHeroLevel];
		}
	}
}
