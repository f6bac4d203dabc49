/*
 * Shows one daily task as a memo card and sends its button clicks to CSDayTaskMemo by task name.
 * ResetTaskMemo picks one of three states from the task data and rewrites the content and progress
 * text. Award icons are built only on the first call, from InitTaskMemo. Receiving also ends the
 * daily-task guide when it is current and re-enables every memo.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.DayTask;

public class SCR_Memo : MonoBehaviour
{
    public GameObject _goTask = null;

    public GameObject _goCompleteMedal = null;

    public GameObject _goForwardBtn = null;

    public GameObject _goReceiveBtn = null;

    public UIGrid _gridMemoAward = null;

    public UILabel _labelTaskContent = null;

    public UILabel _labelProgress = null;

    public Animation _aniMemoFlyIn = null;


    string m_sTaskName = "";

    /// <summary>
    /// Set to true only when the task is neither received nor complete. DoForward refuses clicks
    /// while it is false.
    /// </summary>
    bool m_bCanForward = false;

    Transform m_transMemoAward = null;

    SCR_DayTaskMgr m_scrDayTaskMgr = null;

    public string f_sTaskName
    {
        get { return m_sTaskName; }
    }

    void Start()
    {
        m_transMemoAward = _gridMemoAward.transform;

        UIEventListener.Get(_goForwardBtn).onClick = DoForward;

        UIEventListener.Get(_goReceiveBtn).onClick = DoReceive;


    }

    /// <summary>
    /// 前往任务
    /// </summary>
    void DoForward(GameObject go)
    {
        if (!m_bCanForward)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            return;
        }

        CSDayTaskMemo.DayTaskForward(m_sTaskName);
    }

    // 销毁引导
    void DestroyForwardGuide()
    { 
        // Acts only when the daily-task guide is current, undoing the button lock that
        // InitMemoPanel applied to every memo.
        if (SCR_GuideMgr.m_sCurGuide == "每日任务")
        {
            SCR_GuideMgr.DestroyGuideMark();

            SCR_GuideMgr.CanFinishGuide();

            SCR_GuideMgr.FinishedGuide();

            SCR_DayTaskMgr.f_instance.SetDayMissionState(true);
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    void DoReceive(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        // The guide is finished before the receive request is sent.
        DestroyForwardGuide();

        CSDayTaskMemo.DayTaskReceive(m_sTaskName);
    }

    /// <summary>
    /// 信笺飞入动画
    /// </summary>
    public void MemoFlyInAni()
    {
        gameObject.SetActive(true);

        _aniMemoFlyIn.Play("MemoEnter");
    }

    /// <summary>
    /// 初始化任务便签
    /// </summary>
    public void InitTaskMemo(SCR_DayTaskMgr scrDayTaskMgr, string sTaskName)
    {
        m_scrDayTaskMgr = scrDayTaskMgr;

        m_sTaskName = sTaskName;

        ResetTaskMemo(true);
    }

    /// <summary>
    /// 重置任务便签
    /// </summary>
    public void ResetTaskMemo(bool bInit = false)
    {
        CSDayTaskMemo dayTaskMemo = CSDayTaskMemo.GetDayTaskMemo(m_sTaskName);

        //是否已领取
        if (dayTaskMemo.f_bReceive)
        {
            _goTask.SetActive(false);
            _goCompleteMedal.SetActive(true);
        }
        else
        {
            _goTask.SetActive(true);
            _goCompleteMedal.SetActive(false);

            //是否已完成

            if (dayTaskMemo.f_bComplete)
            {
                _goReceiveBtn.SetActive(true);
                m_bCanForward = false;

            }
            else
            {
                _goReceiveBtn.SetActive(false);
                m_bCanForward = true;
            }
        }
        _labelTaskContent.text = dayTaskMemo.f_sTaskContent;

        // For 3 done out of 5, this reads "(3/5)".
        _labelProgress.text = "(" + dayTaskMemo.f_uCompleteNum + "/" + dayTaskMemo.f_uTaskNum + ")";

        SetMemoAward(bInit);
    }

    void SetMemoAward(bool bInit)
    {
        //已领取状态的物品信息不需要显示
        if (!bInit)
        {
            // Icons are built only at initialisation, so later refreshes keep the first set
            // instead of adding duplicates.
            return;
        }

        Dictionary<string, int> dicItem = CSDayTaskCfg.GetAward(m_sTaskName);

        foreach (var item in dicItem)
        {
            GameObject goMemoAwardItem = GameLogic.Common.CSPrefabMgr.CreateGameObject("MemoAwardItem");

            goMemoAwardItem.transform.parent = _gridMemoAward.transform;

            goMemoAwardItem.transform.localPosition = Vector3.zero;

            goMemoAwardItem.transform.localScale = Vector3.one;

            SCR_MemoAwardItem scrMemoAwardItem = goMemoAwardItem.GetComponent<SCR_MemoAwardItem>();

            // A prefab without SCR_MemoAwardItem still takes a grid slot but gets no item data;
            // only a log line records it.
            if (scrMemoAwardItem != null)
            {
                scrMemoAwardItem.Init(item.Key, item.Value, CSBaseScaleValueCfg.GetData("任务奖励物品显示").f_fItemScale);
            }
            else
            {
                Debug.Log("PRE_MemoAwardItem预设上缺少脚本[SCR_MemoAwardItem]");   
            }
        }

        _gridMemoAward.repositionNow = true;
    }
}
