/*
 * Sets up and handles one chapter button on the tournament chapter screen, for normal or elite
 * chapters. InitChapBtnInfo must run first. It stores the chapter ID, the elite flag and whether
 * the chapter is unlocked, fills in the name and icon, and draws the star or completion display. A
 * click either warns that the chapter is locked or passes the chapter to the normal or elite
 * chapter manager to switch maps. Either way, the click then refreshes the tech button if one
 * exists and advances the current guide step.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.Scene;

public class SCR_SelectChapterBtn : MonoBehaviour
{
    public GameObject _goNormalAccount = null;              //普通统计
    public GameObject _goEliteAccount = null;               //精英统计
    public GameObject _goEliteComplete = null;              //精英统计完成                        
    public GameObject _goLock = null;                       //是否锁住
    public GameObject _goTrophy = null;                     //成就
    public GameObject _goSelected = null;                   //是否被选中
    public UISprite _chapIcon = null;                       //章级彩色Logo
    public UILabel _chapName = null;                        //章级名称
    public UILabel _starCount = null;                       //章级星星总数统计
    public UILabel _chapter = null;                         //章级

    private int m_uChapterID;                               //章级ID
    private bool m_bIsEnable;                               //是否可操作
    /// <summary>
    /// Chooses the elite manager and the elite completion display instead of the normal ones; set
    /// in InitChapBtnInfo.
    /// </summary>
    private bool m_bIsElite;

    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = SelectChapter;
    }

	// use for guide
	public void SetSelectedMark() {
		_goSelected.SetActive(true);
	}

    /// <summary>
    /// Returns the unlock clip length so the caller can wait for it; the spawned effect destroys
    /// itself after that time.
    /// </summary>
    public float ShowUnlockChapAni()
    {
        I_Unity2Dll.PlaySound("开锁");
        GameObject goUnlockAni = I_Unity2Dll.CreateGameObject("ChapterLockAni");
        goUnlockAni.transform.parent = transform;
        goUnlockAni.transform.localPosition = Vector3.zero;
        goUnlockAni.transform.localScale = Vector3.one;

        float fLength = goUnlockAni.GetComponent<Animation>()["MapUnLock_Ani"].clip.length;
        Destroy(goUnlockAni, fLength);
        return fLength;
    }

    #region 选择显示地图信息

    /// <summary>
    /// 选择章级
    /// </summary>
    /// <param name="go">GameObject</param>
    private void SelectChapter(GameObject go)
    {
        // 先完成每章的任务，才能算是该战场开启
        if (!m_bIsEnable)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel("本章尚未解锁", Vector3.zero);
        }
        else
        {
            CSAudioMgr.PlaySound("点击界面正确响应");

            if (m_bIsElite)
            {
                SCR_TournamentEliteChapMgr.f_instance.SetFieldInfo(m_uChapterID, false);
                SCR_TournamentEliteChapMgr.f_instance.ShiftMap();
            }
            else
            {
                // The normal path calls InitFieldInfo before SetFieldInfo; the elite path only
                // sets field info.
                SCR_TournamentChapMgr.f_instance.InitFieldInfo(m_uChapterID);
                SCR_TournamentChapMgr.f_instance.SetFieldInfo(m_uChapterID, false);
                SCR_TournamentChapMgr.f_instance.ShiftMap();
            }
        }

        // Runs after both locked and unlocked clicks, as does ChapterGuide.
        if (SCR_OpenTechBtn.f_instance != null)
        {
            SCR_OpenTechBtn.f_instance.Refresh();
        }

        ChapterGuide();
    }

    /// <summary>
    /// 章节和关卡选择指引
    /// </summary>
    private void ChapterGuide()
    {
        // Every named guide removes its mark first. The first-chapter guide completes and raises
        // the select-level event. The elite guide creates the fight wire frame. The 2_1 guide
        // finishes and hands over to the hero-button check. Any other guide only raises the event.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "选择第一章":
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    SCR_GuideMgr.CanFinishGuide();
                    SCR_GuideMgr.TriggerEvent("选关界面");
                }
                break;
            case "精英本":
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    SCR_TournamentEliteChapMgr.f_instance.CreateFightWireFrame();
                }
                break;
            case "普通2_1":
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    SCR_GuideMgr.CanFinishGuide();
                    SCR_GuideMgr.FinishedGuide();
                    SCR_ShiftBtn.ms_instance.CheckGuideOfHeroBtn();
                }
                break;
            default:
                SCR_GuideMgr.TriggerEvent("选关界面");
                break;
        }
    }

    #endregion

    #region 章级信息

    /// <summary>
    /// 获取各章级收集星级情况
    /// </summary>
    /// <param name="uChapterID"></param>
    private void ChapStarCount(int uChapterID, int uCurChaper, bool bIsElite)
    {
        if (m_bIsElite)
        {
            // An elite chapter counts as complete when it comes before the current chapter, or
            // when the current chapter equals the total. For example, with 5 chapters and current
            // 5, every elite button shows complete.
            bool bIsComplete = uChapterID < uCurChaper || uCurChaper == CSTournamentEliteMapCfg.RetChapterSum();
            _goNormalAccount.SetActive(false);
            _goEliteAccount.SetActive(true);
            _goEliteComplete.SetActive(bIsComplete);
            return;
        }
        int uFieldCount = m_bIsElite ? CSTournamentEliteMapCfg.GetData(uChapterID).f_uChapterLevelCount : CSTournamentMapCfg.GetData(uChapterID).f_uChapterLevelCount;
        // Each level holds up to three stars, so a chapter of 4 levels totals 12.
        int uTotalStarNum = uFieldCount * 3;        // 一章有多少颗星星
        int uCurStarNum = 0;                        // 获得了多少颗星星
        string sFieldID;
        string sChapInfo = m_bIsElite ? "竞技精英" : "普通";

        // 统计该章节所有关卡的星星数
        for (int i = 1; i <= uFieldCount; i++)
        {
            // The key is the prefix, then the chapter, an underscore and the level number: chapter
            // 2 level 3 ends in "2_3". Levels with no saved entry add zero.
            sFieldID = sChapInfo + uChapterID.ToString() + "_" + i;
            if (SCR_AccountDataMgr.f_dicStarInfo.ContainsKey(sFieldID))
            {
                uCurStarNum += SCR_AccountDataMgr.f_dicStarInfo[sFieldID];
            }
        }
        _goNormalAccount.SetActive(true);
        _goEliteAccount.SetActive(false);
        _starCount.text = uCurStarNum + "/" + uTotalStarNum;
        // The trophy shows only when every possible star is collected.
        _goTrophy.SetActive((uCurStarNum == uTotalStarNum) ? true : false);
    }
    #endregion

    #region 初始化章级按钮信息
    /// <summary>
    /// 章级按钮初始化
    /// </summary>
    /// <param name="uChapterID"></param>
    public void InitChapBtnInfo(int uChapterID, int uCurChaper, bool bIsElite)
    {
        m_bIsElite = bIsElite;
        m_uChapterID = uChapterID;
        // Chapters up to and including the current one are enabled. With current chapter 3,
        // chapters 1 to 3 open and chapter 4 stays locked.
        m_bIsEnable = uChapterID > uCurChaper ? false : true;
        // This prefix is passed to the name and icon lookups.
        string sChapInfo = m_bIsElite ? "TourElite" : "Tournament";

        // 更新章级信息
        _chapter.text = uChapterID.ToString();
        _chapName.text = I_Unity2Dll.RetChapterName(uChapterID, sChapInfo);
        _chapIcon.spriteName = I_Unity2Dll.RetChapterColorIcon(uChapterID, sChapInfo);

        // 场景状态判断
        _goLock.SetActive(!m_bIsEnable);
        // Each init clears the selection; SetSelectedMark turns it back on for the guide.
        _goSelected.SetActive(false);
        ChapStarCount(uChapterID, uCurChaper, bIsElite);
    }
    #endregion

	// this function not used any more ...
    private void DoCommunication()
    {
        I_Unity2Dll.ShowCommunicationWnd(SCR_GuideMgr.m_sCurGuide);
    }
}
