/*
 * Controls one level button on the level-select map. It shows a locked, unlocked or completed
 * look, opens the level description when clicked while enabled, and can carry a skip-guide marker.
 * The manager sets f_sLevelBtnID and calls InitLevelBtn, which loads the field type, display name
 * and chapter for that ID. The manager then calls one of the three state methods. Star children
 * under the complete mark are shown only for buttons whose field type matches the one checked in
 * ShowOrHideBg.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene;

public class SCR_SelectLevelBtn : MonoBehaviour
{
    public GameObject _goCompleteMark;
    public GameObject _goUnLockMark;
    public GameObject _goLockMark;
    public GameObject _goLabel;
    public string _levelBtnID;
    /// <summary>
    /// 当前关卡标签
    /// </summary>
    UILabel m_labelLevelID;
    GameObject m_goSkipGuideMark;
    int m_uChapter;
    int m_uCompleteState;
    string m_sLevelBtnID;
    /// <summary>
    /// Set by UnLockedLevel and CompleteLevel and cleared by LockedLevel; OnClick does nothing
    /// while it is false.
    /// </summary>
    bool m_bIsEnable;
    string m_sFiledType;

    void Awake()
    {
        m_bIsEnable = false;
        m_sLevelBtnID = _levelBtnID;
        m_labelLevelID = _goLabel.GetComponent<UILabel>();
        // Runs before InitLevelBtn has set the field type, so this call takes the early return in
        // ShowOrHideBg.
        ShowOrHideBg(0);
    }
    public void InitLevelBtn()
    {
        // An empty ID falls back to the ID assigned in the inspector.
        m_sLevelBtnID = m_sLevelBtnID.Length == 0 ? _levelBtnID : m_sLevelBtnID;
        // The field type is looked up with this button's ID.
        m_sFiledType = CSBattleMgr.f_instance.FieldType(m_sLevelBtnID);
        m_labelLevelID.text = I_Unity2Dll.RetFieldShowName(m_sLevelBtnID);
        m_uChapter = I_Unity2Dll.RetChapter(m_sLevelBtnID);
    }

    public void LockedLevel()
    {
        m_bIsEnable = false;
        _goLabel.SetActive(false);
        // Each mark is optional on the prefab and is toggled only when assigned; the three state
        // methods share this pattern.
        if (_goCompleteMark)
        {
            _goCompleteMark.SetActive(false);
        }
        if (_goUnLockMark)
        {
            _goUnLockMark.SetActive(false);
        }
        if (_goLockMark)
        {
            _goLockMark.SetActive(true);
        }
    }

    public void UnLockedLevel()
    {
        m_bIsEnable = true;
        _goLabel.SetActive(true);
        if (_goCompleteMark)
        {
            _goCompleteMark.SetActive(false);
        }
        if (_goUnLockMark)
        {
            _goUnLockMark.SetActive(true);
        }
        if (_goLockMark)
        {
            _goLockMark.SetActive(false);
        }
    }


    public void CompleteLevel()
    {
        m_bIsEnable = true;
        _goLabel.SetActive(false);
        if (_goCompleteMark)
        {
            _goCompleteMark.SetActive(true);
        }
        if (_goUnLockMark)
        {
            _goUnLockMark.SetActive(false);
        }
        if (_goLockMark)
        {
            _goLockMark.SetActive(false);
        }
        // Stars are refreshed only when the account data has an entry for this level; otherwise
        // the star children keep their earlier state.
        if (SCR_AccountDataMgr.f_dicStarInfo.ContainsKey(m_sLevelBtnID))
        {
            int uStarCount = SCR_AccountDataMgr.f_dicStarInfo[m_sLevelBtnID];
            ShowOrHideBg(uStarCount);
        }
    }

    void OnClick()
    {
        if (!m_bIsEnable)
        {
            return;
        }
        // The description window opens only if it is not already showing, but the guide mark is
        // cleared and the guide finished either way.
        if (!SCR_SelectLevelRoot.f_instance._LevelDescWnd.activeSelf)
        {
            I_Unity2Dll.PlaySound("点击界面正确响应");
            SCR_SelectLevelRoot.f_instance.f_sCurField = m_sLevelBtnID;
            // The money label comes from the player's level in CSUserLevelExpCfg, while the
            // experience label depends on this level ID.
            SCR_SelectLevelRoot.f_instance._MoneyLabel.text = CSUserLevelExpCfg.GetData(GameLogic.InitData.CSUserData.f_uLevel).f_uAwardMoney.ToString();
            SCR_SelectLevelRoot.f_instance._ExpLabel.text = I_Unity2Dll.GetLevelRewardExp(m_sLevelBtnID).ToString();
            SCR_SelectLevelRoot.f_instance._LevelDescWnd.SetActive(true);
            I_Unity2Dll.RetFbItemAward(m_sLevelBtnID);
            if (m_goSkipGuideMark)
            {
                Destroy(m_goSkipGuideMark);
            }
        }
        SCR_GuideMgr.DestroyGuideMark();
        SCR_GuideMgr.FinishedGuide();
    }

    public void ShowSkipGuideMark()
    {
        // Each button creates at most one marker, which is destroyed when the button opens the
        // description window.
        if (m_goSkipGuideMark)
        {
            return;
        }
        m_goSkipGuideMark = I_Unity2Dll.CreateGameObject("SkipGuideMark");
        m_goSkipGuideMark.transform.parent = transform;
        m_goSkipGuideMark.transform.localPosition = Vector3.zero;
        m_goSkipGuideMark.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 设置按钮是否显示
    /// </summary>
    public void IsShow(bool bShow = true)
    {
        gameObject.SetActive(bShow);
    }

    /// <summary>
    /// 按星数显示星星
    /// </summary>
    public void ShowOrHideBg(int uStarCount)
    {
        // Only buttons of this field type show stars.
        if (m_sFiledType != "困难")
        {
            return;
        }
        int uAlreadyShowTimes = 0;
        // Shows the first uStarCount children and hides the rest; with 3 children and 2 stars,
        // children 0 and 1 are shown and child 2 is hidden.
        for (int i = 0; i < _goCompleteMark.transform.childCount; ++i)
        {
            if (uAlreadyShowTimes < uStarCount)
            {
                _goCompleteMark.transform.GetChild(i).gameObject.SetActive(true);
                ++uAlreadyShowTimes;
            }
            else
            {
                _goCompleteMark.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    #region 属性
    public string f_sLevelBtnID
    {
        get { return m_sLevelBtnID; }
        set { m_sLevelBtnID = value; }
    }
    public int f_uChapter
    {
        get { return m_uChapter; }
    }
    public int f_uCompleteState
    {
        get { return m_uCompleteState; }
        set { m_uCompleteState = value; }
    }
    public string f_sFiledType
    {
        get { return m_sFiledType; }
    }
    #endregion
}
