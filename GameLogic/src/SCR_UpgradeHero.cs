/*
 * Animates one unit's experience card on the results screen. Init shows the starting level and bar
 * fill. SetExp computes the target fill and a speed that spreads the whole movement over
 * m_fShowTime, and Update moves the bar each frame in one or two phases. UpgradeEndState skips
 * straight to the final level and fill. Bar values are fractions of a level's maximum experience.
 */
using GameLogic;
using UnityEngine;

/// <summary>
/// class Name  :  SCR_UpgradeHero
/// Description :  更新兵种信息脚本
/// </summary>
public class SCR_UpgradeHero : MonoBehaviour 
{
    #region  [自定义变量]
    public UISprite _spriteColor = null;            /// 品阶框
    public UISprite _spriteCard = null;             /// 卡牌底框
    public UILabel _labelExp = null;                /// 经验label
    public UILabel _labelExpLevel = null;           /// 等级
    public UISlider _sliderExp = null;              /// 经验进度条
    public GameObject _goExpTips = null;            /// 经验提示
    public GameObject _goStar = null;                 /// 星级

    private string m_sHeroName = "";                /// 兵种名字
    private int m_uPreLevel;                        /// 修改前等级
    private int m_uCurLevel;                        /// 修改后等级
    private int m_uPreExp;                          /// 修改前经验
    private int m_uCurExp;                          /// 修改后经验
    private int m_uAddExp;                          /// 修改增加的经验
    private int m_uPreMaxExp;                       /// 修改前最大经验值
    private int m_uCurMaxExp;                       /// 修改后最大经验值
    /// <summary>
    /// Final bar fill as a fraction of the final level's maximum.
    /// </summary>
    private float m_fEndExp;                        /// 最终的经验值
    /// <summary>
    /// Measured in bar fraction per second, not in experience points.
    /// </summary>
    private float m_fDeltaExp;                      /// 增加的经验值每秒
    private float m_fShowTime;                      /// 升级动画时间
    private bool m_bUpgrade;                        /// 是否升级
    private bool m_bAddExp;                         /// 是否增加经验
    #endregion

    #region  [内置函数Unity3D]
    /// <summary>
    /// 初始化函数
    /// </summary>
    void Awake()
    {
        m_bUpgrade = false;
        m_bAddExp = false;
        _goStar.SetActive(false);
        _goExpTips.SetActive(false);
        m_fShowTime = 0.4f;
    }

    /// <summary>
    /// 虚拟刷新
    /// </summary>
    void Update()
    {
        //----------增加经验和升级-------------
        if (m_bAddExp && m_bUpgrade)
        {
            // First phase of a level-up fills to the end of the bar. It then wraps to 0 and clears
            // m_bAddExp, which lets the second block continue from 0 in the same frame.
            _sliderExp.value += m_fDeltaExp * Time.deltaTime;
            if (_sliderExp.value >= 1)
            {
                m_bAddExp = false;
                _sliderExp.value = 0;
            }
        }

        //----------升级--------------
        if (!m_bAddExp && m_bUpgrade)
        {
            _sliderExp.value += m_fDeltaExp * Time.deltaTime;
            // The second phase stops at the final fill, shows the new level and turns on the
            // level-up tips.
            if (_sliderExp.value >= m_fEndExp)
            {
                m_bUpgrade = false;
                _sliderExp.value = m_fEndExp;
                _labelExpLevel.text = m_uCurLevel.ToString();
                DoUpgradeTips();
            }
        }

        //---------------增加经验-------------
        if(m_bAddExp && !m_bUpgrade)
        {
            _sliderExp.value += m_fDeltaExp * Time.deltaTime;
            if (_sliderExp.value >= m_fEndExp)
            {
                m_bAddExp = false;
                _sliderExp.value = m_fEndExp;
            }
        }
    }
    #endregion

