/*
 * Drives one soldier card button in the battle UI, from setup through queuing, building, cooldown
 * display and lock state. InitArmsBtn has to run before Start, because Start looks up costs and
 * lock levels by the soldier name it stores. Awake caches child components and subscribes to the
 * static death event, and Start finds the tagged manager and wires the NGUI press, drag and click
 * handlers. Clicks queue up to five builds, and each frame Update checks whether a queued build
 * can go ahead on MP. If it can, it goes through ArmsBuild, ClickBtn and BuildFinish to
 * AddSoldier. Dragging up on the card triggers the battery II ability, and dragging down removes
 * queued builds.
 */
using System.Collections.Generic;
using UnityEngine;

using GameLogic;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Item.Hero;
using GameLogic.Item.Counsellor;
using GameLogic.Fight.Attacker;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;
using GameLogic.UI.Demo2Scene;
using GameLogic.UI.Demo2Scene.Guide;
using GameLogic.UI.Demo2Scene.BatteryII;
using GameLogic.SuperMan;

/// <summary>
/// One instance per card slot; m_uIndex is the slot's position, used as the key into the manager's
/// button list, population masks and auto-arms list.
/// </summary>
public class SCR_ArmsBtn : MonoBehaviour
{
    public string f_sSoldierName
    {
        get { return m_sSoldierName; }
        set { m_sSoldierName = value; }
    }

    /// <summary>
    /// Filled only in Start from RetArmsDamageFortMP, so it reads 0 before the first frame.
    /// </summary>
    public int f_uMagicConsume
    {
        get { return m_uMagicConsume; }
    }

    public bool f_bIsEnable
    {
        get { return m_bIsEnable; }
        set { m_bIsEnable = value; }
    }

    public int f_uIndex
    {
        get { return m_uIndex; }
        set { m_uIndex = value; }
    }

    public bool f_bArmBtnCanClick
    {
        get { return m_bCanClick; }
        set { m_bCanClick = value; }
    }

    /// <summary>
    /// Taken in Start from the world-space BoxCollider bounds of _goSelfChild, not from the sprite
    /// size.
    /// </summary>
    public float f_fgoSelfChildWidth
    {
        get { return m_fgoSelfChildWidth; }
    }

    /// <summary>
    /// Set true in Start when the lock level is 1, and later by LockedState once RefreshArms sees a
    /// high enough fort level.
    /// </summary>
    public bool f_bIsLock
    {
        get { return m_bIsLock; }
    }

    /// <summary>
    /// Returns the Animation cached from _goHide in Awake, so it is null until Awake has run.
    /// </summary>
    public Animation f_aniArmsHero
    {
        get { return m_aniHide; }
    }

	public string f_sNormalBottonBase
	{
		get { return m_sNormalBottonBase; }
	}

	public string f_sDisabledBottonBase
	{
		get { return m_sDisabledBottonBase; }
	}

    public GameObject _goArmsIcon;
    public GameObject _goQuality;
    public GameObject _goArmsIconGrey;
    public UISprite _populationConsume;
	private string m_sNormalBottonBase = "魔法底盘01";
	private string m_sDisabledBottonBase = "魔法底盘01灰";
    public GameObject _goSlider;
    public GameObject _goArmsBtnCD;
    public GameObject _goPopulationMask;
    public GameObject _goSelfChild;
    public GameObject _goCardSlot;
    public UISprite _spriteBlueLittlemagic;
    public GameObject _goNotEnoughMP;
    public GameObject _goNotEnoughPopulation;
    public GameObject _goBerserkMark;
    public GameObject _goHide;
    public GameObject _goRestTip;
    public UILabel _uMagicConsume;

    public UILabel _promptLabel;
    public UILabel _consumeLabel;
    public GameObject _lock;
    public GameObject _lockBaseSprite;
    public UILabel _AutoIndex;
    public UILabel _HeroLabelLevel;
    public GameObject[] _spriteStar;
    public GameObject _goArmsBtnDisabled;
    public GameObject _goShowType;
    public UILabel _populationLabel;
    /// <summary>
    /// When true, Start attaches SCR_ShowArmsPopulation if it is missing and writes the population
    /// added by this soldier into _populationLabel.
    /// </summary>
    public bool _bIsShowRate = true;

    public GameObject _goCardTear;
    public GameObject _goTearHole;
    public GameObject _goArmsBreath;
    public GameObject _goBuildDescription;
    public GameObject _cutBuildCount;
    public UILabel _addBuildCount;

    /// <summary>
    /// SetBlood uses indexes 0 to 4 as tear stages chosen by blood thresholds, and index 5 for the
    /// full-blood hole shown at exactly 30.
    /// </summary>
    private string[] m_arrTearSprite = new string[] { "liehen04", "liehen03", "liehen02", "liehen01", "透明贴图", "liehen05" };
    public UILabel _Blood;
    public Animation _buildCountAni;
    public Animation _aniTopTip;
    public Animation _aniBounce;  //按键弹跳
    private Animation m_aniHide;

    /// <summary>
    /// Static, so every button in the scene shares these two flags.
    /// </summary>
    public static bool m_bIsNextZeroCommunication = false;
    public static bool m_bZeroIsOver = false;

