/*
 * Loads seven combat properties of one hero (crit, attack range, attack speed, move speed, hurt
 * range, hurt angle and hurt count) from that hero's base-property config row into the inherited
 * property map on each Update. GetProperty hands normal reads to the base class, but with the
 * prototype flag set it reads the "原型兵" config row directly and ignores what Update stored.
 */
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Config;

namespace GameLogic.InitData
{
    /// <summary>
    /// 整合英雄的基础属性
    /// </summary>
    public class CSHeroBaseProperty : CSBaseProperty
    {
        //所属英雄的名字
        private string m_sHeroName;

        /// <summary>
        /// The name is the key for the config lookup in Update, so it has to match a row in the
        /// base-property config.
        /// </summary>
        public CSHeroBaseProperty(string sHeroName)
            : base()
        {
            m_sHeroName = sHeroName;
        }

        //更新属性值
        public override void Update()
        {
            // The row is fetched again on every Update, so each call picks up the current config
            // values.
            var ob1 = CSHeroBasePropertyCfg.GetData(m_sHeroName);
            m_dicProperty[(byte)EProperty.eP_PhyCrit] = (ob1.GetProperty(EProperty.eP_PhyCrit));
            m_dicProperty[(byte)EProperty.eP_AttackRange] = (ob1.GetProperty(EProperty.eP_AttackRange));
            m_dicProperty[(byte)EProperty.eP_AttackSpeed] = (ob1.GetProperty(EProperty.eP_AttackSpeed));
            m_dicProperty[(byte)EProperty.eP_MoveSpeed] = (ob1.GetProperty(EProperty.eP_MoveSpeed));
            m_dicProperty[(byte)EProperty.eP_HurtRange] = (ob1.GetProperty(EProperty.eP_HurtRange));
            m_dicProperty[(byte)EProperty.eP_HurtAngle] = (ob1.GetProperty(EProperty.eP_HurtAngle));
            m_dicProperty[(byte)EProperty.eP_HurtCount] = (ob1.GetProperty(EProperty.eP_HurtCount));
        }

        //取得某属性
        public override float GetProperty(EProperty ePro, bool bUseProtoTypeHero = false)
        {
            if (bUseProtoTypeHero == false)
            {
                return base.GetProperty(ePro, false);
            }

            // The prototype path returns only attack speed and hurt count; other properties read
            // as 0.
            var ob1 = CSHeroBasePropertyCfg.GetData("原型兵");

            switch (ePro)
            {
                case EProperty.eP_AttackSpeed:
                case EProperty.eP_HurtCount:
                    return ob1.GetProperty(ePro);
            }

            return 0;
        }
    }
}
