/*
 * Decides whether an activity can be entered by chaining two config lookups: the activity's panel
 * entry names a building, and that building's open entry gives the open type and condition.
 * Callers reach the check through the lazily created _Instance.
 */
using GameLogic.Config;

namespace GameLogic.Scene.BattleScene.Activities
{
    public class CSActivitiesMgr
    {
        private static CSActivitiesMgr ms_Instance;

        /// <summary>
        /// 实例对象
        /// </summary>
        public static CSActivitiesMgr _Instance
        {
            get
            {
                if (ms_Instance == null)
                {
                    ms_Instance = new CSActivitiesMgr();
                }
                return ms_Instance;
            }
        }

        public bool CanEnter(string sActivityName)
        {
            bool isCanEnter = false;
            // Both lookups are used without a null check, so the activity name must have a panel
            // entry and its building must have an open entry.
            CSActivitiesPanelCfg activitiesPanelData = CSActivitiesPanelCfg.GetData(sActivityName);
            string sBuilding = activitiesPanelData.f_sBuilding;

            CSActionOpenCfg actionOpenData = CSActionOpenCfg.GetData(sBuilding);
            string sActionOpenType = actionOpenData.f_sOpenActionType;
            int uLevelNeed = 0;

            string str;
            // Only the "等级开启" open type can grant entry; any other or null type returns false.
            // Example: an open condition of 10 with a user level of 12 gives true, and a user
            // level of 9 gives false.
            if((str = sActionOpenType) != null)
            {
                if(str == "等级开启")
                {
                    uLevelNeed = actionOpenData.f_uOpenCondition;
                    int uLevel = GameLogic.InitData.CSUserData.f_uLevel;
                    if(uLevel >= uLevelNeed)
                    {
                        isCanEnter = true;
                    }
                }
            }
            return isCanEnter;
        }
    }
}
