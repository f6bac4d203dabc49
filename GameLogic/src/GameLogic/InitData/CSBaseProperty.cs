/*
 * Keeps a hero's property values as floats keyed by the EProperty value cast to a byte. Subclasses
 * fill the dictionary in Update, and GetProperty reads it back, giving 0 for any property that was
 * never stored.
 */
using System.Collections.Generic;
using GameLogic.ConcretEntity.Character.Property;

namespace GameLogic.InitData
{
    public abstract class CSBaseProperty
    {
        //存放各种属性
        protected Dictionary<byte, float> m_dicProperty;

        public CSBaseProperty()
        {
            m_dicProperty = new Dictionary<byte, float>();
        }

        //取得某属性
        public virtual float GetProperty(EProperty ePro, bool bUseProtoTypeHero = false)
        {
            if (m_dicProperty.ContainsKey((byte)ePro) == true)
            {
                return m_dicProperty[(byte)ePro];
            }

            return 0.0f;
        }

        /// <summary>
        /// 按照猎命机制 需要每次称出系数
        /// </summary>
        public abstract void Update();
    }
}
