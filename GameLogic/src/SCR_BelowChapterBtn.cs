/*
 * Drives the achievement and test buttons below the chapter view, and ties the achievement button
 * to a tutorial guide step. Awake publishes the instance and sets the test button from the GM
 * flag. It also registers a guide callback, which OnDestroy removes under the same key. Start sets
 * the tip and button state and hooks up the click. A click either refuses with an error sound
 * while the guide's prerequisite is unfinished, or opens the achievement window and hides the
 * level-select window. Either way, it then advances the guide if the guide is on this step.
 */
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.Gm;
using GameLogic.Scene.MainlineScene.Achievement;
using UnityEngine;

public class SCR_BelowChapterBtn : MonoBehaviour
{
    public GameObject _goTestBtn;
    public GameObject _goAchievementBtn;
    public GameObject _goAchievementTip;

    /// <summary>
    /// Set in Awake, so f_instance returns the most recently awakened button bar, or null before
    /// any has awakened.
    /// </summary>
    private static SCR_BelowChapterBtn ms_instance;
    public static SCR_BelowChapterBtn f_instance
    {
        get { return ms_instance; }
    }

    public void SetTestBtnState(bool bShow)
    {
        _goTestBtn.SetActive(bShow);
    }

    void Awake()
    {
        ms_instance = this;
        _goTestBtn.SetActive(SCR_GMTools.f_bShowTestBtn);
        SCR_GuideMgr.RegisterGuide("加成就", DoGuide);
    }

    void Start()
    {
        SetAchievementTipsState(CSAchievementMgr.f_instance.IsShowPrompt());
        UIEventListener.Get(_goAchievementBtn).onClick = OpenAchievement;
    }

    void DoGuide(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    void OpenAchievement(GameObject go)
    {
        // While a guide is running, the button stays blocked until the guide step listed in
        // CSGuideCfg as this step's prerequisite is finished.
        if (SCR_GuideMgr.m_bGuideState
           && !I_Unity2Dll.CheckFinished(GameLogic.Config.CSGuideCfg.GuideInfoDict["加成就"].f_sPreGuideName))
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
        }
        else
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            GameObject goAchiWin = CSPrefabMgr.CreateGameObject("AchievementWnd");
            // The window is parented under the level-select UI root with zero offset and unit
            // scale, so it lines up with that root.
            goAchiWin.transform.parent = SCR_SelectLevelRoot.f_instance.f_transUIRoot;
            goAchiWin.transform.localPosition = Vector3.zero;
            goAchiWin.transform.localScale = Vector3.one;
            SCR_AchievementMgr scrAchiMgr = goAchiWin.GetComponent<SCR_AchievementMgr>();
            scrAchiMgr.ShowAchievement(false);
            SCR_SelectLevelRoot.f_instance._SelectLevelWnd.SetActive(false);
        }

        // Runs after both branches, so the guide moves on to the follow-up window even when the
        // click was refused.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "加成就":
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    I_Unity2Dll.ShowCommunicationWnd("加成就a");
                }; break;
        }
    }

    /// <summary>
    /// 成就成就图标是否提示
    /// </summary>
    public void SetAchievementTipsState(bool bIsShow)
    {
        _goAchievementTip.SetActive(bIsShow);
        // The button stays hidden while a guide is running and the "加成就" step is not yet finished;
        // ShowAchiBtn can force it visible.
        if (SCR_GuideMgr.m_bGuideState && !I_Unity2Dll.CheckFinished("加成就"))
        {
            _goAchievementBtn.SetActive(false);
        }
        else
        {
            _goAchievementBtn.SetActive(true);
        }
    }

    public void ShowAchiBtn()
    {
        _goAchievementBtn.SetActive(true);
    }

    void OnDestroy()
    {
        SCR_GuideMgr.UnRegisterGuide("加成就");
    }
}
