/*
 * Runs a row of hero-type tab buttons. Start hooks a click handler to each button and selects tab
 * 0. Clicking a different tab sends the matching type string to SCR_SelectHeroMgr, repositions its
 * panel, and shows only that tab's selected marker. During one guide step, clicks are refused with
 * a floating message.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Common;
using GameLogic.InitData;
using GameLogic.Framework;

// 控制英雄类别菜单的显示效果
public class SCR_HeroTypeMenu : MonoBehaviour 
{  
    public SCR_SelectHeroMgr    _scrSelectHeroMgr;
    public GameObject[]         _goMenuBtn;
    public GameObject[]         _goMenuSelected;

    /// <summary>
    /// Button i maps to m_arrType[i]. _goMenuBtn and _goMenuSelected must share this order, and
    /// neither may be longer than this array.
    /// </summary>
    private string[]            m_arrType = new string[] { "全部", "前排", "后排", "空军" };
    private int                 m_uCurHeroType;

    public void Start()
    {
        for (int i = 0; i < _goMenuBtn.Length; i++)
        {
            UIEventListener.Get(_goMenuBtn[i]).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        }
        // Tab 0 is marked selected, but ChangeShowHeroType is not called for it here.
        m_uCurHeroType = 0;
        ChangeBtnSprite(0);
    }

    public void OnBtnClick(GameObject go)
    {
        string strCurGuide = SCR_GuideMgr.m_sCurGuide;
        if (strCurGuide != null)
        {
            // The refusal happens before the click sound, so nothing plays during that guide step.
            if ("普通1_1士兵展示" == strCurGuide)
            {
                CSShowWaveLabel.ShowWaveLabel("上阵指引不允许切换", Vector3.zero, false, 1f);
                return;
            }
        }

        CSAudioMgr.PlaySound("点击前中后排按钮");
        for (int i = 0; i < _goMenuBtn.Length; i++)
        {
            if (go == _goMenuBtn[i])
            {
                // Clicking the tab that is already selected only plays the sound.
                if (i != m_uCurHeroType)
                {
                    m_uCurHeroType = i;
                    _scrSelectHeroMgr.ChangeShowHeroType(m_arrType[i]);
                    _scrSelectHeroMgr.RePositionHeroPanel();

                    ChangeBtnSprite(i); 
                    return;
                }         
            }
        }
    }

    private void ChangeBtnSprite(int uIndex)
    {
        for (int i = 0; i < _goMenuBtn.Length; i++)
        {
            _goMenuSelected[i].SetActive(uIndex == i);
        }
    }
}
