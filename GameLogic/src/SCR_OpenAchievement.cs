/*
 * Controls the achievement button on the main screen: it picks the normal or greyed sprite, shows
 * the prompt marker, and opens the achievement window on click. Awake registers DoGuide for the
 * achievement guide and OnDestroy unregisters it. Clicks are refused until SetPromptState, first
 * called from Start, finds the guide state allows the feature; after that the flag stays set. The
 * window is created whenever none exists and is told it was opened from the main screen.
 */
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.Scene.MainlineScene.Achievement;
using UnityEngine;

using GameLogic.Common.Audio;
using GameLogic.Guide;
using GameLogic.InitData;
using GameLogic.Config;

public class SCR_OpenAchievement : MonoBehaviour
{
    /// <summary>
    /// 成就提示符
    /// </summary>
    public GameObject _prompt;

    public static SCR_OpenAchievement f_instance;

    // 成就界面
    private GameObject m_achievementWnd;

    //成就界面管理脚本
    private SCR_AchievementMgr m_csAchievementMgr;

    /// <summary>
    /// Set to false in Awake; only SetPromptState changes it, and only to true.
    /// </summary>
    private bool m_bCanClick;

    void Awake()
    {
        //默认不可点击
        m_bCanClick = false;

        UISprite sprite = GetComponent<UISprite>();
        //检测是否开启成就系统
        if (CSActionOpen.IsOpenAction("成就", false))
            sprite.spriteName = "成就_正常";
        else
            sprite.spriteName = "成就_灰";

        //Add:新手
        SCR_GuideMgr.RegisterGuide("加成就", DoGuide);
    }

    //Add:新手
    void DoGuide(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    public void CreateWireFrame()
    {
        UISprite openAchievement = GetComponent<UISprite>();
        //计算成就开关按钮
        //计算世界坐标转换为UI坐标
        Vector3 v3WireFramePosition = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(openAchievement.transform.position);

        string sTip = "进入成就系统";
        // The frame is sized to this button's sprite and positioned in the mainline root's space.
        CSWireFrame.CreateWireFrame(v3WireFramePosition, openAchievement.width, openAchievement.height, CSWireFrame.TipPos.Left, sTip);
    }

    void Start()
    {
        f_instance = this;
        _prompt.SetActive(false);

        //第一次打开成就界面的时候刷新界面的红点
        bool showPrompt = CSAchievementMgr.f_instance.IsShowPrompt();
        // Requires CSAchievementMgr.f_instance to exist by the time this Start runs.
        SetPromptState(showPrompt);
    }

    // 主界面上成就按钮
    void OnClick()
    {
        // A click before SetPromptState has enabled the button only shows a floating notice.
        if (!m_bCanClick)
        {
            CSShowWaveLabel.ShowWaveLabel("成就系统尚未开启", Vector3.zero, false, 1);
            return;
        }
        // During an active guide, the button does nothing until "加成就" is the current step or is finished.
        if (SCR_GuideMgr.m_bGuideState && SCR_GuideMgr.m_sCurGuide != "加成就" && !I_Unity2Dll.CheckFinished("加成就"))
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            return;
        }

        CSAudioMgr.PlaySound("点击界面正确响应");
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false, true);

        // The window destroys itself on close. After that, Unity's overloaded equality makes this
        // reference compare equal to null, and the next click creates a new window.
        if (m_achievementWnd == null)
        {
            m_achievementWnd = CSPrefabMgr.CreateGameObject("AchievementWnd");
        }

        m_achievementWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        m_achievementWnd.transform.localPosition = Vector3.zero;
        m_achievementWnd.transform.localScale = Vector3.one;
        if (m_achievementWnd != null)
        {
            m_csAchievementMgr = m_achievementWnd.GetComponent<SCR_AchievementMgr>();
            // Passing true makes the window hide its background and restore the mainline menu when
            // closed.
            m_csAchievementMgr.ShowAchievement(true);
        }


        //Add:新手
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "加成就":
                SCR_GuideMgr.DestroyGuideMark();    //删除引导标记
                // During the achievement guide, the mark is removed and the next dialogue step is
                // shown once the window is open.
                I_Unity2Dll.ShowCommunicationWnd("加成就a");
                break;
            default:
                break;
        }
    }

    public void SetPromptState(bool bIsShow)
    {
        // Clicking is enabled when no guide is running or the guide before the achievement guide
        // has finished. The prompt shows only when requested and clicking is enabled.
        if (!SCR_GuideMgr.m_bGuideState || I_Unity2Dll.CheckFinished(CSGuideCfg.GuideInfoDict["加成就"].f_sPreGuideName))
        {
            m_bCanClick = true;
        }
        if (bIsShow && m_bCanClick)
        {
            _prompt.SetActive(true);
        }
        else
        {
            _prompt.SetActive(false);
        }
    }

    void OnDestroy()
    {
        SCR_GuideMgr.UnRegisterGuide("加成就");
    }
}
