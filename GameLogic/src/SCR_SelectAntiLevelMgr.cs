/*
 * Builds and pages the chapter strip of the anti-level selection screen. A finish-level event from
 * SCR_Dll2Unity, subscribed in Awake and removed in OnDestroy, records the newest open chapter.
 * The strip is then rebuilt with one chapter object per open chapter, and only the newest chapter
 * gets the reported level count and the current-chapter flag. Afterwards the view is centered on a
 * chapter and the previous/next buttons are updated. If RetComplexChapInfo was called first, the
 * rebuild centers on the requested chapter and marks the requested level once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.Config;

public class SCR_SelectAntiLevelMgr : MonoBehaviour
{
    public GameObject _nextObj;
    public GameObject _preObj;
    public Transform _transChapParent;
    /// <summary>
    /// Total chapters from CSAntiChapterCfg; paging compares the newest open chapter against it to
    /// decide whether a next button is offered.
    /// </summary>
    int m_uChapterSum;
    int m_uCurShowChapter;
    int m_uNewChapter;
    string m_sCurCompleteLevel;
    string[] m_CompleteLevelName;
    List<GameObject> m_lstChapter = new List<GameObject>();
    int m_uSkipChapter;
    string m_sSkipFbName;
    bool m_bIsSkipToLevel;

    /// <summary>
    /// 通知当前跳转的关卡
    /// </summary>
    public void RetComplexChapInfo(int uChapter, string sFbName)
    {
        // The flag is consumed by CreateSkipMark during the next rebuild, so a request affects
        // only one refresh.
        m_bIsSkipToLevel = true;
        m_uSkipChapter = uChapter;
        m_sSkipFbName = sFbName;
    }
    void Awake()
    {
        m_bIsSkipToLevel = false;
        m_uCurShowChapter = 0;
        m_uNewChapter = 1;
        m_uChapterSum = CSAntiChapterCfg.RetChapterSum();
        SCR_Dll2Unity.ReturnFinishAntiLevelEvent += ReturnFinishAntiLevel;
    }

    void ReturnFinishAntiLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount)
    {
        m_sCurCompleteLevel = sFinishCustomsPass;
        m_CompleteLevelName = m_sCurCompleteLevel.Split(',');
        m_uNewChapter = uCurChapter;
        m_uCurShowChapter = uCurChapter;
        InitAntiLevelWnd(uLevelCount);
    }

    void InitAntiLevelWnd(int uLevelCount)
    {
        // Objects from an earlier rebuild are removed so that repeated events do not stack
        // chapters.
        for (int i = 0; i < m_lstChapter.Count; i++)
        {
            Destroy(m_lstChapter[i]);
        }
        m_lstChapter.Clear();

        // 创建可完成关卡数的章节，并显示关卡
        for (int j = 1; j <= m_uNewChapter; j++)
        {
            GameObject goChap = I_Unity2Dll.CreateGameObject("AntiChapter");
            goChap.transform.parent = _transChapParent;
            goChap.name = "Chapter" + j;
            // Chapters are laid out 1280 units apart on x, so chapter 3 sits at 2560.
            goChap.transform.localPosition = new Vector3((j - 1) * 1280, 0, 0);
            goChap.transform.localScale = Vector3.one;
            m_lstChapter.Add(goChap);
            if (j == m_uCurShowChapter)
            {
                SetAntiLevelBtnState(goChap, j, uLevelCount, true);
            }
            else
            {
                // Chapters other than the current one take the default level count of 7.
                SetAntiLevelBtnState(goChap, j);
            }
        }
        if (m_bIsSkipToLevel)
        {
            ShowCurChapter(m_uSkipChapter);
            CreateSkipMark();
            SetTurnPageBtnState(m_uSkipChapter);
        }
        else
        {
            ShowCurChapter(m_uCurShowChapter);
            SetTurnPageBtnState(m_uCurShowChapter);
        }
    }

    void CreateSkipMark()
    {
        // Chapter numbers start at 1, so chapter n is at list index n - 1.
        SCR_AntiChapter scrAntiChap = m_lstChapter[m_uSkipChapter - 1].GetComponent<SCR_AntiChapter>();
        scrAntiChap.CreateSkipMark(m_sSkipFbName);
        m_bIsSkipToLevel = false;
    }

    /// <summary>
    /// 设置关卡按钮的状态
    /// </summary>
    /// <param name="bCurChap">是否是当前章节</param>
    void SetAntiLevelBtnState(GameObject goChap, int uChap, int uLevelCount = 7, bool bCurChap = false)
    {
        SCR_AntiChapter scrAntiChap = goChap.GetComponent<SCR_AntiChapter>();
        scrAntiChap.ResetLevelID(uChap);
        scrAntiChap.SetAntiLevelPos(uLevelCount, bCurChap);
        scrAntiChap.SetAntiLevelBtnState(uLevelCount);
    }

    public void ResetLevel()
    {
        m_sCurCompleteLevel = "";
        m_uNewChapter = 1;
        m_uCurShowChapter = 1;
        // Rebuilds with only chapter 1 open and a level count of 0 for it.
        InitAntiLevelWnd(0);
    }

    public void ChangeChapterByClickBtn(int uChapter)
    {
        m_uCurShowChapter = uChapter;
        ShowCurChapter(uChapter);
        SetTurnPageBtnState(uChapter);
    }

    public void ShiftAntiLevelWnd()
    {
        ShowCurChapter(m_uNewChapter);
        SetTurnPageBtnState(m_uNewChapter);
    }

    /// <summary>
    /// 显示当前章节的关卡
    /// </summary>
    void ShowCurChapter(int uChapter)
    {
        // Chapter numbers below 1 are ignored.
        if (uChapter < 1)
        {
            return;
        }
        GameObject goChapter = m_lstChapter[uChapter - 1];
        UICenterOnChild scrUIPanel = NGUITools.FindInParents<UICenterOnChild>(goChapter);
        // Centering happens only when a UICenterOnChild exists among the chapter's parents and is
        // enabled.
        if (scrUIPanel != null && scrUIPanel.enabled)
        {
            scrUIPanel.CenterOn(goChapter.transform);
        }
    }

    void SetTurnPageBtnState(int uCurShowChapter)
    {
        m_uCurShowChapter = uCurShowChapter;
        // With only chapter 1 open, previous is hidden and next is shown.
        if (m_uNewChapter == 1)
        {
            _preObj.SetActive(false);
            _nextObj.SetActive(true);
            return;
        }
        if (m_uCurShowChapter < m_uNewChapter)
        {
            if (m_uCurShowChapter == 1)
            {
                _preObj.SetActive(false);
            }
            else
            {
                _preObj.SetActive(true);
            }
            _nextObj.SetActive(true);
        }
        else if (m_uCurShowChapter == m_uNewChapter)
        {
            // On the newest chapter, next is hidden only when it is also the last configured
            // chapter: with 5 configured and 5 open, next is hidden; with 3 open, it stays.
            if (m_uChapterSum == m_uNewChapter)
            {
                _preObj.SetActive(true);
                _nextObj.SetActive(false);
            }
            else
            {
                _preObj.SetActive(true);
                _nextObj.SetActive(true);
            }
        }
    }

    public int f_uCurShowChapter
    {
        get { return m_uCurShowChapter; }
    }
    void OnDestroy()
    {
        SCR_Dll2Unity.ReturnFinishAntiLevelEvent -= ReturnFinishAntiLevel;
    }
}
