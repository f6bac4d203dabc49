/*
 * Mirrors SCR_NextChapterBtn but steps back one chapter. The same static flags choose among the
 * two tournament managers and SCR_SelectLevelMgr, and all of them are fetched from _goSelectLevel
 * in Start.
 */
using UnityEngine;

public class SCR_PreChapterBtn : MonoBehaviour 
{
    public GameObject _goSelectLevel;

    private SCR_SelectLevelMgr m_scrSelectLevelMgr;
    private SCR_SelectAntiLevelMgr m_scrSelectAntiLevelMgr;
    private SCR_TournamentChapMgr m_scrTournamentChapMgr;
    private SCR_TournamentEliteChapMgr m_scrTournamentEliteChapMgr;
    private int m_uChapter;

	void Start () 
	{
        m_scrSelectLevelMgr = _goSelectLevel.GetComponent<SCR_SelectLevelMgr>();
        m_scrSelectAntiLevelMgr = _goSelectLevel.GetComponent<SCR_SelectAntiLevelMgr>();
        m_scrTournamentChapMgr = _goSelectLevel.GetComponent<SCR_TournamentChapMgr>();
        m_scrTournamentEliteChapMgr = _goSelectLevel.GetComponent<SCR_TournamentEliteChapMgr>();
	}

    void OnClick()
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");

        if (SCR_ShiftBtn.ms_bIsMainline)
        {
            if (SCR_TournamentShiftBtn.ms_bIsTournametElite)
            {
                // For example, if chapter 3 is shown, chapter 2 is requested.
                m_uChapter = m_scrTournamentEliteChapMgr.f_uCurShowChapter - 1;
                m_scrTournamentEliteChapMgr.ChangeChapterByClickBtn(m_uChapter);
            }
            else
            {
                m_uChapter = m_scrTournamentChapMgr.f_uCurShowChapter - 1;
                m_scrTournamentChapMgr.ChangeChapterByClickBtn(m_uChapter);
            }
        }
        else
        {    
            m_uChapter = m_scrSelectLevelMgr.f_uCurShowChapter - 1;
            m_scrSelectLevelMgr.ChangeChapterByClickBtn(m_uChapter);
        }
    }
}
