/*
 * Fills and drives one entry in a hero list. ShowItem sets the name, the "+" markers and icons for
 * four equipment slots, the portrait, and a tip object. The tip turns on when any slot returns an
 * enabled "+", when the four equip states add up to 16 or more below stage 11, when the bag holds
 * enough stones for the next star, or when a skill can be raised or researched. Icon objects are
 * cached per slot and reused on later calls. A click opens the hero's main window and schedules
 * the highlight for the running guide step. A static SCR_Dll2Unity event toggles the collider.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Item.Equip;
using GameLogic.Rpc;
using GameLogic.Common.Icon;
using GameLogic.Common;
using GameLogic.Common.Audio;

public class SCR_HeroListSummonItem : MonoBehaviour
{
    public string m_sHeroName; //英雄的名字

    private GameObject m_heroPic; //头像

    public UILabel _goNameLabel; //英雄的名字
    public GameObject[] _goCommonBaseItemParent; //装备的父对象
    /// <summary>
    /// Maps slot index 0–3 to the icon object created under that slot's parent. It is filled lazily
    /// and reused, so repeated ShowItem calls do not stack duplicate icons.
    /// </summary>
    private Dictionary<int, GameObject> m_dicCommonBaseItemParentArr = new Dictionary<int, GameObject>();//英雄装备父节点数组
    public GameObject[] _goEquipAdd; //装备穿戴状态图片
    private string m_sItemName;//物品名字
    public GameObject _tipSp; //英雄提示
    private GameObject m_curHero; //当前英雄
    public GameObject _goHeroPicParent; //头像父对象

    /// <summary>
    /// Shown only when this hero matches the list window's f_sHeroName and f_bCheckHeroName is
    /// still false.
    /// </summary>
    public GameObject _goNewBg;

    void Awake()
    {
        // Subscribed here and removed in OnDestroy, so the static event keeps no handler for a
        // destroyed item.
        SCR_Dll2Unity.SetHeroSummonItemActiveEvent += SetHeroSummonItemActive;
    }

    void SetHeroSummonItemActive(bool bActive)
    {
        // With the BoxCollider off, the click handler attached in Start gets no clicks.
        gameObject.transform.GetComponent<BoxCollider>().enabled = bActive;
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnBtnClick;
    }

    /// <summary>显示这个是英雄召唤按钮</summary>
    public void ShowItem(string sHeroName, string sHeroDisName, string sImgId, int uStarLevel,
     int uLevel, string sStageImgId, Dictionary<int, string> dicEguipItemName, string sHeroQuality)
    {
        if (sHeroName == SCR_HeroListWnd.f_instance.f_sHeroName && !SCR_HeroListWnd.f_instance.f_bCheckHeroName)
        {
            _goNewBg.SetActive(true);
        }
        else
        {
            _goNewBg.SetActive(false);
        }
        // OnDestroy sets the dictionary to null; it is rebuilt here in case ShowItem runs
        // afterwards.
        if (m_dicCommonBaseItemParentArr == null)
        {
            m_dicCommonBaseItemParentArr = new Dictionary<int, GameObject>();
        }
        m_sHeroName = sHeroName;

        _goNameLabel.text = sHeroDisName;

        int uHeroStage = CSHeroData.GetHeroData(m_sHeroName).f_uHeroStage;

        int uCurHeroLevel = CSHeroData.GetHeroData(m_sHeroName).f_uCurHeroLevel;

        bool bEquipAddState = false;//装备tips显示状态

        int uEquipCount = 0;//装备数为原来的状态之和

        //设置装备按钮状态及装备图标
        for (int i = 0; i < 4; i++)
        {
            // Slots are numbered 1–4 for I_Unity2Dll and the configs, but 0–3 for the arrays and
            // the dictionary here.
            int sEquipState = I_Unity2Dll.RetEquipState(sHeroName, i + 1);

            bool bState = SetAddState(sEquipState, uCurHeroLevel, uHeroStage, i + 1);

            // Once any slot returns true, bEquipAddState stays true; a later false never clears
            // it.
            bEquipAddState = bState == false ? bEquipAddState : bState;

            // Adds the raw enum value of each slot's state; ShowOrHideTips compares this sum with
            // 16.
            uEquipCount += sEquipState;

            // Every cached icon is hidden first, so a slot that is no longer equipped shows
            // nothing. It is shown again below only for an equipped slot with a real item name.
            if (m_dicCommonBaseItemParentArr.ContainsKey(i))
            {
                m_dicCommonBaseItemParentArr[i].SetActive(false);
            }
            // dicEguipItemName must contain keys 0–3, or the indexer throws; the value "none"
            // means no item name.
            if (sEquipState == (int)eEquipState.Had && dicEguipItemName[i] != "none")
            {
                float baseItemScale = CSBaseScaleValueCfg.GetData("英雄列表装备").f_fItemScale;

                Transform parent = _goCommonBaseItemParent[i].transform;

                if (!m_dicCommonBaseItemParentArr.ContainsKey(i))
                {
                    GameObject ItemObj;

                    // Created only the first time this slot is equipped; later calls reinitialise
                    // the same object.
                    ItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(parent, baseItemScale);

                    m_dicCommonBaseItemParentArr[i] = ItemObj;
                }
                
                m_dicCommonBaseItemParentArr[i].SetActive(true);

                CSCommonBaseItem.f_instance.InitCommonBaseItem(m_dicCommonBaseItemParentArr[i], dicEguipItemName[i],
                    false, true, 1, 1, 1, false);
            }
        }

        bool bSkillPointMaxState = false;

        bool bSkillResearchCountState = false;

        bool[] arrSkillState = new bool[4];

        string[] arrSkillName = new string[4];

        //取得英雄主动技能的名字及是否已拥有
        for (int i = 0; i < 4; i++)
        {
            // Skill names are the hero name plus 1–4; for hero "X" they are "X1" to "X4". A name
            // with no config entry leaves an empty name and a false state.
            string skillName = sHeroName + (i + 1);

            var data = CSHeroFightSkillCfg.GetData(skillName);

            if (data == null)
            {
                arrSkillName[i] = "";
                arrSkillState[i] = false;
            }
            else
            {
                //技能的名字
                arrSkillName[i] = skillName;
                //判断是否有技能
                arrSkillState[i] = CSHeroSkillData.CheckIsHaveSkill(skillName, true);
            }

            // While a guide is active and the skill-upgrade step is not finished, every skill
            // counts as unowned, so neither skill flag can be set.
            if (SCR_GuideMgr.m_bGuideState && !I_Unity2Dll.CheckFinished("英雄技能升级"))
            {
                arrSkillState[i] = false;
            }
        }

        //判断状态
        for (int i = 0; i < 4; i++)
        {
            int curSkillLevel = CSHeroSkillData.GetSkillLevel(arrSkillName[i]);

            int maxSkillLevel = CSHeroSkillData.RetSkillMaxLevel(uCurHeroLevel, (i + 1));

            int uHeroSkillPoint = CSHeroMainSkillData.m_uSkillPointNum;

            int uMaxHeroSkillPoint = CSBattleValueCfg.GetData("技能点上限").f_uNum;

            //英雄技能满级或者技能没开启都不显示状况
            if (curSkillLevel < maxSkillLevel && curSkillLevel < uLevel && uHeroSkillPoint > 0 && arrSkillState[i])
            {
                // Set when an owned skill is below both its cap and uLevel and points remain. For
                // example, level 3, cap 5, uLevel 10 and 2 points give true.
                bSkillPointMaxState = true;
            }

            // Slot 0 never counts here; any other owned skill counts while ms_SkillResearchCount
            // is below 2.
            if (CSHeroSkillData.ms_SkillResearchCount < 2 && arrSkillState[i] && i != 0)
            {
                bSkillResearchCountState = true;
            }
        }
        ShowOrHideTips(bEquipAddState, uEquipCount, uStarLevel, uHeroStage, bSkillPointMaxState, bSkillResearchCountState);

        // The portrait is created once per item, then re-parented and reset on every call.
        if (m_heroPic == null)
        {
            m_heroPic = GameLogic.Common.CSPrefabMgr.CreateGameObject("HeroPicture");
        }
        m_heroPic.transform.parent = _goHeroPicParent.transform;
        m_heroPic.transform.localPosition = Vector3.zero;
        m_heroPic.transform.localScale = Vector3.one;

        float heroPicScale = CSBaseScaleValueCfg.GetData("英雄列表头像缩放").f_fItemScale;

        var heroIcon = m_heroPic.GetComponent<SCR_HeroPicture>();

        heroIcon.InitHeroPicture(sImgId,sHeroQuality,uLevel,uStarLevel,heroPicScale);
    }

    //设置英雄按钮“+”的状态
    bool SetAddState(int sEquipState, int uHeroLevel, int uHeroStage, int uPart)
    {
        // Returns true only for the three lower-level states, when the hero level reaches the
        // level required by the next-stage item for this slot. A Dont slot may still show a white
        // "+" from RetPromptState, but it returns false.
        bool bIsLowerLevel = false;

        switch (sEquipState)
        {
            case (int)eEquipState.Dont :
                bool state = RetPromptState(uPart);

                if (state)
                {
                    _goEquipAdd[uPart -1].SetActive(true);

                    _goEquipAdd[uPart - 1].GetComponent<UISprite>().spriteName = "英雄扫荡_白色";
                }
                else
                {
                    _goEquipAdd[uPart - 1].SetActive(false);
                }

                break;
            case (int)eEquipState.Had :
                _goEquipAdd[uPart - 1].SetActive(false);

                break;
            case (int)eEquipState.LowerHeroLevel:
            case (int)eEquipState.LowerHeroLevel1:
            case (int)eEquipState.LowerHeroLevel2:

                _goEquipAdd[uPart - 1].SetActive(true);

                // Looks up the advance config keyed "<hero>_<stage>", takes this slot's needed
                // item, and reads that item's required level. For example, hero level 30 against a
                // need of 25 gives true and the normal sprite.
                int needItemLevel = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(m_sHeroName + "_" + uHeroStage).
                            GetNeedItemName(uPart)).f_uNeedLevel;

                bIsLowerLevel = (uHeroLevel >= needItemLevel);

                _goEquipAdd[uPart - 1].GetComponent<UISprite>().spriteName = bIsLowerLevel ? "英雄进阶技能_正常" : "英雄进阶技能_不正常";

                break;
        }

        return bIsLowerLevel;
    }

    //当有装备或充能石或技能升级的时候显示tips
    void ShowOrHideTips(bool bShow , int uCount , int uStarLevel , int uHeroStage , bool bSkillPointMaxState = false,bool bSkillResearchCountState = false)
    {
        // An equip-state sum of 16 or more, with the stage below 11, forces the tip on.
        if (bShow == false && uCount >= 16 && uHeroStage < 11)
        {
            bShow = true;
        }

        if (bShow == false)
        {
            CSHeroSoulStoneCfg heroSoulStoneConfig = CSHeroSoulStoneCfg.GetData(m_sHeroName, uStarLevel);

            // With no soul-stone config, both counts are 0, so stoneNum >= needNum holds and the
            // tip shows for any star level below 5.
            int stoneNum = heroSoulStoneConfig != null ? CSBagItemData.GetItemCount(heroSoulStoneConfig.f_sRisingStarNeedStoneName) : 0;

            int needNum = heroSoulStoneConfig != null ? heroSoulStoneConfig.f_sRisingStarNeedStoneNum : 0;

            int showValue = (stoneNum >= needNum && uStarLevel < 5 ? 1 : 0);
             
            bShow = (showValue == 1);
        }

        // Either skill flag turns the tip on regardless of the checks above.
        if (bSkillPointMaxState || bSkillResearchCountState)
        {
            bShow = true;
        }

        _tipSp.SetActive(bShow);
    }

    //每次打开装备界面时，可显示的装备需要动态显示，这里确定哪些是可显示的
    public bool RetPromptState(int uID)
    {
        // m_sItemName is also filled through the ref argument as a side result.
        bool bIsPromtState = CSEquipInlayState.RetPromptState(m_sHeroName ,uID , ref m_sItemName); //得到装备的状态
        
        return bIsPromtState;

    }

    void OnBtnClick(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        var heroListWnd = SCR_HeroListWnd.f_instance;

        heroListWnd.SetBtnClickReturnState(); //设置英雄按钮被点击的状态，返回时刷新英雄界面
         
        //显示玩家信息界面
        if (SCR_HeroBtn.ms_bClickMainHero)
        {
            SCR_MainLineRoot.f_instance._goPlayerInfo.SetActive(true); //设置点击主菜单英雄界面
        }
        else
        {
            SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(true); //设置点击选关界面英雄界面
        }

        // The delayed wire-frame callbacks in GuideIntro reach the hero window opened here through
        // static instances.
        SCR_HeroMainMgr.ShowHeroMainWnd(m_sHeroName);

        GuideIntro();
    }

    private void GuideIntro()
    {
        // Clears the current guide mark and communication positions before the next step is
        // chosen.
        SCR_GuideMgr.DestroyGuideMark();
        CSCommuicationPosMgr.Reset();

        // Each known step unlocks the list's scroll view. All steps except the equipment step also
        // add a background collider and delay the highlight by 0.1 seconds. Any other step does
        // nothing.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "穿装备":
                SCR_HeroListWnd.f_instance.SetScrollView(true);
                I_Unity2Dll.ShowCommunicationWnd("装备1");
                break;
            case "升星":
                SCR_HeroListWnd.f_instance.SetScrollView(true);
                SCR_GuideMgr.CreateBgCollider(0.1f);
                // Invoke finds the method by its name string, so renaming
                // CreateRisingStarWireFrame or the other targets stops the call without a compile
                // error.
                Invoke("CreateRisingStarWireFrame",0.1f);
                break;
            case "英雄技能升级":
                SCR_HeroListWnd.f_instance.SetScrollView(true);
                SCR_GuideMgr.CreateBgCollider(0.1f);
                Invoke("CreateSkillWireFrame", 0.1f);
                break;
            case "升级穿装备":
                SCR_HeroListWnd.f_instance.SetScrollView(true);
                SCR_GuideMgr.CreateBgCollider(0.1f);
                Invoke("CreateBagItemWireFrame", 0.1f);
                break;
            case "扫荡":
                SCR_HeroListWnd.f_instance.SetScrollView(true);
                SCR_GuideMgr.CreateBgCollider(0.1f);
                Invoke("CreateSweepWireFrame", 0.1f);
                break;
            default:
        		break;
        }
    }

    /// <summary>
    /// The sweep step reuses the equipment wire frame of the hero window.
    /// </summary>
    private void CreateSweepWireFrame()
    {
        var heroMainMgr = SCR_HeroMainMgr.f_instance;

        heroMainMgr.CreateEquipeWireFrame();
    }

    private void CreateRisingStarWireFrame()
    {
        var heroMainMgr = SCR_HeroMainMgr.f_instance;

        heroMainMgr.CreateRisingStarWireFrame();
    }

    private void CreateSkillWireFrame()
    {
        SCR_HeroMainSkill.ms_instance.CreateWireFrame();
    }

    private void CreateBagItemWireFrame()
    {
        var heroMainMgr = SCR_HeroMainMgr.f_instance;

        heroMainMgr.CreateBageItmeWireFrame();
    }

    //当卸载的时候调用
    void OnDestroy()
    {
        // Uses -= to match the += in Start, leaving other click handlers on the listener in place.
        UIEventListener.Get(gameObject).onClick -= OnBtnClick;

        SCR_Dll2Unity.SetHeroSummonItemActiveEvent -= SetHeroSummonItemActive;

        m_dicCommonBaseItemParentArr = null;
    }
}
