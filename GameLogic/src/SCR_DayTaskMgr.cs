/*
 * Runs the daily-task window. OpenDayTaskWnd builds one SCR_TaskItem per milestone award entry and
 * one SCR_Memo per task memo entry, and keeps both lists for later refreshes. RetUpdateTaskInfo
 * refreshes everything through the static instance. ResetTaskItem and ResetMemo refresh only the
 * matching entries and then open a reward window. When the daily-task guide is current, every
 * memo's buttons are disabled. After a short delay, the guided memo's receive button is re-enabled
 * and framed.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common.Audio;
using GameLogic.DayTask;

public class SCR_DayTaskMgr : MonoBehaviour
{
    public GameObject _goExitBtn = null;

    public UILabel _labelCompleteNum = null;

    public UIScrollView _scrollTaskPanel = null;

    public UIScrollView _scrollMemoPanel = null;

    public UIGrid _gridTaskPanelGrid = null;

    public UIGrid _gridMemoPanelGrid = null;


    static SCR_DayTaskMgr ms_instance = null;

    List<SCR_TaskItem> m_lstAward = new List<SCR_TaskItem>();

    List<SCR_Memo> m_lstMemo = new List<SCR_Memo>();

    string m_sTaskName = "";

    int m_uTaskNum = 0;

    float m_fFlyDeltaTime = 0f;

    public static SCR_DayTaskMgr f_instance
    {
        get { return ms_instance; }
    }

    void Awake()
    {
        // Set on wake, so the static RetUpdateTaskInfo and SetCompleteTaskCount reach this window
        // through ms_instance.
        ms_instance = this;
    }

    void Start()
    {
        m_fFlyDeltaTime = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgFloatNum("每日任务便签飞入时间间隔");

        UIEventListener.Get(_goExitBtn).onClick = DoExit;

        // By the time Start runs, OpenDayTaskWnd has already built the memos and, under this
        // guide, disabled them.
        if (SCR_GuideMgr.m_sCurGuide == "每日任务")
        {
            SCR_GuideMgr.DestroyGuideMark();

            SCR_GuideMgr.CreateBgCollider(0.1f);

            // The 0.1 s delay gives the memo grid, flagged with repositionNow, time to lay out
            // before the button's position is read.
            Invoke("CreateWireFrame", 0.1f);
        }
    }

    void CreateWireFrame()
    {
        GameObject goGird = _gridMemoPanelGrid.gameObject;

        int uIndex = GameLogic.Config.CSMainLineValueCfg.GetData("指引每日任务参数").num;

        // The configured number is 1-based: a value of 2 selects the grid's second child, index 1.
        GameObject goMemo = goGird.transform.GetChild(uIndex - 1).gameObject;

        GameObject goReceiveBtn = goMemo.GetComponent<SCR_Memo>()._goReceiveBtn;

        // Re-enables only this memo's receive button; the guide state disabled it along with all
        // the others.
        goReceiveBtn.GetComponent<UIButton>().isEnabled = true;
        goReceiveBtn.GetComponent<TweenAlpha>().enabled = true;

        // The wire frame is placed in UI-root local space, so the button's world position is
        // converted into that space.
        Vector3 vecTaskWndPos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(goReceiveBtn.transform.position);

        UISprite spriteReceiveBtn = goReceiveBtn.GetComponent<UISprite>();

        CSWireFrame.CreateWireFrame(vecTaskWndPos, spriteReceiveBtn.width, spriteReceiveBtn.height,
                                        CSWireFrame.TipPos.Right, "领取任务");

    }

    /// <summary>
    /// 点击退出
    /// </summary>
    public void DoExit(GameObject go = null)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");

        SCR_DayTask.f_instance.DestroyDayTask();
    }

    /// <summary>
    /// 打开日常任务界面
    /// </summary>
    public void OpenDayTaskWnd()
    {
        _scrollMemoPanel.ResetPosition();
        _scrollTaskPanel.ResetPosition();

        SetCompleteTaskCount();

        // The pending-update flag is cleared before the request, so a later opening asks again
        // only if the flag is set anew.
        if (CSDayTask.ms_bNeesUpdate)
        {
            CSDayTask.ms_bNeesUpdate = false;

            CSDayTask.NeedGetTaskInfo();
        }

        // Panels are built from the current data. RetUpdateTaskInfo only refreshes items already
        // in m_lstAward and m_lstMemo, so it has nothing to do before this runs.
        InitTaskItemPanel();

        InitMemoPanel();
    }

    void SetCompleteTaskCount()
    {
        ms_instance._labelCompleteNum.text = CSDayTask.ms_uCompleteNum.ToString();
    }


    /// <summary>
    /// 更新任务信息
    /// </summary>
    public static void RetUpdateTaskInfo()
    {
        ms_instance.ResetTaskItemPanel();
        ms_instance.ResetMemoPanel();
    }

    /// <summary>
    /// 初始化里程碑面板
    /// </summary>
    public void InitTaskItemPanel()
    {
        Dictionary<int, CSDayTaskAward> dic = CSDayTaskAward.GetDict();

        foreach (var item in dic)
        {
            GameObject goItem = GameLogic.Common.CSPrefabMgr.CreateGameObject("TaskItem");
            
            goItem.transform.parent = _gridTaskPanelGrid.transform;
            goItem.transform.localPosition = Vector3.zero;
            goItem.transform.localScale = Vector3.one;

            SCR_TaskItem scrItem = goItem.GetComponent<SCR_TaskItem>();

            scrItem.InitTaskItem(item.Key);

            m_lstAward.Add(scrItem);

            // Asks the grid to lay its children out again on its next update.
            _gridTaskPanelGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// 重置里程碑面板
    /// </summary>
    public void ResetTaskItemPanel()
    {
        int uCount = m_lstAward.Count;
        for (int iIndex = 0; iIndex < uCount; ++iIndex)
        {
            m_lstAward[iIndex].ResetTaskItem();
        }
    }

    public void ResetTaskItem(int uTaskNum)
    {
        int uCount = m_lstAward.Count;
        for (int iIndex = 0; iIndex < uCount; ++iIndex)
        {
            // More than one item can match, and each match is refreshed. The reward window opens
            // once, even if nothing matched.
            if (m_lstAward[iIndex].f_uTaskNum == uTaskNum)
            {
                m_lstAward[iIndex].ResetTaskItem();
            }
        }
        ShowTaskNumAward(uTaskNum);
    }

    /// <summary>
    /// 显示里程碑奖励
    /// </summary>
    void ShowTaskNumAward(int uTaskNum)
    {
        m_uTaskNum = uTaskNum;

        GameObject goRewardWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("RewardWnd");
         
        // Parented to the main-line root rather than this window, so it is not destroyed when the
        // window is.
        goRewardWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        goRewardWnd.transform.localPosition = Vector3.zero;
        goRewardWnd.transform.localScale = Vector3.one;

        SCR_RewardMgr scrReward = goRewardWnd.GetComponent<SCR_RewardMgr>();

        scrReward.ShowReward(GameLogic.Config.CSDayTaskBoxCfg.GetAward(uTaskNum));
    }


    /// <summary>
    /// 初始化任务信笺面板
    /// </summary>
    public void InitMemoPanel()
    {
        Dictionary<string, CSDayTaskMemo> dic = CSDayTaskMemo.GetDict();

        foreach (var item in dic)
        {
            GameObject goItem = GameLogic.Common.CSPrefabMgr.CreateGameObject("Memo");

            goItem.transform.parent = _gridMemoPanelGrid.transform;
            goItem.transform.localPosition = Vector3.zero;
            goItem.transform.localScale = Vector3.one;

            SCR_Memo scrMemo = goItem.GetComponent<SCR_Memo>();

            scrMemo.InitTaskMemo(this, item.Key);

            m_lstMemo.Add(scrMemo);

            _gridMemoPanelGrid.repositionNow = true;

            // Re-run on every pass, so the memos created so far, and in the end all of them, are
            // disabled.
            if (SCR_GuideMgr.m_sCurGuide == "每日任务")
            {
                SetDayMissionState(false);
            }
        }
    }

    public void SetDayMissionState(bool isOpen)
    {
        for (int uIndex = 0; uIndex < m_lstMemo.Count; uIndex++)
        {
            
            // Each memo needs a BoxCollider on its forward button, and a UIButton and a TweenAlpha
            // on its receive button.
            m_lstMemo[uIndex]._goForwardBtn.GetComponent<BoxCollider>().enabled = isOpen;

            m_lstMemo[uIndex]._goReceiveBtn.GetComponent<UIButton>().isEnabled = isOpen;
            m_lstMemo[uIndex]._goReceiveBtn.GetComponent<TweenAlpha>().enabled = isOpen;
        }
    }

    /// <summary>
    /// 重置信笺面板
    /// </summary>
    public void ResetMemoPanel()
    {
        int uCount = m_lstMemo.Count;
        for (int iIndex = 0; iIndex < uCount; ++iIndex)
        {
            m_lstMemo[iIndex].ResetTaskMemo();
        }
    }

    public void ResetMemo(string sTaskName)
    {
        int uCount = m_lstMemo.Count;
        for (int iIndex = 0; iIndex < uCount; ++iIndex)
        {
            if (m_lstMemo[iIndex].f_sTaskName == sTaskName)
            {
                m_lstMemo[iIndex].ResetTaskMemo();
            }
        }
        ShowTaskAward(sTaskName);
    }

    /// <summary>
    /// 显示任务便签奖励
    /// </summary>
    void ShowTaskAward(string sTaskName)
    {
        m_sTaskName = sTaskName;

        GameObject goRewardWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("RewardWnd");

        goRewardWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        goRewardWnd.transform.localPosition = Vector3.zero;
        goRewardWnd.transform.localScale = Vector3.one;

        SCR_RewardMgr scrReward = goRewardWnd.GetComponent<SCR_RewardMgr>();

        scrReward.ShowReward(GameLogic.Config.CSDayTaskCfg.GetAward(sTaskName));
    }
}
