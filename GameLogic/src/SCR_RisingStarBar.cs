/*
 * Pops up a bar above the hero's current star when this object is pressed, showing stone count
 * over maximum as text and as fill. The bar stays fully visible for 1 s, then Update fades its
 * alpha by m_fSpeed per second and destroys it at zero. SCR_HeroMainMgr.f_StarLabellst acts as a
 * guard: presses are ignored while it holds the bar, and it is cleared when the fade ends.
 */
using UnityEngine;

public class SCR_RisingStarBar : MonoBehaviour 
{
	bool bIsStartHide = false;
    private GameObject m_barObj;
    private UISprite m_barSprite;

    void Start()
    {
        UIEventListener.Get(gameObject).onPress = OnPressStar;
    }

    void Update()
    {
        if (bIsStartHide)
        {
            float uAlpha = m_barSprite.alpha;
            // At speed 2 a bar at alpha 1 fades out in 0.5 s.
            uAlpha -= m_fSpeed * Time.deltaTime;
            m_barSprite.alpha = uAlpha;
            if (uAlpha <= 0f)
            {
                bIsStartHide = false;
                Destroy(m_barObj);
                SCR_HeroMainMgr.f_instance.f_StarLabellst.Clear();
                m_barObj = null;
            }
        }
    }

    void OnPressStar(GameObject go, bool bIsPress)
    {
        if (bIsPress)
        {
            if (SCR_HeroMainMgr.f_instance.f_StarLabellst.Count > 0)
            {
                return; 
            }
            GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");
            //代码创建预设
            if (m_barObj == null)
            {
                m_barObj = GameLogic.Common.CSPrefabMgr.CreateGameObject("RisingStarBar");
            }
            m_barObj.transform.parent = SCR_HeroMainMgr.f_instance._goStarRising.transform;
            
            // The star level is capped at the last star index; e.g. level 5 with 5 stars uses
            // index 4.
            int uLevel = SCR_HeroMainMgr.f_instance.f_uStarLevel <  SCR_HeroMainMgr.f_instance._blueStarList.Count ?
                         SCR_HeroMainMgr.f_instance.f_uStarLevel : SCR_HeroMainMgr.f_instance._blueStarList.Count - 1;
            Vector3 pos = SCR_HeroMainMgr.f_instance._blueStarList[uLevel].transform.parent.transform.localPosition;
            // Placed 40 units above the star's parent.
            pos.y += 40;
            m_barObj.transform.localPosition = pos;
            m_barObj.transform.localScale = Vector3.one;
            m_barSprite = m_barObj.GetComponent<UISprite>();
            if (SCR_HeroMainMgr.f_instance != null)
            {
                int uCurCount = SCR_HeroMainMgr.f_instance.f_uStoneNum;
                int uMaxCount = SCR_HeroMainMgr.f_instance.f_uMaxStoneNum;
                m_barObj.transform.FindChild("StoneLabel").GetComponent<UILabel>().text = System.Convert.ToString(uCurCount) + "/" + System.Convert.ToString(uMaxCount);
                // E.g. 3 of 10 stones shows "3/10" and fills 0.3 of the sprite.
                m_barObj.transform.FindChild("StoneSprite").GetComponent<UISprite>().fillAmount = (float)uCurCount/(float)uMaxCount;
                
            }
            SCR_HeroMainMgr.f_instance.f_StarLabellst.Add(m_barObj);
            Invoke("HideBar", 1f);
        }
    }

    void HideBar()
    {
        bIsStartHide = true;
    }

    float m_fSpeed = 2f;
}
