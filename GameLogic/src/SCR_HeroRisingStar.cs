/*
 * Shows the result of raising a hero's star level: SetHeroRisingStarData fills every label and
 * star row up front, hides the animated parts, and starts a chain of timed Invoke calls that
 * reveals them. The chain runs SucceedEffect, HeroRisingStar, ShowPreHero, ShowArrow,
 * ShowCurHeroEffect, ShowCurHero and then DataFlyIn repeating, with each step scheduling the next.
 * Two flags are shared between the chain and the background click handler. Before m_bCanClick is
 * set, clicks are ignored; while the reveal is still running, a click skips straight to the final
 * layout. Once m_bIsEnable is set, a click closes the screen and hands control back to the hero
 * main screen.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Common.Icon;
using GameLogic.Framework;
using GameLogic.Item.Hero;

public class SCR_HeroRisingStar : MonoBehaviour
{
    /// <summary>
    /// Rows are revealed one at a time by DataFlyIn and all at once by Exit, and both use indices 0
    /// to 3, so at least four entries are expected.
    /// </summary>
    public GameObject[] _goProperty;                          //显示解锁属性
    public GameObject _goBackground;                        //背景
    public GameObject _goSucceedFlag;                        //"升星成功"字体
    public GameObject _goPreHeroStar;                          //升星之前星星
    public GameObject _goEndHeroStar;                        //升星之后星星
    public GameObject _goPreHero;
    public GameObject _goCurHero;
    public GameObject _goPre;                                //升星前特效
    public GameObject _goCur;                                //升星后特效
    public GameObject _goArrow;                              //箭头
    public GameObject _goTips;                                   //按下关闭Label
    public GameObject _goLabel;

    /// <summary>
    /// The three label arrays share one index: 0 is max HP, 1 is attack, 2 is HP growth per star
    /// and 3 is attack growth per star, as SetHeroRisingStarData fills them.
    /// </summary>
    public UILabel[] _labelPreProperty;                      //属性值
    public UILabel[] _labelEndProperty;
    public UILabel[] _labelAddProperty;

    public Transform _goPreCommonHeroParent;
    public Transform _goCurCommonHeroParent;

    /// <summary>
    /// Set in Awake, so it points at the instance whose Awake ran most recently.
    /// </summary>
    static private SCR_HeroRisingStar ms_instance = null;
    static public SCR_HeroRisingStar f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    private string m_sHeroName;
    /// <summary>
    /// Timings in seconds: m_fTime (0.1) is the short step delay, and the property rows fly in
    /// every m_fFlyTime * 0.3 = 0.24s. Each sparkle effect lives m_fFxTime (1s), and the next step
    /// follows 0.3s into it. The success banner effect lasts m_fSucceedFxTime (3s).
    /// </summary>
    private float m_fTime;
    private float m_fFlyTime;
    private float m_fFxTime;
    private float m_fSucceedFxTime;
    /// <summary>
    /// Index of the next property row DataFlyIn will show, reset to 0 by ShowCurHero.
    /// </summary>
    private int m_uPropertyIndex;
    /// <summary>
    /// Turned on by HeroRisingStar, about 2 seconds after SucceedEffect starts, so the first part
    /// of the banner effect cannot be skipped.
    /// </summary>
    private bool m_bCanClick = false;  //判断是否可以点击
    /// <summary>
    /// True once the full reveal has finished (DataFlyIn) or been skipped by a click, and then the
    /// next click closes the screen.
    /// </summary>
    private bool m_bIsEnable = false;      //判断是否显示完毕
    /// <summary>
    /// Created once on the first SetHeroRisingStarData call and only re-initialised on later calls.
    /// </summary>
    private GameObject m_goPreCommonHeroObj;
    private GameObject m_goCurCommonHeroObj;

    void Awake()
    {
        ms_instance = this;
        m_fTime = 0.1f;
        m_fFlyTime = 0.8f;
        m_fFxTime = 1f;
        m_fSucceedFxTime = 3f;
        m_bCanClick = false;
        m_bIsEnable = false;
        UIEventListener.Get(_goBackground).onClick = Exit;
    }

    /// <summary>
    /// Background click handler with three outcomes, chosen by m_bCanClick and m_bIsEnable: ignore,
    /// skip the animation to its end state, or close.
    /// </summary>
    private void Exit(GameObject go)
    {
        if (!m_bCanClick)
        {
            return;
        }
        if (m_bIsEnable)
        {
            I_Unity2Dll.PlaySound("返回关闭按钮");
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so the refresh and guide calls below
            // still run on this instance.
            CSHeroMain.GetHeroMainData(m_sHeroName);
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
            switch (SCR_GuideMgr.m_sCurGuide)
            {
                case "升星":
                    I_Unity2Dll.ShowCommunicationWnd("升星1");
                    break;
            }
        }
        else
        {
            m_bIsEnable = true;
            // With no argument this cancels every pending Invoke on this component, stopping the
            // reveal chain at whatever step it reached.
            CancelInvoke();
            _goTips.SetActive(true);
            _goLabel.SetActive(true);
            _goPreHero.SetActive(true);
            _goCurHero.SetActive(true);
            _goArrow.SetActive(true);
            _goPreHero.transform.localScale = Vector3.one;
            _goCurHero.transform.localScale = Vector3.one;
            // Stopping the arrow animation mid-clip can leave it displaced, hence the explicit
            // position and scale reset.
            _goArrow.GetComponent<Animation>().Stop();             //可能会停在某个位置上
            _goArrow.transform.localPosition = Vector3.zero;
            _goArrow.transform.localScale = Vector3.one;
            // Skipped rows are placed at their TweenPosition end point so they look as if they had
            // already flown in.
            for (int i = 0; i < 4; i++)
            {
                _goProperty[i].SetActive(true);
                _goProperty[i].transform.localPosition = _goProperty[i].GetComponent<TweenPosition>().to;
            }
        }
        
    }

    /// <summary>
    /// 关闭界面中Button等Active
    /// </summary>
    private void HideAll()
    {
        // Everything hidden here is reactivated later, step by step by the Invoke chain or all at
        // once by the skip branch of Exit.
        _goTips.SetActive(false);
        _goPreHero.SetActive(false);
        _goCurHero.SetActive(false);
        _goArrow.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            _goProperty[i].SetActive(false);
        }
        _goLabel.SetActive(false);
    }

    /// <summary>
    /// 初始化显示界面数据
    /// </summary>
    public void SetHeroRisingStarData(string sHeroName, string sIcon, int uPreStar, int uCurStar, string sHeroQuality,
       Dictionary<string, string> dicChangePro)
    {
        m_sHeroName = sHeroName;
        // The main hero model stays hidden while this screen is up; the closing branch of Exit
        // shows it again.
        SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
        HideAll();
        // The timed chain starts here, but all label text below is set in the same frame, so it is
        // complete before any row becomes visible.
        SucceedEffect();
        float fScale = CSBaseScaleValueCfg.GetData("升星成功英雄头像缩放").f_fItemScale;
        if (m_goPreCommonHeroObj == null)
        {
            m_goPreCommonHeroObj = CSCommonBaseHero.f_instance.CreateCommonBaseHero(_goPreCommonHeroParent, fScale);
        }
        CSCommonBaseHero.f_instance.InitCommonBaseHero(m_goPreCommonHeroObj, sHeroQuality, sIcon, 1, true, false);
        if (m_goCurCommonHeroObj == null)
        {
            m_goCurCommonHeroObj = CSCommonBaseHero.f_instance.CreateCommonBaseHero(_goCurCommonHeroParent, fScale);
        }
        CSCommonBaseHero.f_instance.InitCommonBaseHero(m_goCurCommonHeroObj, sHeroQuality, sIcon, 1, true, false);
     
        // These stats already include the new star level, so the pre-upgrade values are derived by
        // subtracting the change.
        CSHeroProperyData heroProperty = CSHeroProperyData.GetData(m_sHeroName, true);

        // Each value is "old,new". For example, "100,130" gives a change of 30, and with f_fMaxHP
        // 530 the labels read 500.0, 530.0 and (+30.0). Keys other than the two handled are
        // ignored.
        foreach (KeyValuePair<string, string> data in dicChangePro)
        {
            string[] array = data.Value.Split(',');
            float fVerticalChangeValue = float.Parse(array[1]) - float.Parse(array[0]);
            switch (data.Key)
            {
                case "生命值":
                    _labelPreProperty[0].text = (heroProperty.f_fMaxHP - fVerticalChangeValue).ToString("#0.0");
                    _labelEndProperty[0].text = heroProperty.f_fMaxHP.ToString("#0.0");
                    // The increase is taken from the rounded label texts, so the shown difference
                    // always matches the two shown numbers.
                    _labelAddProperty[0].text = "(+" + (float.Parse(_labelEndProperty[0].text) - float.Parse(_labelPreProperty[0].text)).ToString("#0.0") + ")";
                    break;
                case "攻击":
                    _labelPreProperty[1].text = (heroProperty.f_fATK - fVerticalChangeValue).ToString("#0.0");
                    _labelEndProperty[1].text = heroProperty.f_fATK.ToString("#0.0");
                    _labelAddProperty[1].text = "(+" + (float.Parse(_labelEndProperty[1].text) - float.Parse(_labelPreProperty[1].text)).ToString("#0.0") + ")";
                    break;
            }
        }

        //生命值及攻击力升星成长数值
        CSHeroPropertyProportionCfg heroProportionCfg = CSHeroPropertyProportionCfg.GetData(m_sHeroName);
        // HP growth is divided by 20 while attack growth is not; e.g. f_fHpRadio 40 with a star
        // ratio of 1.5 gives 40 * 1.5 / 20 = 3.0.
        _labelPreProperty[2].text = (heroProportionCfg.f_fHpRadio * heroProportionCfg.GetRisingStarRadio(uPreStar) / 20).ToString("#0.0");
        _labelEndProperty[2].text = (heroProportionCfg.f_fHpRadio * heroProportionCfg.GetRisingStarRadio(uCurStar) / 20).ToString("#0.0");
        _labelAddProperty[2].text = "(+" + (float.Parse(_labelEndProperty[2].text) - float.Parse(_labelPreProperty[2].text)).ToString("#0.0") + ")";

        _labelPreProperty[3].text = (heroProportionCfg.f_fAtkRadio * heroProportionCfg.GetRisingStarRadio(uPreStar)).ToString("#0.0");
        _labelEndProperty[3].text = (heroProportionCfg.f_fAtkRadio * heroProportionCfg.GetRisingStarRadio(uCurStar)).ToString("#0.0");
        _labelAddProperty[3].text = "(+" + (float.Parse(_labelEndProperty[3].text) - float.Parse(_labelPreProperty[3].text)).ToString("#0.0") + ")";

        //升星图标
        SetHeroStar(_goPreHeroStar.transform, _goPreHeroStar.GetComponent<UIGrid>(), uPreStar);
        SetHeroStar(_goEndHeroStar.transform, _goEndHeroStar.GetComponent<UIGrid>(), uCurStar);
    }

    /// <summary>
    /// 设置星星
    /// </summary>
    private void SetHeroStar(Transform transParent, UIGrid grid, int uCount)
    {
        // Shifts the parent left 15 units per star beyond the first, so the row is centred; e.g. 3
        // stars give x = -30 at y = -90.
        transParent.localPosition = new Vector3(-15 * (uCount - 1), -90, 0);
        for (int k = 0; k < uCount; k++)
        {
            GameObject goStar = CSPrefabMgr.CreateGameObject("Star");
            goStar.transform.parent = transParent;
            goStar.transform.localPosition = Vector3.zero;
            goStar.transform.localScale = Vector3.one;
        }
        // UIGrid lays out the newly added stars when it next updates.
        grid.repositionNow = true;
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    private void PlaySuccessEffect(string sEffectName, Transform transParent, float fExistTime)
    {
        // The effect object removes itself after fExistTime seconds through a delayed Destroy.
        GameObject goParticle = CSPrefabMgr.CreateGameObject(sEffectName);
        goParticle.transform.parent = transParent;
        goParticle.transform.localPosition = Vector3.zero;
        goParticle.transform.localScale = Vector3.one;
        Destroy(goParticle, fExistTime);
    }

    /// <summary>
    /// 升星成功特效
    /// </summary>
    private void SucceedEffect()
    {
        _goSucceedFlag.SetActive(true);
        PlaySuccessEffect("SusseedAni", _goSucceedFlag.transform, m_fSucceedFxTime);
        // Fires at 3 - 1 = 2 seconds, while the 3-second banner effect is still playing.
        Invoke("HeroRisingStar", m_fSucceedFxTime - 1);
    }

    /// <summary>
    /// 英雄升星特效
    /// </summary>
    private void HeroRisingStar()
    {
        m_bCanClick = true;
        PlaySuccessEffect("AdvanceSucceedFx", _goPre.transform, m_fFxTime);
        // The pre-upgrade icon appears 0.3s into the 1-second sparkle effect.
        Invoke("ShowPreHero", m_fFxTime * 0.3f);
    }

    /// <summary>
    /// 显示升星前图标
    /// </summary>
    private void ShowPreHero()
    {
        _goPreHero.SetActive(true);
        Invoke("ShowArrow", m_fTime);
    }

    /// <summary>
    /// 显示箭头
    /// </summary>
    private void ShowArrow()
    {
        _goArrow.SetActive(true);
        Animation anim = _goArrow.GetComponent<Animation>();
        anim.Play("AdvanceArrow");
        // The next step waits exactly for the arrow clip to finish.
        Invoke("ShowCurHeroEffect", anim["AdvanceArrow"].clip.length);
    }

    /// <summary>
    /// 显示升星后特效
    /// </summary>
    private void ShowCurHeroEffect()
    {
        PlaySuccessEffect("AdvanceSucceedFx", _goCur.transform, m_fFxTime);
        Invoke("ShowCurHero", m_fFxTime * 0.3f);
    }

    /// <summary>
    /// 显示升星后图标
    /// </summary>
    private void ShowCurHero()
    {
        _goCurHero.SetActive(true);
        m_uPropertyIndex = 0;
        // First row after 0.1s, then one every 0.24s, so all four rows are visible about 0.82s
        // later.
        InvokeRepeating("DataFlyIn", m_fTime, m_fFlyTime * 0.3f);
    }

    /// <summary>
    /// 数值飞入
    /// </summary>
    private void DataFlyIn()
    {
        // Post-increment shows the current row and advances the index; the fourth call ends the
        // repetition and marks the screen finished.
        _goProperty[m_uPropertyIndex++].SetActive(true);
        if (m_uPropertyIndex >= 4)
        {
            CancelInvoke("DataFlyIn");
            m_bIsEnable = true;
            _goTips.SetActive(true);
            _goLabel.SetActive(true);
        }
    }
}
