/*
 * Decides which level-select view is visible: elite levels, tournament normal or tournament elite.
 * It also keeps static mode flags that other scripts read, such as ms_bIsMainline for the chapter
 * buttons. Awake publishes the singleton, resets the skip flags, fetches the chapter managers from
 * _goSelectLevel and initialises the tournament shift button. RetLevelSceneType and
 * RetComplexChapInfo route a mode string or a level name to one of three private Show methods.
 * RetComplexChapInfo also records jump context and hides the chapter bars first.
 * SweepAnimantionEnd routes sweep results to the matching manager using the same name tests.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_ShiftBtn : MonoBehaviour
{
    /// <summary>
    /// True while a tournament view is shown and false for the elite-level view. The chapter
    /// buttons read it to pick a manager.
    /// </summary>
    public static bool ms_bIsMainline;
    /// <summary>
    /// Set to true only in RetComplexChapInfo and reset in Awake.
    /// </summary>
    public static bool ms_bIsSkip;
    public static bool ms_bFromHeroMain;
    public static string ms_sSkipHeroName;
    public GameObject _goAboveChap;
    public GameObject _goBelowChap;
    public GameObject _goHeroBtn;
    public GameObject _goTechEnterBtn;
    public GameObject _goSelectLevel;
    public GameObject _goNormalLevelWnd;
    public GameObject _goTournamentWnd;
    public GameObject _goTournamentEliteWnd;
    public GameObject _goMapDesc;
    public GameObject _goPage;
    public GameObject _goExitBtn;
    public GameObject _goTournamentShiftBtn;

    public static SCR_ShiftBtn ms_instance;

    SCR_TournamentShiftBtn m_scrTournamentShiftBtn;
    private SCR_SelectLevelMgr m_scrSelectLevelMgr;
    private SCR_SelectAntiLevelMgr m_scrSelectAntiLevelMgr;
    private SCR_TournamentChapMgr m_scrTournamentChapMgr;
    private SCR_TournamentEliteChapMgr m_scrTournamentEliteChapMgr;

    public void InitSelectLevelScene()
    {
        GameLogic.Framework.I_Unity2Dll.GetFinishLevel("Init");
    }

    void Awake()
    {
        ms_instance = this;
        ms_bIsSkip = false;
        ms_bFromHeroMain = false;
        m_scrSelectLevelMgr = _goSelectLevel.GetComponent<SCR_SelectLevelMgr>();
        m_scrSelectAntiLevelMgr = _goSelectLevel.GetComponent<SCR_SelectAntiLevelMgr>();
        m_scrTournamentChapMgr = _goSelectLevel.GetComponent<SCR_TournamentChapMgr>();
		m_scrTournamentEliteChapMgr = _goSelectLevel.GetComponent<SCR_TournamentEliteChapMgr>();
        m_scrTournamentShiftBtn = _goTournamentShiftBtn.GetComponent<SCR_TournamentShiftBtn>();
        m_scrTournamentShiftBtn.Init();
    }

    void OnEnable()
    {
        CheckGuideOfHeroBtn();
        CheckTechEnterBtn();
    }

    private void CheckTechEnterBtn()
    {
        // The button is hidden only while the guide is active and step "星星商店1" is unfinished.
        // ShowTechEnterBtn can force it back on.
        if (SCR_GuideMgr.m_bGuideState && !GameLogic.Framework.I_Unity2Dll.CheckFinished("星星商店1"))
        {
            _goTechEnterBtn.SetActive(false);
        }
        else
        {
            _goTechEnterBtn.SetActive(true);
        }
    }

    public void ShowTechEnterBtn()
    {
        _goTechEnterBtn.SetActive(true);
    }

    public void CheckGuideOfHeroBtn()
    {
        // Same rule as the tech button, applied to the hero button with step "穿装备".
        if (SCR_GuideMgr.m_bGuideState && !GameLogic.Framework.I_Unity2Dll.CheckFinished("穿装备"))
        {
            _goHeroBtn.SetActive(false);
        }
        else
        {
            _goHeroBtn.SetActive(true);
        }
    }

    public void RetLevelSceneType(string sFbType, int uFrom)
    {
        CheckGuideOfHeroBtn();
        // Any other string only refreshes the hero button and leaves the view as it is.
        switch (sFbType)
        {
            case "主线普通":
                {
                    // Forwards uFrom; other callers get the default of 3.
                    ShowTournamentNormal(uFrom);
                }
                break;
            case "主线精英":
                {
                    ShowTournamentElite();
                }
                break;
            case "精英":
                {
                    ShowEliteLevel();
                }
                break;
        }
    }

    public void RetComplexChapInfo(int uChapter, string sFbName, bool bFromHeroMain, string sHeroName
         , string sEquipName, int uNeedItemCount)
    {
        ms_bIsSkip = true;
        ms_bFromHeroMain = bFromHeroMain;
        ms_sSkipHeroName = sHeroName;

        ShowOrHideFuncBtn(false);
        // Order matters here. Names containing "普通" go to the tournament normal manager. "竞技精英"
        // must be tested before "精英" because every name containing it also contains "精英". A name
        // that matches none only sets the flags and hides the chapter bars.
        if (sFbName.Contains("普通"))
        {
            m_scrTournamentChapMgr.RetComplexChapInfo(uChapter, sFbName, sEquipName, uNeedItemCount);
            // Called without uFrom, so the default of 3 reaches ShowNormalField.
            ShowTournamentNormal();
        }
        else if (sFbName.Contains("竞技精英"))
        {
            m_scrTournamentEliteChapMgr.RetComplexChapInfo(uChapter, sFbName, sEquipName, uNeedItemCount);
            ShowTournamentElite();
        }
        else if (sFbName.Contains("精英"))
        {
            m_scrSelectLevelMgr.RetComplexChapInfo(uChapter, sFbName, sEquipName, uNeedItemCount);
            ShowEliteLevel();
        }
    }

    public void ShowOrHideFuncBtn(bool bShow)
    {
        _goAboveChap.SetActive(bShow);
        _goBelowChap.SetActive(bShow);
    }

    public void SweepAnimantionEnd(string sFbName, Dictionary<string, int> dicAwardItem)
    {
        // Uses the same test order as RetComplexChapInfo. A name that matches none is ignored.
        if (sFbName.Contains("普通"))
        {
            m_scrTournamentChapMgr.SweepAnimantionEnd(dicAwardItem);
        }
        else if (sFbName.Contains("竞技精英"))
        {
            m_scrTournamentEliteChapMgr.SweepAnimantionEnd(dicAwardItem);
        }
        else if (sFbName.Contains("精英"))
        {
            m_scrSelectLevelMgr.SweepAnimantionEnd(dicAwardItem);
        }
    }

    private void ShowEliteLevel()
    {
        ms_bIsMainline = false;
        _goPage.SetActive(true);
        _goExitBtn.SetActive(true);
        _goMapDesc.SetActive(true);
        _goNormalLevelWnd.SetActive(true);
        // The elite view hides every tournament window. The tournament views hide
        // _goNormalLevelWnd and let the shift button choose what to show.
        _goTournamentShiftBtn.SetActive(false);
        _goTournamentWnd.SetActive(false);
        _goTournamentEliteWnd.SetActive(false);
    }
    
    private void ShowTournamentNormal(int uFrom = 3)
    {
        ms_bIsMainline = true;
        _goPage.SetActive(true);
        _goExitBtn.SetActive(false);
        _goMapDesc.SetActive(false); 
        _goNormalLevelWnd.SetActive(false);
        _goTournamentShiftBtn.SetActive(true);        
        m_scrTournamentShiftBtn.ShowNormalField(uFrom);
    }
    
    private void ShowTournamentElite()
    {
        ms_bIsMainline = true;
        // Only the elite tournament path clears SCR_TournamentShiftBtn.ms_bIsChapter.
        SCR_TournamentShiftBtn.ms_bIsChapter = false;
        _goPage.SetActive(true);
        _goExitBtn.SetActive(false);
        _goMapDesc.SetActive(false);
        _goNormalLevelWnd.SetActive(false);
        _goTournamentShiftBtn.SetActive(true);        
        m_scrTournamentShiftBtn.ShowEliteField();
    }

    public static SCR_ShiftBtn f_instance
    {
        get { return ms_instance; }
    }
}