    #region  [自定义函数]
    /// <summary>
    /// 初始化函数
    /// </summary>
    /// <param name="uPreLevel">修改前等级</param>
    /// <param name="uPreExp">修改前经验</param>
    /// <param name="uCurLevel">修改后等级</param>
    /// <param name="uCurExp">修改后经验</param>
    public void Init(string sHeroName, int uPreLevel, int uPreExp, int uCurLevel, int uCurExp, int uAddExp)
    {
        m_sHeroName = sHeroName;
        m_uPreLevel = uPreLevel;
        m_uCurLevel = uCurLevel;
        m_uPreExp = uPreExp;
        m_uCurExp = uCurExp;
        m_uAddExp = uAddExp;

        m_uPreMaxExp = GameLogic.Framework.I_Unity2Dll.RetHeroLevelExp(uPreLevel);
        m_uCurMaxExp = GameLogic.Framework.I_Unity2Dll.RetHeroLevelExp(uCurLevel);

        int uHeroStage = GameLogic.InitData.CSHeroData.GetHeroData(m_sHeroName).f_uHeroStage;

        string sBackCoverName = GameLogic.Config.CSStageCfg.GetData(uHeroStage).f_sOutBattleQuality;
        _spriteColor.spriteName = sBackCoverName;

        /// 设置数值到界面
        _labelExp.text = "EXP +" + m_uAddExp;
        _labelExpLevel.text = uPreLevel.ToString();
        _sliderExp.value = (float)m_uPreExp / (float)m_uPreMaxExp;

        _spriteCard.spriteName = GameLogic.Framework.I_Unity2Dll.RetDeathSprite(m_sHeroName);
    }   
    
    /// <summary>
    /// 经验动态刷新
    /// </summary>
    public void SetExp()
    {
        if (m_uCurLevel > m_uPreLevel)
        {
            m_bAddExp = true;
            m_bUpgrade = true;
            m_fEndExp = (float)m_uCurExp / (float)m_uCurMaxExp;
            // The bar travels the rest of the old level plus the final fill within m_fShowTime.
            // With 30 of 100 before and 20 of 200 after: end is 0.1 and speed is (0.7 + 0.1) / 0.4
            // = 2 per second. That gives 0.35 s to wrap and 0.05 s more. Gaining several levels
            // still wraps only once.
            m_fDeltaExp = ((1 - (float)m_uPreExp / (float)m_uPreMaxExp) + m_fEndExp) / m_fShowTime;
        }
        else
        {
            m_bAddExp = true;
            m_bUpgrade = false;
            // Without a level-up, the gain is measured against the old maximum. 30 + 20 of 100
            // gives an end of 0.5 at 0.5 per second, again 0.4 s.
            m_fEndExp = (float)(m_uPreExp + m_uAddExp) / (float)m_uPreMaxExp;
            m_fDeltaExp = (float)m_uAddExp / (float)m_uPreMaxExp / m_fShowTime;
        }
    }

    /// <summary>
    /// 设置升级结束后的状态
    /// </summary>
    public void UpgradeEndState()
    {
        m_bAddExp = false;
        m_bUpgrade = false;

        _labelExpLevel.text = m_uCurLevel.ToString();
        _sliderExp.value = (float)m_uCurExp / (float)m_uCurMaxExp;

        // Tips show only for a real level-up. Turning them on twice has no extra effect.
        if (m_uCurLevel > m_uPreLevel)
        {
            DoUpgradeTips();
        }
    }

    /// <summary>
    /// 执行升级提示动画
    /// </summary>
    void DoUpgradeTips()
    {
        _goExpTips.SetActive(true);
    }

    /// <summary>
    /// 设置兵种的等级数
    /// </summary>
    void SetStarCount(int uStarCount)
    {
        _goStar.SetActive(true);

        // Turns on the first uStarCount children and turns off the rest, so with 3 stars and 5
        // children, children 1–3 show. iIndex stops growing once past the count, so every later
        // child is switched off.
        int iIndex = 1;
        foreach (Transform tranStar in _goStar.transform)
        {
            if (iIndex <= uStarCount)
            {
                tranStar.gameObject.SetActive(true);
                iIndex = iIndex + 1;
            }
            else
            {
                tranStar.gameObject.SetActive(false);
            }
        }

    }
    #endregion
}
