using GameEngine.TimeMgr;
using GameLogic.Entity;

namespace GameLogic.Movement
{
    /// <summary>
    /// Moves an IMoveableEntity one step per Move call. The owner sets m_timeCheckPoint after each
    /// Move, so GetElapse inside Move is the time since the previous step.
    /// </summary>
    abstract class CSBaseMovement
    {
        protected IMoveableEntity m_moveableEntiy;

        public CSTimeCheckPoint m_timeCheckPoint;

        public CSBaseMovement(IMoveableEntity moveableEntiy)
        {
            m_moveableEntiy = moveableEntiy;
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        public abstract void Move();
    }
}
