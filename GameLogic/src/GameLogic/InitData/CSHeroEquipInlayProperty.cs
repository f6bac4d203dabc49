/*
 * Derives one hero's HP, ATK and Avoid from equipment inlays. Each inlay total is multiplied by
 * the hero's proportion ratio for that property and by the rising-star ratio for the hero's star
 * level. Update stores the results in the inherited map. GetProperty with the prototype flag
 * computes the same products on the fly, using the "原型兵" ratios instead.
 */
using GameLogic.Item.Equip;
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Config;

namespace GameLogic.InitData
{
    public class CSHeroEquipInlayProperty : CSBaseProperty
    {
        //所属英雄的名字
        private string m_sHeroName;
        //当前英雄的星级
        private int m_uStarLevel;

        public CSHeroEquipInlayProperty(string sHeroName)
            : base()
        {
            m_sHeroName = sHeroName;
        }

        //更新属性值
        public override void Update()
        {
            CSEquipInlayProperty EIP = CSEquipInlayProperty.GetInlayPropertyData(m_sHeroName);
            // 具体参数配置 
            var ob1 = CSHeroPropertyProportionCfg.GetData(m_sHeroName);
            // A hero with no saved data is treated as star level 1.
            m_uStarLevel = (CSHeroData.GetHeroData(m_sHeroName) != null) ? CSHeroData.GetHeroData(m_sHeroName).f_uStarLevel : 1;
            //共享的属性 攻击速度 攻击距离 移动速度 暴击 伤害范围 伤害角度 目前没有开放出来 硬性配置上
            m_dicProperty[(byte)EProperty.eP_MaxHp] = 0;
            // All three properties are zeroed first, so a hero without inlay data or proportion
            // config reads 0 rather than an older value.
            m_dicProperty[(byte)EProperty.eP_ATK] = 0;
            m_dicProperty[(byte)EProperty.eP_Avoid] = 0;

            if (EIP != null && ob1 != null)
            {
                // For example, an inlay HP of 200, an HP ratio of 1.5 and a star ratio of 2 store
                // 600.
                m_dicProperty[(byte)EProperty.eP_MaxHp] =
                    EIP.GetProperty(EProperty.eP_MaxHp) * ob1.f_fHpRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                m_dicProperty[(byte)EProperty.eP_ATK] =
                    EIP.GetProperty(EProperty.eP_ATK) * ob1.f_fAtkRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                m_dicProperty[(byte)EProperty.eP_Avoid] =
                    EIP.GetProperty(EProperty.eP_Avoid) * ob1.f_fAvdioRadio * ob1.GetRisingStarRadio(m_uStarLevel);
            }
        }

        //取得某属性
        public override float GetProperty(EProperty ePro, bool bUseProtoTypeHero = false)
        {
            // The prototype path uses the "原型兵" ratios but this hero's inlays and star. It also
            // overwrites the stored star level as a side effect.
            if (bUseProtoTypeHero == false)
            {
                return base.GetProperty(ePro, false);
            }

            // 具体参数配置 
            CSEquipInlayProperty EIP = CSEquipInlayProperty.GetInlayPropertyData(m_sHeroName);
            var ob1 = CSHeroPropertyProportionCfg.GetData("原型兵");
            m_uStarLevel = (CSHeroData.GetHeroData(m_sHeroName) != null) ? CSHeroData.GetHeroData(m_sHeroName).f_uStarLevel : 1;

            if (EIP != null && ob1 != null)
            {
                switch (ePro)
                {
                    case EProperty.eP_MaxHp:
                        return
                            EIP.GetProperty(EProperty.eP_MaxHp) * ob1.f_fHpRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                    case EProperty.eP_ATK:
                        return
                            EIP.GetProperty(EProperty.eP_ATK) * ob1.f_fAtkRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                    case EProperty.eP_Avoid:
                        return
                            EIP.GetProperty(EProperty.eP_Avoid) * ob1.f_fAvdioRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                }
            }
            // Reached when the inlay data or the prototype ratios are missing, or for any property
            // other than HP, ATK and Avoid.
            return 0;
        }
    }
}
