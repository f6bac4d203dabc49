/*
 * Computes the HP, ATK and Avoid a hero gains from its stage. The stage config value for the hero,
 * at the level set by SetCurStage, is multiplied by the hero's proportion ratio and by the
 * rising-star ratio for its star level. Update stores the products in the inherited map.
 * GetProperty with the prototype flag recomputes them with the "原型兵" ratios while keeping this
 * hero's stage and star.
 */
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Config;

namespace GameLogic.InitData
{
    /// <summary>
    /// 重生阶段给英雄带来的额外属性提升
    /// </summary>
    public class CSHeroStageProperty : CSBaseProperty
    {
        //所属英雄的名字
        private string m_sHeroName;

        //当前等级
        private int m_uStageLevel;

        //所属英雄的星级
        private int m_uStarLevel;

        public CSHeroStageProperty(string sHeroName):base()
        {
            m_sHeroName = sHeroName;
        }

        //设置当前重生等级
        public void SetCurStage(int uStageLevel)
        {
            m_uStageLevel = uStageLevel;          
        }

        //更新属性值
        public override void Update()
        {
            var ob1 = CSHeroStagePropertyCfg.GetData(m_sHeroName, m_uStageLevel, true);
            // 具体参数配置 
            var ob2 = CSHeroPropertyProportionCfg.GetData(m_sHeroName);

            // The star level is read fresh from the hero's saved data on each Update, with 1 used
            // when the hero has none.
            m_uStarLevel = (CSHeroData.GetHeroData(m_sHeroName) != null) ? CSHeroData.GetHeroData(m_sHeroName).f_uStarLevel : 1;
            // If either config is missing, the previous values are kept, because nothing is
            // cleared here.
            if (ob1 != null && ob2 != null)
            {
                // With a stage HP of 300, an HP ratio of 1.2 and a star ratio of 1.5, the stored
                // HP is 540.
                m_dicProperty[(byte)EProperty.eP_MaxHp] = ob1.GetProperty(EProperty.eP_MaxHp) * ob2.f_fHpRadio * ob2.GetRisingStarRadio(m_uStarLevel);
                m_dicProperty[(byte)EProperty.eP_ATK] = ob1.GetProperty(EProperty.eP_ATK) * ob2.f_fAtkRadio * ob2.GetRisingStarRadio(m_uStarLevel);
                m_dicProperty[(byte)EProperty.eP_Avoid] = ob1.GetProperty(EProperty.eP_Avoid) * ob2.f_fAvdioRadio * ob2.GetRisingStarRadio(m_uStarLevel);
            }
        }

        //取得某属性
        public override float GetProperty(EProperty ePro, bool bUseProtoTypeHero = false)
        {
            // The prototype path swaps in the "原型兵" ratios. Only HP, ATK and Avoid give values;
            // everything else returns 0.
            if (bUseProtoTypeHero == false)
            {
                return base.GetProperty(ePro, false);
            }
            // The prototype read uses the stage level from the last SetCurStage call, so until
            // that is called the level looked up is 0.
            var ob1 = CSHeroStagePropertyCfg.GetData(m_sHeroName, m_uStageLevel, true);
            var ob2 = CSHeroPropertyProportionCfg.GetData("原型兵");

            // This overwrites the star level that Update stored.
            m_uStarLevel = (CSHeroData.GetHeroData(m_sHeroName) != null) ? CSHeroData.GetHeroData(m_sHeroName).f_uStarLevel : 1;
            if (ob1 != null && ob2 != null)
            {
                switch (ePro)
                {
                    case EProperty.eP_MaxHp:
                        return ob1.GetProperty(EProperty.eP_MaxHp) * ob2.f_fHpRadio * ob2.GetRisingStarRadio(m_uStarLevel);
                    case EProperty.eP_ATK:
                        return ob1.GetProperty(EProperty.eP_ATK) * ob2.f_fAtkRadio * ob2.GetRisingStarRadio(m_uStarLevel);
                    case EProperty.eP_Avoid:
                        return ob1.GetProperty(EProperty.eP_Avoid) * ob2.f_fAvdioRadio * ob2.GetRisingStarRadio(m_uStarLevel);
                }
                
            }
            return 0;
        }
    }
}
