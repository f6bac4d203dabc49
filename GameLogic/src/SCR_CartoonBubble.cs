/*
 * Shows one picture bubble of a comic page. It loads the bubble's texture by name, sizes it, and
 * tweens it from a start point to its final spot over a configured time. It then calls back into
 * SCR_Cartoon so the page types the bubble's text.
 */
using UnityEngine;

public class SCR_CartoonBubble : MonoBehaviour
{
    public UILabel m_labelContent = null;                   //内容描述
   
    SCR_Cartoon m_scrCartoon = null;                        //漫画

    UITexture m_bubbleTexture = null;                       //图片

    TweenPosition m_tweenBubblePos = null;

    Vector3 m_vecPrePos = Vector3.zero;                     //气泡前置坐标

    Vector3 m_vecPos = Vector3.zero;                        //气泡坐标

    float m_fFlyTime = 0f;                                  //图片飞行时间

    
    void Awake()
    {
        m_fFlyTime = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgFloatNum("串场漫画图片飞入时长");

        m_bubbleTexture = GetComponent<UITexture>();

        m_tweenBubblePos = GetComponent<TweenPosition>();
    }

    public void SetBubbleInfo(SCR_Cartoon scrCartoon, Vector3 vecPrePos, Vector3 vecPos, Vector2 vecSize, string sSprite, string sContent)
    {
        m_vecPrePos = vecPrePos;

        m_vecPos = vecPos;

        m_scrCartoon = scrCartoon;

        // The texture is loaded from Resources by sprite name, and the size is rounded to whole
        // pixels, so 120.6 by 80.4 becomes 121 by 80.
        string sPath = "Textures/NGUIBigIcon/CartoonTex/" + sSprite;

        Texture texture = Resources.Load(sPath, typeof(Texture)) as Texture;

        m_bubbleTexture.mainTexture = texture;

        m_bubbleTexture.width = Mathf.RoundToInt(vecSize.x);

        m_bubbleTexture.height = Mathf.RoundToInt(vecSize.y);

        FlyIn();
    }

    /// <summary>
    /// 显示
    /// </summary>
    void FlyIn()
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("串场漫画飞入音效");

        m_tweenBubblePos.from = m_vecPrePos;

        m_tweenBubblePos.to = m_vecPos;

        m_tweenBubblePos.duration = m_fFlyTime;

        m_tweenBubblePos.ResetToBeginning();

        m_tweenBubblePos.PlayForward();
        
        // FlyEnd is scheduled for the tween's end and snaps the bubble to m_vecPos, so the bubble
        // sits exactly in place before its text starts.
        Invoke("FlyEnd", m_fFlyTime);
    }

    void FlyEnd()
    {
        transform.localPosition = m_vecPos;

        m_scrCartoon.SetCartoonPicDesc();
    }
}
