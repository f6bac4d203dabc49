/*
 * Drives one item in the fort tech list. A caller sets f_sTechName and then calls Init, which
 * looks up the icon, tips, cost and study time through I_Unity2Dll and chooses a locked,
 * available, studying or finished look. A click on _study pays the magic, asks the shared
 * SCR_FortLevelTechMgr for a progress bar and starts a one-second label countdown. TechStuied
 * applies the result for the tech's name and records it in the manager's f_dicStudiedTech. Update
 * fades the item's sprite through the manager whenever f_bIsGradual is set, so Init must run first
 * to fill the manager and sprite references.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using GameLogic.Scene;
using GameLogic.Framework;


public class SCR_FortTechItem : MonoBehaviour
{

    public UISprite _baseSprite;
    public UISprite _planSprite;
    public UILabel _techName;
    public UILabel _techLevel;
    public UILabel _countdownLebel;
    public UISprite _techIcon;
    public UILabel _consumeLabel;
    public GameObject _study;

    public GameObject _finishSprite;
    public GameObject _lockSprite;

    public GameObject _showTips;

    /// <summary>
    /// Taken from SCR_FortLevelTechMgr.ms_instance in Init. It holds the studied-tech dictionary,
    /// the magic total checked by StudyTech and the fade step used by Update.
    /// </summary>
    private SCR_FortLevelTechMgr m_csFortLevelTechMgr;
    private int m_uIndex;
    private string m_sTechName;
    private string m_sIconName;
    private int m_uConsumeMP;
    /// <summary>
    /// Set true when a study starts. Only the economy branch of TechStuied below the max level sets
    /// it back to false, so the other techs stay in the studying state after they finish.
    /// </summary>
    private bool m_bIsStuding;
    /// <summary>
    /// The fraction of the progress bar filled per second, handed to CreateBarAddToGrid.
    /// </summary>
    private float m_fStudySpeed;
    private float m_fStartTime;
    private int m_uTechLevel;
    /// <summary>
    /// Seconds left on the countdown label. It is reloaded from GetStudyTechCD on each study.
    /// </summary>
    private int m_uTime;
    /// <summary>
    /// Item height from Start, used as the offset for the low-magic bubble and for placing the tips
    /// 20 units higher.
    /// </summary>
    private float m_fHeight;
    private float m_fWidth;
    private GameObject m_tipsObj;
    private string m_sTips;
    private bool m_bIsGradual;
    private bool m_bShowOrHide;
    private UISprite m_gameObjectUISprite;



    void Start()
    {
        // Handlers are added with +=, and nothing here removes them.
        UIEventListener.Get(_study).onClick += StudyTech;
        UIEventListener.Get(_showTips).onPress += ShowTips;

        // drawingDimensions holds left, bottom, right, top. For example, (-50, -40, 50, 40) gives
        // a height of 80 and a width of 100.
        Vector4 tempvec4 = GetComponent<UISprite>().drawingDimensions;
        m_fHeight = tempvec4.w - tempvec4.y;
        m_fWidth = tempvec4.z - tempvec4.x;
    }

    /// <summary>
    /// While m_bIsGradual is set, each frame asks the manager for one alpha step toward 1 (show) or
    /// 0 (hide). The flag clears once alpha reaches that end, so the next fade needs f_bIsGradual
    /// set again.
    /// </summary>
    void Update()
    {
        Studing();
        if (m_bIsGradual)
        {
            if (m_bShowOrHide)
            {
                if (m_gameObjectUISprite.color.a < 1.0F)
                {
                    m_csFortLevelTechMgr.Gradual(m_bShowOrHide, m_gameObjectUISprite);
                }
                else
                {
                    m_bIsGradual = false;
                }
            }
            else
            {
                if (m_gameObjectUISprite.color.a > 0.0F)
                {
                    m_csFortLevelTechMgr.Gradual(m_bShowOrHide, m_gameObjectUISprite);
                }
                else
                {
                    m_bIsGradual = false;
                }
            }
        }

    }

    /// <summary>
    /// Every lookup is keyed by m_sTechName, so f_sTechName must be set before this runs.
    /// </summary>
    public void Init()
    {
        if (m_csFortLevelTechMgr == null)
        {
            m_csFortLevelTechMgr = SCR_FortLevelTechMgr.ms_instance;
        }

        m_sIconName = I_Unity2Dll.GetTechIcon(m_sTechName);
        m_sTips = I_Unity2Dll.GetTechTips(m_sTechName);

        if (m_sTechName == "出农民")
        {
            int nCurLevel = I_Unity2Dll.GetEconomyTechLevel();

            // The next level is clamped to the maximum, so the cost shown at max level is the cost
            // of the max level itself.
            int next_level = ((nCurLevel + 1) < I_Unity2Dll.GetMaxEconomyTechLevel()) ? (nCurLevel + 1) : I_Unity2Dll.GetMaxEconomyTechLevel();

            m_uConsumeMP = I_Unity2Dll.GetEconomyTechConsume(next_level);
            _techLevel.text = I_Unity2Dll.GetEconomyTechLevel().ToString();
            _techLevel.gameObject.SetActive(true);
        }
        else
        {
            m_uConsumeMP = I_Unity2Dll.GetStudyTechConsume(m_sTechName);
        }

        // GetStudyTechCD returns whole seconds. A 30 s tech fills its bar at 1/30 per second.
        m_fStudySpeed = 1.0f / I_Unity2Dll.GetStudyTechCD(m_sTechName);
        _techName.text = m_sTechName;
        _techIcon.spriteName = m_sIconName;

        bool b = I_Unity2Dll.IsContainTech(m_sTechName);
        // 如果该等级科技处于未解锁状态，那么该等级科技物体应处于失活状态
        if (b)
        {
            Dictionary<string, string> techContainer = SCR_AccountDataMgr.f_dicUserFinalOwn;
            // A contained tech is shown as locked unless the account owns it.
            if (techContainer.ContainsKey(m_sTechName))
            {
                TechItemInit();
            }
            else
            {
                UnLockedState();
            }
        }
        else
        {
            // A tech that IsContainTech doesn't report skips the ownership check and goes straight
            // to its normal state.
            TechItemInit();
        }

        m_gameObjectUISprite = gameObject.GetComponent<UISprite>();
        Color colorInit = m_gameObjectUISprite.color;
        // The item starts transparent; fading is driven by f_bIsGradual and f_bShowOrHide.
        colorInit.a = 0.0F;
        m_gameObjectUISprite.color = colorInit;
    }

    /// <summary>
    /// The studied dictionary is checked first, so a finished tech shows as finished even when
    /// m_bIsStuding is still true.
    /// </summary>
    private void TechItemInit()
    {
        if (m_csFortLevelTechMgr.f_dicStudiedTech.ContainsKey(m_sTechName))
        {
            FinishState();
            _baseSprite.color = Color.yellow;
        }
        else if (m_bIsStuding)
        {
            LockedStateStudying();
        }
        else
        {
            _baseSprite.color = Color.white;
            LockedStateNotStudy();
            _consumeLabel.text = m_uConsumeMP.ToString();
        }
    }

    /// <summary>
    /// A click is ignored while a study runs, so the same item can't be paid for twice at once.
    /// </summary>
    private void StudyTech(GameObject go)
    {
        if (m_bIsStuding == false)
        {
            // Magic is checked against the manager's f_uCurMP, which this class never updates
            // itself.
            if (m_csFortLevelTechMgr.f_uCurMP >= m_uConsumeMP)
            {
                // The bar's text is the tech name followed by a fixed suffix.
                m_csFortLevelTechMgr.CreateBarAddToGrid(m_sIconName, m_fStudySpeed, m_sTechName + "已完成");

                m_bIsStuding = true;
                // The progress bar, not this item, tracks completion. This item only counts the
                // label down.
                m_fStartTime = Time.realtimeSinceStartup;
                I_Unity2Dll.Unity2DllUseMP(m_uConsumeMP);

                LockedStateStudying();

                _techLevel.gameObject.SetActive(false);

                // The countdown's first tick comes one second after the study starts, matching the
                // label set just below.
                m_uTime = I_Unity2Dll.GetStudyTechCD(m_sTechName);
                _countdownLebel.gameObject.SetActive(true);
                _countdownLebel.text = GetTime(m_uTime);
                // Countdown repeats each second until TechStuied cancels it.
                InvokeRepeating("Countdown", 1.0f, 1.0f);
            }
            else
            {
                I_Unity2Dll.PlaySound("点击界面错误反馈");
                CSBubble.ShowBubble("魔法不足", _study.transform, m_fHeight, eBubbleType.eBT_FortUpgrade, true, 0f);
            }
        }
    }

    /// <summary>
    /// Counts down with no floor and keeps running until TechStuied cancels it.
    /// </summary>
    private void Countdown()
    {
        m_uTime -= 1;
        _countdownLebel.text = GetTime(m_uTime);
    }

    public void Studing()
    {
        if (m_bIsStuding)
        {
        }
    }

    /// <summary>
    /// Shows only the lock icon and hides the study button and the finished mark.
    /// </summary>
    private void UnLockedState()
    {
        _study.SetActive(false);
        _finishSprite.SetActive(false);
        _lockSprite.SetActive(true);
    }

    /// <summary>
    /// Shows the study button and the cost. The level label appears only for the "出农民" tech.
    /// </summary>
    private void LockedStateNotStudy()
    {
        _study.SetActive(true);
        _finishSprite.SetActive(false);
        _lockSprite.SetActive(false);
        _consumeLabel.gameObject.SetActive(true);
        if (m_sTechName == "出农民")
        {
            _techLevel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// While a bar runs, both the cost label and the economy level label are hidden.
    /// </summary>
    private void LockedStateStudying()
    {
        _study.SetActive(true);
        // _study is shown and then hidden, so the net result is hidden.
        _finishSprite.SetActive(false);
        _lockSprite.SetActive(false);
        _study.SetActive(false);
        _consumeLabel.gameObject.SetActive(false);
        if (m_sTechName == "出农民")
        {
            _techLevel.gameObject.SetActive(false);
        }
    }

    private void FinishState()
    {
        _study.SetActive(false);
        _finishSprite.SetActive(true);
        _lockSprite.SetActive(false);
        _baseSprite.color = Color.yellow;
    }

    /// <summary>
    /// Applies a finished study by name. A name outside the three cases only hides the countdown
    /// and stops it.
    /// </summary>
    public void TechStuied()
    {
        switch (m_sTechName)
        {
            case "出农民":
                {
                    // For example, at level 2 of 5 it upgrades to 3, shows 3, and prices level 4.
                    // At level 4 of 5 it upgrades to 5 and finishes. At level 5 it finishes with
                    // no upgrade.
                    int nCurLevel = I_Unity2Dll.GetEconomyTechLevel();
                    int uMaxEconomyTechLevel = I_Unity2Dll.GetMaxEconomyTechLevel();

                    // 当 当前等级比最高等级少1级以上时
                    if (nCurLevel + 1 < uMaxEconomyTechLevel)
                    {
                        I_Unity2Dll.TechUpgrade();
                        LockedStateNotStudy();
                        // TechUpgrade has just raised the level to nCurLevel + 1, so the next cost
                        // is for the level after that.
                        m_uConsumeMP = I_Unity2Dll.GetEconomyTechConsume(nCurLevel + 2);
                        _consumeLabel.text = m_uConsumeMP.ToString();
                        _techLevel.text = (nCurLevel + 1).ToString();
                        _techLevel.gameObject.SetActive(true);

                        _study.SetActive(true);
                        m_bIsStuding = false;
                    }
                    else
                    {
                        // 当 当前等级比最高等级少一级
                        if (nCurLevel + 1 == uMaxEconomyTechLevel)
                        {
                            I_Unity2Dll.TechUpgrade();
                        }
                        FinishState();
                        // Dictionary.Add throws if the name is already present, so each tech may
                        // reach this branch only once.
                        m_csFortLevelTechMgr.f_dicStudiedTech.Add(m_sTechName, 10);
                    }
                    break;
                }
            case "升级攻防":
                {
                    // 已满级
                    FinishState();
                    // Add throws on a second completion of the same tech.
                    m_csFortLevelTechMgr.f_dicStudiedTech.Add(m_sTechName, 1);
                    // Character properties are raised once, together with recording the tech as
                    // studied.
                    I_Unity2Dll.AddCharacterProperty();
                    break;
                }
            case "加速":
                {
                    FinishState();
                    m_csFortLevelTechMgr.f_dicStudiedTech.Add(m_sTechName, 1);
                    // Finishing this tech enables the bomb through the static
                    // SCR_BombBtn.m_csBomb.
                    SCR_BombBtn.m_csBomb.SetBombActive(true);

                    // The study object is reshown after FinishState hides it.
                    _study.SetActive(true);
                    break;
                }
        }

        // Runs for every case, so the label and the repeating Countdown stop whenever a study
        // completes.
        _countdownLebel.gameObject.SetActive(false);
        CancelInvoke("Countdown");
    }

    /// <summary>
    /// Minutes have no cap, so 3600 gives "60:00" and 6000 gives "100:00".
    /// </summary>
    private string GetTime(int allsScond)
    {
        string sLabelText = "";

        // Produces minutes:seconds, e.g. 125 gives "02:05". Negative input yields strings like
        // "00:0-1" for -1.
        int aMinute = allsScond / 60;
        int aSecond = allsScond % 60;

        if (aMinute < 10)
        {
            sLabelText = sLabelText + "0" + aMinute + ":";
        }
        else
        {
            sLabelText = sLabelText + aMinute + ":";
        }

        if (aSecond < 10)
        {
            sLabelText = sLabelText + "0" + aSecond;
        }
        else
        {
            sLabelText = sLabelText + aSecond;
        }

        return sLabelText;
    }

    /// <summary>
    /// A press shows the tips object, and a release hides it.
    /// </summary>
    private void ShowTips(GameObject go, bool bIsPress)
    {
        if (bIsPress)
        {
            // The tips object is created once and reused on later presses.
            if (m_tipsObj == null)
            {
                m_tipsObj = I_Unity2Dll.CreateGameObject("Tips");
                m_tipsObj.GetComponentInChildren<UILabel>().text = m_sTips;
            }

            // The object is parented under this item on each press and placed 20 units above its
            // height at unit scale.
            m_tipsObj.transform.parent = transform;
            m_tipsObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_tipsObj.transform.localPosition = new Vector3(0.0f, m_fHeight + 20, 0.0f);
            m_tipsObj.SetActive(true);
        }
        else
        {
            // A release without an earlier press would dereference a null m_tipsObj.
            m_tipsObj.SetActive(false);
        }
    }

    public int f_uIndex
    {
        get { return m_uIndex; }
        set { m_uIndex = value; }
    }

    public string f_sTechName
    {
        get { return m_sTechName; }
        set { m_sTechName = value; }
    }


    public int f_uTechLevel
    {
        get { return m_uTechLevel; }
        set { m_uTechLevel = value; }
    }

    /// <summary>
    /// Setting this true starts the fade in Update. Its direction comes from f_bShowOrHide.
    /// </summary>
    public bool f_bIsGradual
    {
        get { return m_bIsGradual; }
        set { m_bIsGradual = value; }
    }

    /// <summary>
    /// True fades toward full alpha and false fades toward transparent. It is read each frame while
    /// a fade runs.
    /// </summary>
    public bool f_bShowOrHide
    {
        get { return m_bShowOrHide; }
        set { m_bShowOrHide = value; }
    }
}
