/*
 * Keeps the presentation data of each passive skill, keyed by skill name: a display name, prefab
 * and picture-in-picture prefab and animation names, colour and grey icon names, and a cooldown.
 * The static constructor reads the table once. GetData returns the row, or logs an error and
 * returns null for an unknown name. The key comes from the same skill-name column used by the
 * passive skill value table, so one name can look up both.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.PassiveSkill
{
	/// <summary>
	/// 英雄被动技能详细配置
	/// </summary>
	class CSHeroPassiveSkillDetailCfg
	{
		/// <summary>
		/// 英雄技能名
		/// </summary>
		private string m_sPassiveSkillName;
        /// <summary>
        /// 英雄技能显示名
        /// </summary>
        private string m_sSkillDisplayName;
		/// <summary>
		/// 技能预设名
		/// </summary>
		private string m_sPrafabName;
		/// <summary>
		/// 画中画技能预设名
		/// </summary>
		private string m_sPIPPrafabName;
		/// <summary>
		/// 画中画技能动画名
		/// </summary>
		private string m_sPIPAniName;
		/// <summary>
		/// 技能彩色图标
		/// </summary>
		private string m_sNormalSprite;
		/// <summary>
		/// 技能灰图标
		/// </summary>
		private string m_sGraySprite;
		/// <summary>
		/// CD时间
		/// </summary>
		private int m_uCDTime;
		
		// 静态文件数据字典
		static private Dictionary<string , CSHeroPassiveSkillDetailCfg> m_dicPassiveSkillDetail;
		
		// 静态构造初始化
		static CSHeroPassiveSkillDetailCfg()
		{
			m_dicPassiveSkillDetail = new Dictionary<string , CSHeroPassiveSkillDetailCfg>();
			Load("Fight/Skill/PassiveSkill/HeroPassiveSkillDetailCfg");
		}
		
		// 导入数据文件
		private static void Load(string sFileName)
		{
			List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(sFileName);
			// The loop skips record 0 of the loader's output.
			for (int i=1; i<records.Count; ++i)
			{
				Dictionary<string, string> oneRecord = records[i];
				CSHeroPassiveSkillDetailCfg info = new CSHeroPassiveSkillDetailCfg();
				
				info.m_sPassiveSkillName = oneRecord["技能名"];
                info.m_sSkillDisplayName = oneRecord["技能显示名"];
				info.m_sPrafabName = oneRecord["预设名"];
				info.m_sPIPPrafabName = oneRecord["画中画预设名"];
				info.m_sPIPAniName = oneRecord["画中画动画名"];
				info.m_sNormalSprite = oneRecord["彩图标"];
				info.m_sGraySprite = oneRecord["灰图标"];
				// The CD cell must be a whole number: int.Parse throws on a value like "1.5",
				// which fails the static constructor and every later use of the class.
				info.m_uCDTime = int.Parse(oneRecord["CD时间"]);

				// A repeated skill name overwrites the earlier row.
				m_dicPassiveSkillDetail[info.m_sPassiveSkillName] = info;
			}	
		}

        /// <summary>
        /// 外部访问接口
        /// </summary>
        /// <param name="sSkillName"></param>
        /// <returns></returns>
        public static CSHeroPassiveSkillDetailCfg GetData(string sSkillName)
        {
            // An exact, case-sensitive match on the name; when it fails, an error is logged before
            // null is returned.
            if (m_dicPassiveSkillDetail.ContainsKey(sSkillName))
            {
                return m_dicPassiveSkillDetail[sSkillName];
            }

            Debug.LogError("HeroPassiveSkillDetailCfg表中没有[" + sSkillName + "]此技能");

            return null;
        }

		// 成员属性
		public string f_sPrafabName
		{
			get{ return m_sPrafabName; }
		}
		
		public string f_sPIPPrafabName
		{
			get{ return m_sPIPPrafabName; }
		}
		
		public string f_sPIPAniName
		{
			get{ return m_sPIPAniName; }
		}
		
		public string f_sNormalSprite
		{
			get{ return m_sNormalSprite; }
		}
		
		public string f_sGraySprite
		{
			get{ return m_sGraySprite; }
		}
		
		public int f_uCDTime
		{
			get{ return m_uCDTime; }
		}
	}
}