    #region var
    private SCR_ArmsBtnMgr scrArmsBtnMgr;
    private SCR_ArmsBtnCD m_scrArmsBtnCD;
    private SCR_PopulationMask m_scrPopulationMask;
    private SCR_TestSceneBtn m_TestSceneBtn;
    private UISprite m_spritePopulationMask;
    private UISprite m_spriteArmsIcon;
    private UISprite m_spriteCD;
    private string m_sSoldierName;
    private string m_sNormalSprite;
    private string m_sDisabledSprite;
    private float m_fHeight;    //士兵Icon宽高
    private float m_fWidth;     //士兵Icon宽高
    private float m_fLastTime;
    private float m_fTimeLength;
    /// <summary>
    /// Pointer position at press time; OnBtnDrag measures the drag distance against it, and it is
    /// only updated in OnBtnPress.
    /// </summary>
    private Vector3 m_vecPos = Vector3.one;
    private Vector3 m_VecPosNext = Vector3.one;
    private int m_uMagicConsume;
    private int m_uIndex;
    /// <summary>
    /// Counts successful decrements in DelBuildCount over the button's whole life, so only the very
    /// first one can switch the super state on.
    /// </summary>
    private int m_uClickNum = 0;
    /// <summary>
    /// Set on press and cleared on release or on a real drag; while it stays set, Update opens the
    /// hero preview once the hold time has passed.
    /// </summary>
    private bool m_bCheckCurState = false;
    private bool m_bIsPlayer;
    private bool m_bShowMagic;
    /// <summary>
    /// Cleared by a downward drag and restored in Update on mouse-up, so one gesture cannot both
    /// remove builds and trigger battery II.
    /// </summary>
    private bool m_bCanUseBatteryII = true;
    private bool m_bIsEnable = true;
    private bool m_bCanClick = true;
    /// <summary>
    /// Raw flag from ArmBatteryBreath; while it is true, Update re-evaluates the breath effect
    /// every frame.
    /// </summary>
    private bool m_bBatteryCanAddArms;
    
    #region test
    Vector2 m_vec2BeginPos;
    Vector2 m_vec2EndPos;
    #endregion

    //锁
    private int m_uLockNeedLevel;
    /// <summary>
    /// Reciprocal of the soldier's lock CD, computed in Start.
    /// </summary>
    private float m_fLockSpeed;
    private SCR_ArmsBtnCD m_csArmsBtnCD;
    private SCR_PopulationMaskMgr m_scrPopulationMaskMgr;
    private float m_fgoSelfChildWidth;
    //累计建造数量
    private int m_uBuildCount;
    /// <summary>
    /// Set by AddBuildCount and cleared by DelBuildCount when the queue reaches zero.
    /// </summary>
    private bool m_bIsArmsBuild;
    /// <summary>
    /// Set through the static OnDieEvent; once set, it blocks clicks and battery II for this
    /// button.
    /// </summary>
    private bool m_bIsDie;

    //碎卡血量
    public int m_uCardBlood { get; set; }
    //锁状态
    private bool m_bIsLock;
    //是否检查状态
    private bool m_bIsCheck;
    //是否处于循环状态
    private bool m_bIsLoop;
    /// <summary>
    /// Guards PlayTopTip so a second call does not restart the clip while it is playing.
    /// </summary>
    private bool m_bPlayTopTip;
    #endregion

    /// <summary>
    /// Set in Update when the card is held long enough during the "碎卡" guide; OnBtnPress reads it
    /// on release to open the "碎卡1" window.
    /// </summary>
    private bool m_bCanFinishHurtCardGuide = false;

    #region override

    /// <summary>
    /// 控制按键是否提示
    /// </summary>
    public void WarmClick(string sMark)
    {
        // Each case plays the CDOver bounce only when the two conditions other than the named one
        // also hold. For example, "magic" bounces only if the CD fill is exactly 1 and the
        // population mask is hidden, and "cd" only if the button is enabled and the mask is
        // hidden.
        switch (sMark)
        {
            case "magic":
                if (m_scrArmsBtnCD.f_fCDFillAmount == 1 && !m_scrPopulationMask.f_bPopulationMaskIsShow)
                    _aniBounce.Play("CDOver");
                break;
            case "population":
                if (m_bIsEnable && m_scrArmsBtnCD.f_fCDFillAmount == 1)
                    _aniBounce.Play("CDOver");
                break;
            case "cd":
                if (m_bIsEnable && !m_scrPopulationMask.f_bPopulationMaskIsShow)
                    _aniBounce.Play("CDOver");
                break;
            default:
                break;
        }
    }

