/*
 * Looks up a field name in the guide trigger config. When its guide name matches the single
 * handled case, it sets a static flag and calls into Unity to run that guide and record its
 * completion.
 */
using GameLogic.Config;
using GameLogic.Framework;


namespace GameLogic.Guide
{
    class CSGuideTrigger
    {
        static public bool ms_bCollectGuide = false;

        private CSGuideTrigger() 
        {
           
        }

        public static void GuideTrigger(string sFieldName)
        {
            // Cleared on every call, so the flag stays true only after a call that matched.
            ms_bCollectGuide = false;
            if (!CSGuideTriggerCfg.f_dictTextData.ContainsKey(sFieldName))
            {
                return;
            }
            switch (CSGuideTriggerCfg.GetData(sFieldName).f_sGuideName)
            {
                case "矿兵指引":
                    ms_bCollectGuide = true;
                    CSDll2Unity.CollectGuide();
                    I_Unity2Dll.ResetClientDataInfo("已完成指引");
                    break;
                default:
                    break;
            }
        }
    }
}
