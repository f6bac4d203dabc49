/*
 * Holds the numeric tuning of each passive skill (hurt range, speed, attack range, hurt scale and
 * hurt angle), keyed by skill name and loaded once when the type is first used. For an unknown
 * name, GetData logs an error naming the skill and returns null, so callers should null-check
 * before reading any property.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config.PassiveSkill
{
	/// <summary>
	/// 英雄被动技能数值配置
	/// </summary>
	class CSHeroPassiveSKillValueCfg
	{
		
		/// <summary>
		/// 英雄技能名
		/// </summary>
		private string m_sPassiveSkillName;
		/// <summary>
		/// 伤害范围
		/// </summary>
		private float m_fHurtRange;
		/// <summary>
		/// 速度(正常情况下)
		/// </summary>
		private float m_fSpeed;
		/// <summary>
		/// 射程(正常情况下)
		/// </summary>
		private float m_fAttackRange;
		/// <summary>
		/// 伤害比
		/// </summary>
		private float m_fHurtScale;
		/// <summary>
		/// 伤害角度
		/// </summary>
		private float m_fHurtAngle;
		
		// 静态文件数据字典
		static private Dictionary<string , CSHeroPassiveSKillValueCfg> m_dicPassiveSkillValue;
		
		// 静态构造初始化
		static CSHeroPassiveSKillValueCfg()
		{
			m_dicPassiveSkillValue = new Dictionary<string , CSHeroPassiveSKillValueCfg>();
			Load("Fight/Skill/PassiveSkill/HeroPassiveSKillValueCfg");
		}
		
		// 导入数据文件
		private static void Load(string sFileName)
		{
			List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(sFileName);
			// Index 0 of the loaded records is skipped; a duplicate skill name keeps the later
			// row.
			for (int i=1; i<records.Count; ++i)
			{
				Dictionary<string, string> oneRecord = records[i];
				CSHeroPassiveSKillValueCfg info = new CSHeroPassiveSKillValueCfg();
				
				info.m_sPassiveSkillName = oneRecord["技能名"];
				// All five numeric cells use float.Parse, which follows the current culture, so a
				// cell such as "1.5" can fail to parse where the decimal separator is a comma.
				info.m_fHurtRange = float.Parse(oneRecord["伤害范围"]);
				info.m_fSpeed = float.Parse(oneRecord["速度"]);
				info.m_fAttackRange = float.Parse(oneRecord["射程"]);
				info.m_fHurtScale = float.Parse(oneRecord["伤害比"]);
				info.m_fHurtAngle = float.Parse(oneRecord["伤害角度"]);
				
				m_dicPassiveSkillValue[info.m_sPassiveSkillName] = info;
			}	
		}

        public static CSHeroPassiveSKillValueCfg GetData(string sSkillName)
        {
            // Lookups are exact, case-sensitive matches on the skill name.
            if (m_dicPassiveSkillValue.ContainsKey(sSkillName))
            {
                return m_dicPassiveSkillValue[sSkillName];
            }

            Debug.LogError("HeroPassiveSkillValueCfg表中没有[" + sSkillName + "]此技能");

            return null;
        }
		
		// 成员属性
		public float f_fHurtRange
		{
			get{ return m_fHurtRange; }
		}
		
		public float f_fSpeed
		{
			get{ return m_fSpeed; }
		}
		
		public float f_fAttackRange
		{
			get{ return m_fAttackRange; }
		}
		
		public float f_fHurtScale
		{
			get{ return m_fHurtScale; }
		}
		
		public float f_fHurtAngle
		{
			get{ return m_fHurtAngle; }
		}
	}
}
