/*
 * Builds one skill effect unit from a unit type and its config row. The row supplies the once
 * flag, the percentage flag and the operator. The numeric value handed to the unit comes from
 * CSHeroSkillUpgradeValueCfg, chosen by the skill's level and quality name from
 * CSHeroSkillProperty, the stat name and the row's value type. Unknown operators or unit types
 * throw.
 */
using System;
using System.Collections.Generic;
using GameLogic.Config.HeroSkillRandom;
using GameLogic.Fight.Skill.Framework;
using GameLogic.InitData;

namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    internal class CSSkillUnitFactory
    {
        internal static CSBaseSkillUnit Create(CSBaseSkill skill, string skillUnitType, Dictionary<string, string> dicData)
        {
            bool bIsOnce;
            // A missing count key means once. A present key means once only for the exact text
            // "单次"; any other text makes the unit repeat on interval ticks.
            if (!dicData.ContainsKey("可执行次数"))
            {
                bIsOnce = true;
            }
            else
            {
                bIsOnce = (dicData["可执行次数"]== "单次")?true:false;
            }
            // The value type key is required, and the indexer throws KeyNotFoundException if it is
            // missing, as it does for the base value and operator keys.
            bool bIsPercentage = (dicData["数值类型"]=="百分比")? true:false;
            float fValue = float.Parse(dicData["基础数值"]);
            string strOpr = dicData["操作符"];
            ESkillUnitOperation eOpr;
            switch (strOpr)
            {
                case "加":
                    eOpr = ESkillUnitOperation.eSUO_Add;
                    break;
                case "减":
                    eOpr = ESkillUnitOperation.eSUO_Sub;
                    break;
                case "乘":
                    eOpr = ESkillUnitOperation.eSUO_Mul;
                    break;
                case "除":
                    eOpr = ESkillUnitOperation.eSUO_Div;
                    break;
                default:
                    throw new Exception("未定义的操作符类型: " + strOpr);
            }

            // Looked up by the owner's model name and the skill name; the resulting level and
            // quality name select the upgrade value read below.
            CSHeroSkillProperty heroSkillProperty =
                CSHeroSkillProperty.GetSkillProperty(skill.f_owner.f_sModelName, skill.f_sName);
            int skillLevel = heroSkillProperty.f_uSkillLevel;
            string skillQualityName = heroSkillProperty.f_sSkillQualityName;

            switch (skillUnitType)
            {
                case "攻击":
                    fValue = CSHeroSkillUpgradeValueCfg.GetData(skillLevel).GetFloatValue("攻击", skillQualityName, dicData["数值类型"]);
                    return new CSAttackSkillUnit(eOpr, bIsOnce, bIsPercentage, fValue);
                case "生命":
                    fValue = CSHeroSkillUpgradeValueCfg.GetData(skillLevel).GetFloatValue("生命", skillQualityName, dicData["数值类型"]);
                    return new CSLifeSkillUnit(eOpr, bIsOnce, bIsPercentage, fValue);
                case "自身攻速":
                    // The three attack-speed unit types all read the "攻速" entry, so for one level,
                    // quality and value type they get the same number and differ only in which
                    // characters they change.
                    fValue = CSHeroSkillUpgradeValueCfg.GetData(skillLevel).GetFloatValue("攻速", skillQualityName, dicData["数值类型"]);
                    return new CSSelfAttackSpeedSkillUnit(eOpr, bIsOnce, bIsPercentage, fValue);
                case "我方场上大型兵种攻速":
                    fValue = CSHeroSkillUpgradeValueCfg.GetData(skillLevel).GetFloatValue("攻速", skillQualityName, dicData["数值类型"]);
                    return new CSLargeSoldiersAttackSpeedSkillUnit(eOpr, bIsOnce, bIsPercentage, fValue);
                case "我方场上小型兵种攻速":
                    fValue = CSHeroSkillUpgradeValueCfg.GetData(skillLevel).GetFloatValue("攻速", skillQualityName, dicData["数值类型"]);
                    return new CSSmallSoldiersAttackSpeedSkillUnit(eOpr, bIsOnce, bIsPercentage, fValue);
                case "群攻克制系数":
                    fValue = CSHeroSkillUpgradeValueCfg.GetData(skillLevel).GetFloatValue("群攻克制系数", skillQualityName, dicData["数值类型"]);
                    return new CSAOERetrainSkillUnit(eOpr, bIsOnce, bIsPercentage, fValue);
                case "单攻克制系数":
                    fValue = CSHeroSkillUpgradeValueCfg.GetData(skillLevel).GetFloatValue("单攻克制系数", skillQualityName, dicData["数值类型"]);
                    return new CSNormalRetrainSkillUnit(eOpr, bIsOnce, bIsPercentage, fValue);
                default:
                    throw new Exception("未定义的技能单元类: " + skillUnitType);
            }
        }
    }
}
