/*
 * Rebuilds a hero's rune-suit bonuses. Update clears the dictionary, reads how many pieces of each
 * suit the hero has, asks the suit config for the value at that count, and stores it under the
 * property named by the suit's type string. With no rune data only ATK is written, as 0, and every
 * other property still reads 0 through the base lookup.
 */
using System.Collections.Generic;
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Config;

namespace GameLogic.InitData
{
    public class CSHeroRuneInlayProperty : CSBaseProperty
    {
        //所属英雄的名字
        private string m_sHeroName;

        public CSHeroRuneInlayProperty(string sHeroName)
            : base()
        {
            m_sHeroName = sHeroName;
        }

        public override void Update()
        {
            CSHeroRuneData HRD = CSHeroRuneData.GetData(m_sHeroName);
            EProperty eP = EProperty.eP_ATK;
            // Cleared first, so no value from an earlier Update stays.
            m_dicProperty.Clear();
            if (HRD != null)
            {
                //取得套装信息
                Dictionary<string, int> data = HRD.GetSuitInfo();
                foreach (var kp in data)
                {
                    //获取
                    string sName = kp.Key;      //套装信息的名字

                    int iValue = kp.Value;      //参与套装的个数
                    float fValue = CSRuneSuitPropertyCfg.GetData(sName).GetProValue(iValue);    //当前套装能提供的属性信息的数值

                    string strProType = CSRuneSuitPropertyCfg.GetData(sName).f_sProType;     //属性信息类型 扩充字段
                    // A type string matching no case leaves eP unchanged: ATK for the first suit,
                    // otherwise the property of the suit handled before it.
                    switch (strProType)
                    {
                        case "生命": eP = EProperty.eP_MaxHp; break;
                        case "攻击": eP = EProperty.eP_ATK; break;
                        case "物理暴击": eP = EProperty.eP_PhyCrit; break;
                        case "闪避": eP = EProperty.eP_Avoid; break;
                        case "攻击速度": eP = EProperty.eP_AttackSpeed; break;
                        case "移动速度": eP = EProperty.eP_MoveSpeed; break;
                        case "攻击距离": eP = EProperty.eP_AttackRange; break;
                        case "伤害范围": eP = EProperty.eP_HurtRange; break;
                        case "伤害角度": eP = EProperty.eP_HurtAngle; break;
                    }
                    // This is assignment, not addition, so two suits of the same type leave only
                    // the value of the one enumerated last.
                    m_dicProperty[(byte)eP] = fValue;
                }

            }
            else
            {
                m_dicProperty[(byte)eP] = 0;
            }
        }
    }
}
