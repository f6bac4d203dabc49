/*
 * Shows a sweep result window and paces how its rewards appear. Init sets the level name, plays
 * the Birth clip and, when the clip ends, centers the item grid and calls
 * CSFbItemAward.ShowSweepItemAward. CreateIteam and CreatrToken add prefab instances to two grids.
 * PlayAnimation then reveals the reward items one at a time, 0.15 seconds apart, and passes the
 * name-to-count dictionary to SCR_SweepMgr after the last one. While that reveal timer runs, a
 * click on either button finishes the reveal at once and does nothing else. Otherwise close plays
 * the Die clip, and continue checks the elite limit and stamina before it requests another sweep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic;

public class SCR_SweepWnd : MonoBehaviour
{
    #region Data Member
    /// <summary>
    /// 继续扫荡按钮
    /// </summary>
    public GameObject _goContinueBtn;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject _goOkBtn;
    /// <summary>
    /// 提示词条
    /// </summary>
    public GameObject _goPrompt;
    /// <summary>
    /// 扫荡装备
    /// </summary>
    public Transform _transSweepEquip;
    /// <summary>
    /// 出生动画
    /// </summary>
    public Animation _aniBirth;
    /// <summary>
    /// 物品位置组件
    /// </summary>
    public UIGrid _gridItem;
    /// <summary>
    /// 章节物品位置组件
    /// </summary>
    public UIGrid _gridToken;
    /// <summary>
    /// 副本名标签
    /// </summary>
    public UILabel _levelName;
    /// <summary>
    /// 继续按钮点击时间间隔
    /// </summary>
    private float m_fClickInterval = 0.1f;
    /// <summary>
    /// 继续按钮是否点击
    /// </summary>
    private bool m_bIsClickContinueBtn = true;
    #endregion

    #region Private Data Member
    /// <summary>
    /// 扫荡物品
    /// </summary>
    Dictionary<string, int> m_dicAwardItem;
    /// <summary>
    /// 物品列表
    /// </summary>
    List<GameObject> m_lstRewardItem;
    /// <summary>
    /// 章节物品列表
    /// </summary>
    List<GameObject> m_lstToken;
    /// <summary>
    /// 当前的关卡名
    /// </summary>
    string m_sCurLevelName;
    /// <summary>
    /// 旧的开始时间戳
    /// </summary>
    private float m_fOldStartTime = 0;
    /// <summary>
    /// 物品下标
    /// </summary>
    private int m_uAwardIndex;
    /// <summary>
    /// 物品数目
    /// </summary>
    private int m_uAwardCount;
    #endregion

    #region Private Member Method
    // Use this for initialization
    void Start()
    {
        // The click handlers read the lists created in Init, so Init has to run before the buttons
        // are used.
        UIEventListener.Get(_goOkBtn).onClick = ClickClose;
        UIEventListener.Get(_goContinueBtn).onClick = ClickContinue;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sCurLevelName">副本名</param>
    /// <param name="uItemCount">物品数量</param>
    public void Init(string sCurLevelName, int uItemCount)
    {
        m_sCurLevelName = sCurLevelName;
        m_uAwardCount = uItemCount;
        // Init builds new collections on every call, and CreateIteam, CreatrToken and
        // PlayAnimation all depend on them being there.
        m_lstToken = new List<GameObject>();
        m_lstRewardItem = new List<GameObject>();
        m_dicAwardItem = new Dictionary<string, int>();
        m_uAwardIndex = 0;
        _goPrompt.SetActive(false);
        _levelName.text = GameLogic.Config.CSBattlefieldSceneCfg.GetData(m_sCurLevelName).f_sFieldName;
        _aniBirth.Play("Birth");
        // Waiting for the clip length means the grid is positioned and awards are requested only
        // after Birth finishes.
        Invoke("PlayBirthAniEnd", _aniBirth["Birth"].clip.length);
    }

    /// <summary>
    /// 扫荡界面出生动画播放完毕
    /// </summary>
    void PlayBirthAniEnd()
    {
        // Shifts the grid left by half of (count - 1) cell widths so the expected items sit
        // centered. For example, 3 items with cellWidth 100 give x = -100.
        _gridItem.transform.localPosition = new Vector3(-(m_uAwardCount - 1) * (_gridItem.cellWidth * 0.5f), _gridItem.transform.localPosition.y, 0);
        GameLogic.Fb.CSFbItemAward.ShowSweepItemAward();
    }

    /// <summary>
    /// 创建章节物品
    /// </summary>
    /// <param name="sName"></param>
    /// <param name="uCount"></param>
    /// <param name="bLongIcon"></param>
    public void CreatrToken(string sName,int uCount, bool bLongIcon = false)
    {
        GameObject tokenObj = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardToken");
        tokenObj.transform.parent = _gridToken.transform;
        tokenObj.transform.localPosition = Vector3.zero;
        tokenObj.transform.localScale = Vector3.one;
        // The window keeps its tokens so ClickContinue can destroy them before the next sweep.
        m_lstToken.Add(tokenObj);
        SCR_AwardToken items = tokenObj.GetComponent<SCR_AwardToken>();
        items.Init(sName, uCount, bLongIcon);
        _gridToken.repositionNow = true;
    }

    /// <summary>
    /// 创建物品
    /// </summary>
    /// <param name="sItemName">物品名</param>
    /// <param name="uItemCount">物品数量</param>
    public void CreateIteam(string sItemName,int uItemCount)
    {
        GameObject itemsObj = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardItem");
        itemsObj.transform.parent = _gridItem.transform;
        itemsObj.transform.localPosition = Vector3.zero;
        itemsObj.transform.localScale = Vector3.one;
        m_lstRewardItem.Add(itemsObj);
        SCR_AwardItem items = itemsObj.GetComponent<SCR_AwardItem>();
        items.Init(sItemName, uItemCount,false,0);
        // A repeated item name overwrites the count in the dictionary but still adds another
        // GameObject. The list can therefore grow longer than the dictionary.
        m_dicAwardItem[sItemName] = uItemCount;
        _gridItem.repositionNow = true;
    }

    /// <summary>
    /// 播物品闪现动画
    /// </summary>
    public void PlayAnimation()
    {
        // The check uses the dictionary, not the list. With no recorded items, no timer starts and
        // the manager is never notified.
        if (m_dicAwardItem.Count > 0)
        {
            if (m_uAwardIndex <= m_lstRewardItem.Count - 1)
                m_lstRewardItem[m_uAwardIndex].GetComponent<SCR_AwardItem>()._goItem.SetActive(true);
            // The first item appears at once and each timer tick reveals the next one.
            InvokeRepeating("PlayNextAnimation", 0.15f, 0.15f);
        }
        else
        {
            Debug.Log("没有扫荡到物品");
        }
    }

    /// <summary>
    /// 播放下一个小动画
    /// </summary>
    void PlayNextAnimation()
    {
        // With 3 items, index 0 is shown by PlayAnimation. The next two ticks show indexes 1 and
        // 2. The third tick reaches 3, which equals Count, so the timer stops and the manager
        // receives the dictionary.
        m_uAwardIndex += 1;
        if (m_uAwardIndex == m_lstRewardItem.Count)
        {
            CancelInvoke("PlayNextAnimation");

            if (SCR_SweepMgr.f_instance != null)
                SCR_SweepMgr.f_instance.SweepAnimationEnd(m_dicAwardItem);
        }
        else
        {
            m_lstRewardItem[m_uAwardIndex].GetComponent<SCR_AwardItem>()._goItem.SetActive(true);
        }
    }

    /// <summary>
    /// 点击退出按钮
    /// </summary>
    /// <param name="go"></param>
    private void ClickClose(GameObject go)
    {
        //动画没播完则跳到最后一帧并激活下一个场景开启按钮
        if (IsInvoking("PlayNextAnimation"))
        {
            CancelInvoke("PlayNextAnimation");
            // The loop reveals every remaining item. It notifies the manager only on the last
            // index, so the notice is sent once, as in the normal path.
            for (int index = m_uAwardIndex; index < m_lstRewardItem.Count; index++)
            {
                m_lstRewardItem[index].GetComponent<SCR_AwardItem>()._goItem.SetActive(true);
                if (index == m_lstRewardItem.Count - 1)
                {
                    if (SCR_SweepMgr.f_instance != null)
                       SCR_SweepMgr.f_instance.SweepAnimationEnd(m_dicAwardItem);
                }
            }
            // Returning here means the first click only skips the reveal, and a second click
            // closes the window.
            return;
        }

        GameLogic.Common.Audio.CSAudioMgr.PlaySound("返回关闭按钮");
        // Sweeping is enabled again on whichever chapter manager exists, normal or elite.
        if (SCR_TournamentChapMgr.f_instance != null)
        {
            SCR_TournamentChapMgr.f_instance.f_bCanSweep = true;
            SCR_TournamentChapMgr.f_instance.SetFightBtnAni();
        }

        if (SCR_TournamentEliteChapMgr.f_instance != null)
        {
            SCR_TournamentEliteChapMgr.f_instance.f_bCanSweep = true;
            SCR_TournamentEliteChapMgr.f_instance.SetFightBtnAni();
        }

        _aniBirth.Play("Die");
        // The window is destroyed only after the Die clip has had its full length.
        Invoke("PlayDieAniEnd", _aniBirth["Die"].clip.length);
    }

    /// <summary>
    /// 点击下一关按钮 
    /// </summary>
    /// <param name="go"></param>
    void ClickContinue(GameObject go)
    {
        //防止动画播完后还点
        if (!m_bIsClickContinueBtn)
            return;

        //动画没播完则跳到最后一帧并激活下一个场景开启按钮
        if (IsInvoking("PlayNextAnimation"))
        {
            CancelInvoke("PlayNextAnimation");
            for (int index = m_uAwardIndex; index < m_lstRewardItem.Count; index++)
            {
                m_lstRewardItem[index].GetComponent<SCR_AwardItem>()._goItem.SetActive(true);
                if (index == m_lstRewardItem.Count - 1)
                {
                    if (SCR_SweepMgr.f_instance != null)
                        SCR_SweepMgr.f_instance.SweepAnimationEnd(m_dicAwardItem);
                }
            }
            return;
        }

        // Nothing in this class resets the flag or re-enables the button, so the continue action
        // runs at most once per window.
        m_bIsClickContinueBtn = false;
        _goContinueBtn.GetComponent<UIButton>().isEnabled = false;

        // m_fOldStartTime starts at 0, so the first click always passes. A click less than 0.1
        // seconds after the last accepted one returns here.
        if (m_fOldStartTime != 0 && (Time.realtimeSinceStartup - m_fOldStartTime) < m_fClickInterval)
        {
            return;
        }
        m_fOldStartTime = Time.realtimeSinceStartup;

        
        //精英副本击杀次数达到上限则无法扫荡
        if (GameLogic.Map.CSMapInfo.GetEliteCompleteCount(m_sCurLevelName) >= GameLogic.Map.CSMapInfo.f_uEliteCount)
        {
            GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面错误反馈");

            if (SCR_TournamentEliteChapMgr.f_instance != null)
            {
                SCR_TournamentEliteChapMgr.f_instance.f_bCanSweep = true;
                SCR_TournamentEliteChapMgr.f_instance.SetFightBtnAni();
            }

            // The window is torn down at once, without the Die clip, before the elite-count
            // purchase flow is prepared.
            PlayDieAniEnd();
            GameLogic.Rpc.CSGac2GasShellCall.PrepareBuyEliteCount();
            return;
        }

        // The old rewards and tokens are destroyed before a new sweep is requested. The lists are
        // not cleared, so they still hold the destroyed objects.
        for (int index = 0; index < m_lstRewardItem.Count; index++)
        {
            Destroy(m_lstRewardItem[index]);
        }

        for (int index = 0; index < m_lstToken.Count; index++)
        {
            Destroy(m_lstToken[index]);
        }

        // A level with no stamina config entry costs 0 and can always be swept.
        int uUsePhysical = (GameLogic.Config.CSPlayerUseHPCfg.GetData(m_sCurLevelName) == null) ? 0 : GameLogic.Config.CSPlayerUseHPCfg.GetData(m_sCurLevelName).f_uWinNeedHPValue;
        // For example, a cost of 6 with 10 stamina sends the request, while a cost of 12 fails and
        // closes the window.
        if (uUsePhysical <= GameLogic.InitData.CSInitIntegral.f_uPhysical)
        {
            GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
            // The request carries the level name, the label "扫荡" and 0.
            GameLogic.Rpc.CSGac2GasShellCall.FbWinAward(m_sCurLevelName, "扫荡",0);
        }
        else
        {
            GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面错误反馈");
            if (SCR_TournamentChapMgr.f_instance != null)
            {
                SCR_TournamentChapMgr.f_instance.f_bCanSweep = true;
                SCR_TournamentChapMgr.f_instance.SetFightBtnAni();
            }

            if (SCR_TournamentEliteChapMgr.f_instance != null)
            {
                SCR_TournamentEliteChapMgr.f_instance.f_bCanSweep = true;
                SCR_TournamentEliteChapMgr.f_instance.SetFightBtnAni();
            }
            
            PlayDieAniEnd();
            // Closing the window and showing the stamina tip together report that there is not
            // enough stamina.
            SCR_TipsLabel.CreateTipsWnd("体力");
        }
    }

    /// <summary>
    /// 死亡动画播放完毕
    /// </summary>
    void PlayDieAniEnd()
    {
        // The manager's sweep equipment is removed first, and then this window's GameObject is
        // destroyed.
        SCR_SweepMgr.f_instance.DestroySweepEquip();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 显示提示词条
    /// </summary>
    public void ShowPrompt()
    {
        // Init hides the prompt, so this method is the only place in this class that shows it.
        _goPrompt.SetActive(true);
    }
    #endregion
}
