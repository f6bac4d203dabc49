/*
 * Handles a counsellor button on the level-select screen: a click marks it as the counsellor taken
 * into battle, and holding it down shows an info panel. The current selection lives in static
 * fields on CSCounsellor, so marking one button unmarks whichever button was marked before. Start
 * must run first, because both handlers read the name it caches from SCR_CounsellorProperty.
 */
using GameLogic.UI.Counsellor;
using GameLogic.Config;
using GameLogic.Item.Counsellor;
using GameLogic.Common;
using UnityEngine;

namespace GameLogic.UI.SelectLevelScene
{
    class SCR_ButtonCounsellor : MonoBehaviour
    {
        void Start()
        {
            m_sName = gameObject.GetComponent<SCR_CounsellorProperty>().SNikeName;
            UIEventListener.Get(gameObject).onClick = OnClickCounsellor;
            UIEventListener.Get(gameObject).onPress = OnPressCounsellor;
        }

        /// <summary>
        /// Child 1 of each button is its selection marker. A null stored name means nothing is
        /// chosen yet. Clicking the button that is already marked changes nothing, so the selection
        /// cannot be cleared from here.
        /// </summary>
        void OnClickCounsellor(GameObject go)
        {
            if (CSCounsellor._sOnBattleCounsellorName == null)
            {
                go.transform.GetChild(1).gameObject.SetActive(true);
                CSCounsellor._OnBattleCounsellor = go;
                CSCounsellor._sOnBattleCounsellorName = m_sName;
            }
            else
            {
                if (!go.transform.GetChild(1).gameObject.activeSelf)
                {
                    CSCounsellor._OnBattleCounsellor.transform.GetChild(1).gameObject.SetActive(false);
                    go.transform.GetChild(1).gameObject.SetActive(true);
                    CSCounsellor._OnBattleCounsellor = go;
                    CSCounsellor._sOnBattleCounsellorName = m_sName;
                }
            }
        }
        void OnPressCounsellor(GameObject go, bool isPress)
        {
            if(isPress)
            {
                // Child 0 is the info panel. Its child 0 is the sprite and its child 1 is the name
                // label, and both are refilled from config on every press.
                GameObject goInfo = go.transform.GetChild(0).gameObject;
                goInfo.SetActive(true);
                GameObject goSprite = goInfo.transform.GetChild(0).gameObject;
                CSCardSpriteCfg data = CSCardSpriteCfg.GetData(m_sName);
                goInfo.transform.GetChild(0).GetComponent<UISprite>().spriteName = data.f_sSelectSprite;
                CSCounsellorCfg heroData = CSCounsellorCfg.GetData(m_sName);
                goInfo.transform.GetChild(1).GetComponent<UILabel>().text = heroData.SDisplayName;

                string awakenSkillName;
                string awakenDescription;
                float awakenFactor;
                // Labels from child index 2 onward get one line per add-info entry, so the panel
                // needs at least addInfoNum + 2 children. A factor of 0.15 shows the skill name,
                // the description and "+15". A factor of -0.2 shows "-20". A factor of exactly 0
                // falls into the minus branch.
                for (int i = 0; i <= heroData.addInfoNum - 1; i++)
                {
                    heroData.GetASkillAddInfo(i, out awakenSkillName, out awakenDescription, out awakenFactor);
                    string sInfo = "";
                    if (awakenFactor > 0)
                    {
                        sInfo = awakenSkillName + awakenDescription + "+" + awakenFactor * 100;
                    }
                    else
                    {
                        sInfo = awakenSkillName + awakenDescription + "-" + (-awakenFactor * 100);
                    }
                    goInfo.transform.GetChild(i + 2).GetComponent<UILabel>().text = sInfo;
                }
            }
            else
            {
                // Releasing hides the panel again.
                go.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        private string m_sName = "";
    }
}