    public void ResetScale()
    {
        this.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Must be called before Start runs. _spriteStar needs at least five entries. Star i is shown
    /// when i &lt; StarLevel, so StarLevel 3 shows the first three stars, 0 shows none, and 7 shows
    /// all five.
    /// </summary>
    public void InitArmsBtn(string sName,int uIndex,bool bShowMagic,int StarLevel,int HeroLevel)
    {
        m_sSoldierName = sName;
        m_uIndex = uIndex;
        m_bShowMagic = bShowMagic;
        m_sNormalSprite = I_Unity2Dll.RetNormalSprite(sName);
        m_sDisabledSprite = I_Unity2Dll.RetDisabledSprite(sName);
        m_spriteArmsIcon = _goArmsIcon.GetComponent<UISprite>();
        m_spriteArmsIcon.spriteName = m_sNormalSprite;
        // The quality frame comes from the stage config looked up through the hero's stage; a name
        // missing from the hero data is not handled here.
        _goQuality.GetComponent<UISprite>().spriteName = CSStageCfg.GetData(CSHeroData.GetHeroData(sName).f_uHeroStage).f_sInBattleQuality;
        _goArmsIconGrey.GetComponent<UISprite>().spriteName = m_sDisabledSprite;
        _HeroLabelLevel.text = HeroLevel.ToString();
        for (int i = 0; i < 5; i++)
        {
            _spriteStar[i].SetActive(i < StarLevel);
        }

        // drawingDimensions holds left, bottom, right and top in x, y, z and w, so a 0,0,120,150
        // sprite gives width 120 and height 150. Half of the height is later used as the bubble
        // offset.
        Vector4 vRegion = m_spriteArmsIcon.drawingDimensions;
        m_fHeight = vRegion.w - vRegion.y;
        m_fWidth = vRegion.z - vRegion.x;

        _goShowType.SetActive(false);
        CSSoldierCfg soldierCfg = CSSoldierCfg.GetData(m_sSoldierName);
        string sSpecificAttack = soldierCfg.f_sSpecificAttack;
        string sSpecificDefense = soldierCfg.f_sSpecificDefense;
        // Only a group attacker that is not air shows the "详细_群" badge, and only an air unit
        // without group attack gets the transparent sprite; both or neither leaves the badge
        // hidden.
        if (sSpecificAttack == "群攻" && sSpecificDefense != "空军")
        {
            _goShowType.SetActive(true);
            _goShowType.GetComponent<UISprite>().spriteName = "详细_群";
        }
        if (sSpecificAttack != "群攻" && sSpecificDefense == "空军")
        {
            _goShowType.SetActive(true);
            _goShowType.GetComponent<UISprite>().spriteName = "透明贴图";
        }
    }

    /// <summary>
    /// 刷新碎卡显示
    /// </summary>
    public void SetBlood()
    {
        // Blood is the CD time times 20 under the PVP refresh style, otherwise the CD time
        // truncated to an int. For example, a CD time of 1.5 gives 30 in PVP and 1 otherwise.
        m_uCardBlood = CSSceneMgr.f_bPVPRefreshStyle ? (int)(m_scrArmsBtnCD.f_fCDTime * 20) : (int)(m_scrArmsBtnCD.f_fCDTime * 1);
        _Blood.text = m_uCardBlood.ToString();
        // Exactly 30 shows the hole sprite and hides _goHide; any other value shows a tear stage
        // instead.
        if (m_uCardBlood == 30)
        {
            _goTearHole.GetComponent<UISprite>().spriteName = m_arrTearSprite[5];
            _goHide.SetActive(false);
            _goTearHole.SetActive(true);
        }
        else
        {
            _goTearHole.SetActive(false);
            // Thresholds are 26, 22, 18, 14 and 10, and the first one exceeded picks the sprite.
            // Blood 20 fails 26 and 22 and passes 18, giving index 2. Blood 10 or lower matches
            // nothing and leaves the previous tear sprite.
            for (int i = 1; i <= 5; i++)
            {
                if (m_uCardBlood > 30 - i * 4)
                {
                    _goCardTear.GetComponent<UISprite>().spriteName = m_arrTearSprite[i - 1];
                    break;
                }
            }
            if (!_goCardTear.activeSelf)
                _goCardTear.SetActive(true);
            _goTearHole.SetActive(false);
        }

        // In the "OneVSSeven" field the blood label is always shown, and SetBloodActive returns
        // early there, so it cannot be hidden.
        if (CSSceneMgr.f_sCurFieldId == "OneVSSeven")
        {
            _Blood.gameObject.SetActive(true);
        }
    }

    public void SetBloodActive(bool bActive)
    {
        if (CSSceneMgr.f_sCurFieldId == "OneVSSeven")
        {
            return;
        }
        _Blood.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Caches components that Start and the handlers rely on; it also subscribes to OnDieEvent,
    /// which OnDestroy removes so the static event stops referencing this destroyed component.
    /// </summary>
    private void Awake()
    {
        m_scrArmsBtnCD = _goArmsBtnCD.GetComponent<SCR_ArmsBtnCD>();
        m_scrPopulationMask = _goPopulationMask.GetComponent<SCR_PopulationMask>();
        m_aniHide = _goHide.GetComponent<Animation>();
        m_spritePopulationMask = _goPopulationMask.GetComponent<UISprite>();
        m_spriteCD = _goArmsBtnCD.GetComponent<UISprite>();
        _goBerserkMark.SetActive(false);
        _AutoIndex.gameObject.SetActive(false);

        SCR_Dll2Unity.OnDieEvent += OnDie;
    }

    private void Start()
    {
        // Needs an object tagged "ArmsBtnMgr" in the scene, otherwise FindGameObjectWithTag
        // returns null and Start throws.
        scrArmsBtnMgr = GameObject.FindGameObjectWithTag("ArmsBtnMgr").GetComponent<SCR_ArmsBtnMgr>();
        m_bIsPlayer = scrArmsBtnMgr._bIsPlayer;
        m_TestSceneBtn = scrArmsBtnMgr._ChangeIsplayer.GetComponent<SCR_TestSceneBtn>();
        m_uMagicConsume = I_Unity2Dll.RetArmsDamageFortMP(m_sSoldierName);
        m_uLockNeedLevel = CSSoldierCfg.GetData(m_sSoldierName).f_uLockNeedLevel;

        // Lock level 1 means the card is usable from the start and marked with m_bIsLock; other
        // levels show the lock overlay and its prompt.
        if (m_uLockNeedLevel != 1)
        {
            UnLockedState();
        }
        else
        {
            m_bIsLock = true;
        }

        int uPlayerCurMP = I_Unity2Dll.GetPlayerCurMp();
        // The card starts coloured and full only when the player can afford it and its lock level
        // is 1; otherwise it is greyed, empty and m_bIsEnable is cleared.
        if (m_uMagicConsume <= uPlayerCurMP && m_uLockNeedLevel == 1)
        {
            _goArmsIcon.SetActive(true);
            _goArmsIconGrey.SetActive(false);
            _spriteBlueLittlemagic.fillAmount = 1;
        }
        else
        {
            m_bIsEnable = false;
            _goArmsIcon.SetActive(false);
            _goArmsIconGrey.SetActive(true);
            _spriteBlueLittlemagic.fillAmount = 0;
        }

        // Float division, so a lock CD of 4 gives 0.25.
        m_fLockSpeed = 1f / I_Unity2Dll.GetSoliderLockCD(m_sSoldierName);
        if (_bIsShowRate)
        {
            if (_populationConsume.GetComponent<SCR_ShowArmsPopulation>() == null)
            {
                _populationConsume.gameObject.AddComponent<SCR_ShowArmsPopulation>();
            }
            _populationLabel.text = I_Unity2Dll.RetArmsAddPopulation(m_sSoldierName).ToString();
        }

        //新增建兵队列
        m_fgoSelfChildWidth = _goSelfChild.GetComponent<BoxCollider>().bounds.size.x;
        // GetComponent returns the same first SCR_ArmsBtnCD on _goArmsBtnCD that Awake cached, so
        // both fields point to the same component.
        m_csArmsBtnCD = _goArmsBtnCD.GetComponent<SCR_ArmsBtnCD>();
        m_scrPopulationMaskMgr = scrArmsBtnMgr.GetComponent<SCR_PopulationMaskMgr>();

        // Alpha 0 hides the population sprite while leaving its object and components active.
        Color c = _populationConsume.GetComponent<UISprite>().color;
        c.a = 0;
        _populationConsume.GetComponent<UISprite>().color = c;
        _uMagicConsume.text = m_uMagicConsume.ToString();
        _addBuildCount.text = "";
        _goBuildDescription.SetActive(false);
        // Press, drag and click come from the child collider, and the slider has its own drag
        // handler; none of these are hooked before Start.
        UIEventListener.Get(_goSelfChild).onPress = OnBtnPress;
        UIEventListener.Get(_goSelfChild).onDrag = OnBtnDrag;
        UIEventListener.Get(_goSelfChild).onClick = OnBtnClick;
        UIEventListener.Get(_goSlider).onDrag = OnSliderDrag;
    }

    private void OnDie()
    {
        m_bIsDie = true;
    }

    /// <summary>
    /// Removes one queued build per 10 units of vertical drag, rounded up, in either direction. A
    /// delta of 25 runs the loop at 0, 10 and 20, giving three removals.
    /// </summary>
    public void OnSliderDrag(GameObject go, Vector2 delta)
    {
        float fDeltaY = Mathf.Abs(delta.y);
        for (int i = 0; i < fDeltaY; i += 10)
        {
            if (delta.y == 0)
            {
                continue;
            }
            else
            {
                DelBuildCount(true);
            }
        }
    }

    /// <summary>
    /// Guides "电池" (while paused) and "碎卡" swallow the click. A visible population mask takes the
    /// click instead. Otherwise the bubbles below only inform, and queuing still goes ahead.
    /// </summary>
    public void OnBtnClick(GameObject go = null)
    {
        if (Time.timeScale == 0 && SCR_GuideMgr.m_sCurGuide == "电池")
        {
            return;
        }
        if (SCR_GuideMgr.m_sCurGuide == "碎卡")
        {
            return;
        }
        if (_goPopulationMask.activeSelf)
        {
            m_scrPopulationMask.OnBtnClick();
            return;
        }
        else
        {
            if (m_bIsDie)
            {
                return;
            }

            if (SCR_SetCurMagicValue.f_instance.m_uPlayerCurMp < CSSoldierCfg.GetData(m_sSoldierName).f_uArmsDamageFortMP)
            {
                CSBubble.ShowBubble("魔法值不足", this.gameObject.transform, 67f, eBubbleType.eBT_Magic);
            }
            if (m_csArmsBtnCD.f_fCDFillAmount < 1)
            {
                float fCDAdd = CSSceneMgr.f_sCurFieldId == "test" ? 0 : I_Unity2Dll.RetSolidersCDNum(m_sSoldierName);
                // Shown seconds are the fill amount times the soldier's CD count, rounded. A fill
                // of 0.4 with a count of 10 shows "4"; in the "test" field the count is 0, so it
                // shows "0".
                string sCDLeft = Mathf.RoundToInt(m_csArmsBtnCD.f_fCDFillAmount * fCDAdd).ToString();
                CSBubble.ShowBubble("剩余冷却时间" + sCDLeft + "秒", this.gameObject.transform, 67f, eBubbleType.eBT_Population);
            }

            // Queuing is refused only when the manager disallows adding builds and the coloured
            // icon is also hidden.
            if (!SCR_ArmsBtnMgr.InstancePlayer.m_bCanAddBuild && !_goArmsIcon.activeSelf)
            {
                return;
            }
            // Queues first, then triggers ClickBtn straight away if the CD is full and no
            // population mask covers this slot.
            AddBuildCount();
            //点击btn立即刷新士兵
            if (m_csArmsBtnCD.f_fCDFillAmount == 1 && !m_scrPopulationMaskMgr.CkeckPopulationMask(m_uIndex))
            {
                ClickBtn(true, true);
            }
        }
    }

    /// <summary>
    /// 检查电池II是否适合触发
    /// </summary>
    private bool CanUseBatteryII()
    {
        // Checks, in order, that the card is not a "系统兵种" type, has no population mask, its owner
        // is alive, the player has enough MP, and the team allows battery II.
        string sType = CSSoldierCfg.GetData(m_sSoldierName).f_sSystemSoldierType;
        if(sType == "系统兵种")
        {
            return false;
        }
        if (_goPopulationMask.activeSelf)
        {
            return false;
        }
        if (m_bIsDie)
        {
            return false;
        }
        if (!CSBattleMgr.f_instance.IsHaveEnoughMP(m_uMagicConsume))
        {
            return false;
        }
        if(!CSBattleMgr.f_instance.f_playerTeam.CanUseBatteryII())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The raw flag is stored before filtering so Update keeps re-checking. The breath effect and
    /// the shared battery tip are shown only when CanUseBatteryII also passes.
    /// </summary>
    public void ArmBatteryBreath(bool bBreath)
    {
        m_bBatteryCanAddArms = bBreath;
        bBreath = bBreath && CanUseBatteryII();
        _goArmsBreath.SetActive(bBreath);
        SCR_BatteryII.f_Instance.SetTipActive(bBreath);
    }

    /// <summary>
    /// Re-checks the rules, marks the team's battery state, and passes this soldier to the battery
    /// component if one exists; during the "电池" guide it also removes the battery tip.
    /// </summary>
    private void UseBatteryII()
    {
        if (!CanUseBatteryII())
        {
            return;
        }
        CSBattleMgr.f_instance.f_playerTeam.SetBatteryState(true);
        if (SCR_BatteryII.f_Instance != null)
        {
            SCR_BatteryII.f_Instance.UseBatteryII(m_sSoldierName);
        }
        if (SCR_GuideMgr.m_sCurGuide == "电池")
        {
            CSBattleMgr.f_instance.f_playerTeam.DestroyBatteryTip();
        }
    }

    /// <summary>
    /// 按下Btn拖动
    /// </summary>
    private void OnBtnDrag(GameObject obj, Vector2 delta)
    {
        // Ignored once the battery state is set and the "电池" guide is finished, and during the
        // "碎卡" guide.
        if (CSBattleMgr.f_instance.f_playerTeam.GetBatteryState() && I_Unity2Dll.CheckFinished("电池"))
        {
            return;
        }
        if (SCR_GuideMgr.m_sCurGuide == "碎卡")
        {
            return;
        }
        float fDeltaY = Mathf.Abs(delta.y);
        // Steps of 2 over the vertical delta, so a delta of 5 runs three times. Each pass acts
        // only once the pointer is at least 10 pixels from the press point on either axis. An
        // upward drag fires battery II once and returns, while a downward drag removes one build
        // per pass.
        for (float i = 0; i < fDeltaY; i += 2)
        {
            m_VecPosNext = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            if (Mathf.Abs(m_VecPosNext.x - m_vecPos.x) >= 10 ||
                Mathf.Abs(m_VecPosNext.y - m_vecPos.y) >= 10)
            {
                // A real drag cancels the pending long-press hero preview.
                m_bCheckCurState = false;
                m_fLastTime = Time.realtimeSinceStartup;
                if (delta.y > 0 && m_bCanUseBatteryII)
                {
                    UseBatteryII();
                    return;
                }
                else if (delta.y < 0)
                {
                    m_bCanUseBatteryII = false;
                    DelBuildCount(true);
                }
            }
        }

    }

    /// <summary>
    /// Press records the start time, position and hold threshold. Release restores the time scale,
    /// except in the "碎卡" guide, and destroys any hero preview. All of this is skipped during the
    /// "电池" guide.
    /// </summary>
    private void OnBtnPress(GameObject obj, bool bIsPress)
    {
        if (SCR_GuideMgr.m_sCurGuide == "电池")
        {
            return;
        }
        if (bIsPress)
        {
            m_bCheckCurState = true;
            m_fTimeLength = CSBattleValueCfg.GetData("按住卡牌时间").f_fNum;
            m_fLastTime = Time.realtimeSinceStartup;
            m_vecPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        }
        else
        {
            if (SCR_GuideMgr.m_sCurGuide == "碎卡")
            {
                if (m_bCanFinishHurtCardGuide)
                {
                    I_Unity2Dll.ShowCommunicationWnd("碎卡1");
                }
            }
            else
            {
                SCR_GameMain.SetTimeScale(1);
            }
            m_bCheckCurState = false;
            if (SCR_ShowHero.f_instance != null && SCR_ShowHero.f_instance.gameObject != null)
            {
                SCR_ShowHero.f_instance.f_bCheckTimeScale = false;
                GameObject.Destroy(SCR_ShowHero.f_instance.gameObject);
                CSShowHero.ms_bControlShowHero = false;
            }
        }

        // Outside auto-arms mode the checks have nothing after them. In auto-arms mode each
        // release toggles this slot in the shared auto-arms list.
        if (!SCR_AutoArmsBtn.m_bAutoArms)
        {
            if (SCR_AutoFishFightBtn.f_bAutoFightState || !m_bCanClick || !m_bIsPlayer)
                return;
        }
        else
        {
            if (bIsPress == false)
            {
                // On removal the manager returns a radix that UpdateAutoIndex uses to renumber the
                // rest. On adding, the label shows the list size, so the third slot picked shows
                // "3".
                int radix = 0;
                if (SCR_AutoArmsBtn.m_lstAutoArmsIndex.Contains(m_uIndex))
                {
                    radix = scrArmsBtnMgr.RemoveNumIndex(m_uIndex);
                    SCR_AutoArmsBtn.m_lstAutoArmsIndex.Remove(m_uIndex);
                    scrArmsBtnMgr.UpdateAutoIndex(radix);
                    _AutoIndex.gameObject.SetActive(false);
                }
                else
                {
                    SCR_AutoArmsBtn.m_lstAutoArmsIndex.Add(m_uIndex);
                    _AutoIndex.text = SCR_AutoArmsBtn.m_lstAutoArmsIndex.Count.ToString();
                    _AutoIndex.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Clears the guide mark and wireframe, then asks the click guide to re-evaluate waiting for
    /// this slot.
    /// </summary>
    private void ResetWaiting()
    {
        SCR_GuideMgr.DestroyGuideMark();
        CSSoldierClickGuide.StopCreateWireFrame();
        CSSoldierClickGuide.CheckWaiting(m_uIndex);
    }

    /// <summary>
    /// Runs one second after a click on a non-waiting slot. Index -1 means nothing is waiting;
    /// otherwise, if the waiting slot's icon is greyed, the wait is reset.
    /// </summary>
    private void InvokeCheckWaiting()
    {
        SCR_ArmsBtnMgr instanceBtnMgr = SCR_ArmsBtnMgr.InstancePlayer;
        List<SCR_ArmsBtn> lstArmsBtn = instanceBtnMgr.f_lstArmsBtn;
        if (CSSoldierClickGuide.ms_uWaitingIndex == -1)
        {
            return;
        }
        if (!lstArmsBtn[CSSoldierClickGuide.ms_uWaitingIndex]._goArmsIcon.activeSelf)
        {
            ResetWaiting();
        }
    }

    /// <summary>
    /// Updates the tutorial guides first, then raises the queue count, which is capped at 5.
    /// </summary>
    private void AddBuildCount()
    {
        // A soldier named in the battle add-soldier list clears the guide and resets the wait on
        // any click.
        if (GameLogic.Scene.BattleScene.BattleAddSoldier.CSBattleAddSoldier.ms_lstSoldierName != null)
        {
            if (GameLogic.Scene.BattleScene.BattleAddSoldier.CSBattleAddSoldier.ms_lstSoldierName.Contains(f_sSoldierName))
            {
                SCR_GuideMgr.DestroyGuideMark();
                ResetWaiting();
            }
        }
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "Woodcutting1战斗":
            case "普通1_1战斗":
            case "普通1_2战斗":
                if (CSSoldierClickGuide.ms_uWaitingIndex == -1)
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    CSSoldierClickGuide.CheckWaiting(m_uIndex);
                }
                else
                {
                    if (m_uIndex == CSSoldierClickGuide.ms_uWaitingIndex)
                    {
                        ResetWaiting();
                    }
                    else
                    {
                        // Cancelling first keeps at most one pending check, so repeated clicks
                        // restart the one-second delay.
                        CancelInvoke("InvokeCheckWaiting");
                        Invoke("InvokeCheckWaiting", 1);
                    }
                }
                SCR_GameMain.SetTimeScale(1);
                break;
            case "普通1_4战斗":
                SCR_GuideMgr.DestroyGuideMark();
                break;
            default:
                break;
        }

        if (!_cutBuildCount.activeSelf)
        {
            _cutBuildCount.SetActive(true);
        }
        // The count stops at 5: a sixth click plays the shake animation and leaves 5.
        // m_bIsArmsBuild is set either way.
        if (m_uBuildCount < 5)
        {
            m_uBuildCount++;
            if (null != _buildCountAni)
            {
                _buildCountAni.Play("BuildDrump");
            }
            _addBuildCount.text = m_uBuildCount.ToString();
            _goBuildDescription.SetActive(true);
        }
        else
        {
            if (null != _buildCountAni)
            {
                _buildCountAni.Play("BuildShake");
            }
        }
        m_bIsArmsBuild = true;
    }

    private void NextZeroCommunication()
    {
        I_Unity2Dll.ShowCommunicationWnd("0_0c");
    }

    /// <summary>
    /// With bDelLoop false while looping, nothing changes. While looping, the flag is cleared
    /// without decrementing. Otherwise one queued build is removed if there is any.
    /// </summary>
    private void DelBuildCount(bool bDelLoop)
    {
        if (!_cutBuildCount.activeSelf)
        {
            _cutBuildCount.SetActive(true);
        }
        if (!bDelLoop && m_bIsLoop)
        {
            return;
        }
        if (m_bIsLoop)
        {
            m_bIsLoop = false;
            _addBuildCount.text = m_uBuildCount.ToString();
            _goBuildDescription.SetActive(true);
        }
        else
        {
            if (m_uBuildCount > 0)
            {
                m_uBuildCount--;
                ++m_uClickNum;
                // The first decrement on this button turns the super state on, but only if the
                // team has a super man and the manager's list does not yet hold 1.
                if (1 == m_uClickNum && null != CSBattleMgr.f_instance.f_playerTeam.f_SuperMan && !SCR_ArmsBtnMgr.InstancePlayer.f_CountSoliderlst.Contains(1))
                {
                    SCR_ArmsBtnMgr.InstancePlayer.f_CountSoliderlst.Add(m_uClickNum);
                    CSSuperMan.ms_Instance.ChangeSuperState(true);
                }

                _addBuildCount.text = m_uBuildCount.ToString();
                _goBuildDescription.SetActive(true);
            }
        }
        // At zero the build flag, cancel control and description are all hidden.
        if (m_uBuildCount <= 0)
        {
            m_bIsArmsBuild = false;
            _cutBuildCount.SetActive(false);
            _goBuildDescription.SetActive(false);
        }
    }

    /// <summary>
    /// The wrap mode and active state are set on every call, even when the clip is already playing.
    /// A non-looping call schedules StopPlayTopTip after one second.
    /// </summary>
    private void PlayTopTip(bool bIsLoop = false)
    {
        _aniTopTip.gameObject.SetActive(true);
        _aniTopTip.clip.wrapMode = WrapMode.Loop;
        if (m_bPlayTopTip)
        {
            return;
        }
        else
        {
            _aniTopTip.Play("ArmsTopTip");
            m_bPlayTopTip = true;
        }
        if (!bIsLoop)
        {
            Invoke("StopPlayTopTip", 1f);
        }
    }

    /// <summary>
    /// Guarded, so an extra scheduled call after a stop does nothing.
    /// </summary>
    private void StopPlayTopTip()
    {
        if (!m_bPlayTopTip)
        {
            return;
        }
        _aniTopTip.gameObject.SetActive(false);
        _aniTopTip.Stop("ArmsTopTip");
        m_bPlayTopTip = false;
    }

    /// <summary>
    /// Empties the queue and forces the CD to full and hidden. The icon is coloured again only if
    /// MP is enough; otherwise it keeps its current state.
    /// </summary>
    private void OnCutBuildClick(GameObject go = null)
    {
        m_uBuildCount = 0;
        m_bIsLoop = false;
        _cutBuildCount.SetActive(false);
        m_csArmsBtnCD.f_CDsprite.SetActive(false);
        m_csArmsBtnCD.f_fCDFillAmount = 1;
        m_csArmsBtnCD.f_bCDIsShow = false;
        bool bMagicEnough = CSBattleMgr.f_instance.IsHaveEnoughMP(m_uMagicConsume);
        if (bMagicEnough)
        {
            _goArmsIcon.SetActive(true);
            _goArmsIconGrey.SetActive(false);
        }
    }

    public void ResetBuildCount()
    {
        OnCutBuildClick(null);
    }

    /// <summary>
    /// Turns the button's GUI position into a world point at depth 3 through the main camera. For a
    /// non-player team it uses fixed screen point 950,500 instead, with y 3 and z 9. The first
    /// build in the manager also resets auto fight's repeat counter and calls ChangeScale.
    /// </summary>
    private void AddSoldier()
    {
        Vector3 v3 = SCR_FortHP.f_GuiCamera.WorldToScreenPoint(this.transform.position);
        v3.z = 3;
        v3 = Camera.main.ScreenToWorldPoint(v3);
        if (!m_TestSceneBtn.IsPlayerTeam)
        {
            v3 = Camera.main.ScreenToWorldPoint(new Vector3(950, 500, 10));
            v3 = new Vector3(v3.x, 3, 9);
        }

        SCR_ArmsBtnMgr.InstancePlayer.f_uAddBuildCount += 1;
        if (SCR_ArmsBtnMgr.InstancePlayer.f_uAddBuildCount == 1 && SCR_AutoFight.f_instance != null)
        {
            SCR_AutoFight.f_instance.f_uInvokeRepeat = 0;
            SCR_AutoFight.f_instance.ChangeScale();
        }
        CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP(m_sSoldierName, v3, m_TestSceneBtn.IsPlayerTeam, true);
    }

    /// <summary>
    /// Only for the player with a queued build. It spawns, starts the CD, greys the icon, and
    /// removes one build with bDelLoop false. If the CD still reads full, the slot is unmasked and
    /// builds remain, it chains another ClickBtn.
    /// </summary>
    public void BuildFinish()
    {
        if (m_bIsPlayer && m_uBuildCount > 0)
        {
            AddSoldier();
            _goArmsBtnCD.SetActive(true);
            m_scrArmsBtnCD.f_bCDIsShow = true;
            _goArmsIcon.SetActive(false);
            _goArmsIconGrey.SetActive(true);
            DelBuildCount(false);
            if (m_csArmsBtnCD.f_fCDFillAmount == 1 && !m_scrPopulationMaskMgr.CkeckPopulationMask(m_uIndex) && m_uBuildCount > 0)
            {
                ClickBtn(true, true);
            }
        }
    }


    /// <summary>
    /// "系统兵种" cards go through SystemHeroBuildFinsh. Others need a full CD, no population mask and
    /// a queued build before ClickBtn and BuildFinish run.
    /// </summary>
    private void ArmsBuild()
    {
        string sType = CSSoldierCfg.GetData(m_sSoldierName).f_sSystemSoldierType;
        if(sType == "系统兵种")
        {
            SystemHeroBuildFinsh();
            return;
        }

        //点击btn立即刷新士兵
        if (m_csArmsBtnCD.f_fCDFillAmount == 1 && !m_scrPopulationMaskMgr.CkeckPopulationMask(m_uIndex) && m_uBuildCount > 0)
        {
            ClickBtn(true, true);
            BuildFinish();
        }
    }

    /// <summary>
    /// 系统士兵建兵
    /// </summary>
    public void SystemHeroBuildFinsh()
    {
        //点击btn立即刷新士兵
        if (m_csArmsBtnCD.f_fCDFillAmount == 1 && !m_scrPopulationMaskMgr.CkeckPopulationMask(m_uIndex) && m_uBuildCount > 0)
        {
            // A system card rebuilds only when the team's super man is missing or dead. It then
            // sets the CD time to 30 and shows the hole sprite, the same display SetBlood uses for
            // blood 30.
            CSBaseAttacker superMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
            if (superMan == null || superMan.f_bIsDie)
            {
                ClickBtn(true, true);
                BuildFinish();
                if (SCR_Demo2SceneObj.f_instance != null)
                {
                    SCR_Demo2SceneObj.f_instance.SystemHeroAlive();
                }
                m_scrArmsBtnCD.f_fCDTime = 30f;
                _goTearHole.GetComponent<UISprite>().spriteName = m_arrTearSprite[5];
                _goHide.SetActive(false);
                _goTearHole.SetActive(true);
            }
        }
    }

    /// <summary>
    /// On release while enabled it plays the bounce and switches to the CD and grey icon. On press
    /// while disabled it shows the magic bubble half the icon height above the card.
    /// </summary>
    public void AutoFightClickBtn(bool bIsPlayer, bool bIsPress)
    {
        if (m_bIsEnable)
        {
            if (bIsPress == false)
            {
                _aniBounce.Play("Button");
                CSBubble.DestoryBubble();
                _goArmsBtnCD.SetActive(true);
                m_scrArmsBtnCD.f_bCDIsShow = true;
                _goArmsIcon.SetActive(false);
                _goArmsIconGrey.SetActive(true);

            }
        }
        else
        {
            if (bIsPress)
            {
                CSBubble.ShowBubble("魔法不足", this.gameObject.transform, this.m_fHeight / 2, eBubbleType.eBT_Magic);
            }
        }
    }

    /// <summary>
    /// 显示士兵 消耗魔法
    /// </summary>
    /// <param name="bIsPlayer">玩家还是敌人</param>
    /// <param name="bIsPress">是否按下</param>
    public void ClickBtn(bool bIsPlayer, bool bIsPress)
    {
        // On press it returns silently when MP is short. With enough MP it clears m_bIsEnable,
        // bounces, plays the correct-response sound and removes bubbles; the soldier itself is
        // spawned later by AddSoldier.
        if (bIsPress)
        {
            m_vec2BeginPos = Input.mousePosition;   //记录移动距离
            m_vec2EndPos = Input.mousePosition;

            if (!SCR_AutoArmsBtn.m_bAutoArms)
            {
                if (Vector2.Distance(m_vec2BeginPos, m_vec2EndPos) > 30 && !m_bIsArmsBuild)
                    return;
            }

            if (!CSBattleMgr.f_instance.IsHaveEnoughMP(m_uMagicConsume))
            {
                return;
            }
            else
            {
                m_bIsEnable = false;
                _aniBounce.Play("Button");
                I_Unity2Dll.PlaySound("点击界面正确响应");
                CSBubble.DestoryBubble();
            }
        }
        else
        {
            if (bIsPress)
            {
                I_Unity2Dll.PlaySound("点击界面错误反馈");
                CSBubble.ShowBubble("魔法不足", this.gameObject.transform, m_fHeight / 2, eBubbleType.eBT_Magic);
            }
        }
    }

    #endregion

    /// <summary>
    /// Each frame it refreshes the battery breath, checks the long-press preview and mouse-up, then
    /// tries to fulfil the build queue.
    /// </summary>
    private void Update()
    {
        if (m_bBatteryCanAddArms)
        {
            //当前卡牌可以招兵
            ArmBatteryBreath(m_bBatteryCanAddArms);
        }
        // Holding past the configured time opens the hero preview once; during the "碎卡" guide it
        // also arms the release that finishes that guide.
        if (m_bCheckCurState && Time.realtimeSinceStartup - m_fLastTime >= m_fTimeLength)
        {
            CSShowHero.f_instance.SetShowHero(1, false, m_sSoldierName, 1, false, "Hero");
            m_bCheckCurState = false;
            if ("碎卡" == SCR_GuideMgr.m_sCurGuide)
            {
                m_bCanFinishHurtCardGuide = true;
                SCR_GuideMgr.DestroyGuideMark();
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            m_bCanUseBatteryII = true;
        }

        // A queued build with no CD on display starts checking, and the check repeats every frame
        // until a build goes ahead.
        if (m_uBuildCount > 0 && !m_scrArmsBtnCD.f_bCDIsShow)
        {
            m_bIsCheck = true;
        }
        if (m_bIsCheck)
        {
            bool bCanSoldierAdd = CSBattleMgr.f_instance.IsHaveEnoughMP(m_uMagicConsume);
            //判断谋士技能影响
            if (CSCounsellor._sOnBattleCounsellorName != null)
            {
                // Any counsellor add-info whose type contains "魔法" and whose source contains "免费"
                // lets the build proceed even without enough MP.
                var counsellorCsv = CSCounsellorCfg.GetData(CSCounsellor._sOnBattleCounsellorName);
                for (int i = 0; i < counsellorCsv.addInfoNum; ++i)
                {
                    string stype, sfrom;
                    float fnum;
                    counsellorCsv.GetASkillAddInfo(i, out stype, out sfrom, out fnum);
                    if (stype.Contains("魔法") && sfrom.Contains("免费"))
                        bCanSoldierAdd = true;
                }
            }
            if (bCanSoldierAdd)
            {
                m_bIsCheck = false;
                ArmsBuild();
            }
        }
    }

    /// <summary>
    /// Safe to call repeatedly: once the basic fort level reaches the lock level, LockedState
    /// simply runs again.
    /// </summary>
    public void RefreshArms()
    {
        float fBasicTowerLevel = CSBattleMgr.f_instance.GetFortLevel(true);
        if (fBasicTowerLevel >= m_uLockNeedLevel)
        {
            LockedState();
        }
    }

    private void HideBaseLockSprite()
    {
        _lockBaseSprite.SetActive(false);
    }

    /// <summary>
    /// Shows the lock overlay and prompt; only levels 2 and 3 get prompt text, other levels keep
    /// whatever the label already held.
    /// </summary>
    private void UnLockedState()
    {
        _lock.SetActive(true);
        _promptLabel.gameObject.SetActive(true);
        if (m_uLockNeedLevel == 2)
        {
            _promptLabel.text = "基地2级解锁";
        }
        else if (m_uLockNeedLevel == 3)
        {
            _promptLabel.text = "基地3级解锁";
        }
    }

    /// <summary>
    /// Marks the card with m_bIsLock, hides the overlay and prompt, and shows the soldier's lock
    /// consume value.
    /// </summary>
    private void LockedState()
    {
        m_bIsLock = true;
        _lock.SetActive(false);
        _promptLabel.gameObject.SetActive(false);
        _consumeLabel.text = I_Unity2Dll.GetSoliderLockConsume(m_sSoldierName).ToString();
    }

    private void LockingState()
    {
        _lock.SetActive(true);
        _promptLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 批量添加ICD卡牌冷却速度
    /// </summary>
    public void AddArmsBtnCD()
    {
        // Adds the configured CD increase, divided by the PVP speed under the PVP refresh style,
        // so an increase of 6 at speed 2 adds 3. The previous-CD value is synced, and SetBlood
        // then recomputes the blood from the new CD time and refreshes the sprites.
        float fAddCD = CSBattleValueCfg.GetData("招兵CD增加").f_fNum;
        float sPVPSpeed = CSPVPValueCfg.GetData("出兵速度").f_fPVPValue;
        m_scrArmsBtnCD.f_fCDTime += CSSceneMgr.f_bPVPRefreshStyle ? fAddCD / sPVPSpeed : fAddCD;
        m_scrArmsBtnCD.f_fPreCDTime = m_scrArmsBtnCD.f_fCDTime;
        m_uCardBlood = CSSceneMgr.f_bPVPRefreshStyle ? (int)(m_scrArmsBtnCD.f_fCDTime * sPVPSpeed) : (int)(m_scrArmsBtnCD.f_fCDTime * 1);
        SetBlood();
    }

    /// <summary>
    /// Removes the OnDie handler that Awake added to the static event.
    /// </summary>
    private void OnDestroy()
    {
        SCR_Dll2Unity.OnDieEvent -= OnDie;
    }
}
