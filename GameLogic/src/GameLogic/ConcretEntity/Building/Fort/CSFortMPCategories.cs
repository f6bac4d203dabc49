using System.Collections.Generic;

namespace GameLogic.ConcretEntity.Building.Fort
{
    /// <summary>
    /// One magic pool of a fort (spending, tech or upgrade). Pools added with AddEnjoyCategories
    /// can be drawn on by this one, which is how the best-refresh state lets unit spending use the
    /// whole magic; f_fMp is always this pool's own amount.
    /// </summary>
    class CSFortMPCategories
    {
        private float m_fMp;

        //可共享使用的其它魔法池
        private List<CSFortMPCategories> m_lstEnjoyCategories = new List<CSFortMPCategories>();

        public CSFortMPCategories(float fMp)
        {
            m_fMp = fMp;
        }

        public void AddMp(float fMp)
        {
            m_fMp += fMp;
        }

        public void AddEnjoyCategories(CSFortMPCategories categories)
        {
            m_lstEnjoyCategories.Add(categories);
        }

        public void DelEnjoyCategories(CSFortMPCategories categories)
        {
            m_lstEnjoyCategories.Remove(categories);
        }

        /// <summary>
        /// 自身与共享池的魔法值之和是否足够
        /// </summary>
        public bool CheckEnough(float fMp)
        {
            float fTotal = m_fMp;
            for (int i = 0; i < m_lstEnjoyCategories.Count; i++)
            {
                fTotal += m_lstEnjoyCategories[i].f_fMp;
            }
            return fTotal >= fMp;
        }

        /// <summary>
        /// Takes from this pool first and the shared pools after it, in the order they were added.
        /// </summary>
        public void UseMp(float fMp)
        {
            float fUse = fMp < m_fMp ? fMp : m_fMp;
            if (fUse > 0)
            {
                m_fMp -= fUse;
                fMp -= fUse;
            }
            for (int i = 0; i < m_lstEnjoyCategories.Count && fMp > 0; i++)
            {
                CSFortMPCategories categories = m_lstEnjoyCategories[i];
                fUse = fMp < categories.m_fMp ? fMp : categories.m_fMp;
                if (fUse > 0)
                {
                    categories.m_fMp -= fUse;
                    fMp -= fUse;
                }
            }
        }

        public float f_fMp
        {
            get { return m_fMp; }
        }
    }
}
