/*
 * Manages the cooldown overlay for one arms button. On Start it takes the soldier name and index
 * from the linked SCR_ArmsBtn, finds the SCR_ArmsBtnMgr by the "ArmsBtnMgr" tag, caches its
 * UISprite, picks a cooldown length for the current field and then deactivates itself. Cooldown
 * progress is the sprite's fillAmount, which SCR_ArmsBtnCDMgr lowers each frame through these
 * properties until the button is ready again. A click while the overlay is showing plays error
 * feedback and, in auto-arms mode, adds the button to the auto queue or takes it out.
 */
using System.Collections.Generic;
using GameLogic.Scene;
using UnityEngine;

public class SCR_ArmsBtnCD : MonoBehaviour
{
    #region Public fields

    public SCR_ArmsBtn _scrArmsBtn;
    public GameObject _Building = null;
    #endregion

    #region Private fields

    private SCR_ArmsBtnMgr m_scrArmsBtnMgr;

    private UISprite m_CDsprite;
    private Vector4 m_vecBtnDimensions;
    private float m_fHeight;
    private float m_fCDFactor;
    private string m_sCDName;
    private int m_uIndex;

    private float m_fCDTime = 5f;

    private float m_fPreCDTime;
    private bool m_bCDIsShow;
    #endregion

    // Use this for initialization
    private void Start()
    {
        m_fCDFactor = 1f;
        m_sCDName = _scrArmsBtn.f_sSoldierName;
        m_uIndex = _scrArmsBtn.f_uIndex;

        m_scrArmsBtnMgr = GameObject.FindGameObjectWithTag("ArmsBtnMgr").GetComponent<SCR_ArmsBtnMgr>();

        m_CDsprite = GetComponent<UISprite>();
        m_vecBtnDimensions = m_CDsprite.drawingDimensions;
        // drawingDimensions holds the bottom edge in y and the top edge in w, so this is half the
        // drawn height, used as the bubble offset; for example, y = -40 and w = 40 give 40.
        m_fHeight = (m_vecBtnDimensions.w - m_vecBtnDimensions.y)/2;

        // A OneVSSeven field uses the soldier's card blood as the cooldown, the "test" field uses
        // 0, and every other field asks the Dll side for the soldier's cooldown.
        if (CSSceneMgr.f_sCurFieldId.Contains("OneVSSeven"))
        {
            m_fCDTime = GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.SoldierCardBlood(_scrArmsBtn.f_sSoldierName);
        }
        else
        {

            m_fCDTime = CSSceneMgr.f_sCurFieldId == "test" ? 0 : GameLogic.Framework.I_Unity2Dll.RetSolidersCDNum(m_sCDName);
        }
        
        // The blood value is taken before the PVP scaling below and cut to an int, so 7.9 becomes
        // 7.
        _scrArmsBtn.m_uCardBlood = (int)m_fCDTime;
        if (CSSceneMgr.f_bPVPRefreshStyle)
        {
            // PVP refresh mode makes cooldowns 20 times shorter, so 10 s becomes 0.5 s. The preset
            // below keeps this scaled value, which RestSetArmCD later restores.
            m_fCDTime /= 20f;
        }
        m_fPreCDTime = m_fCDTime;

        // The overlay starts hidden, and the manager only drains it while f_bCDIsShow is true and
        // the fill is above 0.
        gameObject.SetActive(false);

        m_bCDIsShow = false;
    }

    private void OnClick()
    {
        // Clicks are ignored unless the button allows them. Otherwise the overlay reacts even
        // though the soldier can't be sent yet.
        if (!_scrArmsBtn.f_bArmBtnCanClick)
        {
            return;
        }
        GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面错误反馈");

        CSBubble.ShowBubble("冷却中..", gameObject.transform, m_fHeight, eBubbleType.eBT_ColdDown, true);

        if (SCR_AutoArmsBtn.m_bAutoArms)
        {
            if (SCR_AutoArmsBtn.m_lstAutoArmsIndex.Contains(m_uIndex))
            {
                // The manager works out the next button before the index leaves the static list.
                // The auto-order labels are then renumbered from it.
                int nNextBtn = m_scrArmsBtnMgr.RemoveNumIndex(m_uIndex);
                SCR_AutoArmsBtn.m_lstAutoArmsIndex.Remove(m_uIndex);
                m_scrArmsBtnMgr.UpdateAutoIndex(nNextBtn);
                _scrArmsBtn._AutoIndex.gameObject.SetActive(false);
            }
            else
            {
                SCR_AutoArmsBtn.m_lstAutoArmsIndex.Add(m_uIndex);
                // A newly queued button shows its position in the queue; with [2, 5] queued,
                // adding 7 shows "3".
                _scrArmsBtn._AutoIndex.text = SCR_AutoArmsBtn.m_lstAutoArmsIndex.Count.ToString();
                _scrArmsBtn._AutoIndex.gameObject.SetActive(true);
            }
        }
    }

    #region Public methods

    public string f_sCDName
    {
        get { return m_sCDName; }
    }

    public bool f_bCDIsShow
    {
        get { return m_bCDIsShow; }
        set { m_bCDIsShow = value; }
    }

    public float f_fCDFillAmount
    {
        get { return m_CDsprite.fillAmount; }
        set { m_CDsprite.fillAmount = value; }
    }

    public float f_fCDTime
    {
        get { return m_fCDTime; }
        set
        {
            // Setting the time also refreshes the button's blood display.
            m_fCDTime = value;
            _scrArmsBtn.SetBlood();
        }
    }

    /// <summary>
    /// This is the divisor in the manager's drain rate: 1 is normal speed, and during berserk it
    /// takes the value from the buff config.
    /// </summary>
    public float f_fCDFactor
    {
        get { return m_fCDFactor; }
        set { m_fCDFactor = value; }
    }

    public GameObject f_goCDObj
    {
        get { return this.gameObject; }
    }

    public GameObject f_CDsprite
    {
        get { return m_CDsprite.gameObject; }
    }

    public float f_fPreCDTime
    {
        get { return m_fPreCDTime; }
        set { m_fPreCDTime = value; }
    }
    #endregion
}
