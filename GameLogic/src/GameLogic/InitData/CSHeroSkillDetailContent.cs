/*
 * Computes figures and text for the skill detail view straight from config tables and hero data:
 * attack and damage at a given skill level, and display lines for rolled skill properties and
 * trigger chance. The class holds no fields, so every call reads the tables afresh and calls can
 * come in any order.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Config.HeroSkillRandom;

namespace GameLogic.InitData
{
    /// <summary>
    /// 技能详细界面中的内容
    /// </summary>
    class CSHeroSkillDetailContent
    {
        /// <summary>
        /// 当前技能等级多出来的攻击力
        /// 注意：由于没有对应的技能伤害字段，所以需要额外计算
        /// 技能伤害= (普攻伤害系数)*(普攻伤害/攻速) +（额外伤害系数）*（攻击力比值 * 公式值*对应等级系数）
        /// eg: 10℃冻伤等级1 的 额外伤害=10℃冻伤等级2的攻击力 - 10℃冻伤等级1的攻击力
        /// </summary>
        public static float GetCurOneSkillLevelExtraAtk(int uSkillLevel, string HeroName)
        {
            float fValue = 0;

            //英雄属性比例
            CSHeroPropertyProportionCfg HeroPropertyProportion = CSHeroPropertyProportionCfg.GetData(HeroName);
            //技能伤害等级
            CSHeroFightSkillLevelPropertyCfg HeroFightSkillLevelProperty = CSHeroFightSkillLevelPropertyCfg.GetData(uSkillLevel);

            //攻击力 = 技能等级攻击力 * 攻击力比值
            fValue = HeroFightSkillLevelProperty.f_fSkillOneAtk * HeroPropertyProportion.f_fAtkRadio;
            return fValue;
        }

        public static float GetCurOneSkillLevelSkillDamage(int uSkillLevel, string sSkillName, string HeroName)
        {
            float dfvalue = 0;
            //伤害公式: (普攻伤害系数)*(普攻伤害/攻速)
            //技能属性
            CSHeroFightSkillCfg SkillProperty = CSHeroFightSkillCfg.GetData(sSkillName);

            //攻击伤害
            CSHeroProperyData TransHeroProperyData = CSHeroProperyData.GetData(HeroName, true);   //注意这里是复制了 stage lv star的数据 可能算不准

            //使用协议修改后 直接将英雄属性给添加到 HerProductData 中去了 但伤害就没算在里面了 比如攻击 攻击速度  
            //这时候也是可以的用protype参数来获取
            //英雄属性比例
            CSHeroPropertyProportionCfg HeroPropertyProportion = CSHeroPropertyProportionCfg.GetData(HeroName);
            CSHeroBasePropertyCfg HeroBaseProperty = CSHeroBasePropertyCfg.GetData(HeroName);
            int Huert = CSHeroProperyData.GetData(HeroName, true).f_uHurtCount;
            // The float cast keeps HurtCount / AttackSpeed out of integer division. ATK 50, hurt
            // count 2 and attack speed 1000 give 50 × 0.002 × 1000 = 100.
            float dfMainSkillDamage = TransHeroProperyData.f_fATK * (Huert / (float)CSHeroProperyData.GetData(HeroName, true).f_uAttackSpeed) * 1000;
            int iHeroLevelDif;
            float fBaseHeroAtk;
            // When there is no hero data for the name, the level difference is 0 and base attack
            // is 1, so the skill part below reduces to attack ratio × hurt count / attack speed ×
            // 150.
            if (CSHeroData.GetHeroData(HeroName) == null)
            {
                iHeroLevelDif = 0;
                fBaseHeroAtk = 1;
            }
            else
            {
                iHeroLevelDif = (int)CSHeroData.GetHeroData(HeroName).f_uCurHeroLevel - (int)uSkillLevel;

                //英雄基础属性
                //攻击力等级系数
                CSHeroLevelBasePropertyCfg HeroLevelBaseProperty = CSHeroLevelBasePropertyCfg.GetData(uSkillLevel);

                // Base attack comes from the level table at the skill level, not at the hero's
                // current level.
                fBaseHeroAtk = HeroLevelBaseProperty.GetProperty(GameLogic.ConcretEntity.Character.Property.EProperty.eP_ATK);
            }

            //技能系数
            float fSkillHuetScale = SkillProperty.f_fSkillHuetScale;    //技能伤害损失比例
            float dfMainSkillTransValue = fSkillHuetScale * dfMainSkillDamage;//被减去的值
            float fLevDifScale = CSBattleValueCfg.GetData("等级差值系数").f_fNum; //等级差值系数
            float HeroBaseAttacMinContro = CSBattleValueCfg.GetData("最低下限值").f_fNum;  //最低下限值
            var fDifFactor = (1 - fLevDifScale * iHeroLevelDif);
            if (fDifFactor <= HeroBaseAttacMinContro)
            {
                fDifFactor = HeroBaseAttacMinContro;
            }

            fDifFactor = 1;
            //技能伤害
            float dfSkillValue = HeroPropertyProportion.f_fAtkRadio * fBaseHeroAtk * HeroBaseProperty.GetProperty(GameLogic.ConcretEntity.Character.Property.EProperty.eP_HurtCount) / HeroBaseProperty.GetProperty(GameLogic.ConcretEntity.Character.Property.EProperty.eP_AttackSpeed) * 1000 * 0.15f;


            float SkillAtkAdd = SkillProperty.f_fSkillCountValue; //系数

            // Example: main damage 100 with a loss scale of 0.3 gives 30, and with a factor of 1,
            // a skill part of 20 and a count value of 2 the result is (30 + 20) × 2 = 100.
            dfvalue = (dfMainSkillTransValue + fDifFactor * dfSkillValue) * SkillAtkAdd;
            return dfvalue;
        }
        /// 技能属性提升的表格内容
        public static string RandomSkillPropertyDetailContent(string sHeroName, string sSKillName, int uSkillLevel)
        {
            // The skill id is the last character of the skill name, so "Skill3" gives 3. A name
            // ending in a non-digit throws FormatException, and an empty name throws
            // ArgumentOutOfRangeException.
            int iSkillId = int.Parse(sSKillName.Substring(sSKillName.Length - 1));

            //取得英雄技能信息
            var HeroSkillProperty = CSHeroSkillProperty.GetSkillProperty(sHeroName, iSkillId);

            //取得随机库中的技能名 和 随机的品质
            string strSkill = HeroSkillProperty.f_sSkillName;
            string strQualityName = HeroSkillProperty.f_sSkillQualityName;

            //技能内容
            var SkillInfo = CSHeroSkillRandomLibraryCfg.GetData(strSkill);

            //显示出之类的可能的随机
            Dictionary<string, Dictionary<string, string>> dicSkillBegInfo = SkillInfo.f_dicSkillBeginUnit;
            string sPropertyInfo = "";
            foreach (var SkillBeginPropertyInfo in dicSkillBegInfo)
            {
                //属性名
                string PropertyName = SkillBeginPropertyInfo.Key;
                // Every line looks up the value under its own property name with the quality and
                // value type of that entry; the attack-speed units share the "攻速" row, as in
                // CSSkillUnitFactory.
                string sValueName = PropertyName.EndsWith("攻速") ? "攻速" : PropertyName;
                float trValue = CSHeroSkillUpgradeValueCfg.GetData(uSkillLevel).GetFloatValue(sValueName, strQualityName, SkillBeginPropertyInfo.Value["数值类型"]);
                string operand = SkillBeginPropertyInfo.Value["操作符"];
                // Any operator other than 加 is shown as a minus, and each line ends with CRLF; an
                // empty unit dictionary returns an empty string.
                if (operand == "加")
                {
                    sPropertyInfo += PropertyName + "+" + trValue + "\r\n";
                }
                else
                {
                    sPropertyInfo += PropertyName + "-" + trValue + "\r\n";
                }
            }

            return sPropertyInfo;

        }

        public static string SkillSuccProb(string sHeroName, string sSkillName, int uSkillLevel)
        {
            string sSkillContent = "";
            CSHeroFightSkillCfg SkillProperty = CSHeroFightSkillCfg.GetData(sSkillName);
            float fsuccProb = SkillProperty.f_fSucProbability;
            // The probability only decides whether text appears: any nonzero value gives the same
            // 100% line built from the level, and zero gives an empty string.
            if (fsuccProb != 0)
            {
                sSkillContent = "对" + uSkillLevel + "级以下敌人触发成功率100%";
            }
            return sSkillContent;
        }

    }
}
