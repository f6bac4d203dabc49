/*
 * Runs the chapter-award popup. A horn animation plays first, then the title animation, then the
 * reward items appear one at a time. Finally the items fly to a bag icon and the window destroys
 * itself. ShowRewardItem fills m_lstRewardItem and starts a timed chain driven by Invoke:
 * LaLianAniEnd, then PlayAnimation, then a repeating PlayNextAnimation. m_bEnable turns on when
 * the reveal starts, while m_uAwardIndex and m_bHasShowAll track how far it has got, so a
 * background tap can skip ahead only during the reveal. The exit button appears only once every
 * item shows. Clicking it runs FlyToBag and then DoExit, which notifies SCR_TournamentChapMgr
 * before destroying the window.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;

public class SCR_ChapterAwardWnd : MonoBehaviour {
    public GameObject _goItemGrid = null;           // Item容器
    public GameObject _goExitBtn = null;            // 退出按钮
    public GameObject _goClickBg = null;            // 点击事件背景
    public GameObject _goBagIcon = null;            // 背包Icon
    public GameObject _goTitle = null;              // 标题
    public Animation _aniLalian = null;             // 喇叭
    public Animation _aniSuccess = null;            // 获胜效果
    public UILabel _CompleteDesc;                   // 完成描述

    private UIGrid m_gridItem = null;               // 网格
    /// <summary>
    /// Flight time for each item; m_fDelayTime staggers when each item starts.
    /// </summary>
    private float m_fFlyTime = 0.3f;                // 飞行时间
    private float m_fDelayTime = 0.1f;              // 延时时间
    private int m_uChapterID;                       // 章节索引
    private int m_uAwardIndex;                      // 奖励索引
    /// <summary>
    /// Stays false until PlayAnimation, so taps during the horn and title animations are ignored.
    /// </summary>
    private bool m_bEnable;                         // 可操作性
    private bool m_bHasShowAll;                     // 是否显示完毕
    private List<SCR_AwardItem> m_lstRewardItem = new List<SCR_AwardItem>();   // Item列表
    
    private void Awake()
	{
        m_uAwardIndex = 0;
        m_bEnable = false;
        m_bHasShowAll = false;
        _goBagIcon.SetActive(false);
        _goExitBtn.SetActive(false);
        _goTitle.SetActive(false);
        _CompleteDesc.gameObject.SetActive(false);
        m_gridItem = _goItemGrid.GetComponent<UIGrid>();
	}

    private void Start()
    {
        UIEventListener.Get(_goExitBtn).onClick = FlyToBag;
        UIEventListener.Get(_goClickBg).onClick = DoClick;
    }

    /// <summary>
    /// 点击事件背景
    /// </summary>
    private void DoClick(GameObject go)
    {
        // 先判断最后一个是否已显示完毕
        if (m_bHasShowAll || !m_bEnable)
        {
            return;
        }

        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        
        // CancelInvoke with no arguments stops every pending Invoke on this component, including
        // the repeating PlayNextAnimation. The items from the current index onward are then shown
        // at once.
        CancelInvoke();
        m_bHasShowAll = true;
        _goExitBtn.SetActive(true);
        for (int i = m_uAwardIndex; i < m_lstRewardItem.Count; i++)
        {
            m_lstRewardItem[i]._goItem.SetActive(true);
        }
    }

    /// <summary>
    /// 显示所有Item飞入背包动画
    /// </summary>
    private void FlyToBag(GameObject go)
    {
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        _goBagIcon.SetActive(true);
        for (int i = 0; i < m_lstRewardItem.Count; i++)
        {
            // Each target is the bag's local position minus the grid's, and item i starts i * 0.1
            // seconds after the first.
            m_lstRewardItem[i].FlyToBag(
                _goBagIcon.transform.localPosition -
                m_gridItem.transform.localPosition,
                m_fFlyTime, i * m_fDelayTime);
        }
        // DoExit waits until the last flight ends. For example, 4 items wait 0.3 + 3 * 0.1 = 0.6
        // seconds.
        Invoke("DoExit", m_fFlyTime + (m_lstRewardItem.Count - 1) * m_fDelayTime);
    }

    /// <summary>
    /// 退出
    /// </summary>
    private void DoExit()
    {
        // The manager is told before this object is destroyed.
        SCR_TournamentChapMgr.f_instance.ExitChapterAward();
        Destroy(gameObject);
    }

    /// <summary>
    /// 关卡奖励显示
    /// </summary>
    private void CreateAwardItem(string sItemName, int uItemCount)
    {
        GameObject goItem = CSPrefabMgr.CreateGameObject("AwardItem");
        // The item is parented under the grid with its position and scale reset; repositionNow
        // makes the UIGrid lay the items out again.
        goItem.transform.parent = _goItemGrid.transform;
        goItem.transform.localPosition = Vector3.zero;
        goItem.transform.localScale = Vector3.one;
        SCR_AwardItem scrAwardItem = goItem.GetComponent<SCR_AwardItem>();
        scrAwardItem.Init(sItemName, uItemCount, false, 0f);
        m_lstRewardItem.Add(scrAwardItem);

        m_gridItem.repositionNow = true;
    }

    /// <summary>
    /// 通关奖励
    /// </summary>
    public void ShowRewardItem(Dictionary<string, int> dictAward, int uShowChapter)
    {
        m_uChapterID = uShowChapter;
        // The list is cleared so a repeated call does not keep items from an earlier call.
        m_lstRewardItem.Clear();

        // 显示章节描述
        int uShowIndex = uShowChapter <= 1 ? uShowChapter : (uShowChapter - 1);
        // Chapter 1 or below uses its own ID for the name; higher chapters use the previous one,
        // so uShowChapter 3 reads chapter 2's name.
        string sChapterName = GameLogic.Config.CSTournamentMapCfg.GetData(uShowIndex).f_sChapName;
        _CompleteDesc.text = "[ebf8ff]恭喜在[-][fcfe5f]" + sChapterName + "[-][ebf8ff]选拔赛上获得冠军，特此奖励，望在今后的赛程中再接再厉。[-]";

        foreach (KeyValuePair<string, int> itemReward in dictAward)
        {
            CreateAwardItem(itemReward.Key, itemReward.Value);
        }

        // 横向居中显示
        if (m_lstRewardItem.Count > 1)
        {
            // Shifts the grid left by half the width of n - 1 cells to center the row. For
            // example, 3 items with cellWidth 100 give x = -100.
            _goItemGrid.transform.localPosition
                = new Vector3(-(m_lstRewardItem.Count - 1) * (m_gridItem.cellWidth * 0.5f),
                _goItemGrid.transform.localPosition.y, 0f);
        }

        // 喇叭开始动画
        _aniLalian.Play("ChapterAward_Ani");
        // LaLianAniEnd fires halfway through the horn clip, so the title starts before the horn
        // finishes.
        Invoke("LaLianAniEnd", _aniLalian["ChapterAward_Ani"].clip.length * 0.5f);
    }

    /// <summary>
    /// 喇叭动画结束
    /// </summary>
    private void LaLianAniEnd()
    {
        // 成功文字开始动画
        _goTitle.SetActive(true);
        _aniSuccess.Play("ChapterSuccessAni");
        GameObject goAni = CSPrefabMgr.CreateGameObject("SusseedAni");
        goAni.transform.parent = transform;
        goAni.transform.localPosition = Vector3.zero;
        goAni.transform.localScale = Vector3.one;

        // The item reveal waits for the full success clip.
        Invoke("PlayAnimation", _aniSuccess["ChapterSuccessAni"].clip.length);
    }

    /// <summary>
    /// 依次播放分类情况
    /// </summary>
    private void PlayAnimation()
    {
        _CompleteDesc.gameObject.SetActive(true);
        m_bEnable = true;

        // The first item appears at once and another follows every 0.15 seconds. With no items,
        // the exit button shows straight away.
        if (m_lstRewardItem.Count > 0)
        {
            m_lstRewardItem[m_uAwardIndex]._goItem.SetActive(true);
            InvokeRepeating("PlayNextAnimation", 0.15f, 0.15f);
        }
        else
        {
            m_bHasShowAll = true;
            _goExitBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 播放下一个
    /// </summary>
    private void PlayNextAnimation()
    {
        m_uAwardIndex++;
        // Reaching Count ends the repeat. With 3 items, the calls show index 1, then 2, then stop
        // at 3.
        if (m_uAwardIndex == m_lstRewardItem.Count)
        {
            CancelInvoke("PlayNextAnimation");
            m_bHasShowAll = true;
            _goExitBtn.SetActive(true);
        }
        else
        {
            m_lstRewardItem[m_uAwardIndex]._goItem.SetActive(true);
        }
    }
}
