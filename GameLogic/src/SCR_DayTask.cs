/*
 * Drives the daily-task entry on the main-line screen. It shows a tip marker, a bubble of up to
 * six award icons from CSDayTask.ms_lstAward, and opens the daily-task window on click. Only one
 * window is kept, in m_goTaskWnd; DestroyDayTask closes it and can restore the main-line menu. The
 * instance registers a guide handler when it wakes and removes it when destroyed.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Common.Icon;
using GameLogic.Config;
using GameLogic.DayTask;
using System.Collections.Generic;

public class SCR_DayTask : MonoBehaviour
{
    public GameObject _goTip = null;

    public GameObject _goBubble = null;                         //奖励气泡

    public GameObject[] _goBubbleItem = null;                   //物品


    static SCR_DayTask ms_instance = null;  

    GameObject m_goTaskWnd = null;

    List<GameObject> m_lstBubble = new List<GameObject>();      //气泡图标列表

    Transform m_transform = null;

    int m_uItemCount = 0;                                      //Item数量


    public static SCR_DayTask f_instance
    {
        get { return ms_instance; }
    }

    void Awake()
    {
        m_uItemCount = 0;

        ms_instance = this;
        
        m_transform = transform;

        _goTip.SetActive(false);
        _goBubble.SetActive(false);

        SCR_GuideMgr.RegisterGuide("每日任务", new GuideDelegate(DoGuide));
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = DayTask;

        ResetItemBubble();
    }

    void DoGuide(string sGuideName)
    {
        GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    void DayTask(GameObject go)
    {
        // Blocks a second window while one is open. Once the window has been destroyed, Unity's
        // overloaded null comparison reports it as null, so it can be opened again.
        if (m_goTaskWnd != null)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            return;
        }
        
        CSAudioMgr.PlaySound("点击界面正确响应");

        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false, true);

        m_goTaskWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("DayTaskWnd");

        m_goTaskWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;

        m_goTaskWnd.transform.localPosition = Vector3.zero;
        m_goTaskWnd.transform.localScale = Vector3.one;

        SCR_DayTaskMgr scrDayTask = m_goTaskWnd.GetComponent<SCR_DayTaskMgr>();

        // Called right after creation, so the window's panels are built before its Start runs.
        scrDayTask.OpenDayTaskWnd();
    }

    /// <summary>
    /// 返回是否存在可领取的奖励
    /// </summary>
    public void RetCanReceiveAward(bool bCanReceive)
    {
        _goTip.SetActive(bCanReceive);
    }

    public void DestroyDayTask(bool bShow = true)
    {
        if (bShow)
        {
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
        }

        if (m_goTaskWnd != null)
        {
            Destroy(m_goTaskWnd);
        }
    }

    /// <summary>
    /// 重置奖励气泡
    /// </summary>
    public void ResetItemBubble()
    {
        // Destroying the earlier icons also resets m_uItemCount to 0, so icon slots line up with
        // award indexes.
        DestroyItemBubble();

        List<string> lstAward = CSDayTask.ms_lstAward;
        if (lstAward.Count == 0)
        {
            _goBubble.SetActive(false);
            return;
        }

        _goBubble.SetActive(true);

        //需求设计: 最多只显示6个
        const int c_uMaxBubbleItemCount = 6;
        // _goBubbleItem needs at least six entries. With 9 awards, all six slots are hidden, then
        // slots 0 to 5 are shown and filled; with 2 awards, only slots 0 and 1 are.
        for (int iIndex = 0; iIndex < c_uMaxBubbleItemCount; ++iIndex)
        {
            _goBubbleItem[iIndex].SetActive(false);
        }

        int uCount = lstAward.Count > c_uMaxBubbleItemCount ? c_uMaxBubbleItemCount : lstAward.Count;

        for (int iIndex = 0; iIndex < uCount; ++iIndex)
        {
            _goBubbleItem[iIndex].SetActive(true);
            ItemBubble(lstAward[iIndex]);
        }
    }

    void ItemBubble(string sItemName)
    {
        float fItemScale = CSBaseScaleValueCfg.GetData("任务气泡").f_fItemScale;

        // The slot comes from m_uItemCount rather than a parameter, so calls must follow award
        // order after DestroyItemBubble.
        Transform trans = _goBubbleItem[m_uItemCount].transform;

        GameObject goItem = CSCommonBaseItem.f_instance.CreateCommonBaseItem(trans, fItemScale);

        CSCommonBaseItem.f_instance.InitCommonBaseItem(goItem, sItemName, false, true, 0f, 1f, 2);

        m_lstBubble.Add(goItem);

        m_uItemCount++;
    }

    void DestroyItemBubble()
    {
        int uCount = m_lstBubble.Count;
        for (int iIndex = 0; iIndex < uCount; ++iIndex )
        {
            Destroy(m_lstBubble[iIndex]);
        }
        m_lstBubble.Clear();

        m_uItemCount = 0;
    }

    void OnDestroy()
    {
        SCR_GuideMgr.UnRegisterGuide("每日任务");
    }
}
