/*
 * Drives one level button in a normal tournament chapter. InitTournamentLevelBtn builds the level
 * ID from the chapter and index, then sets the locked, unlocked or complete state from the
 * completed count. Stars are drawn from saved star data. A qualifying finished level plays its
 * stars one at a time through Invoke. It then records itself as last complete and asks
 * SCR_TournamentChapMgr to light the next button. Clicking an enabled button loads the field info,
 * flies out the enemy icons and moves the chosen mark through the manager.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Scene;
using GameLogic.Common;
using GameLogic.Map;
using GameLogic.Framework;

public class SCR_TournamentLevelBtn : MonoBehaviour
{
    public GameObject _goChild = null;                          // 整个关卡按钮对象
    public GameObject _goStar = null;                           // 星星容器
    public GameObject[] _arrStar = null;                        // 星星数组
    public UISprite[] _arrSpStarGrey = null;                    // 星星灰色数组
    public GameObject _goFieldBtn = null;                       // 战场按钮
    public UILabel _labelFieldDesc = null;                      // 战场段落表达
    public GameObject _goChoosedMark = null;                    // 被选择标记
    public GameObject _goComplete = null;                       // 战场已完成

    public GameObject _goActionOpenTip = null;                  // 活动开启提示

    /// <summary>
    /// Supplied in InitTournamentLevelBtn; clicks, SetChoosedMark and the star chain all call into
    /// it, so init must run first.
    /// </summary>
    private SCR_TournamentChapMgr m_scrTouranmentChapMgr = null;    // TounramentChap管理器
    private GameObject m_goSkipGuideMark = null;                // 跳过指引标记

    /// <summary>
    /// For example, chapter 2 index 3 gives "普通2_3", the same key form SCR_SelectChapterBtn uses
    /// for star counts.
    /// </summary>
    private string m_sLevelBtnID;                               // 按钮战场ID
    private string m_sPreFieldID;                               // 上一个战场ID
    private int m_uFieldIndex;                                  // 关卡索引
    private int m_uStarNum;                                     // 星星个数
    /// <summary>
    /// Index of the star currently animating in the one-by-one display.
    /// </summary>
    private int m_uStarCount;                                   // 星星计数
    private int m_uLevelCount;                                  // 关卡总数
    private bool m_bIsEnable;                                   // 是否可操作
    private bool m_bIsSkip;                                     // 是否跳关

    // 本身初始化
    private void Awake()
	{
        m_uStarCount = 0;
        m_bIsEnable = false;
        m_bIsSkip = false;
	}

    private void Start()
    {
        UIEventListener.Get(_goFieldBtn).onClick = ClickFieldBtn;
    }

    // 显示跳过指引标记
    public void ShowSkipGuideMark()
    {
        // Only one mark is kept; calls made while it exists are ignored.
        if (m_goSkipGuideMark)
        {
            return;
        }
        m_goSkipGuideMark = I_Unity2Dll.CreateGameObject("SkipGuideMark");
        m_goSkipGuideMark.transform.parent = _goFieldBtn.transform;
        m_goSkipGuideMark.transform.localPosition = new Vector3(0f, 50f, 0f);
        m_goSkipGuideMark.transform.localScale = Vector3.one;
        // Besides the mark, the button loads its field info and takes the chosen mark.
        CSTournamentChap.GetTournamentFieldInfo(m_sLevelBtnID, m_bIsEnable);
        SetChoosedMark();
    }

    // 销毁跳过指引标记
    public void DestroySkipGuideMark()
    {
        if (m_goSkipGuideMark)
        {
            Destroy(m_goSkipGuideMark);
        }
    }

    // 初始化战场关卡信息
    public void InitTournamentLevelBtn(SCR_TournamentChapMgr scrTouranmentChapMgr,
        int uChapter, int uFieldIndex, int uCompleteCount, int uLevelCount, bool bIsSkip)
    {
        _goChild.SetActive(true);
        _goStar.SetActive(false);
        _goChoosedMark.SetActive(false);

        m_bIsSkip = bIsSkip;
        m_uLevelCount = uLevelCount;
        m_uFieldIndex = uFieldIndex;
        m_scrTouranmentChapMgr = scrTouranmentChapMgr;
        m_sLevelBtnID = "普通" + uChapter.ToString() + "_" + uFieldIndex.ToString();
        // The previous field ID feeds the locked-click message and the unlocked selection check.
        m_sPreFieldID = CSBattlefieldSceneCfg.GetPreFieldID(m_sLevelBtnID);
        SetButtonState();

        // With 3 levels completed, indices 1 to 3 are complete, index 4 is unlocked and indices 5
        // and up are locked.
        if (uFieldIndex <= uCompleteCount)
        {
            // 完成状态
            SetComplete();
            // When every level is done and there is no skip, only the final level takes the chosen
            // mark. For example, with 5 of 5 complete, only index 5.
            if (!m_bIsSkip && uLevelCount == uCompleteCount && uCompleteCount == uFieldIndex)
            {
                CSTournamentChap.GetTournamentFieldInfo(m_sLevelBtnID, m_bIsEnable);
                SetChoosedMark();
            }
        }
        else if (uFieldIndex == uCompleteCount + 1)
        {
            // 未完未锁状态
            SetUnLocked();
        }
        else
        {
            // 锁定状态
            SetLocked();
        }
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    private void SetButtonState()
    {
        _labelFieldDesc.text = CSBattlefieldSceneCfg.GetData(m_sLevelBtnID).f_sFieldName;

        // 星星显示
        string sChapterBoss = CSTournamentChapCfg.GetData(m_sLevelBtnID).f_sChapterBoss;
        string sTemp;
        // All three stars get the same sprite pair, chosen by the boss type: one pair each for the
        // two boss values, and plain stars otherwise.
        for (int i = 0; i < 3; i++)
        {
            switch (sChapterBoss)
            {
                case "大":
                    _arrSpStarGrey[i].spriteName = "冠军未打";
                    _arrStar[i].GetComponent<UISprite>().spriteName = "冠军已打";
                    break;
                case "小":
                    _arrSpStarGrey[i].spriteName = "冠军未打";
                    _arrStar[i].GetComponent<UISprite>().spriteName = "银冠";
                    break;
                default:
                    _arrSpStarGrey[i].spriteName = "主线星星灰";
                    _arrStar[i].GetComponent<UISprite>().spriteName = "主线星星";
                    break;
            }
        }

        // 活动开启提示
        sTemp = CSActionOpenFieldShowCfg.GetActionOpenDesc(m_sLevelBtnID);
        // A null description hides the tip; otherwise the label shows it.
        if (sTemp == null)
        {
            _goActionOpenTip.SetActive(false);
        }
        else
        {
            _goActionOpenTip.GetComponent<UILabel>().text = sTemp;
        }
    }

    /// <summary>
    /// 选择关卡按钮
    /// </summary>
    /// <param name="go">GameObject</param>
    public void ClickFieldBtn(GameObject go = null)
    {
        // 先完成每章的任务，才能算是该战场开启
        if (!m_bIsEnable)
        {
            // The locked message names the previous field, which must be won first.
            string sMsg = "要先获得 " + CSBattlefieldSceneCfg.GetData(m_sPreFieldID).f_sFieldName + " 赛胜利！";
            CSAudioMgr.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero);
        }
        else
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            // Field info is loaded before the manager flies out the enemies and moves the chosen
            // mark; any skip-guide mark is then removed.
            CSTournamentChap.GetTournamentFieldInfo(m_sLevelBtnID, m_bIsEnable);
            m_scrTouranmentChapMgr.EnemyIconFlyOut(m_uFieldIndex);
            m_scrTouranmentChapMgr.ChoosedMark(m_uFieldIndex);
            DestroySkipGuideMark();
        }
    }

    /// <summary>
    /// 删除被选中标记
    /// </summary>
    public void DeleteChoosedMark()
    {
        _goChoosedMark.SetActive(false);
    }

    /// <summary>
    /// 设置被选中标记
    /// </summary>
    public void SetChoosedMark()
    {
        _goChoosedMark.SetActive(true);
        // Stores this index in the manager's f_uPreChoosedIndex.
        m_scrTouranmentChapMgr.f_uPreChoosedIndex = m_uFieldIndex;
    }

    /// <summary>
    /// 设置关卡按钮完成情况
    /// </summary>
    private void SetLocked()
    {
        m_bIsEnable = false;
        _goComplete.SetActive(false);
    }

    /// <summary>
    /// 设置关卡按钮完成情况
    /// </summary>
    private void SetUnLocked()
    {
        m_bIsEnable = true;
        _goComplete.SetActive(true);

        // 区分跳关情况的关卡按钮选中
        if (!m_bIsSkip)
        {
            // Without a skip, the unlocked button takes the chosen mark in three cases: the
            // previous field is recorded as last complete, it is the first level, or elite mode is
            // on.
            if (CSTournamentChap.CheckLastComplete(m_sPreFieldID) || m_uFieldIndex == 1 || SCR_TournamentShiftBtn.ms_bIsTournametElite)
            {
                SetChoosedMark();
            }
        }

        // Field info is loaded for every unlocked button, skip or not.
        CSTournamentChap.GetTournamentFieldInfo(m_sLevelBtnID, m_bIsEnable);
    }

    /// <summary>
    /// 设置关卡按钮完成情况
    /// </summary>
    private void SetComplete()
    {
        m_bIsEnable = true;
        _goComplete.SetActive(true);
        SetCompleteStar();
    }

    /// <summary>
    /// 设置已完成时的星星星级（特别是一章中的最后一个一般战场）
    /// </summary>
    private void SetCompleteStar()
    {
        if (SCR_AccountDataMgr.f_dicStarInfo.ContainsKey(m_sLevelBtnID))
        {
            int uStarNum = SCR_AccountDataMgr.f_dicStarInfo[m_sLevelBtnID];

            // 增加“跳关情况”、“初次解锁强敌候选显示”的情况判断
            if (!m_bIsSkip
                && CSTournamentChap.RetIsLastAntiField(m_sLevelBtnID)
                && !CSTournamentChap.CheckLastComplete(m_sLevelBtnID)
                && m_uFieldIndex < m_uLevelCount && !SCR_TournamentShiftBtn.ms_bIsTournametElite)
            {
                ShowCompleteStarEffect(uStarNum);
            }
            else
            {
                ShowCompleteStar(uStarNum);
            }
        }
    }

    /// <summary>
    /// 一个个地显示星星
    /// </summary>
    /// <param name="uStarNum">星星数</param>
    private void ShowCompleteStarEffect(int uStarNum)
    {
        m_uStarNum = uStarNum;
        m_uStarCount = 0;
        _goStar.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            _arrStar[i].SetActive(false);
        }
        if (m_uStarNum == 0)
        {
            // Zero stars skip the animation but still run the same save-and-light-next steps.
            Invoke("NoStar", 0f);
        }
        else
        {
            if (m_uStarCount < m_uStarNum)
            {
                _arrStar[m_uStarCount].SetActive(true);
                Animation ani = _arrStar[m_uStarCount].GetComponent<Animation>();
                float fWaitTime = ani["BobUp"].clip.length;
                ani.Play("BobUp");
                // The first star plays now, and ShowNextStar then repeats every clip length. With
                // 2 stars, star 1 appears after one clip; on the next tick the count reaches 2 and
                // the chain ends.
                InvokeRepeating("ShowNextStar", fWaitTime, fWaitTime);
            }
        }
    }

    // 没有星星
    private void NoStar()
    {
        CSTournamentChap.SaveLastComplete(m_sLevelBtnID);
        m_scrTouranmentChapMgr.LightUpNextBtn(m_uFieldIndex);
    }

    //显示下一个星星
    private void ShowNextStar()
    {
        m_uStarCount++;
        if (m_uStarCount < m_uStarNum)
        {
            _arrStar[m_uStarCount].SetActive(true);
            _arrStar[m_uStarCount].GetComponent<Animation>().Play("BobUp");
        }
        else
        {
            // The repeat is cancelled before the level is saved as last complete and the next
            // button is lit.
            CancelInvoke("ShowNextStar");
            CSTournamentChap.SaveLastComplete(m_sLevelBtnID);
            m_scrTouranmentChapMgr.LightUpNextBtn(m_uFieldIndex);
        }
    }

    /// <summary>
    /// 一起显示星星
    /// </summary>
    /// <param name="uStarNum">星星数</param>
    private void ShowCompleteStar(int uStarNum)
    {
        _goStar.SetActive(true);
        // The first uStarNum stars are switched on and the rest off, so 2 gives on, on, off.
        for (int i = 0; i < uStarNum; i++)
        {
            _arrStar[i].SetActive(true);
        }
        for (int i = uStarNum; i < 3; i++)
        {
            _arrStar[i].SetActive(false);
        }
    }

    /// <summary>
    /// 属性f_sLevelBtnID
    /// </summary>
    public string f_sLevelBtnID
    {
        get
        {
            return m_sLevelBtnID;
        }
    }
}
