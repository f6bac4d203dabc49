/*
 * Shows a purchase-success popup for one technology entry. Init fills the icon, title and
 * description from the technology config keyed by f_sTechIndex, then plays an enter animation. A
 * click on the large background either skips the enter animation to a fixed end pose and schedules
 * the exit one second later, or starts the exit at once. HideWnd runs after the exit clip's
 * length, deactivates the popup and may advance a guide step. f_sTechIndex must be set before
 * Init, because every lookup in Init reads it.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common.Audio;

public class SCR_BuySuccesdWnd : MonoBehaviour
{
    public UISprite _icon;
    /// <summary>
    /// Gates clicks so the exit sequence starts only once. Init re-arms it and PlayOutAni clears
    /// it.
    /// </summary>
    bool m_bIsClick = true;
    public GameObject _bigbackground;
    public GameObject _minbackground;
    public UILabel _titleLabel;
    public UILabel _descLabel;
    public GameObject _descObj;
    public GameObject _titleObj;
    public GameObject _iconParent;
    string m_sTechIndex;
    Animation m_ani;

    void Start()
    {
        UIEventListener.Get(_bigbackground).onClick = OnClickHideWnd;
    }
    public void Init()
    {
        m_bIsClick = true;
        _icon.spriteName = CSTechnologyCfg.GetData(m_sTechIndex).f_sNormalSptite;
        this.gameObject.SetActive(true);
        _titleLabel.text = (CSTechnologyCfg.GetData(m_sTechIndex).f_sDisplayName);
        _descLabel.text = CSTechnologyCfg.GetData(m_sTechIndex).f_sDesc;
        // The Animation is optional. Without it the enter clip is skipped, and the exit hides with
        // zero delay.
        m_ani = this.GetComponent<Animation>();
        if (m_ani != null)
        {
            m_ani.Play("ShopWndSP_Enter");
            float fTime = m_ani["ShopWndSP_Enter"].length;
        }

    }
    void OnClickHideWnd(GameObject go)
    {
        if (m_bIsClick)
        {
            // Skip path: when the enter clip is still running and an exit is pending, the pending
            // exit is replaced by one that fires a second after the pose is forced.
            if(IsInvoking("PlayOutAni") && m_ani.IsPlaying("ShopWndSP_Enter"))
            {
                this.CancelInvoke("PlayOutAni");
                m_ani.Stop("ShopWndSP_Enter");
                // After the clip is stopped, each part is set by hand to fixed end values.
                _minbackground.transform.localScale = Vector3.one;
                _descObj.transform.localScale = Vector3.one;
                _titleObj.transform.localScale = Vector3.one;
                _titleObj.transform.localEulerAngles = Vector3.zero;
                _iconParent.transform.localPosition = new Vector3(-329, -67, 0);
                _iconParent.transform.localEulerAngles = new Vector3(0, 0, 20);
                _iconParent.transform.localScale = Vector3.one * 2;
                this.Invoke("PlayOutAni", 1);
            }
            else
            {
                // Any pending exit is cancelled first so PlayOutAni cannot run twice, then the
                // exit starts immediately.
                this.CancelInvoke("PlayOutAni");
                PlayOutAni();
            }
        }        
    }

    void PlayOutAni()
    {
        // Clearing the flag makes further clicks do nothing until the next Init.
        m_bIsClick = false;
        this.CancelInvoke("PlayOutAni");
        float fTime = 0;
        if (m_ani != null)
        {
            m_ani.Play("ShopWndSP_Out");
            fTime = m_ani["ShopWndSP_Out"].length;
        }
        // Hiding waits for the exit clip's length, or 0 seconds when there is no Animation.
        this.Invoke("HideWnd", fTime);
    }

    void HideWnd()
    {
        this.gameObject.SetActive(false);
        // Only during this guide step does closing the popup open the next communication window.
        if (SCR_GuideMgr.m_sCurGuide == "星星商店1")
        {
            GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd("星星商店3");
        }
    }
    public string f_sTechIndex
    {
        get { return m_sTechIndex; }
        set { m_sTechIndex = value; }
    }
}
