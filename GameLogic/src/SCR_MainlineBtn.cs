/*
 * Drives a main-line entry button and the guides tied to it. Awake subscribes to three
 * SCR_Dll2Unity events and, when _sFbType is 主线, registers guide handlers by name with
 * SCR_GuideMgr; OnDestroy undoes both. A click, or a direct call to OpenMainLineLevel, loads a
 * select-level scene and advances or starts guides according to SCR_GuideMgr.m_sCurGuide. When the
 * main line finishes loading, MainlineLoaded picks which guide event to fire and whether the gift
 * guide may show; in one branch that choice is settled after a delay in CheckTriggerGiftGuide.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Item.Equip;
using GameLogic.Rpc;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.Activities;
using GameLogic.Scene.MainlineScene;
using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Snatch;
using GameLogic.UI.MainlineScene;
using GameLogic.UI.MainlineScene.Recharge;
using GameLogic.UI.MainlineScene.Recharge.TimelimitGift;
using GameLogic.Guide;


public class SCR_MainlineBtn : MonoBehaviour
{
    /// <summary>
    /// "主线" selects the guided branches below; any other value is passed unchanged to
    /// LoadSelectLevelScene as the scene name.
    /// </summary>
    public string _sFbType;

    private UISprite m_sprite;
    private float       m_fWidth;
    private float       m_fHeight;
    /// <summary>
    /// Set by each Awake, so f_instance returns the most recently woken button.
    /// </summary>
    private static SCR_MainlineBtn ms_instance;

    private string stoneGuideObject;
    private CSHeroSoulStoneCfg heroSoulStone;

    void Awake()
    {
        ms_instance = this;

        SCR_Dll2Unity.MainlineLoadedEvent += this.MainlineLoaded;
        SCR_Dll2Unity.CreateMainLineWireFrameEvent += CreateMainLineWireFrame;
        SCR_Dll2Unity.LoadingSelectLevelSceneEvent += LoadingSelectLevelScene;

        // Names the hero that the soul-stone guide concerns; heroSoulStone is that hero's config
        // entry for key 1, whose stone name and summon count MainlineLoaded compares against the
        // bag.
        stoneGuideObject = CSMainLineStrValueCfg.GetData("灵魂石解锁指引").SContent;
        heroSoulStone = CSHeroSoulStoneCfg.GetData(stoneGuideObject, 1);
        switch (_sFbType)
        {
            case "主线":
                // Most names share DoGuide, which opens the communication window; the others need
                // a delay, a wire frame, extra steps or no action.
                SCR_GuideMgr.RegisterGuide("指引掠夺", DoGuide);
                SCR_GuideMgr.RegisterGuide("掠夺", DoGuide);
                SCR_GuideMgr.RegisterGuide("羁绊", DoGuide);
                SCR_GuideMgr.RegisterGuide("指引1v7", DoGuide);
                SCR_GuideMgr.RegisterGuide("普通1_1", DoGuide);
                SCR_GuideMgr.RegisterGuide("普通2_1", DoWireFrameGuide);
                SCR_GuideMgr.RegisterGuide("灵魂石解锁", DoStoneGuide);
                SCR_GuideMgr.RegisterGuide("领取礼包", DoGiftGuide);
                SCR_GuideMgr.RegisterGuide("PVP首充", DoPVPFirstRechargeGuide);
                SCR_GuideMgr.RegisterGuide("进入限时杀敌", DoGuide);
                SCR_GuideMgr.RegisterGuide("进入打金山", DoGuide);
                SCR_GuideMgr.RegisterGuide("进入BOSS战", DoGuide);
                SCR_GuideMgr.RegisterGuide("进入PVP", DoGuide);
                SCR_GuideMgr.RegisterGuide("选择第一章", DoGuideEmpty);
                SCR_GuideMgr.RegisterGuide("扫荡", DoSweep);
                SCR_GuideMgr.RegisterGuide("进入选关", DoGuide);
                break;
        }

        // The size is cached once here and reused for every wire frame drawn around this button.
        m_sprite = this.GetComponent<UISprite>();
        m_fWidth = m_sprite.width;
        m_fHeight = m_sprite.height;
    }

    private void DoSweep(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    private void DoPVPFirstRechargeGuide(string sGuideName)
    {
        // The time-limit window opens only when a current gift name exists; either way the guide
        // is finished and the current guide cleared.
        CSRechargeMgr instance = CSRechargeMgr.f_instance;
        string firstRechargeName = CSTimelimitGiftMgr.f_instance.f_sCurGiftName;
        if (firstRechargeName != "")
        {
            instance.f_bIsOnce = false;
            CSRechargeMgr.f_instance.OpenTimelimitWnd();
        }

        SCR_GuideMgr.FinishedGuide("PVP首充");
        SCR_GuideMgr.m_sCurGuide = "";
    }

    private string m_sGift = "";
    private void DoGiftGuide(string sGuideName)
    {
        // Invoke cannot pass arguments, so the name is kept in m_sGift; the 0.5 s background
        // collider covers the same delay.
        this.Invoke("ShowGiftGuide", 0.5f);
        SCR_GuideMgr.CreateBgCollider(0.5f);
        m_sGift = sGuideName;
    }

    private void ShowGiftGuide()
    {
        I_Unity2Dll.ShowCommunicationWnd(m_sGift);
    }

    void Start()
    {
        // Assignment replaces any click handler already on this object.
        UIEventListener.Get(this.gameObject).onClick = OpenMainLineLevel;

    }

    void MainlineLoaded()
    {
        switch (_sFbType)
        {
            case "主线":
                // Coming back to the main screen during this guide only re-fires the main screen
                // event after a covered 0.1 s delay, and skips the checks below.
                if (SCR_GuideMgr.m_sCurGuide == "退回主界面")
                {
                    SCR_GuideMgr.CreateBgCollider(0.1f);
                    this.Invoke("TriggerMainlineEvent", 0.1f);
                    return;
                }

                bool bShowGiftGuide = true;
                string allHeroName = CSInitHeroData.GetAllUnlockedHeroName();
                // All four must hold: the hero is not unlocked, the soul-stone guide is
                // unfinished, the equip guide is finished, and there are enough stones, e.g. 12 in
                // the bag against a summon count of 10 qualifies.
                if (!allHeroName.Contains(stoneGuideObject)
                    && !I_Unity2Dll.CheckFinished("灵魂石解锁")
                    && I_Unity2Dll.CheckFinished("穿装备")
                    && CSBagItemData.GetItemCount(heroSoulStone.f_sExchangeStoneName) >= heroSoulStone.f_uSummonStoneNum)
                {
                    SCR_GuideMgr.TriggerEvent("灵魂石解锁英雄指引");
                }
                else if (CSSnatch.ms_CurFightEnemy == "" && SCR_ActivityMgr.ms_sActivityType == "")
                {
                    SCR_GuideMgr.TriggerEvent("主界面");
                    bShowGiftGuide = false;

                    this.Invoke("CheckTriggerGiftGuide", 0.5f);
                    SCR_GuideMgr.CreateBgCollider(0.5f);
                }

                if (bShowGiftGuide)
                    SCR_GuideMgr.m_bShowGiftGuide = true;
                break;
        }
    }

    /// <summary>
    /// 目前为了检测累计登录信箱的情况,all以后可能会出现主界面新遮罩的互相影响
    /// </summary>
    private void CheckTriggerGiftGuide()
    {
        // ANDs the existing flag with the presence of the login panel, its active tip, the open
        // action and the absence of the hero panel; any failing part vetoes the gift guide.
        SCR_GuideMgr.m_bShowGiftGuide = SCR_GuideMgr.m_bShowGiftGuide
            && SCR_AddupLogin.f_instance != null
            && SCR_AddupLogin.f_instance.gameObject.activeSelf
            && SCR_AddupLogin.f_instance._goTip.activeSelf
            && CSActionOpen.IsOpenAction("礼包指引")
            && SCR_HeroMainMgr.f_instance == null;
        if (SCR_GuideMgr.m_sCurGuide == "" && SCR_GuideMgr.m_bShowGiftGuide)
        {
            SCR_GuideMgr.TriggerEvent("礼包");
        }
        

        // Reset afterwards so the next check starts from true.
        SCR_GuideMgr.m_bShowGiftGuide = true;
    }

    void TriggerMainlineEvent()
    {
        SCR_GuideMgr.TriggerEvent("主界面");
    }

    /// <summary>
    /// go defaults to null so code can call this without a click.
    /// </summary>
    public void OpenMainLineLevel(GameObject go = null)
    {
        // An open day task panel is destroyed before the level scene loads.
        if (SCR_DayTask.f_instance != null)
        {
            SCR_DayTask.f_instance.DestroyDayTask(true);
        }
        I_Unity2Dll.PlaySound("点击界面正确响应");
        switch (_sFbType)
        {
            case "主线":
                SCR_GuideMgr.DestroyGuideMark();
                // Every case loads 主线普通; 普通1_1 first resets client data and fires the select-level
                // event, 进入选关 finishes its guide, and with no guide running the default may start
                // 扫荡 or, failing that, 精英本.
                switch (SCR_GuideMgr.m_sCurGuide)
                {
                    case "普通1_1":
                        I_Unity2Dll.ResetClientDataInfo("上阵伙伴");
                        SCR_GuideMgr.DestroyGuideMark();
                        SCR_GuideMgr.CanFinishGuide();
                        SCR_GuideMgr.TriggerEvent("选关界面");
                        I_Unity2Dll.LoadSelectLevelScene("主线普通");
                        break;
                    case "普通2_1":
                        I_Unity2Dll.LoadSelectLevelScene("主线普通");
                        break;
                    case "进入选关":
                        SCR_GuideMgr.CanFinishGuide();
                        SCR_GuideMgr.FinishedGuide();
                        I_Unity2Dll.LoadSelectLevelScene("主线普通");
                        break;
                    default:
                        I_Unity2Dll.LoadSelectLevelScene("主线普通");
                        if (SCR_GuideMgr.m_sCurGuide == "" && !I_Unity2Dll.CheckFinished("扫荡") && CSEquipInlayState.CanTriggerSweepGuide())
                        {
                            SCR_GuideMgr.TriggerEvent("扫荡");
                        }
                        else if (SCR_GuideMgr.m_sCurGuide == "" && SCR_GuideMgr.m_sPVPGuide == "精英本" && !I_Unity2Dll.CheckFinished("精英本"))
                        {
                            SCR_GuideMgr.TriggerEvent("精英本");
                            // Clearing m_sPVPGuide stops 精英本 from firing again on the next click.
                            SCR_GuideMgr.m_sPVPGuide = "";
                        }
                        break;
                }
                break;
            default:
                I_Unity2Dll.LoadSelectLevelScene(_sFbType);
                break;
        }
    }

    // be called by event
    void LoadingSelectLevelScene()
    {
        // Only 主线 buttons react to this shared event.
        switch (_sFbType)
        {
            case "主线":
                I_Unity2Dll.PlaySound("点击界面正确响应");
                I_Unity2Dll.LoadSelectLevelScene("主线普通");
                break;
            default:
                break;
        }
    }

    // be called by event
    public void CreateMainLineWireFrame()
    {
        switch (_sFbType)
        {
            case "主线":
                // Maps this button's world position into UIRoot's local space so the frame is
                // drawn in UI coordinates, sized by the cached width and height.
                Vector3 vecPos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(transform.position);
                CSWireFrame.CreateWireFrame(vecPos, m_fWidth, m_fHeight, CSWireFrame.TipPos.Up, "进入主线", false, true, true);
                break;
            default:
                break;
        }
    }

    private void DoZeroGuide(string sGuideName)
    {
        Vector3 vecPos = transform.localPosition;
        // Uses the local position with y pinned at -278 rather than a converted world position.
        vecPos.y = -278;
        CSWireFrame.CreateWireFrame(vecPos, m_fWidth, m_fHeight, CSWireFrame.TipPos.Up, "进入主线", false, true, true);
    }

    private void DoStoneGuide(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    private void DoZeroFight(string sGuideName)
    {

    }

    /// <summary>
    /// 普通1_1 also resets the soldier group after the window opens.
    /// </summary>
    private void DoGuide(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
        if (sGuideName == "普通1_1")
        {
            CSSoldierGroup.ResetSoldierGroup();
        }
    }

    /// <summary>
    /// Registered for 选择第一章 so that guide name has a handler that does nothing.
    /// </summary>
    private void DoGuideEmpty(string sGuideName)
    {
    }

    private void DoWireFrameGuide(string sGuideName)
    {
        // Covers the screen for 0.1 s, then draws the wire frame through Invoke.
        SCR_GuideMgr.CreateBgCollider(0.1f);
        this.Invoke("CreateMainLineWireFrame", 0.1f);
    }

    private void DoEnd(string sGuideName)
    {

    }



    public static SCR_MainlineBtn f_instance//为了方便，访问权限应为public
    {
        get
        {
            return ms_instance;
        }
    }

    void OnDestroy()
    {
        // Without this, the static events would keep calling this destroyed button.
        SCR_Dll2Unity.MainlineLoadedEvent -= this.MainlineLoaded;
        SCR_Dll2Unity.CreateMainLineWireFrameEvent -= CreateMainLineWireFrame;
        SCR_Dll2Unity.LoadingSelectLevelSceneEvent -= LoadingSelectLevelScene;

        // Removes the same sixteen names that the 主线 branch of Awake registers.
        SCR_GuideMgr.UnRegisterGuide("普通1_1");
        SCR_GuideMgr.UnRegisterGuide("灵魂石解锁");
        SCR_GuideMgr.UnRegisterGuide("进入限时杀敌");
        SCR_GuideMgr.UnRegisterGuide("进入打金山");
        SCR_GuideMgr.UnRegisterGuide("进入BOSS战");
        SCR_GuideMgr.UnRegisterGuide("进入PVP");
        SCR_GuideMgr.UnRegisterGuide("普通2_1");
        SCR_GuideMgr.UnRegisterGuide("选择第一章");
        SCR_GuideMgr.UnRegisterGuide("指引掠夺");
        SCR_GuideMgr.UnRegisterGuide("掠夺");
        SCR_GuideMgr.UnRegisterGuide("羁绊");
        SCR_GuideMgr.UnRegisterGuide("领取礼包");
        SCR_GuideMgr.UnRegisterGuide("PVP首充");
        SCR_GuideMgr.UnRegisterGuide("指引1v7");
        SCR_GuideMgr.UnRegisterGuide("扫荡");
        SCR_GuideMgr.UnRegisterGuide("进入选关");
    }
}
