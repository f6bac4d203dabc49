/*
 * Runs a popup that describes one equipment item for one hero's equipment slot, and it also holds
 * a rune sub-panel. A caller passes the hero, slot and state to SetBtnLabel and the item to
 * SetEquipItemInfo. The state decides which of the Obtain, Equip, level-up or Confirm buttons
 * appears. Equip sends an inlay request through I_Unity2Dll; the result comes back through
 * RetEquipInlayResEvent or InlayEnd, which close the window and restore the hero model. Obtain
 * slides the panel aside and, once the tween ends, spawns a ComplexWnd window, which BackToDescWnd
 * removes again. The static f_instance lets rune list items and other windows reach the open
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;

using GameLogic;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Item;
using GameLogic.Item.Hero;
using GameLogic.Rpc;
using GameLogic.Common.Icon;
using GameLogic.Common.Audio;
using GameLogic.Framework;

public class SCR_ComplexDescWnd : MonoBehaviour
{
    public GameObject _goComplexChip;

    public GameObject _goEquipBtn;
    public GameObject _goObtainBtn;
    public GameObject _goSureBtn;

    public GameObject _goRuneMgr;
    public GameObject _goReturnBtn;

    #region 符文界面

    public GameObject _goRuneWnd;

    public GameObject _goRuneIcon;
    public GameObject _goRuneMinObj;
    public GameObject _goRuneInply;
    public GameObject _goRuneChange;
    public GameObject _goRuneDetail;
    public GameObject _goRuneContentWnd;
    public GameObject _goRuneWndAddIcon;
    public GameObject _goRuneWndDetailObj;
    public GameObject _goClearRuneBtn;
    public GameObject _goEatFood;
    public GameObject _goPropertyObj;



    public UILabel _labelRuneName;
    public UILabel _labelRuneDes;
    public UILabel _LabelGoRuneInply;

    /// <summary>
    /// 符文属性介绍检测
    /// </summary>
    public GameObject[] _arrGoProLabel;
    /// <summary>
    /// 符文属性介绍蒙板
    /// </summary>
    public GameObject[] _arrGoProMask;

    /// <summary>
    /// Keyed by part index 0–3 (part number minus one) and rebuilt on every SetRuneWndInfo call;
    /// only parts holding a rune with an existing config get an entry.
    /// </summary>
    Dictionary<int, string> dicRuneName = new Dictionary<int, string>();
    /// <summary>
    /// Also keyed by part index 0–3, and all four entries are added on every SetRuneWndInfo call
    /// after a Clear, so Add never meets a duplicate key.
    /// </summary>
    Dictionary<int, int> dicRuneStage = new Dictionary<int, int>();
    #endregion

    public UILabel _displayName;
    public UILabel _itemDesc;
    public UILabel _itemNum;
    public UILabel _itemBtn;
    public UILabel _equipNeedLevel;

    /// <summary>
    /// The first instance to wake claims this slot, and OnDestroy frees it only for that same
    /// instance, so a second overlapping popup never replaces it.
    /// </summary>
    static SCR_ComplexDescWnd ms_instance;
    public static SCR_ComplexDescWnd f_instance { get { return ms_instance; } }

    Transform m_transParent;
    UISprite m_spriteBtn;
    TweenPosition m_tweenPos;
    GameObject m_goComplexWnd;
    Animation m_animation;

    string m_sHeroName;
    public string f_sHeroName { get { return m_sHeroName; } }

    string m_sItemName;
    int m_uPart;
    public int f_uPart { get { return m_uPart; } }

    /// <summary>
    /// Bag count read in SetEquipItemInfo; ComplexSucceed raises it by one when crafting yields the
    /// shown item.
    /// </summary>
    int m_uItemNum;
    /// <summary>
    /// Button state 0–4 stored by SetBtnLabel; a successful inlay sets it to 4, the Confirm-only
    /// state.
    /// </summary>
    int m_uEquipState;


    UILabel[] m_arrLabelRuneProDes;
    /// <summary>
    /// Sized in Awake but filled from _arrGoProMask only in SetRuneWndInfo, so the mask array needs
    /// at least as many entries as the label array.
    /// </summary>
    UISprite[] m_arrSpriteRuneProDes;
    GameObject m_goProDes;
    UIButton m_btnObtain;

    /// <summary>
    /// 装备道具对象的父物体
    /// </summary>
    public GameObject _goCommonBaseItemEquipParent;
    public GameObject _goCommonBaseItemRuneParent;
    public GameObject _goCommonBaseItemRuneDetailParent;
    /// <summary>
    /// 通用装备道具对象
    /// </summary>
    GameObject m_commonBaseItemEquipObj;



    /// <summary>
    /// True while the panel is slid aside for crafting; it stops DoObtain from starting the tween
    /// twice.
    /// </summary>
    bool m_bShowComplexWay;
    /// <summary>
    /// When set, CloseWnd asks the hero main window to draw its close guide frame and then clears
    /// it.
    /// </summary>
    bool m_bCreateCloseWireFrame;
    /// <summary>
    /// Set by AddRune when CSRuneListItem.ms_uNum is exactly 1, so that UpdateRuneDataState also
    /// reloads the rune list.
    /// </summary>
    bool m_bCheckCurStateZero;



    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }

        // The rune manager starts hidden; SetRuneWndInfo does nothing until RuneChange shows it.
        _goRuneMgr.SetActive(false);
        _goRuneWnd.SetActive(true);
        _goRuneInply.SetActive(true);



        // Needs at least one property label, because the parent of index 0 becomes m_goProDes
        // below.
        m_arrLabelRuneProDes = new UILabel[_arrGoProLabel.Length];
        m_arrSpriteRuneProDes = new UISprite[_arrGoProLabel.Length];
        for (int i = 0; i < m_arrLabelRuneProDes.Length; i++)
        {
            m_arrLabelRuneProDes[i] = _arrGoProLabel[i].GetComponent<UILabel>();
        }
        m_goProDes = _arrGoProLabel[0].transform.parent.gameObject;

        // OnDestroy removes this handler; without that, the static event would keep calling into a
        // destroyed window.
        SCR_Dll2Unity.RetEquipInlayResEvent += RetEquipInlayRes;
        m_spriteBtn = _goEquipBtn.GetComponent<UISprite>();
        m_btnObtain = _goObtainBtn.GetComponent<UIButton>();
    }

    void Start()
    {
        m_bShowComplexWay = false;
        m_animation = _goComplexChip.GetComponent<Animation>();
        m_tweenPos = _goComplexChip.GetComponent<TweenPosition>();

        UIEventListener.Get(_goEquipBtn).onClick = DoEquip;
        UIEventListener.Get(_goObtainBtn).onClick = DoObtain;
        UIEventListener.Get(_goSureBtn).onClick = DoSure;

        UIEventListener.Get(_goRuneDetail).onClick = OnClickDetialRuneBtn;
        UIEventListener.Get(_goRuneMinObj).onClick = RuneChange;
        UIEventListener.Get(_goClearRuneBtn).onClick = ClearRune;

        UIEventListener.Get(_goReturnBtn).onClick = DoExit;
        UIEventListener.Get(_goEatFood).onClick = HeroUpGrade;
        UIEventListener.Get(_goRuneInply).onClick = AddRune;
    }

    /// <summary>
    /// Frames the Equip button, marks the guide step as done on the client, then opens the guide
    /// dialog named sGuideName.
    /// </summary>
    void DoGuide(string sGuideName)
    {
        CreateWireFrame();
        I_Unity2Dll.ResetClientDataInfo("已完成指引");
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    /// <summary>
    /// Converts the Equip button's world position into UIRoot local space and lifts it 10 units, so
    /// a frame sized to the button sprite sits over it; this needs an object tagged UIRoot.
    /// </summary>
    public void CreateWireFrame()
    {
        Transform uiRootTrans = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Vector3 vecPos = uiRootTrans.InverseTransformPoint(_goEquipBtn.transform.position);
        vecPos += Vector3.up * 10;

        CSWireFrame.CreateWireFrame(
            vecPos,
            (int)m_spriteBtn.width,
            (int)m_spriteBtn.height,
            CSWireFrame.TipPos.Center,
			"weatherTips",
            false,
            true,
            true,
            false);
    }

    /// <summary>
    /// Fills the name, the description (turning "#n" into line breaks) and the owned count. The
    /// item model is created once and reused on later calls, so repeated calls only reinitialise
    /// it.
    /// </summary>
    public void SetEquipItemInfo(string sItemRealName)
    {
        m_uItemNum = CSInitHeroData.GetBagItemCount(sItemRealName);
        CSBaseItemCfg data = CSBaseItemCfg.GetData(sItemRealName);
        _displayName.text = data.f_sDisPlayName;
        _itemDesc.text = data.f_sItemDes.Replace("#n", "\n");
        _itemNum.text = "拥有 [00ffff]" + m_uItemNum + "[-] 件";
        //------------------半身像的比例---------------------------
        float fItemScale = CSBaseScaleValueCfg.GetData("装备查看").f_fItemScale;

        Transform transModel = _goCommonBaseItemEquipParent.transform;

        if (m_commonBaseItemEquipObj == null)
        {
            m_commonBaseItemEquipObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(transModel, fItemScale);
        }

        CSCommonBaseItem.f_instance.InitCommonBaseItem(
            m_commonBaseItemEquipObj, sItemRealName, false, true, 1f, 1f, 1, false);
    }

    /// <summary>
    /// Handler for the inlay result event. On success it marks the slot equipped and shows the
    /// owned count minus one. On either result it closes the window.
    /// </summary>
    private void RetEquipInlayRes(bool bIsSuc)
    {
        if (bIsSuc)
        {
            I_Unity2Dll.PlaySound("装备");
            m_uEquipState = 4;
            _itemNum.text = "拥有 [00ffff]" + (m_uItemNum - 1) + "[-] 件";
        }

        CloseWnd();
    }

    /// <summary>
    /// Reacts only when the crafted item is the shown one. It switches to state 2, which shows
    /// Equip or level-up, and pre-increments the count, so 3 becomes 4 both stored and shown.
    /// </summary>
    public void ComplexSucceed(string sItemName)
    {
        if (sItemName == m_sItemName)
        {
            SetBtnLabel(m_sHeroName, m_uPart, m_sItemName, 2, base.transform.parent);
            _itemNum.text = "拥有 [00ffff]" + ++m_uItemNum + "[-] 件"; ;
        }
    }

    /// <summary>
    /// While a guide is running and the "升级穿装备" step is unfinished, it shows a wave label and
    /// stops. Otherwise it opens the add-experience window and destroys the popup held by
    /// f_instance.
    /// </summary>
    void HeroUpGrade(GameObject go)
    {
        if (SCR_GuideMgr.m_bGuideState && I_Unity2Dll.CheckFinished("升级穿装备") == false)
        {
            CSShowWaveLabel.ShowWaveLabel("暂未开启", new Vector3(0, 180, 0), false, 1f);
            return;
        }

        SCR_HeroMainMgr.f_instance.ShowHeroAddExpWnd(go);

        Destroy(f_instance.gameObject);
    }

    /// <summary>
    /// Stores the context that later calls use and picks the visible button. States 0 and 3 show
    /// Obtain; 1 and 2 show Equip when the hero level reaches the required level, and the level-up
    /// button otherwise; 4 shows Confirm. Example: required level 10 and hero level 8 in state 1
    /// shows level-up and a red label.
    /// </summary>
    public void SetBtnLabel(string sHeroName, int uPart, string sItemName, int uState, Transform transParent)
    {
        m_transParent = transParent;

        m_sHeroName = sHeroName;
        m_sItemName = sItemName;
        m_uPart = uPart;
        m_uEquipState = uState;

        int uHeroStage = CSHeroData.GetHeroData(m_sHeroName).f_uHeroStage;
        int uHeroLevel = CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel;
        // The config key is the hero name, an underscore and the stage. The required level comes
        // from the item this stage needs for the part, not from the item on display.
        CSHeroAdvanceCfg advanceData = CSHeroAdvanceCfg.GetData(m_sHeroName + "_" + uHeroStage);
        string sNeedItemName = advanceData.GetNeedItemName(m_uPart);

        int uNeedLevel = CSBaseItemCfg.GetData(sNeedItemName).f_uNeedLevel;
        _equipNeedLevel.text = "兵种" + uNeedLevel + "级可装备";
        _equipNeedLevel.color = uNeedLevel <= uHeroLevel ? Color.green : Color.red;

        // All four buttons are hidden first, so at most one is visible afterwards, and none for an
        // unknown state.
        _goSureBtn.SetActive(false);
        _goEquipBtn.SetActive(false);
        _goObtainBtn.SetActive(false);
        _goEatFood.SetActive(false);
        switch (uState)
        {
            case 0:
            case 3:
                _goObtainBtn.SetActive(true);
                break;
            case 1:
            case 2:
                bool bGoEquip = uNeedLevel <= uHeroLevel ? true : false;
                if (bGoEquip)
                {
                    _goEquipBtn.SetActive(true);
                }
                else
                {
                    _goEatFood.SetActive(true);
                }
                break;
            case 4:
                _goSureBtn.SetActive(true);
                break;
            default:
                Debug.Log("这种状态不正常");
                break;
        }
    }

    /// <summary>
    /// If the "穿装备" guide step is current, it closes that step out before sending the inlay request
    /// for the stored hero and slot.
    /// </summary>
    void DoEquip(GameObject go)
    {
        //指引
        if (SCR_GuideMgr.m_sCurGuide == "穿装备")
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_GuideMgr.CanFinishGuide();
            SCR_GuideMgr.FinishedGuide();
        }


        I_Unity2Dll.HeroEquipInLay(m_sHeroName, m_uPart);
    }

    /// <summary>
    /// Delays both the success and the failure handling by the length of the "Die" clip, so the
    /// window closes only after the animation.
    /// </summary>
    public void InlayEnd(bool bSuc)
    {
        m_animation.Play("Die");

        if (bSuc)
        {
            Invoke("InvokeSucInLay", m_animation["Die"].length);
        }
        else
        {
            I_Unity2Dll.PlaySound("返回关闭按钮");
            Invoke("CloseWnd", m_animation["Die"].length);
        }


        // When the parent holds exactly two children, the second one is hidden.
        if (m_transParent.childCount == 2)
        {
            m_transParent.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// CloseWnd's Destroy takes effect at the end of the frame, so the state change, the sound and
    /// the particle call below still run.
    /// </summary>
    void InvokeSucInLay()
    {
        CloseWnd();

        m_uEquipState = 4;

        I_Unity2Dll.PlaySound("装备");
        SCR_HeroMainMgr.f_instance.PlayEquipParticle(m_uPart);
    }

    void DoObtain(GameObject go)
    {
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            //扫荡
            case "扫荡":
                SCR_GuideMgr.DestroyGuideMark();
                break;

            default:
                break;

        }

        I_Unity2Dll.PlaySound("弹出二级菜单");

        // The sound plays on every click, but the slide happens only once until BackToDescWnd
        // clears the flag.
        if (m_bShowComplexWay)
        {
            return;
        }

        m_tweenPos.PlayForward();
        m_bShowComplexWay = true;
        m_btnObtain.isEnabled = false;
        // The crafting window is created only after the slide tween's duration, and Obtain stays
        // disabled until BackToDescWnd.
        Invoke("CreateComplexWnd", m_tweenPos.duration);
    }

    /// <summary>
    /// Plays the "Die" animation and calls DoExit once the clip ends.
    /// </summary>
    void DoSure(GameObject go)
    {
        SCR_GuideMgr.DestroyGuideMark();
        m_animation.Play("Die");
        Invoke("InvokeClose", m_animation["Die"].length);
    }

    void InvokeClose()
    {
        DoExit();
    }

    public void DestroyEquipWnd()
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// The optional parameter lets this method serve both as a click handler and as a direct call,
    /// as from InvokeClose.
    /// </summary>
    public void DoExit(GameObject go = null)
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");


        SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);

        CSHeroMain.GetHeroMainData(m_sHeroName);

        Destroy(gameObject);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the wire-frame check after it still runs.
    /// </summary>
    void CloseWnd()
    {
        SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        SCR_HeroMainMgr.f_instance._scrHeroModelDetailWnd.InlaySucModelAni();

        Destroy(gameObject);

        if (m_bCreateCloseWireFrame)
        {
            SCR_HeroMainMgr.f_instance.CreateCloseHeroMainWireFrame();
            m_bCreateCloseWireFrame = false;
        }
    }

    /// <summary>
    /// Undoes DoObtain: slides the panel back, re-enables Obtain, destroys the crafting window if
    /// one exists and shows Return again.
    /// </summary>
    public void BackToDescWnd()
    {
        m_tweenPos.PlayReverse();
        m_bShowComplexWay = false;
        m_btnObtain.isEnabled = true;

        if (m_goComplexWnd)
        {
            Destroy(m_goComplexWnd);
        }

        _goReturnBtn.SetActive(true);
    }

    /// <summary>
    /// Parents the new window under the transform given to SetBtnLabel, 200 units to the right, and
    /// passes 1 in the argument that ShowComplexMidWnd names uNeedItemCount.
    /// </summary>
    void CreateComplexWnd()
    {
        _goReturnBtn.SetActive(false);
        m_goComplexWnd = I_Unity2Dll.CreateGameObject("ComplexWnd");
        m_goComplexWnd.transform.parent = m_transParent;
        m_goComplexWnd.transform.localPosition = Vector3.zero + Vector3.right * 200;
        m_goComplexWnd.transform.localScale = Vector3.one;
        SCR_ComplexWnd scrCpxWnd = m_goComplexWnd.GetComponent<SCR_ComplexWnd>();
        scrCpxWnd.ShowComplexWnd(true, m_sHeroName, m_sItemName, 1);
    }

    /// <summary>
    /// Requires CreateComplexWnd to have run, since m_goComplexWnd is used without a check; it
    /// reloads that window for another item.
    /// </summary>
    public void ShowComplexMidWnd(string sItemName,int uNeedItemCount)
    {
        SCR_ComplexWnd scrCpxWnd = m_goComplexWnd.GetComponent<SCR_ComplexWnd>();
        scrCpxWnd.ShowComplexWnd(true, m_sHeroName, sItemName, uNeedItemCount);
    }

    #region 符文
    /// <summary>
    /// uRuneState 2 greys the inlay label and shows the change and detail controls; 1 and any other
    /// value show the rune icon instead. Each property label shows arrDes[i] plus "%". The first
    /// uRuneCount masks are hidden and the rest shown, so a count of 2 with four labels masks the
    /// last two. arrDes must be at least as long as the label array.
    /// </summary>
    public void SetRuneWndInfo(int uRuneState, string sItemRealName, string sName, string[] arrDes, int uRuneCount, string sRuneDes)
    {
        // These lookups run before the active check, so both arrays are filled even while the rune
        // manager is hidden.
        for (int i = 0; i < m_arrLabelRuneProDes.Length; i++)
        {
            m_arrLabelRuneProDes[i] = _arrGoProLabel[i].GetComponent<UILabel>();
            m_arrSpriteRuneProDes[i] = _arrGoProMask[i].GetComponent<UISprite>();
        }

        if (_goRuneMgr.activeSelf == false)
        {
            return;
        }
        m_goProDes.SetActive(true);
        _goRuneWndAddIcon.SetActive(false);

        if (uRuneState == 1)
        {
            _LabelGoRuneInply.color = Color.white;
            _goClearRuneBtn.SetActive(false);
            _goRuneChange.SetActive(false);
            _goRuneDetail.SetActive(false);
            _goRuneIcon.SetActive(true);
        }
        else if (uRuneState == 2)
        {
            _LabelGoRuneInply.color = Color.grey;
            _goClearRuneBtn.SetActive(false);
            _goRuneChange.SetActive(true);
            _goRuneDetail.SetActive(true);
            _goRuneIcon.SetActive(false);
        }
        else
        {
            _LabelGoRuneInply.color = Color.white;
            _goClearRuneBtn.SetActive(false);
            _goRuneChange.SetActive(false);
            _goRuneDetail.SetActive(false);
            _goRuneIcon.SetActive(true);
        }

        dicRuneName.Clear();

        CSHeroRuneData data = CSHeroRuneData.GetData(m_sHeroName);
        if (data != null)
        {
            for (int i = 0; i < 4; i++)
            {
                string sRuneName = data.GetRuneNameByPart(i + 1);
                // "none" marks an empty part and is skipped.
                if (sRuneName != "none")
                {
                    CSBaseItemCfg itemCfg = CSBaseItemCfg.GetData(sRuneName);
                    if (itemCfg != null)
                    {
                        dicRuneName[i] = itemCfg.f_sColorIconId;
                    }
                }
            }
        }

        dicRuneStage.Clear();
        for (int j = 0; j < 4; j++)
        {
            int uStage = CSHeroMain.RetRuneState(m_sHeroName, j + 1);
            dicRuneStage.Add(j, uStage);
        }
        // A non-empty item name hides both icons, overriding the choice made by the state branches
        // above.
        if (sItemRealName != "")
        {
            _goRuneWndAddIcon.SetActive(false);
            _goRuneIcon.SetActive(false);
        }


        _labelRuneName.text = sName;

        _labelRuneDes.text = sRuneDes;


        for (int i = 0; i < m_arrLabelRuneProDes.Length; i++)
        {
            m_arrLabelRuneProDes[i].text = (arrDes[i] + "%").ToString();
            if (i < uRuneCount)
            {
                m_arrSpriteRuneProDes[i].gameObject.SetActive(false);
            }
            else
            {
                m_arrSpriteRuneProDes[i].gameObject.SetActive(true);
            }
        }
    }

    void OnClickDetialRuneBtn(GameObject go)
    {
    }

    /// <summary>
    /// While CSRuneListItem.ms_uNum is above zero, it inlays the rune of the list entry held by
    /// SCR_ShowRuneListItem.f_instance; otherwise it shows a message. In every case the window data
    /// is refreshed half a second later.
    /// </summary>
    void AddRune(GameObject go)
    {
        if (CSRuneListItem.ms_uNum > 0)
        {
            if (CSRuneListItem.ms_uNum > 1)
            {
                m_bCheckCurStateZero = false;
            }
            else
            {
                m_bCheckCurStateZero = true;
            }

            SCR_ShowRuneListItem.f_instance.ShowItem();
        }
        else
        {
            m_bCheckCurStateZero = false;
            CSShowWaveLabel.ShowWaveLabel("无符文可装备", Vector3.zero, false, 1f);
        }
        Invoke("UpdateRuneDataState", 0.5f);
    }

    /// <summary>
    /// Reloads the hero data and this window's rune info, and also the rune list when AddRune set
    /// m_bCheckCurStateZero.
    /// </summary>
    void UpdateRuneDataState()
    {
        CSHeroMain.GetHeroMainData(m_sHeroName);
        I_Unity2Dll.GetRuneWndInfo(gameObject, m_sHeroName, m_uPart);

        if (m_bCheckCurStateZero)
        {
            I_Unity2Dll.ShowRuneList(_goRuneContentWnd, m_uPart);
        }
    }

    /// <summary>
    /// Shows the rune manager, moves the item panel, the manager and the Return button to fixed
    /// local positions, then fills the rune list for the current part.
    /// </summary>
    public void RuneChange(GameObject go = null)
    {
        _goRuneMgr.SetActive(true);
        _goComplexChip.transform.localPosition = new Vector3(-280, 0, 0);
        _goRuneMgr.transform.localPosition = new Vector3(590, 30, 0);
        _goReturnBtn.transform.localPosition = new Vector3(630, 300, 0);
        I_Unity2Dll.ShowRuneList(_goRuneContentWnd, m_uPart);
    }

    /// <summary>
    /// Shows the empty-slot icons at once, then sends the unload for this hero and part and clears
    /// the rune on the hero main window.
    /// </summary>
    void ClearRune(GameObject go)
    {
        _goRuneWndAddIcon.SetActive(true);
        _goRuneIcon.SetActive(true);

        CSGac2GasShellCall.HeroUnLoadRune(m_sHeroName, m_uPart, true);

        SCR_HeroMainMgr.f_instance.ClearRune(m_uPart);
    }
    #endregion

    /// <summary>
    /// Frees the singleton slot only if this instance owns it, so destroying a second popup leaves
    /// the first one reachable.
    /// </summary>
    void OnDestroy()
    {
        if (ms_instance == this)
        {
            ms_instance = null;
        }
        SCR_Dll2Unity.RetEquipInlayResEvent -= RetEquipInlayRes;
    }
}
