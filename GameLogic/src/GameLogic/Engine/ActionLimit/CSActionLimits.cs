using System.Collections.Generic;
using GameLogic.Config;

namespace GameLogic.Engine.ActionLimit
{
    /// <summary>
    /// The action limits the battle reads, made once by SCR_GameMain.Start. f_CheckTargetLimit is
    /// the seconds between forced target checks, set by the soldier count ("小兵个数" limits).
    /// </summary>
    class CSActionLimits
    {
        public static CSActionLimits fs_ActionLimits;

        //检测目标的行动力限制名称
        private const string CHECK_TARGET_LIMIT = "检测目标";

        private CSActionLimit m_CheckTargetLimit;

        public CSActionLimits()
        {
            fs_ActionLimits = this;
            // Without a table entry the limit stays at -1, so targets are checked every frame.
            List<CSActionLimitCfg> lstCfg = CSActionLimitCfg.GetLstData(CHECK_TARGET_LIMIT);
            if (lstCfg != null && lstCfg.Count > 0)
            {
                m_CheckTargetLimit = CSActionLimitMgr.RegisterActionLimit(CHECK_TARGET_LIMIT);
            }
            else
            {
                m_CheckTargetLimit = new CSActionLimit(new List<CSActionLimitCfg>());
            }
        }

        public void DestroyActionLimits()
        {
            if (m_CheckTargetLimit != null)
            {
                CSActionLimitMgr.UnRegisterActionLimit(m_CheckTargetLimit);
            }
        }

        public CSActionLimit f_CheckTargetLimit
        {
            get { return m_CheckTargetLimit; }
        }
    }
}
