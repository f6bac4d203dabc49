/*
 * Drives the main-line hero button. Awake keeps the first instance as a static singleton, greys
 * the sprite when the feature is not open and registers a guide callback. A click, or a return
 * from battle, resets the main-line UI and opens the hero list. SetGuide picks the hero to
 * highlight before the list is shown. Guide runs after it: it locks scrolling and, 0.5 s later,
 * draws a wire frame around that hero. ms_bClickMainHero is set on every successful open.
 */
using UnityEngine;
using GameLogic.Guide;
using GameLogic.Config;
using GameLogic.Item;
using GameLogic.InitData;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Common;

public class SCR_HeroBtn : MonoBehaviour 
{
    // 判断当前是否点击了英雄信息按钮
    public static bool ms_bClickMainHero;

    /// <summary>
    /// Only the first Awake sets this; OnDestroy does not reset it.
    /// </summary>
    private static SCR_HeroBtn ms_instance;

    private SCR_HeroListWnd m_scrHeroListWnd;

    /// <summary>
    /// 用于判断是否在指引时有需要指引软装备的英雄升星该英雄列表是否被选中了引导的英雄
    /// </summary>
    private bool m_bRecordGuideHero;

    public bool f_bRecordGuideHero
    {
        get
        {
            return m_bRecordGuideHero;
        }
    }

