/*
 * Shows one entry of the AddupLogin reward list. Init takes an index key and reads the finished
 * and collectable lists from CSAddupLoginMgr to pick a state: 0 is collected, 1 is collectable and
 * 2 is not yet available. It sets a gray icon for collected entries and the normal icon otherwise,
 * sets the title from CSAddupLoginCfg, and then lets RefreshState show the matching marker. A
 * click asks SCR_AddupLoginMgr to redraw its right side for this entry.
 */
using GameLogic.Common.Audio;
using GameLogic.Config.AddupLogin;
using System.Collections.Generic;
using UnityEngine;

public class SCR_AddupLoginItem : MonoBehaviour
{
    public UISprite _goIcon;
    public UILabel _goDisPlayTitle;
    public GameObject _goSelected;
    public GameObject _goReceivedIcon;
    public GameObject _goUnreceivedIcon;

    private string m_sIndex;
    private int m_uState;//0:已领取，1:可领取，2:不可领取
    public string f_sIndex
    {
        get{return m_sIndex;}
        set{m_sIndex = value;}
    }
    public GameObject f_goSelected 
    {
        get { return _goSelected; }
    }

    public void Init(string sIndex)
    {
        _goSelected.SetActive(false);
        m_sIndex = sIndex;
        List<string> lstFinish = GameLogic.Scene.MainlineScene.AddupLogin.CSAddupLoginMgr.f_instance.f_lstFinish;
        List<string> lstCanCollect = GameLogic.Scene.MainlineScene.AddupLogin.CSAddupLoginMgr.f_instance.f_lstCanCollect;
        // The finished list is checked first, so an index found in both lists counts as collected
        // (state 0).
        if (lstFinish != null && lstFinish.Contains(m_sIndex))//领取之后的
        {
            _goIcon.spriteName = CSAddupLoginCfg.GetData(m_sIndex).f_sGrayIcon;
            m_uState = 0;
        }
        else
        {
            if (lstCanCollect != null && lstCanCollect.Contains(m_sIndex))//可领取
            {
                m_uState = 1;
            }
            else//不可领取
            {
                m_uState = 2;
            }
            // States 1 and 2 share the normal icon; only the marker objects tell them apart.
            _goIcon.spriteName = CSAddupLoginCfg.GetData(m_sIndex).f_sIcon;
        }
        _goDisPlayTitle.text = CSAddupLoginCfg.GetData(m_sIndex).f_sDisplayTitle;
             
        // Must run after m_uState is set, since the markers are chosen from it.
        RefreshState();
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    private void RefreshState()
    {
        switch (m_uState)
        {
            case 0:
                _goReceivedIcon.SetActive(true);
                _goUnreceivedIcon.SetActive(false);
                break;
            // A collectable entry hides both markers, so it is the only state with no marker
            // shown.
            case 1:
                _goReceivedIcon.SetActive(false);
                _goUnreceivedIcon.SetActive(false);
                break;
            case 2:
                _goReceivedIcon.SetActive(false);
                _goUnreceivedIcon.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 点击
    /// </summary>
    void OnClick()
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        // Uses the static instance set in SCR_AddupLoginMgr.Start, so that window must have
        // started before any item can be clicked.
        SCR_AddupLoginMgr.ms_instance.Clear();
        SCR_AddupLoginMgr.ms_instance.InitRight(m_sIndex);
    }
}
