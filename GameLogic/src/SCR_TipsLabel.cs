/*
 * Shows one resource-shortage tip at a time. CreateTipsWnd ignores a request for the type already
 * showing, destroys any earlier tip, and builds a new one 160 units above the main-line root's
 * centre. Init sets the text, makes the matching counter breathe, fades the label after two
 * seconds, and destroys it 0.3 s later. OnDestroy clears the stored type so the same tip can show
 * again.
 */
using GameLogic.Common;
using GameLogic.InitData;
using UnityEngine;

public class SCR_TipsLabel : MonoBehaviour
{
    public UILabel  _TipLabel;

    float           m_fShowTime = 2.0f;      //停留时间
    float           m_fDieTime = 0.3f;       //消失时间

    void Init(string sType)
    {
        // Recording the type here makes CreateTipsWnd ignore repeat requests for it while this tip
        // lives.
        ms_sTipsType = sType;

        // An unknown type leaves the label text as it was, but the fade and destroy are still
        // scheduled.
        switch (sType)
        {
            case "金币":
                _TipLabel.text = "金币不足，点击上方“+”获取金币";
                CSInitIntegral.GoldBreath(m_fShowTime);
                break;

            case "体力":
                _TipLabel.text = "体力不足，点击上方“+”获取体力";
                CSInitIntegral.PowerBreath(m_fShowTime);
                break;
            
            case "耐力":
                _TipLabel.text = "耐力不足，点击上方“+”获取耐力";
                CSInitIntegral.StaminaBreath(m_fShowTime);
                break;
        }

        Invoke("Die", m_fShowTime);
        // With the defaults, the object is destroyed 2.3 s after Init, once the fade has finished.
        Destroy(gameObject, m_fShowTime + m_fDieTime);
    }

    void Die()
    {
        // Needs a TweenAlpha component on the same object.
        var a = GetComponent<TweenAlpha>();
        a.duration = m_fDieTime;
        a.PlayForward();
    }

    void OnDestroy()
    {
        ms_sTipsType = "";
    }

    static GameObject ms_goTipsWnd;
    static string ms_sTipsType = "";
    public static void CreateTipsWnd(string sType)
    {
        if (ms_sTipsType == sType)
        {
            return;
        }
        if (ms_goTipsWnd)
        {
            Destroy(ms_goTipsWnd);
        }

        ms_goTipsWnd = CSPrefabMgr.CreateGameObject("TipsLabel");
        ms_goTipsWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
        ms_goTipsWnd.transform.localPosition = Vector3.zero + Vector3.up * 160;
        ms_goTipsWnd.transform.localScale = Vector3.one;

        SCR_TipsLabel tipsLabel = ms_goTipsWnd.GetComponent<SCR_TipsLabel>();
        tipsLabel.Init(sType);
    }
}
