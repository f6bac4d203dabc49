/*
 * Fades a UI sprite. Start makes it transparent, ShowPopulationConsume sets it fully opaque, and
 * HidePopulationConsume lets Update lower alpha until it reaches zero.
 */
using UnityEngine;
using GameLogic;

public class SCR_ShowArmsPopulation : MonoBehaviour {

    //实现的渐隐消失
    float m_fMoveSpeed = 1;
    float m_fMoveTime = 0.5f;
    bool m_bIsStartHide = false;
	void Start () 
    {
        m_fMoveTime = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgFloatNum("点击屏幕出现的渐隐渐现的统一时间");
        // Alpha per second for a fade over the configured time: 0.5 s gives 2, so a full fade
        // takes 0.5 s. A time of 0 gives infinity and hides the sprite in one frame.
        m_fMoveSpeed = 1 / m_fMoveTime ;
        
        Color color = transform.GetComponent<UISprite>().color;
        color.a = 0;
        gameObject.GetComponent<UISprite>().color = color;
	}


    void Update()
    {
        if (m_bIsStartHide)
        {
            GraduallyHide(); //开始渐隐
        }
    }


    //渐隐消息，滑动渐消。
    void GraduallyHide()
    {
        //计算·控件透明度从alpha 1 到 0隐藏
        float tmpAlpha = gameObject.GetComponent<UIWidget>().alpha;
        if (tmpAlpha > 0)
        {
            tmpAlpha -= m_fMoveSpeed * Time.deltaTime;
            gameObject.GetComponent<UIWidget>().alpha = tmpAlpha;
        }
        else
        {
            m_bIsStartHide = false;
        }
    }

    //开始显示
    public void ShowPopulationConsume()
    {
        m_bIsStartHide = false;

        gameObject.GetComponent<UIWidget>().alpha = 1;
    }

    //开始渐隐
    public void HidePopulationConsume()
    {
        m_bIsStartHide = true; 
    }
}
