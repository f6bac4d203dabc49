/*
 * Supplies the HP, attack and dodge a hero gains from its star level, each being the hero's ratio
 * from the proportion config times that config's rising-star ratio at the stored star level.
 * SetCurStarLevel must run before Update, since the star level starts at 0 and Update reads it.
 * GetProperty can instead compute the same three values live from the 原型兵 row.
 */
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Config;

namespace GameLogic.InitData
{
    /// <summary>
    /// 继承英雄属性，此为英雄升星带来的额外属性
    /// </summary>
    public class CSHeroStarLevelProperty : CSBaseProperty
    {
        //所属英雄的名字
        private string m_sHeroName;
        //当前英雄的星级
        private int m_uStarLevel;

        public CSHeroStarLevelProperty(string sHeroName)
            : base()
        {
            m_sHeroName = sHeroName;
        }

        //设置当前星级
        public void SetCurStarLevel(int uStarLevel)
        {
            m_uStarLevel = uStarLevel;
        }

        //更新属性值
        public override void Update()
        {
            var ob1 = CSHeroPropertyProportionCfg.GetData(m_sHeroName);
            // Example: an HP ratio of 2 and a rising-star ratio of 0.5 give 1.
            m_dicProperty[(byte)EProperty.eP_MaxHp] = ob1.f_fHpRadio * ob1.GetRisingStarRadio(m_uStarLevel);
            m_dicProperty[(byte)EProperty.eP_ATK] = ob1.f_fAtkRadio * ob1.GetRisingStarRadio(m_uStarLevel);
            m_dicProperty[(byte)EProperty.eP_Avoid] = ob1.f_fAvdioRadio * ob1.GetRisingStarRadio(m_uStarLevel);
        }

        //取得某属性
        public override float GetProperty(EProperty ePro, bool bUseProtoTypeHero = false)
        {
            // Prototype values are computed on each call and never stored, so Update does not
            // affect them; any other property gives 0.
            if (bUseProtoTypeHero == false)
            {
                //直接返回 升星带来的属性增加
                return base.GetProperty(ePro, false);
            }

            //取得原型兵对应的属性值
            //英雄基础属性
            var ob1 = CSHeroPropertyProportionCfg.GetData("原型兵");
            switch (ePro)
            {
                case EProperty.eP_MaxHp:
                    return ob1.f_fHpRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                case EProperty.eP_ATK:
                    return ob1.f_fAtkRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                case EProperty.eP_Avoid:
                    return ob1.f_fAvdioRadio * ob1.GetRisingStarRadio(m_uStarLevel);
                default:
                    return 0;
            }
        }
    }
}
