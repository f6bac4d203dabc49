/*
 * Sets up a building's reward bubble for the activity in f_sActibityType, which must be set before
 * Init runs. Init copies the icon named in that type's first CSActivitiesStudyAwardCfg row to the
 * Icon child's sprite, then shows or hides the bubble according to
 * CSBuildStudyAwardMgr.RetAwardBubbleState.
 */
using UnityEngine;
using GameLogic.Config;

namespace GameLogic.Scene.MainlineScene.MainCity
{
    class SCR_BuildStudyAward : MonoBehaviour
    {
        private string m_sActivityType;

        public void Init()
        {
            string sIconName = CSActivitiesStudyAwardCfg.GetData(m_sActivityType, 1).f_sProductionItemIcon;
            GameObject _goIcon = transform.FindChild("Icon").gameObject;
            if (_goIcon != null)
            {
                _goIcon.GetComponent<UISprite>().spriteName = sIconName;
            }
            bool bIsShowAward = CSBuildStudyAwardMgr.f_instance.RetAwardBubbleState(m_sActivityType);
            gameObject.SetActive(bIsShowAward);
        }

        public string f_sActibityType
        {
            get { return m_sActivityType; }
            set { m_sActivityType = value; }
        }
    }
}
