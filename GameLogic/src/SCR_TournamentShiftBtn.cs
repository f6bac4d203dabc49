/*
 * Switches the tournament selection screen between normal and elite modes. The two tab buttons
 * call ShowNormalWnd and ShowEliteWnd. Each records the mode in ms_bIsTournametElite and,
 * depending on ms_bIsChapter, shows either the field view or the chapter view of that mode. Each
 * Show method activates one panel pair, hides the other mode's root, and disables the active
 * mode's tab. Init must run before any tab click, because the handlers use the buttons and
 * managers it caches from _goSelectLevel.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene;
using GameLogic.Common.Audio;
using GameLogic.Framework;

public class SCR_TournamentShiftBtn : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one held here.
    /// </summary>
    public static SCR_TournamentShiftBtn ms_instace;

    public GameObject _goNormalBtn;
    public GameObject _goEliteBtn;
    public GameObject _goSelectLevel;
    public GameObject _goTournamentChap;
    public GameObject _goTournamentEliteChap;
    public GameObject _goNormalField;
    public GameObject _goNormalChapter;
    public GameObject _goEliteField;
    public GameObject _goEliteChapter;

    /// <summary>
    /// Static flags for the selected mode and for whether tab clicks open the chapter view instead
    /// of the field view.
    /// </summary>
    public static bool ms_bIsTournametElite = false;
    public static bool ms_bIsChapter = false;
    UIButton m_btnNormal;
    UIButton m_btnElite;
    SCR_TournamentChapMgr m_scrTournamentChapMgr;
    SCR_TournamentEliteChapMgr m_scrTournamentEliteChapMgr;

    public void Init()
    {
        m_btnNormal = _goNormalBtn.GetComponent<UIButton>();
        m_btnElite = _goEliteBtn.GetComponent<UIButton>();
        m_scrTournamentChapMgr = _goSelectLevel.GetComponent<SCR_TournamentChapMgr>();
        m_scrTournamentEliteChapMgr = _goSelectLevel.GetComponent<SCR_TournamentEliteChapMgr>();
    }

    void Awake()
    {
        ms_instace = this;
    }

    void Start()
    {
        UIEventListener.Get(_goNormalBtn).onClick = ShowNormalWnd;
        UIEventListener.Get(_goEliteBtn).onClick = ShowEliteWnd;
    }

    //--显示引导
    void OnEnable()
    {
        // Runs on every enable, so tab visibility follows the current guide state.
        CheckGuideofElitebtn();
    }
    public void CheckGuideofElitebtn()
    {
        // While the guide is active and the elite-mode step is not finished, both tabs are hidden
        // together.
        if (SCR_GuideMgr.m_bGuideState && !GameLogic.Framework.I_Unity2Dll.CheckFinished("精英本"))
        {
            _goEliteBtn.SetActive(false);
            _goNormalBtn.SetActive(false);
        }
        else
        {
            _goEliteBtn.SetActive(true);
            _goNormalBtn.SetActive(true);
        }
    }
    public void ShowElitebtn()
    {
        _goEliteBtn.SetActive(true);
        _goNormalBtn.SetActive(true);
    }

    public void ShowNormalWnd(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        ms_bIsTournametElite = false;
        if(ms_bIsChapter)
        {
            ShowNormalChapter();
        }
        else
        {
            // Field info is set up only on the first normal-field open, and stays set while
            // f_bNormalFieldInit remains true.
            if (!m_scrTournamentChapMgr.f_bNormalFieldInit)
            {
                m_scrTournamentChapMgr.f_bNormalFieldInit = true;
                m_scrTournamentChapMgr.SetFieldInfo(-1, false);
            }
            ShowNormalField(3);
        }
    }
    void ShowEliteWnd(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        ms_bIsTournametElite = true;
        if (ms_bIsChapter)
        {
            ShowEliteChapter();
        }
        else
        {
            ShowEliteField();
        }
    }
    public void ShowNormalField(int uFrom = 3)//1章节按钮打开章节界面 3 章节返回按钮打开选择界面
    {
        m_scrTournamentChapMgr.ShowChapterWnd(uFrom);
        ms_bIsTournametElite = false;
        // A uFrom of 1 shows the chapter panel, and any other value shows the field panel. The
        // same value is passed to ShowChapterWnd.
        _goNormalField.SetActive(uFrom == 1 ? false : true);
        _goNormalChapter.SetActive(uFrom == 1 ? true : false);
        _goTournamentChap.SetActive(true);
        _goTournamentEliteChap.SetActive(false);
        m_scrTournamentChapMgr.SetFightBtnAni();
        m_scrTournamentChapMgr.SetPageBtnState();
        m_scrTournamentChapMgr.ShiftMap();
        // Disabling the current tab leaves only the other mode's tab clickable.
        m_btnNormal.isEnabled = false;
        m_btnElite.isEnabled = true;
    }
    public void ShowEliteField()
    {
        // During the elite guide step, the guide mark is replaced by the elite fight wireframe.
        if (SCR_GuideMgr.m_sCurGuide == "精英本")
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_TournamentEliteChapMgr.f_instance.CreateFightWireFrame();
        }
        ms_bIsTournametElite = true;
        _goEliteField.SetActive(true);
        _goEliteChapter.SetActive(false);
        _goTournamentChap.SetActive(false);
        _goTournamentEliteChap.SetActive(true);
        m_scrTournamentEliteChapMgr.SetFightBtnAni();
        m_scrTournamentEliteChapMgr.SetPageBtnState();
        m_scrTournamentEliteChapMgr.ShiftMap();
        m_btnNormal.isEnabled = true;
        m_btnElite.isEnabled = false;
    }
    public void ShowNormalChapter(GameObject go = null)
    {
        // Unlike ShowNormalField, this calls no manager refresh and does not change
        // ms_bIsTournametElite.
        _goNormalField.SetActive(false);
        _goNormalChapter.SetActive(true);
        _goTournamentChap.SetActive(true);
        _goTournamentEliteChap.SetActive(false);
        m_btnNormal.isEnabled = false;
        m_btnElite.isEnabled = true;
    }
    void ShowEliteChapter(GameObject go = null)
    {
        // During the elite guide step, the mark is replaced by the chapter-selection wireframe for
        // index 1.
        if (SCR_GuideMgr.m_sCurGuide == "精英本")
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_TournamentEliteChapMgr.f_instance.CreateSelectChapterWireFrame(1);//精英本
        }
        _goEliteField.SetActive(false);
        _goEliteChapter.SetActive(true);
        _goTournamentChap.SetActive(false);
        _goTournamentEliteChap.SetActive(true);
        m_btnNormal.isEnabled = true;
        m_btnElite.isEnabled = false;
    }
}
