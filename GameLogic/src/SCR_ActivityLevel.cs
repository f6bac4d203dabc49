/*
 * One activity entry in the activity panel, either a numbered floor or a reward box.
 * SetActiviesLevel must be called first; it stores the type, level and box flag and builds the
 * name used for config lookups and server calls. Complete, UnLocked and Locked switch which state
 * object is visible. For non-box entries, UnLocked also shows hourly production from config.
 * Clicking the unlocked object claims a box's award or tries to enter the activity; clicking the
 * locked object toggles the reward bubble. Entering checks opening, tutorial limits and stamina
 * before opening hero selection and closing the panel.
 */
using UnityEngine;
using GameLogic;
using GameLogic.InitData;
using GameLogic.Rpc;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Guide;
using GameLogic.UI.Common;

public class SCR_ActivityLevel : MonoBehaviour
{
    /// <summary>
    /// 显示“已通过”
    /// </summary>
    public GameObject _goComplete;
    /// <summary>
    /// 开启
    /// </summary>
    public GameObject _goUnLocked;
    /// <summary>
    /// 未开启
    /// </summary>
    public GameObject _goLocked;

    /// <summary>
    /// 产量
    /// </summary>
    public GameObject _goProduction;
    /// <summary>
    /// 产量icon
    /// </summary>
    public UISprite _spProductionIcon;
    /// <summary>
    /// 产量数量
    /// </summary>
    public UILabel _labelProduction;
    /// <summary>
    /// 层数
    /// </summary>
    public UILabel _level;

    string m_sActivityType;
    string m_sActivityName;

    bool m_bIsBox;                  //是否是宝箱键
    int m_uLevel;

    public void Complete()
    {
        _goComplete.SetActive(true);
        _goUnLocked.SetActive(false);
        _goLocked.SetActive(false);

        // Box entries leave the production object untouched.
        if (!m_bIsBox)
        {
            _goProduction.SetActive(false);
        }
    }

    public void UnLocked()
    {
        _goComplete.SetActive(false);
        _goUnLocked.SetActive(true);
        _goLocked.SetActive(false);

        if (!m_bIsBox)
		{
			CSActivitiesStudyAwardCfg pData = CSActivitiesStudyAwardCfg.GetData(m_sActivityType, m_uLevel);
			// Hourly output is 3600 / study time × items per cycle, truncated to an integer. Study
			// time 700 with 1 item gives 5.14, shown as 5.
			int uNum = (int)(3600f / CSActivitiesPanelCfg.GetData(m_sActivityType).f_uStudyTime * pData.f_uProductionItemNum);
			_spProductionIcon.spriteName = pData.f_sProductionItemIcon;
			_labelProduction.text = uNum.ToString();
			_goProduction.SetActive(true);
		}
    }

    public void Locked()
    {
        _goComplete.SetActive(false);
        _goUnLocked.SetActive(false);
        _goLocked.SetActive(true);

        if (!m_bIsBox)
        {
            _goProduction.SetActive(false);
        }
    }

    void Start()
    {
        // Click handlers are assigned in Start, replacing any onClick already on these objects.
        UIEventListener.Get(_goUnLocked).onClick = DoForward;
        UIEventListener.Get(_goLocked).onClick = ShowBoxAwawd;
    }

    void ShowBoxAwawd(GameObject go)
    {
        // A click on any locked entry while a bubble is shown only closes that bubble.
        if (CSActivityBoxBubble.ms_bShow)
        {
            CSActivityBoxBubble.DestoryBubble();
            return;
        }
        CSAudioMgr.PlaySound("点击界面正确响应");
        // The position is in the main-line root's local space, raised by 80.
        Vector3 vecPos = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(transform.position) + Vector3.up * 80.0f;
        CSActivityBoxBubble.CreateBubble(m_sActivityName, vecPos);
    }

    private void DoForward(GameObject go)
    {
        if (m_bIsBox)
        {
            GetAward();
            return;
        }
        EnterActivity();
    }

    /// <summary>
    /// 设置活动层数
    /// </summary>
    public void SetActiviesLevel(string sActivityType, int uLevel, bool bBox)
    {
        m_sActivityType = sActivityType;
        m_uLevel = uLevel;
        m_bIsBox = bBox;
        // Type "FightGoldHill" at level 3 gives "FightGoldHill3", or "FightGoldHillBox3" for a
        // box.
        m_sActivityName = bBox ? m_sActivityType + "Box" + uLevel : m_sActivityType + uLevel;
        _level.text = bBox ? "宝箱" : "第" + uLevel + "层";
    }

    void GetAward()
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        CSGac2GasShellCall.GetActivityBoxAward(m_sActivityName);
    }

    void EnterActivity()
    {
        //开放功能首次检测
        if (!CSActionOpen.IsOpenField(m_sActivityName))
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            return;
        }

        //引导功能检测
        if (!CanEnter())
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel("该功能暂时未开启", Vector3.zero, false, 1.0f);
            return;
        }

        // A missing stamina config means entry costs 0.
        int nHp = CSPlayerUseHPCfg.GetData(m_sActivityName) == null ? 0 : CSPlayerUseHPCfg.GetData(m_sActivityName).f_uWinNeedHPValue;
        // Entry is allowed when the cost does not exceed current stamina.
        if (nHp <= CSInitIntegral.f_uPhysical)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            SCR_MainLineWndMgr.f_instance.CreateActivitiesSelectHero(m_sActivityName);
            SCR_ActivityPanel.f_instance.DestoryPanel();
            Guide();
            return;
        }
        I_Unity2Dll.PlaySound("点击界面错误反馈");
        SCR_TipsLabel.CreateTipsWnd("体力");
    }

    #region 引导

    /// <summary>
    /// 是否可以进入
    /// </summary>
    bool CanEnter()
    {
        bool bResult = true;
        // Tutorial limits apply only while the guide is active.
        if (SCR_GuideMgr.m_bGuideState)
        {
            string sGuide = GetGuideLimit();

            // The default step name means this activity type has no tutorial limit.
            if (sGuide == "进入")
            {
                bResult = true;
            }
            else if (!I_Unity2Dll.CheckFinished(sGuide) && SCR_GuideMgr.m_sCurGuide != sGuide)
            {
                bResult = false;
            }
        }
        return bResult;
    }

    string GetGuideLimit()
    {
        // Maps an activity type to the tutorial step that gates entering it.
        switch (m_sActivityType)
        {
            case "threeMinutes":
                return "进入限时杀敌";
            case "FightGoldHill":
                return "进入打金山";
            case "NewGamingType":
                return "进入BOSS战";
        }
        return "进入";
    }

    void Guide()
    {
        // After a successful entry, a running entry step is completed in order: mark removed,
        // marked finishable, then finished.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入限时杀敌":
            case "进入打金山":
            case "进入BOSS战":
                SCR_GuideMgr.DestroyGuideMark();
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
                break;
            default:
                break;
        }
    }
    #endregion
}
