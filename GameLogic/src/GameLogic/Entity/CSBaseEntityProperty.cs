namespace GameLogic.Entity
{
    /// <summary>
    /// Property base of every entity: the view range, counted in grid cells, that the team mesh
    /// grid uses to register what the entity can see.
    /// </summary>
    abstract class CSBaseEntityProperty
    {
        /// <summary>
        /// 视野范围（格子数）
        /// </summary>
        protected int m_uViewRange;

        /// <summary>
        /// 修改前的视野范围，网格据此只增删变化的部分
        /// </summary>
        protected int m_uLastViewRange;

        private CSBaseEntity m_entity;

        public CSBaseEntityProperty(CSBaseEntity entity)
        {
            m_entity = entity;
        }

        /// <summary>
        /// Keeps the old range so CSTeamMeshGridList.ChangeRangeUpdateGridInfo can work out the
        /// strips that entered or left the view.
        /// </summary>
        public void ChangeViewRange(int uAddViewRange)
        {
            m_uLastViewRange = m_uViewRange;
            m_uViewRange += uAddViewRange;
        }

        public int f_uViewRange
        {
            get { return m_uViewRange; }
        }

        public int f_uLastViewRange
        {
            get { return m_uLastViewRange; }
        }
    }
}
