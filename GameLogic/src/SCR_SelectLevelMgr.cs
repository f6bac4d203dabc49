/*
 * Builds and runs the main level-select map: chapters, level buttons, paging buttons,
 * skip-to-level marking and a sweep equipment icon. A finish-level event from SCR_Dll2Unity,
 * subscribed in Awake and removed in OnDestroy, supplies comma-separated completed levels and the
 * newest open chapter. ReturnFinishLevel groups those levels by chapter, rebuilds every open
 * chapter with its buttons, sets button states and centers the view. When centering finishes,
 * UICenterOnChild calls SwitchChapter, which updates paging through ShowChapterRule.
 * RetComplexChapInfo must precede the event for the skip mark and equipment icon to appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Gm;
using GameLogic;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene;

public class SCR_SelectLevelMgr : MonoBehaviour
{
    public GameObject _nextObj;
    public GameObject _preObj;
    public GameObject _mapTypeObj;
    public GameObject _goNormalChapGrid;
    public GameObject _goNormalChap;
    List<GameObject> m_lstChapter = new List<GameObject>();
    List<SCR_SelectLevelBtn> m_lstSelectLevelBtn = new List<SCR_SelectLevelBtn>();
    //保存章节id与其对应的已经都完成关卡名字
    Dictionary<int, List<string>> m_dicCompleteLevel = new Dictionary<int, List<string>>();
    string m_sCurCompleteLevel;
    string[] m_CompleteLevelName;
    float m_fCenterPos;
    int m_uCompleteLevelCount;
    int m_uChapterSum;
    int m_uCurShowChapter;
    /// <summary>
    /// Number of open chapters; chapters 1 up to this value are built, and paging treats the last
    /// of them as the newest.
    /// </summary>
    int m_uInitChapterCount;
    /// <summary>
    /// Sum of the level counts of all built chapters, equal to the number of buttons in
    /// m_lstSelectLevelBtn.
    /// </summary>
    int m_uInitLevelCount;
    bool m_bIsSkipToLevel;
    int m_uSkipChapter;
    int m_uNeedItemCount;
    string m_sSkipFbName;
    string m_sEquipName;
    GameObject m_goSweepEquip;
    SCR_SweepEquip m_scrSweepEquip;
    private static SCR_SelectLevelMgr ms_instance;
    public static SCR_SelectLevelMgr f_instance
    {
        get { return ms_instance; }
    }
    // Use this for initialization
    void Awake()
    {
        // f_instance returns the most recently awakened manager.
        ms_instance = this;
        m_bIsSkipToLevel = false;
        m_uChapterSum = CSChapterCfg.RetChapterSum();
        SCR_Dll2Unity.ReturnFinishLevelEvent += ReturnFinishLevel;
    }

    /// <summary>
    /// 通知当前跳转的关卡
    /// </summary>
    public void RetComplexChapInfo(int uChapter, string sFbName, string sEquipName, int uNeedItemCount)
    {
        m_bIsSkipToLevel = true;
        m_uSkipChapter = uChapter;
        m_sSkipFbName = sFbName;
        m_sEquipName = sEquipName;
        m_uNeedItemCount = uNeedItemCount;
    }

    /// <summary>
    /// 创建跳转关卡标识
    /// </summary>
    void CreateSkipMark()
    {
        for (int i = 0; i < m_lstSelectLevelBtn.Count; i++)
        {
            if (m_lstSelectLevelBtn[i].f_sLevelBtnID == m_sSkipFbName)
            {
                // The skip flag is cleared only when a button with the requested ID is found;
                // otherwise it stays set for the next refresh.
                m_bIsSkipToLevel = false;
                m_lstSelectLevelBtn[i].ShowSkipGuideMark();
                return;
            }
        }
    }

    /// <summary>
    /// 创建装备图标
    /// </summary>
    void CreateEquipItem()
    {
        // Nothing is created when no equipment was requested or an icon already exists.
        if (m_sEquipName == "" || m_goSweepEquip != null)
        {
            return;
        }
        m_goSweepEquip = CSPrefabMgr.CreateGameObject("SweepEquip");
        m_goSweepEquip.transform.parent = _goNormalChap.transform;
        m_goSweepEquip.transform.localPosition = Vector3.zero;
        m_goSweepEquip.transform.localScale = Vector3.one;
        m_scrSweepEquip = m_goSweepEquip.GetComponent<SCR_SweepEquip>();
        m_scrSweepEquip.SetSweepEquip(m_sEquipName, m_uNeedItemCount);
        // The same equipment name and required count are also handed to SCR_SweepMgr, which later
        // receives sweep results for that item.
        SCR_SweepMgr.f_instance.SetSweepEquip(m_sEquipName, m_uNeedItemCount);
    }

    public void SweepAnimantionEnd(Dictionary<string, int> dicAwardItem)
    {
        // Only the award count of the requested equipment is forwarded; other awarded items are
        // ignored here.
        if (!string.IsNullOrEmpty(m_sEquipName) && dicAwardItem.ContainsKey(m_sEquipName))
        {
            SCR_SweepMgr.f_instance.SetEquipCount(dicAwardItem[m_sEquipName], m_uNeedItemCount);
        }
    }

    public void DestorySweepEquip()
    {
        if (m_goSweepEquip != null)
        {
            Destroy(m_goSweepEquip);
        }

        // The sweep manager is cleared even when no icon existed.
        SCR_SweepMgr.f_instance.ClearSweepEquip();
    }

    /// <summary>
    /// 显示通关信息的回调函数
    /// </summary>
    void ReturnFinishLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount)
    {
        m_uCurShowChapter = uCurChapter;
        m_uInitChapterCount = uCurChapter;
        m_sCurCompleteLevel = sFinishCustomsPass;
        m_CompleteLevelName = m_sCurCompleteLevel.Split(',');
        // Splitting an empty string yields one empty entry, so an empty list is counted as 0
        // rather than 1.
        m_uCompleteLevelCount = (m_sCurCompleteLevel == "" ? 0 : m_CompleteLevelName.Length);
        // Order matters: the names and count must be set before grouping, and InitLevelWnd must
        // build the buttons and m_uInitLevelCount before SetCompleteState indexes them.
        SaveCompleteLevelInDic();
        InitLevelWnd();
        SetCompleteState(m_uInitChapterCount);
        if (m_bIsSkipToLevel)
        {
            ShowCurChapter(m_uSkipChapter);
            // The skip mark searches the buttons just rebuilt, so it must come after InitLevelWnd.
            CreateSkipMark();
            CreateEquipItem();
        }
        else
        {
            ShowCurChapter(m_uCurShowChapter);
        }
    }

    /// <summary>
    /// 初始化已经开启的章节
    /// </summary>
    void InitLevelWnd()
    {
        m_uInitLevelCount = 0;
        GameObject goLevelBtn;
        GameObject goChap;
        for (int k = 0; k < m_lstChapter.Count; k++)
        {
            // Unity defers Destroy to the end of the frame, while the lists are cleared at once so
            // that the new buttons start at index 0.
            Destroy(m_lstChapter[k].gameObject);
        }
        m_lstChapter.Clear();
        m_lstSelectLevelBtn.Clear();
        UICenterOnChild scrCenterChild = _goNormalChapGrid.GetComponent<UICenterOnChild>();
        // Assigned rather than added, so after each rebuild SwitchChapter is the only finished
        // callback.
        scrCenterChild.onFinished = SwitchChapter;
        // 创建可完成关卡数的章节，并显示关卡
        for (int i = 1; i <= m_uInitChapterCount; i++)
        {
            goChap = I_Unity2Dll.CreateGameObject("Chapter");
            goChap.transform.parent = _goNormalChapGrid.transform;
            goChap.name = "Chapter" + i;
            // Chapters are 1280 units apart on x; chapter 3 sits at 2560.
            goChap.transform.localPosition = new Vector3((i - 1) * 1280, 0, 0);
            goChap.transform.localScale = Vector3.one;
            m_lstChapter.Add(goChap);
            // 当前章节关卡个数
            int uLevelCount = CSChapterCfg.GetData(i).f_uChapterLevelCount;
            for (int j = 1; j <= uLevelCount; j++)
            {
                // The ID joins the prefix, chapter and level, so chapter 2 level 3 ends in "2_3".
                // Buttons are appended chapter by chapter in level order, and SetCompleteState
                // relies on that order.
                string sLevelBtnID = "精英" + i + "_" + j;
                string sFiledType = CSBattleMgr.f_instance.FieldType(sLevelBtnID);
                // Buttons whose field type equals the string checked in ShowDiffLevelBtn use the
                // DiffLevelBtn prefab.
                if (sFiledType == "困难")
                {
                    goLevelBtn = I_Unity2Dll.CreateGameObject("DiffLevelBtn");
                }
                else
                {
                    goLevelBtn = I_Unity2Dll.CreateGameObject("LevelBtn");
                }
                goLevelBtn.transform.parent = goChap.transform;
                goLevelBtn.transform.localScale = Vector3.one;
                goLevelBtn.name = I_Unity2Dll.RetFieldShowName(sLevelBtnID);
                goLevelBtn.transform.localPosition = I_Unity2Dll.RetFieldUIPos(sLevelBtnID);
                SCR_SelectLevelBtn scrLevelBtn = goLevelBtn.GetComponent<SCR_SelectLevelBtn>();
                scrLevelBtn.f_sLevelBtnID = sLevelBtnID;
                scrLevelBtn.InitLevelBtn();
                m_lstSelectLevelBtn.Add(scrLevelBtn);
            }
            m_uInitLevelCount += uLevelCount;
        }
    }

    /// <summary>
    /// 设置章节已经完成的关卡名字
    /// </summary>
    void SaveCompleteLevelInDic()
    {
        if (m_sCurCompleteLevel == "")
        {
            return;
        }
        int i = 0;
        // Takes up to one chapter's level count of names at a time and files them under the
        // chapter of the first name. With 3 names and 2-level chapters, names 0 and 1 are filed
        // together and the loop restarts at name 2.
        while (i < m_uCompleteLevelCount)
        {
            string sLevelName = m_CompleteLevelName[i];
            int uChapter = I_Unity2Dll.RetChapter(sLevelName);
            int uLevelCount = CSChapterCfg.GetData(uChapter).f_uChapterLevelCount;
            List<string> lstLevelName = new List<string>();
            int j = 0;
            for (int x = 0; x < uLevelCount; x++)
            {
                if ((i + x) < m_uCompleteLevelCount)
                {
                    lstLevelName.Add(m_CompleteLevelName[i + x]);
                    j++;
                }
            }
            i += j;
            m_dicCompleteLevel[uChapter] = lstLevelName;
        }
    }

    /// <summary>
    /// 切换章节
    /// </summary>
    void SwitchChapter()
    {
        if (m_lstChapter.Count <= 0)
        {
            return;
        }
        for (int i = 1; i <= m_uInitChapterCount; i++)
        {
            // A chapter counts as centered when its world x is within 1 unit of m_fCenterPos; if
            // none matches, the previous chapter number is kept.
            float fX = m_lstChapter[i - 1].transform.position.x;
            if (Mathf.Abs(fX - m_fCenterPos) < 1)
            {
                m_uCurShowChapter = i;
                if (m_uCurShowChapter > m_uInitChapterCount)
                {
                    m_uCurShowChapter = m_uInitChapterCount;
                }
            }
        }
        ShowChapterRule(m_uCurShowChapter);
    }

    /// <summary>
    /// 根据关卡类型显示该关卡
    /// </summary>
    public void SwitchMapType(string sType)
    {
        // The elite type string shows only buttons of the matching field type; any other value
        // shows every button.
        if (sType == "精英")
        {
            ShowDiffLevelBtn();
        }
        else
        {
            ShowCommonLevelBtn();
        }
    }

    /// <summary>
    /// 显示困难关卡
    /// </summary>
    void ShowDiffLevelBtn()
    {
        for (int i = 0; i < m_lstSelectLevelBtn.Count; i++)
        {
            string field_type = m_lstSelectLevelBtn[i].f_sFiledType;
            if (field_type == "困难")
            {
                m_lstSelectLevelBtn[i].IsShow(true);
            }
            else
            {
                m_lstSelectLevelBtn[i].IsShow(false);
            }
        }
    }

    /// <summary>
    /// 显示通常关卡
    /// </summary>
    void ShowCommonLevelBtn()
    {
        for (int i = 0; i < m_lstSelectLevelBtn.Count; i++)
        {
            m_lstSelectLevelBtn[i].IsShow(true);
        }
    }

    /// <summary>
    /// 重置并将已完成关卡锁定
    /// </summary>
    public void ResetLevel()
    {
        m_sCurCompleteLevel = "";
        m_uCompleteLevelCount = 0;
        // Rebuilds with only chapter 1 open and nothing complete, so the first button is unlocked
        // and all later ones locked; the loop below clears stars on every button.
        m_uInitChapterCount = 1;
        m_uCurShowChapter = 1;
        InitLevelWnd();
        SetCompleteState(1);
        ShowCurChapter(m_uCurShowChapter);

        for (int i = 0; i < m_lstSelectLevelBtn.Count; i++)
        {
            m_lstSelectLevelBtn[i].ShowOrHideBg(0);
        }
    }

    public void ChangeChapterByClickBtn(int uChapter)
    {
        ShowCurChapter(uChapter);
        ShowChapterRule(uChapter);
    }

    public void ShiftLevelWnd()
    {
        // Only centers on the newest open chapter; the paging buttons are not set here.
        ShowCurChapter(m_uInitChapterCount);
    }

    /// <summary>
    /// 选关界面的按钮下一章，上一章按钮显示的规则
    /// </summary>
    public void ShowChapterRule(int uChapter)
    {
        m_uCurShowChapter = uChapter;
        // With one open chapter, previous is hidden and next shown. On the newest chapter, next is
        // hidden only if it is also the last configured one, e.g. 4 configured and 4 open.
        if (m_uInitChapterCount == 1)
        {
            _preObj.SetActive(false);
            _nextObj.SetActive(true);
        }
        else
        {
            if (uChapter < m_uInitChapterCount)
            {
                _preObj.SetActive(uChapter == 1 ? false : true);
                _nextObj.SetActive(true);
            }
            else
            {
                if (m_uChapterSum == m_uInitChapterCount)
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
        // Reports the chapter now shown, after the paging buttons are set.
        I_Unity2Dll.MapInfo(m_uCurShowChapter);
    }

    /// <summary>
    /// 显示当前章节的关卡
    /// </summary>
    void ShowCurChapter(int uChapter)
    {
        if (uChapter < 1)
        {
            return;
        }
        // Chapter n is at list index n - 1.
        GameObject goChapter = m_lstChapter[uChapter - 1];
        UICenterOnChild scrUIPanel = NGUITools.FindInParents<UICenterOnChild>(goChapter);
        if (scrUIPanel != null && scrUIPanel.enabled)
        {
            scrUIPanel.CenterOn(goChapter.transform);
        }
    }

    /// <summary>
    /// 设置关卡按钮的状态
    /// </summary>
    void SetCompleteState(int uChapter)
    {
        // Buttons before the completed count are complete, the button at that index is unlocked
        // with a click tip, and later ones are locked. With 3 completed, buttons 0–2 are complete,
        // button 3 is unlocked and buttons 4 onward are locked.
        for (int i = 0; i < m_uInitLevelCount; i++)
        {
            if (i < m_uCompleteLevelCount)
            {
                m_lstSelectLevelBtn[i].CompleteLevel();
            }
            else if (i > m_uCompleteLevelCount)
            {
                m_lstSelectLevelBtn[i].LockedLevel();
            }
            else
            {
                m_lstSelectLevelBtn[i].UnLockedLevel();
                //当前已开启关卡闪烁提示可点击
                GameObject goClickTip = I_Unity2Dll.CreateGameObject("ClickTip");
                goClickTip.transform.parent = m_lstSelectLevelBtn[i].transform;
                // The tip is a child of the button, raised 40 units above its center.
                goClickTip.transform.localPosition = new Vector3(0, 40, 0);
                goClickTip.transform.localScale = Vector3.one;
            }
        }
    }

    public int f_uCurShowChapter
    {
        get { return m_uCurShowChapter; }
    }
    void OnDestroy()
    {
        SCR_Dll2Unity.ReturnFinishLevelEvent -= ReturnFinishLevel;
    }
}
