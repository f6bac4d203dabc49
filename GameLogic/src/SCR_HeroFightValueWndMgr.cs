/*
 * Shows a hero's fight value before an upgrade and animates the gained amount counting up, one
 * step per frame. CheckFightValueUpData sets the start value and the target, then arms the
 * animation. Update adds a fixed step each frame until the target is reached. Clicking the window
 * restores the hero model in SCR_HeroMainMgr if that window is active, then destroys this window.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.PVP;

/// <summary>
/// ClassName:SCR_HeroFightValueWndMgr
/// Desc:    英雄满星满阶后的战力值提示窗口
/// Time：   2013/11/29
/// </summary>
public class SCR_HeroFightValueWndMgr : MonoBehaviour {
    // Instance
    private static SCR_HeroFightValueWndMgr ms_instance;
    /// <summary>
    /// 英雄提升增加的战力
    /// </summary>
    public UILabel _FightTextLabel;
    /// <summary>
    /// 英雄提升之前的综合战力.
    /// </summary>
    public UILabel _FightValueLabel;
    //英雄提升战力值增长显示.
    public UILabel _FightValueUpLabel;

    //英雄提升前先的战力值
    private float m_fFightValueBefore;
    //英雄增加的战力值.
    private float m_fFightValueUp;
    //英雄提升战力的长度，增减上限
    private float m_fFightValueUpLength;
    // 战力显示的挡位
    private int m_uUpGrade = 0;
    //是否检测英雄提升阶数满足
    private bool m_fCheckUpEnough;

    void Awake()
    {
        // Only the first instance becomes the static one.
        if (ms_instance == null)
        {
            ms_instance = this;
        }
        // Keeps Update idle until CheckFightValueUpData is called.
        m_fCheckUpEnough = false;
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = CloseFightValueWnd;
    }
	
    void CloseFightValueWnd(GameObject go)
    {
        if (SCR_HeroMainMgr.f_instance != null && SCR_HeroMainMgr.f_instance.gameObject.activeSelf)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }
            
        Destroy(gameObject);
    }
    /// <summary>
    /// Checks the fight value up data.
    /// </summary>
    public void CheckFightValueUpData(float FightValueNumUp, float FightValueNumBefore)
    {
        m_fFightValueBefore = FightValueNumBefore;
        m_fFightValueUp = 0;
        m_fFightValueUpLength = FightValueNumUp;
        m_fCheckUpEnough = true;
        _FightValueLabel.text = FightValueNumBefore + " + ";
        // 获取战力提升显示的最小单位
        m_uUpGrade = Mathf.CeilToInt(m_fFightValueUpLength / 100) == 0 ? 1 : Mathf.CeilToInt(m_fFightValueUpLength / 100);
    }

    /// <summary>
    /// Update this instance.
    /// 实现增加战力值的动态过程，本质上是将过程添加到主循环当中～～.
    /// </summary>
    void Update()
    {
        if (m_fCheckUpEnough)
        {
            m_fFightValueUp += m_uUpGrade;
            _FightValueUpLabel.text = m_fFightValueUp.ToString();
            // Once the sum reaches the target the flag stops further updates, and the label keeps
            // the last sum.
            if (m_fFightValueUp >= m_fFightValueUpLength)
            {
                m_fCheckUpEnough = false;
            }
        }
    }	
    /// <summary>
    /// Gets the f_instance.
    /// </summary>
    /// <value>
    /// The f_instance.
    /// </value>
    public static SCR_HeroFightValueWndMgr f_instance
    {
        get { return ms_instance; }
    }
}
