/*
 * Runs the hero stage-advance success screen. ShowAdvanceSucceedWnd activates it, hides every part
 * and starts a chain of Invoke calls. The chain reveals the success flag, the old and new hero
 * pictures, the arrow and the stat rows, then the skill icon and name when the new stage unlocks a
 * skill. InitData fills the pictures and labels from hero data and stage configs, and it reads the
 * hero name stored by ShowAdvanceSucceedWnd, so that call must come first. Clicks on the
 * background either skip to the full view or, once everything is shown, handle rune state, fly the
 * skill icon to the hero screen and close.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Item.Hero;
using GameLogic;
using GameLogic.Framework;

class SCR_AdvanceSucceedAni : MonoBehaviour {
    public void ShowAccountWnd() {

    }
}
public class SCR_HeroAdvanceSucceed : MonoBehaviour
{
    public GameObject _goBackground;
    public GameObject _goSucceedFlag;
    public GameObject _goHp;
    public GameObject _goDefence;
    public GameObject _goSpeed;
    public GameObject _goPreHero;
    public GameObject _goCurHero;
    public GameObject _goPre;
    public GameObject _goCur;
    public GameObject _goArrow;
    public GameObject _goSkill;
    public GameObject _goSkillIcon;
    public GameObject _goSkillName;
    public GameObject _goHeroRuneReturn;

    public Transform _goPreHeroPicParent;
    public Transform _goCurHeroPicParent;
    public UILabel _labelPreName;
    public UILabel _labelCurName;
    public UILabel _labelPreHpValue;
    public UILabel _labelCurHpValue;
    public UILabel _labelHpChangeValue;
    public UILabel _labelPreDefenceValue;
    public UILabel _labelCurDefenceValue;
    public UILabel _labelDefenceChangeValue;
    public UILabel _labelPreSpeedValue;
    public UILabel _labelCurSpeedValue;
    public UILabel _labelSpeedChangeValue;

    private UISprite m_spriteSkillIcon;
    private UILabel m_labelSkillName;
    private TweenScale m_tweenPreHeroScale;
    private TweenScale m_tweenCurHeroScale;
    private TweenScale m_tweenSkillIconScale;
    private TweenPosition m_tweenSkillIconPos;
    private TweenPosition m_tweenHpPos;
    private TweenPosition m_tweenDefencePos;
    private TweenPosition m_tweenSpeedPos;
    private SCR_HeroMainSkill m_scrHeroMainSkill;
    private Color m_colorPre;
    private Color m_colorCur;
    private string m_sHeroName;
    private string m_sPreColor;
    private string m_sCurColor;
    private string m_sSkillIndex;
    private string m_sPreLevel;
    private string m_sCurLevel;
    private float m_fTime;
    private float m_fFlyTime;
    private float m_fFxTime;
    private float m_fSucceedFxTime;
    private int m_uPreStage;
    private int m_uCurStage;
    /// <summary>
    /// Set when the chain reaches the skill name or when a click skips ahead; decides whether the
    /// next click closes the screen.
    /// </summary>
    private bool m_bHasShowAll;
    /// <summary>
    /// False until HeroAdvance runs, so clicks during the opening flag effect are ignored.
    /// </summary>
    private bool m_bIsEnable;
    private bool m_bNewSkill;
    private GameObject m_goPreHeroPicObj;
    private GameObject m_goCurHeroPicObj;

    private Dictionary<int, int> dicRuneStageNext = new Dictionary<int, int>();

    /// <summary>
    /// Set only by the first instance to run Awake; later instances do not replace it.
    /// </summary>
    private static SCR_HeroAdvanceSucceed ms_instance;

    void Awake()
    {
        // Timing: 0.1 s between reveal steps, 0.3 s for the icon flight, 1 s life for each advance
        // effect, and 3 s for the opening flag effect.
        m_fTime = 0.1f;
        m_fFlyTime = 0.3f;
        m_fFxTime = 1;
        m_fSucceedFxTime = 3f;
        m_bNewSkill = false;
        if (ms_instance == null)
        {
            ms_instance = this;
        }

        m_tweenPreHeroScale = _goPreHero.GetComponent<TweenScale>();
        m_tweenCurHeroScale = _goCurHero.GetComponent<TweenScale>();
        m_tweenSkillIconScale = _goSkillIcon.GetComponent<TweenScale>();
        m_tweenSkillIconPos = _goSkillIcon.GetComponent<TweenPosition>();
        m_tweenHpPos = _goHp.GetComponent<TweenPosition>();
        m_tweenSpeedPos = _goSpeed.GetComponent<TweenPosition>();
        m_tweenDefencePos = _goDefence.GetComponent<TweenPosition>();
        m_spriteSkillIcon = _goSkillIcon.GetComponent<UISprite>();
        m_labelSkillName = _goSkillName.GetComponent<UILabel>();

        UIEventListener.Get(_goBackground).onClick = Exit;
    }

    /// <summary>
    /// Resets every part before a new run; the background stays active because it receives the
    /// clicks.
    /// </summary>
    void HideAll()
    {
        _goBackground.SetActive(true);
        _goHeroRuneReturn.SetActive(false);
        _goSucceedFlag.SetActive(false);
        _goHp.SetActive(false);
        _goDefence.SetActive(false);
        _goPreHero.SetActive(false);
        _goCurHero.SetActive(false);
        _goPre.SetActive(false);
        _goCur.SetActive(false);
        _goArrow.SetActive(false);
        _goSkill.SetActive(false);
        _goSkillIcon.SetActive(false);
        _goSkillName.SetActive(false);
    }

    /// <summary>
    /// Clears both flags so a repeated showing starts with clicks disabled and the skip path
    /// available.
    /// </summary>
    public void ShowAdvanceSucceedWnd(string sHeroName)
    {
        gameObject.SetActive(true);
        I_Unity2Dll.PlaySound("兵种进阶成功");
        m_bIsEnable = false;
        m_bHasShowAll = false;
        m_sHeroName = sHeroName;
        HideAll();
        SucceedEffect();
    }

    public void InitData(Dictionary<string, string> dicChangePro)
    {
        // The hero data already holds the new stage, so the previous stage is one less. Example:
        // stage 5 gives a previous stage of 4.
        m_uCurStage = CSHeroData.GetHeroData(m_sHeroName).f_uHeroStage;
        m_uPreStage = m_uCurStage - 1;
        m_sSkillIndex = m_sHeroName + m_uCurStage;
        m_bNewSkill = false;

        // When the new stage is listed in f_SkillStage, a skill is unlocked and its index becomes
        // the hero name plus the 1-based list position; otherwise it stays the name plus the
        // stage.
        for (int i = 0; i < CSHeroMain.f_SkillStage.Length; i++)
        {
            if (m_uCurStage == CSHeroMain.f_SkillStage[i])
            {
                m_bNewSkill = true;
                m_sSkillIndex = m_sHeroName + (i + 1);
                break;
            }
        }

        int nLevel = CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel;
        string sPreQuality = CSStageCfg.GetData(m_uPreStage).f_sOutBattleQuality;
        string sCurQuality = CSStageCfg.GetData(m_uCurStage).f_sOutBattleQuality;
        string sCardSpriteName = CSCardSpriteCfg.GetData(m_sHeroName).f_sSelectSprite;
        // Both pictures are created once and reused when the screen is shown again.
        if (m_goPreHeroPicObj == null)
        {
            m_goPreHeroPicObj = CSPrefabMgr.CreateGameObject("HeroPicture");
        }
        m_goPreHeroPicObj.transform.parent = _goPreHeroPicParent;
        m_goPreHeroPicObj.transform.localPosition = Vector3.zero;
        m_goPreHeroPicObj.transform.localScale = Vector3.one;
        float fScale = CSBaseScaleValueCfg.GetData("进阶成功英雄头像缩放").f_fItemScale;
        SCR_HeroPicture scrPre = m_goPreHeroPicObj.GetComponent<SCR_HeroPicture>();
        scrPre.InitHeroPicture(sCardSpriteName, sPreQuality, nLevel, -1, fScale, false, "", false);

        if (m_goCurHeroPicObj == null)
        {
            m_goCurHeroPicObj = CSPrefabMgr.CreateGameObject("HeroPicture");
        }
        m_goCurHeroPicObj.transform.parent = _goCurHeroPicParent;
        m_goCurHeroPicObj.transform.localPosition = Vector3.zero;
        m_goCurHeroPicObj.transform.localScale = Vector3.one;
        SCR_HeroPicture scrCur = m_goCurHeroPicObj.GetComponent<SCR_HeroPicture>();
        scrCur.InitHeroPicture(sCardSpriteName, sCurQuality, nLevel, -1, fScale, false, "", false);

        m_sPreLevel = CSStageCfg.GetData(m_uPreStage).f_slevel;
        m_sCurLevel = CSStageCfg.GetData(m_uCurStage).f_slevel;
        m_sPreColor = CSStageCfg.GetData(m_uPreStage).f_sColor;
        m_sCurColor = CSStageCfg.GetData(m_uCurStage).f_sColor;
        m_colorPre = GetColor(m_sPreColor);
        m_colorCur = GetColor(m_sCurColor);
        // The text joins the stage number, the colour name from the stage config and the level
        // string, and GetColor tints it.
        _labelPreName.text = m_uPreStage + "阶·" + m_sPreColor + "色品质" + m_sPreLevel;
        _labelPreName.color = m_colorPre;
        _labelCurName.text = m_uCurStage + "阶·" + m_sCurColor + "色品质" + m_sCurLevel;
        _labelCurName.color = m_colorCur;
        if (m_bNewSkill)
        {
            m_spriteSkillIcon.enabled = true;
            m_labelSkillName.enabled = true;

        }
        else
        {
            m_spriteSkillIcon.enabled = false;
            m_labelSkillName.enabled = false;
        }

        // Each value holds "old,new", so "120.5,150" gives fChange 29.5. The HP entry and the
        // third entry recompute fChange as the current property minus the value stored in
        // SCR_HeroMainMgr. For defence, the previous value is the current f_fAvoid minus fChange.
        // All values show one decimal.
        foreach (KeyValuePair<string, string> kv in dicChangePro)
        {
            string[] sLst = kv.Value.Split(',');
            float fChange = float.Parse(sLst[1]) - float.Parse(sLst[0]);
            CSHeroProperyData cSHeroProperyData = CSHeroProperyData.GetData(m_sHeroName, true);
            float fPreHp = SCR_HeroMainMgr.f_instance.f_fHpPre;
            float fPreAtk = SCR_HeroMainMgr.f_instance.f_fAtkPre;

            switch (kv.Key)
            {
                case "生命值":
                    _labelPreHpValue.text = fPreHp.ToString("#0.0");
                    _labelPreHpValue.color = m_colorPre;
                    _labelCurHpValue.text = cSHeroProperyData.f_fMaxHP.ToString("#0.0");
                    _labelCurHpValue.color = m_colorCur;
                    fChange = cSHeroProperyData.f_fMaxHP - fPreHp;
                    _labelHpChangeValue.text = "( + " + fChange.ToString("#0.0") + " )";
                    break;
                case "防御":
                    _labelPreDefenceValue.text = (cSHeroProperyData.f_fAvoid - fChange).ToString("#0.0");
                    _labelPreDefenceValue.color = m_colorPre;
                    _labelCurDefenceValue.text = cSHeroProperyData.f_fAvoid.ToString("#0.0");
                    _labelCurDefenceValue.color = m_colorCur;
                    _labelDefenceChangeValue.text = "( + " + fChange.ToString("#0.0") + " )";
                    break;
                case "攻击":
                    _labelPreSpeedValue.text = fPreAtk.ToString("#0.0");
                    _labelPreSpeedValue.color = m_colorPre;
                    _labelCurSpeedValue.text = cSHeroProperyData.f_fATK.ToString("#0.0");
                    _labelCurSpeedValue.color = m_colorCur;
                    fChange = cSHeroProperyData.f_fATK - fPreAtk;
                    _labelSpeedChangeValue.text = "( + " + fChange.ToString("#0.0") + " )";
                    break;
            }
        }
    }

    /// <summary>
    /// Maps the six colour names used by the stage config to RGBA; any other name falls back to
    /// dark grey.
    /// </summary>
    Color GetColor(string sColor)
    {
        switch (sColor)
        {
            case "白":
                return new Color(1f, 1f, 1f, 1);
            case "绿":
                return new Color(0, 1, 0, 1);
            case "蓝":
                return new Color(0.376f, 0.729f, 0.78f, 1);
            case "紫":
                return new Color(0.6f, 0.4f, 0.6f, 1);
            case "橙":
                return new Color(1f, 0.38f, 0, 1);
            case "红":
                return new Color(0.79f, 0.45f, 0.514f, 1);
            default:
                return new Color(0.122f, 0.122f, 0.122f, 1);
        }
    }

    /// <summary>
    /// The flag effect lives 3 s, and HeroAdvance starts after 2 s, so its first step overlaps the
    /// last second of the flag effect.
    /// </summary>
    void SucceedEffect()
    {
        _goSucceedFlag.SetActive(true);
        PlaySuccessEffect("SusseedAni", _goSucceedFlag.transform, m_fSucceedFxTime);
        Invoke("HeroAdvance", m_fSucceedFxTime - 1);
    }

    /// <summary>
    /// Spawns the named effect under the parent at zero offset and unit scale, and schedules its
    /// destruction after fExistTime seconds.
    /// </summary>
    void PlaySuccessEffect(string sEffectName, Transform transParent, float fExistTime)
    {
        GameObject goEffect = CSPrefabMgr.CreateGameObject(sEffectName);
        goEffect.transform.parent = transParent;
        goEffect.transform.localPosition = Vector3.zero;
        goEffect.transform.localScale = Vector3.one;
        GameObject.Destroy(goEffect, fExistTime);
    }

    /// <summary>
    /// Clicks become effective from here. Each effect step waits 30% of the 1 s effect life, 0.3 s,
    /// before showing its picture.
    /// </summary>
    void HeroAdvance()
    {
        m_bIsEnable = true;
        _goPre.SetActive(true);
        PlaySuccessEffect("AdvanceSucceedFx", _goPre.transform, m_fFxTime);
        Invoke("ShowPreHero", m_fFxTime * 0.3f);
    }

    void ShowPreHero()
    {
        _goPreHero.SetActive(true);
        m_tweenPreHeroScale.ResetToBeginning();
        m_tweenPreHeroScale.PlayForward();
        Invoke("ShowArrow", m_fTime);
    }

    void ShowArrow()
    {
        _goArrow.SetActive(true);
        Animation ani = _goArrow.GetComponent<Animation>();
        ani.Play("AdvanceArrow");
        // Waits the arrow clip's full length before the new hero's effect starts.
        Invoke("ShowCurHeroEffect", ani["AdvanceArrow"].clip.length);
    }

    void ShowCurHeroEffect()
    {
        _goCur.SetActive(true);
        PlaySuccessEffect("AdvanceSucceedFx", _goCur.transform, m_fFxTime);
        Invoke("ShowCurHero", m_fFxTime * 0.3f);
    }

    void ShowCurHero()
    {
        _goCurHero.SetActive(true);
        m_tweenCurHeroScale.ResetToBeginning();
        m_tweenCurHeroScale.PlayForward();
        Invoke("AdvanceDataFlyIn", m_fTime);
    }

    void AdvanceDataFlyIn()
    {
        _goHp.SetActive(true);
        m_tweenHpPos.ResetToBeginning();
        m_tweenHpPos.PlayForward();
        Invoke("DefenceFlyIn", m_fTime);
    }

    void DefenceFlyIn()
    {
        _goDefence.SetActive(true);
        m_tweenDefencePos.ResetToBeginning();
        m_tweenDefencePos.PlayForward();
        Invoke("SpeedFlyIn", m_fTime);
    }

    /// <summary>
    /// Without a new skill the chain stops here and m_bHasShowAll stays false, so the first click
    /// goes through the skip branch and a second click closes.
    /// </summary>
    void SpeedFlyIn()
    {
        m_tweenSpeedPos.ResetToBeginning();
        m_tweenSpeedPos.PlayForward();
        if(m_bNewSkill)
        {
            Invoke("ShowSkillEffect", m_fTime);
        }
    }

    void ShowSkillEffect()
    {
        _goSkill.SetActive(true);
        PlaySuccessEffect("AdvanceSucceedFx", _goSkill.transform, m_fFxTime);
        Invoke("ShowSkillIcon", m_fFxTime * 0.3f);
    }

    /// <summary>
    /// The transform is reset because SkillIconFly may have moved and shrunk the icon in an earlier
    /// run. The icon then scales from 0.2 to 1 over 0.1 s.
    /// </summary>
    void ShowSkillIcon()
    {
        _goSkillIcon.SetActive(true);
        _goSkillIcon.transform.localScale = Vector3.one;
        _goSkillIcon.transform.localPosition = Vector3.zero;
        m_tweenSkillIconScale.from = Vector3.one * 0.2f;
        m_tweenSkillIconScale.to = Vector3.one;
        m_tweenSkillIconScale.duration = m_fTime;
        m_tweenSkillIconScale.ResetToBeginning();
        m_tweenSkillIconScale.PlayForward();
        Invoke("ShowSkillName", m_fTime);
    }

    void ShowSkillName()
    {
        _goSkillName.SetActive(true);
        m_bHasShowAll = true;
    }

    /// <summary>
    /// Leaves only the skill parent and icon visible and handles rune state. The icon then shrinks
    /// to half size while moving for 0.3 s. Its target comes from the object tagged HeroMainSkill
    /// and is converted into _goSkill's local space, because the position tween works in local
    /// coordinates.
    /// </summary>
    void SkillIconFly()
    {
        HideOther();
        SetHeroRuneData();
        m_scrHeroMainSkill = GameObject.FindGameObjectWithTag("HeroMainSkill").GetComponent<SCR_HeroMainSkill>();
        m_tweenSkillIconScale.from = Vector3.one;
        m_tweenSkillIconScale.to = Vector3.one * 0.5f;
        m_tweenSkillIconScale.duration = m_fFlyTime;
        m_tweenSkillIconPos.from = Vector3.zero;
        m_tweenSkillIconPos.to = _goSkill.transform.InverseTransformPoint(m_scrHeroMainSkill.GetSKillFlyEndPos(m_uCurStage));
        m_tweenSkillIconPos.duration = m_fFlyTime;
        m_tweenSkillIconScale.enabled = true;
        m_tweenSkillIconScale.ResetToBeginning();
        m_tweenSkillIconScale.PlayForward();
        m_tweenSkillIconPos.enabled = true;
        m_tweenSkillIconPos.ResetToBeginning();
        m_tweenSkillIconPos.PlayForward();
        Invoke("SkillIconFlyEnd", m_fFlyTime);
    }

    /// <summary>
    /// Both tweens are disabled before the hero screen plays its skill animation and this screen
    /// deactivates.
    /// </summary>
    void SkillIconFlyEnd()
    {
        m_tweenSkillIconScale.enabled = false;
        m_tweenSkillIconPos.enabled = false;
        m_scrHeroMainSkill.AdvanceSkillAni();
        ExitScene();
    }

    /// <summary>
    /// The sound plays even when the click is ignored. Once everything is shown, a click flies the
    /// skill icon when a skill is new and otherwise handles rune state and closes; before that, a
    /// click skips to the full view.
    /// </summary>
    void Exit(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        if (!m_bIsEnable) { return; }

        if (m_bHasShowAll)
        {
            if (m_bNewSkill)
            {
                SkillIconFly();
            }
            else
            {
                SetHeroRuneData();
                ExitScene();
            }
        }
        else
        {
            m_bHasShowAll = true;
            // Cancels every pending reveal step so none runs again after ShowAll has shown
            // everything.
            CancelInvoke();
            ShowAll();
        }
    }

    /// <summary>
    /// Checks rune slots 1 to 4; the first that reports state 2 shows the rune-return panel and
    /// keeps the hero model hidden. The choice is also stored on SCR_HeroMainMgr.
    /// </summary>
    void SetHeroRuneData()
    {
        bool bShowModel = true;
        for (int i = 0; i < 4; i++)
        {
            if (CSHeroMain.RetRuneState(m_sHeroName, i + 1) == 2)
            {
                _goHeroRuneReturn.SetActive(true);
                SCR_HeroRuneReturnWnd.f_instance.SetHeroMainRuneData(m_sHeroName);
                bShowModel = false;
                break;
            }
        }
        SCR_HeroMainMgr.f_instance.ShowOrHideModel(bShowModel);
        SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel = bShowModel;
        CSHeroMain.GetHeroMainData(m_sHeroName);
    }

    /// <summary>
    /// Only deactivates, so the same object and f_instance are reused by the next
    /// ShowAdvanceSucceedWnd.
    /// </summary>
    void ExitScene()
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns off the background as well, so further clicks stop reaching Exit during the icon
    /// flight.
    /// </summary>
    void HideOther()
    {
        _goBackground.SetActive(false);
        _goHeroRuneReturn.SetActive(false);
        _goSucceedFlag.SetActive(false);
        _goHp.SetActive(false);
        _goDefence.SetActive(false);
        _goPreHero.SetActive(false);
        _goCurHero.SetActive(false);
        _goPre.SetActive(false);
        _goCur.SetActive(false);
        _goArrow.SetActive(false);
        _goSkillName.SetActive(false);
        _goSkill.SetActive(true);
        _goSkillIcon.SetActive(true);
    }

    /// <summary>
    /// Skill parts are shown only when a skill is new, and the icon's transform is reset in case an
    /// earlier flight moved it.
    /// </summary>
    void ShowAll()
    {
        _goSucceedFlag.SetActive(true);
        _goHp.SetActive(true);
        _goDefence.SetActive(true);
        _goPreHero.SetActive(true);
        _goCurHero.SetActive(true);
        _goPre.SetActive(true);
        _goCur.SetActive(true);
        _goArrow.SetActive(true);
        if (m_bNewSkill)
        {
            _goSkill.SetActive(true);
            _goSkillIcon.SetActive(true);
            _goSkillName.SetActive(true);
            _goSkillIcon.transform.localScale = Vector3.one;
            _goSkillIcon.transform.localPosition = Vector3.zero;
        }
    }

    public static SCR_HeroAdvanceSucceed f_instance
    {
        get { return ms_instance; }
    }

}