    #region 生命周期

    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }

        m_bRecordGuideHero = false;

        bool bCanOpenAction = CSActionOpen.IsOpenAction("兵种", false);
        // Checked once at Awake. The click path checks again with its second argument set to true.
        GetComponent<UISprite>().spriteName = bCanOpenAction ? "英雄_正常" : "英雄_灰";

        // Registered under the same key that OnDestroy unregisters.
        SCR_GuideMgr.RegisterGuide("升星",DoGuide);   
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OpenHeroListWnd;
    }

    private void DoGuideUpgradeEquipment(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    private void DoGuide(string sGuideName)
    {
        // Both the collider and the delay before InvokeDoGuide draws the frame use 0.2.
        SCR_GuideMgr.CreateBgCollider(0.2f);
        this.Invoke("InvokeDoGuide", 0.2f);
    }

    private void InvokeDoGuide()
    {
        float fWidth, fHeight;

        fWidth = gameObject.GetComponent<UISprite>().width;
        fHeight = gameObject.GetComponent<UISprite>().height;
        // The button's world position is converted into the local space of the main-line root, and
        // that local position is handed to CreateWireFrame.
        Vector3 vPos = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(transform.position);
        CSWireFrame.CreateWireFrame(vPos, fWidth, fHeight, CSWireFrame.TipPos.Up, "进入英雄界面",false,true,true);
    }

    #endregion 生命周期

    // 打开英雄列表
    public static void BattleExitShowHeroList()
    {
        // Acts only when the list window marks a return from the battle scene and a button
        // instance exists. It then takes the normal click path with a null sender.
        if (!SCR_HeroListWnd.ms_bFromBattleScene || f_instance == null)
        {
            return;
        }

        f_instance.OpenHeroListWnd(null);
    }

    // 打开英雄列表界面
    public void OpenHeroListWnd(GameObject go = null)
    {
        // When the feature is not open, the method returns before any main-line UI is changed.
        if (!CSActionOpen.IsOpenAction("兵种", true))
        {
            return;
        }

        if (SCR_DayTask.f_instance != null)
        {
            SCR_DayTask.f_instance.DestroyDayTask(true);
        }

        CSGac2GasShellCall.RetSkillPointNum();
        CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, false, true);
        I_Unity2Dll.PlaySound("界面打开动画");
        SCR_MainLineRoot.f_instance._goPlayerInfo.SetActive(false);
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false, true);
        ms_bClickMainHero = true;

        // 设置引导
        SetGuide();
        // The guide hero is set before the list is shown. Guide runs afterwards because it reads
        // SCR_HeroListWnd.f_instance and returns if that is null.
        SCR_HeroListWnd.ShowHeroListWnd("");

        // 进行引导
        Guide();
    }

    /// <summary>
    /// 设置英雄引导在英雄列表界面要指引的英雄
    /// </summary>
    private void SetGuide()
    {
        // Only the listed guide names are handled; any other current guide leaves the guide hero
        // unchanged. The soul-stone case also sets m_bRecordGuideHero, which only Awake clears.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "穿装备":
            case "升级穿装备":
                string sHeroName = CSMainLineStrValueCfg.GetData("穿装备指引").SContent;
                CSHeroList.f_instance.SetGuideHreoName(sHeroName);
                break;
            case "升星":
                string sGuideName = CSMainLineStrValueCfg.GetData("生星指引").SContent;
                CSHeroList.f_instance.SetGuideHreoName(sGuideName);
                break;
            case "灵魂石解锁":
                string sHeroName_SoulStone = CSMainLineStrValueCfg.GetData("灵魂石解锁指引").SContent;
                CSHeroList.f_instance.SetGuideHreoName(sHeroName_SoulStone);
                m_bRecordGuideHero = true;
                break;
        }
    }

    /// <summary>
    /// 引导进入英雄列表需要做的操作
    /// </summary>
    private void Guide()
    {
        m_scrHeroListWnd = SCR_HeroListWnd.f_instance;

        if (m_scrHeroListWnd == null)
        {
            return;
        }

        SCR_GuideMgr.DestroyGuideMark();

        // Each case sets the guide hero, disables list scrolling, deactivates summon items and
        // adds a 0.5 s collider before the frame is drawn. The soul-stone case disables scrolling
        // through SetScrollView instead of the scroll view two parents up.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "穿装备":
            case "升级穿装备":
                string sHeroName = CSMainLineStrValueCfg.GetData("穿装备指引").SContent;
                CSHeroList.f_instance.SetGuideHreoName(sHeroName);
                m_scrHeroListWnd._goHeroContent.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;
                I_Unity2Dll.SetHeroSummonItemActive(false);
                SCR_GuideMgr.CreateBgCollider(0.5f);
                this.Invoke("CreateWireFrame", 0.5f);
                break;
            case "升星":
                // 获取当前指引的英雄的交流框提示
                string sGuideName = CSMainLineStrValueCfg.GetData("生星指引").SContent;
                CSHeroList.f_instance.SetGuideHreoName(sGuideName);
                m_scrHeroListWnd._goHeroContent.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;
                I_Unity2Dll.SetHeroSummonItemActive(false);
                SCR_GuideMgr.CreateBgCollider(0.5f);
                this.Invoke("CreateWireFrame", 0.5f);
                break;
            case "灵魂石解锁":
                string sGuideName_SoulStone = CSMainLineStrValueCfg.GetData("灵魂石解锁指引").SContent;
                CSHeroList.f_instance.SetGuideHreoName(sGuideName_SoulStone);
                SCR_HeroListWnd.f_instance.SetScrollView(false);
                I_Unity2Dll.SetHeroSummonItemActive(false);
                SCR_GuideMgr.CreateBgCollider(0.5f);
                this.Invoke("CreateWireFrame", 0.5f);
                break;
        }
    }

    void CreateWireFrame()
    {
        m_scrHeroListWnd._goHeroContent.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;

        Transform tr = m_scrHeroListWnd._goHeroContent.transform;
        // GetGuideHeroIndex is one-based, so index 1 maps to content child 0. That child's own
        // child 1 is the sprite whose size sets the frame.
        UISprite UiHeroSprite = tr.GetChild(GameLogic.Item.CSHeroList.f_instance.GetGuideHeroIndex() - 1).GetChild(1).GetComponent<UISprite>();

        Vector3 vPos = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(tr.GetChild(GameLogic.Item.CSHeroList.f_instance.GetGuideHeroIndex() - 1).transform.position);
        CSWireFrame.CreateWireFrame(vPos, UiHeroSprite.width, UiHeroSprite.height, CSWireFrame.TipPos.Left, "选择英雄", false, true, true);

        // The guide hero name is reset after the frame is drawn, and summon items are re-enabled
        // 0.1 s later.
        CSHeroList.f_instance.ResetGuideHeroName();

        this.Invoke("SetHeroSummonItenActiveTrue", 0.1f);
    }

    // 在生成了指示器时重新让英雄列表里面的召唤Item能够点击
    void SetHeroSummonItenActiveTrue()
    {
        I_Unity2Dll.SetHeroSummonItemActive(true);
    }

    public void CreateCallHeroWireFrame()
    {
        m_scrHeroListWnd._goHeroContent.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;

        Transform tr = m_scrHeroListWnd._goHeroContent.transform;
        // Frames content child 3 directly instead of looking up an index. m_scrHeroListWnd must
        // already have been set by Guide.
        UISprite UiHeroSprite = tr.GetChild(3).GetComponent<UISprite>();

        Vector3 vPos = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(UiHeroSprite.transform.position);
        CSWireFrame.CreateWireFrame(vPos, UiHeroSprite.width, UiHeroSprite.height, CSWireFrame.TipPos.Left, "选择英雄",false,true,true);
    }

    public static SCR_HeroBtn f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    void OnDestroy()
    {
        SCR_GuideMgr.UnRegisterGuide("升星");
    }
}
