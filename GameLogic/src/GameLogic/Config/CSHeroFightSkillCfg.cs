/*
 * Loads one hero fight skill entry per hero name from "Fight/Skill/HeroFightSkillCfg" in the
 * static constructor. Entries are served through GetData, which returns null for an unknown hero.
 * Most fields are numbers and texts parsed once from the table. Skill name, quality and icon have
 * setters, and SetDetailSkillContent writes through them into the shared cached instances. Every
 * later GetData call sees the changed values for the rest of the process.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSHeroFightSkillCfg
    {
         int m_uSkillProb;              //技能触发几率
         int m_uSkillForce;             //技能力度大小
         float m_fIntervalTime;         //技能间隔时间
         float m_fSkillHuetScale;       //技能伤害比例
         float m_fSkillCountValue;      //技能伤害基数
         float m_fSkillRange;           //技能范围大小
         string m_sHeroName;            //英雄名
         string m_sSkillHuetEffect;     //技能伤害特效
         string m_sSkillName;           //技能名
         string m_sSkillQualityName;    //技能品质
         string m_sSkillType;           //技能类型
         string m_sUpgradeType;         //升级类型
         string m_sSkillImg;            //技能图标
         string m_sSkillDescription;    //技能说明
         string m_sSkillUpgrade;        //升级说明
         string m_sSkillUpgradeDescription; //升级后描述
         bool m_bCanUse;               //是否解锁过
         float m_fSucProbability;         //成功系数
         // key为英雄名
         private static Dictionary<string, CSHeroFightSkillCfg> m_dictTextData = new Dictionary<string, CSHeroFightSkillCfg>();
         
		static CSHeroFightSkillCfg()
		{
            Load("Fight/Skill/HeroFightSkillCfg"); 
		}

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);

            for (int i = 1; i < data.Count; ++i)
            {
                // Each row builds a new instance, and the hero name is the only column used as a
                // key.
                CSHeroFightSkillCfg cfg = new CSHeroFightSkillCfg();

                cfg.m_sHeroName         = data[i]["英雄名"];               
                cfg.m_sSkillName        = data[i]["技能名"];
                cfg.m_sSkillQualityName = data[i]["技能品质"];
                cfg.m_sSkillType        = data[i]["技能类型"];      
                cfg.m_sUpgradeType      = data[i]["升级效果"];            
                // A non-numeric cell in any int or float column makes the whole Load throw partway
                // through the table.
                cfg.m_uSkillProb        = int.Parse(data[i]["触发概率"]);      
                cfg.m_fSucProbability   = float.Parse(data[i]["成功几率系数"]);
                cfg.m_fIntervalTime     = float.Parse(data[i]["间隔时间"]);
                cfg.m_fSkillHuetScale   = float.Parse(data[i]["技能伤害比例"]);                   
                cfg.m_fSkillCountValue  = float.Parse(data[i]["技能伤害倍数"]);
                cfg.m_sSkillHuetEffect  = data[i]["伤害特效"];
                cfg.m_fSkillRange       = float.Parse(data[i]["技能范围"]);         
                cfg.m_uSkillForce       = int.Parse(data[i]["技能力度"]);
                cfg.m_sSkillImg         = data[i]["技能图标"];    
                // Any non-zero integer marks the skill unlocked, and only 0 leaves it locked.
                cfg.m_bCanUse           = int.Parse(data[i]["解锁"]) == 0 ? false : true;      
                cfg.m_sSkillDescription = data[i]["技能说明"]; 
                cfg.m_sSkillUpgrade     = data[i]["升级技能说明"];
                cfg.m_sSkillUpgradeDescription = data[i]["升级增加属性说明"];     

                m_dictTextData[cfg.m_sHeroName] = cfg;
            }
        }

        //获取英雄名
        public string f_sHeroName
        {
            get { return m_sHeroName; }
        }

        //获取技能名至 存储使用
        public string f_sSkillName
        {
            get { return m_sSkillName; }
            // Writable so SetDetailSkillContent can replace the name loaded from the table.
            set { m_sSkillName = value;}
        }

        //设置技能品质属性
        public string f_sSkillQualityName
        {
            get { return m_sSkillQualityName; }
            // Writable for the same reason as the skill name.
            set { m_sSkillQualityName = value; }
        }

        //添加设置方法
        public static void SetDetailSkillContent(string sHeroNameIndex, string SkillIdentifierName, string sSkillQualityName, string sSkillIdentifierNameImg)
        {
            //暂时策划都是统一技能，所以下面的判断先这样过滤，以后不用再去除
            if (!sHeroNameIndex.Contains("1"))
            {
                // Runs only when the hero key does not contain the character "1". The hero must
                // exist in the table, because each step uses GetData's result without a null
                // check.
                if (GetData(sHeroNameIndex).f_sSkillName != SkillIdentifierName)
                {
                    // Writes into the cached instance, so the new value reaches every caller
                    // holding or later fetching this hero's entry.
                    GetData(sHeroNameIndex).f_sSkillName = SkillIdentifierName;
                }
                if (GetData(sHeroNameIndex).f_sSkillQualityName != sSkillQualityName)
                {
                    GetData(sHeroNameIndex).f_sSkillQualityName = sSkillQualityName;
                }
                // The icon is compared and replaced the same way as the name and quality above.
                if (GetData(sHeroNameIndex).f_sSkillImg != sSkillIdentifierNameImg)
                {
                    GetData(sHeroNameIndex).f_sSkillImg = sSkillIdentifierNameImg;
                }

            }
        }

        //获取技能类型
        public string f_sSkillType
        {
            get { return m_sSkillType;}
        }
        //获取技能成功概率
        public float f_fSucProbability
        {
            
            get { return m_fSucProbability;}
        }
        //获取技能效果
        public string f_sUpgradeType
        {
            get { return m_sUpgradeType;}
        }

        //获取技能触发概率
        public int f_uSkillProb
        {
            get { return m_uSkillProb;}
        }

        //获取技能间隔时间
        public float f_fIntervalTime
        {
            get { return m_fIntervalTime; }
        }

        //获取技能伤害比例
        public float f_fSkillHuetScale
        {
            get { return m_fSkillHuetScale; }
        }

        //获取技能伤害倍数
        public float f_fSkillCountValue
        {
            get { return m_fSkillCountValue; }
        }

        //获取技能伤害特效
        public string f_sSkillHuetEffect
        {
            get { return m_sSkillHuetEffect; }
        }

        //获取技能范围
        public float f_fSkillRange
        {
            get { return m_fSkillRange; }
        }

        //获取技能力度
        public int f_uSkillForce
        {
            get { return m_uSkillForce; }
        }

        //技能描述
        public string f_sSkillDescription
        {
            get { return m_sSkillDescription; }
        }

        //技能升级说明
        public string f_sSkillUpgrade
        {
            get { return m_sSkillUpgrade; }
        }

        //技能等级属性描述
        public string f_sSkillUpgradeDescription
        {
            get { return m_sSkillUpgradeDescription; }
        }

        #region 获取技能信息
        public static CSHeroFightSkillCfg GetData(string sHeroName)
        {
            // An unknown hero gives null rather than an exception, so callers must check the
            // result.
            if(m_dictTextData.ContainsKey(sHeroName))
            {
                return m_dictTextData[sHeroName];
            }

            return null;
        }
        #endregion

        //技能名到使用图片
        public string f_sSkillImg
        {
            get{ return m_sSkillImg;}
            // Changed at runtime by SetDetailSkillContent together with the name and quality.
            set{ m_sSkillImg = value;}
        }
        
        //是否解锁
        public bool f_bCanUse
        {
            // Fixed at load time from the unlock column, and no setter changes it.
            get { return m_bCanUse; }
        }
	}
}
