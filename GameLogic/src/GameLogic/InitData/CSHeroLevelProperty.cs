/*
 * Holds a hero level and, on Update, copies that level's HP, ATK and Avoid from the level config
 * into the inherited property map. Until SetCurLevel is called, Update looks up level 0.
 */
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.Config;

namespace GameLogic.InitData
{
    /// <summary>
    /// 英雄等级提供的属性
    /// </summary>
    public class CSHeroLevelProperty : CSBaseProperty
    {
        //当前等级
        private int m_uHeroLevel;

        public CSHeroLevelProperty():base()
        {
            
        }

        //设置当前英雄等级
        public void SetCurLevel(int uHeroLevel)
        {
            m_uHeroLevel = uHeroLevel;
        }

        //更新属性值
        public override void Update()
        {
            var ob1 = CSHeroLevelBasePropertyCfg.GetData(m_uHeroLevel);
            m_dicProperty[(byte)EProperty.eP_MaxHp] = ob1.GetProperty(EProperty.eP_MaxHp);
            m_dicProperty[(byte)EProperty.eP_ATK] = ob1.GetProperty(EProperty.eP_ATK);
            m_dicProperty[(byte)EProperty.eP_Avoid] = ob1.GetProperty(EProperty.eP_Avoid);
        }
    }
}
