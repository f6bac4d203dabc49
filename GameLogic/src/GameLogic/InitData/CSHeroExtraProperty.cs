/*
 * Holds extra additive property bonuses for a hero. Update resets nine properties to 0, and
 * DoUpdateOne then adds percent-scaled values onto them.
 */
using GameLogic.ConcretEntity.Character.Property;

namespace GameLogic.InitData
{
    /// <summary>
    /// 额外提供软属性值
    /// </summary>
    public class CSHeroExtraProperty : CSBaseProperty
    {
        //所属英雄的名字
        private string m_sHeroName;

        public CSHeroExtraProperty(string sHeroName) : base()
        {
            m_sHeroName = sHeroName;
        }

        public override void Update()
        {
            m_dicProperty[(byte)EProperty.eP_MaxHp] = 0.0f;
            m_dicProperty[(byte)EProperty.eP_ATK] = 0.0f;
            m_dicProperty[(byte)EProperty.eP_PhyCrit] = 0.0f;
            m_dicProperty[(byte)EProperty.eP_Avoid] = 0.0f;

            m_dicProperty[(byte)EProperty.eP_AttackRange] = 0.0f;
            m_dicProperty[(byte)EProperty.eP_AttackSpeed] = 0.0f;
            m_dicProperty[(byte)EProperty.eP_MoveSpeed] = 0.0f;

            m_dicProperty[(byte)EProperty.eP_HurtRange] = 0.0f;
            m_dicProperty[(byte)EProperty.eP_HurtAngle] = 0.0f;
        }

        //更新单个属性
        public void DoUpdateOne(EProperty ePro, int uValue)
        {
            // Divides by 100, so 250 adds 2.5.
            float fRealValue = uValue * 1.0f / (100.0f);
            // Reads the current value through the indexer, so Update must have run first; a
            // property that Update does not seed throws KeyNotFoundException.
            m_dicProperty[(byte)ePro] = m_dicProperty[(byte)ePro] + fRealValue;
        }
    }
}
