/*
 * Singleton hero list window: ShowHeroListWnd creates or reactivates it under the UIRoot and fills
 * it through CSHeroList, while OnRetuenBtnClick refreshes player data, restores the calling
 * scene's menu, returns the window to the pool and closes related windows. m_lstStoneway records
 * at most one open stone-source window, added by GetStoneWay and emptied by SetBtnClickReturnState
 * or ClearList. Dragging is switched on only after a configured delay. Two guide helpers draw a
 * wire frame and open a guide dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Item;
using GameLogic.Rpc;
using GameLogic.Item.Hero;
using GameEngine.Pool;

public class SCR_HeroListWnd : MonoBehaviour
{
    private static SCR_HeroListWnd ms_instance;
    public static SCR_HeroListWnd f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    /// <summary>
    /// Return button sprite size, captured in Awake for the exit-guide frame.
    /// </summary>
    float m_fWidth;
    float m_fHeight;

    /// <summary>
    /// Cleared each time the window is shown.
    /// </summary>
    public static bool ms_bFromBattleScene = false;
    public GameObject _goReturnBtn;

    public GameObject _goHeroContent;

    private List<GameObject> m_lstStoneway = new List<GameObject>();
    public List<GameObject> f_lstStoneway
    {
        get
        {
            return m_lstStoneway;
        }
    }

    string m_sHeroName;
    public string f_sHeroName
    {
        get
        {
            return m_sHeroName;
        }
        set
        {
            m_sHeroName = value;
        }
    }

    /// <summary>
    /// True when the pending hero name came from the hero main window.
    /// </summary>
    bool m_bCheckHeroName;
    public bool f_bCheckHeroName
    {
        get
        {
            return m_bCheckHeroName;
        }
    }
    //新手引导
    public UIGrid _guidSummon;

    UISprite m_sprite;

    void Awake()
    {
        m_sprite = _goReturnBtn.GetComponent<UISprite>();

        m_fWidth = m_sprite.width;
        m_fHeight = m_sprite.height;

        // Each new window takes over the static instance.
        ms_instance = this;

        m_sHeroName = null;

        InitCreateModel();
    }

    void Start()
    {
        // Plain assignment replaces any earlier click handler.
        UIEventListener.Get(_goReturnBtn).onClick = OnRetuenBtnClick;
    }

    public UIScrollView scrollView;
    public static void ShowHeroListWnd(string sHeroName = "", bool FromHeroMainMgr = false)
    {
        // A new window is created when none exists or a hero name is given, otherwise the existing
        // one is reactivated; the lines below rely on ms_instance, which a new window's Awake
        // sets.
        if (ms_instance == null)
        {
            I_Unity2Dll.CreateGameObject("HeroListWnd");
        }
        else
        {
            if (sHeroName != "")
            {
                I_Unity2Dll.CreateGameObject("HeroListWnd");
            }
            else
            {
                ms_instance.gameObject.SetActive(true);
            }
        }

        if (SCR_HeroMainMgr.f_instance != null)
        {
            Destroy(SCR_HeroMainMgr.f_instance.gameObject);
        }

        // Placed under the UIRoot with unit scale and zero position.
        ms_instance.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        ms_instance.transform.localScale = Vector3.one;
        ms_instance.transform.localPosition = Vector3.zero;

        ms_instance.ShowHeroList(sHeroName, FromHeroMainMgr);
        ms_bFromBattleScene = false;

        I_Unity2Dll.GetChapUnlockedState();
    }

    /// <summary>
    /// 有时会存留上一次的引导状态
    /// </summary>
    public void SetScrollView(bool isOpen)
    {
        if (scrollView != null)
        {
            scrollView.enabled = isOpen;
        }
    }

    public void SetBtnClickReturnState()
    {
        // With a stone-source window recorded, destroys the show-hero and stone-source windows and
        // clears the record.
        if (m_lstStoneway != null && m_lstStoneway.Count > 0)
        {
            if (SCR_ShowHero.f_instance != null)
            {
                Destroy(SCR_ShowHero.f_instance.gameObject);
                CSShowHero.ms_bControlShowHero = false;
            }
            if (SCR_HeroStoneWay.f_instance != null)
            {
                Destroy(SCR_HeroStoneWay.f_instance.gameObject);
            }

            ClearList();
        }
    }

    /// <summary>
    /// Records the f_goHeroObj of SCR_HeroListUnSummonItem.f_instance, keeping at most one entry.
    /// </summary>
    public void GetStoneWay()
    {
        if (m_lstStoneway.Count != 0)
        {
            return;        //保证每次点击一次heroWay，都不会叠加
        }

        m_lstStoneway.Add(SCR_HeroListUnSummonItem.f_instance.f_goHeroObj);
    }

    public void ClearList()
    {
        m_lstStoneway.Clear();
    }

    public void InitCreateModel()
    {
        // Creates the model-show object only while no SCR_CreateModel instance exists.
        if (SCR_CreateModel.f_instance == null)
        {
            GameObject modelObj = new GameObject("ModelShowObj");
            modelObj.transform.localPosition = Vector3.zero;
            modelObj.transform.localScale = new Vector3(1f, 1f, 1f);
            modelObj.transform.localEulerAngles = Vector3.zero;
            SCR_CreateModel createModel = modelObj.AddComponent<SCR_CreateModel>();
            createModel.Init();
        }
    }

    //英雄召唤第二步引导
    void DoGuide(string sGuideName)
    {
        // Draws a 310 by 120 wire frame around the summon grid's first child, in this window's
        // local space.
        Vector3 pos = transform.InverseTransformPoint(_guidSummon.transform.GetChild(0).position);
        CSWireFrame.CreateWireFrame(pos, 310f, 120f, CSWireFrame.TipPos.Center, "", false, true, true, false);

        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    void DoExitGuide(string sGuideName)
    {
        // The frame is 10 units larger than the return button sprite in each dimension.
        CSWireFrame.CreateWireFrame(_goReturnBtn.transform.localPosition, m_fWidth + 10f, m_fHeight + 10f, CSWireFrame.TipPos.Center, "", false, true, true, false);

        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    public void OnRetuenBtnClick(GameObject go = null)
    {
        // Refreshes skill points, player info and equip state before leaving.
        CSGac2GasShellCall.RetSkillPointNum();
        CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, true, false);

        CSHeroMain.RetCanEquip();

        I_Unity2Dll.PlaySound("返回关闭按钮");

        // Shows the player info of whichever scene is loaded; the mainline scene also gets its
        // menu back.
        if (SCR_InitGame.LoadedLevelName == "mainlineScene")
        {
            SCR_MainLineRoot.f_instance._goPlayerInfo.SetActive(true);
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
        }
        else
        {
            SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(true);
        }

        // Returned to the pool rather than destroyed; ms_instance is not cleared here, so
        // ShowHeroListWnd can reactivate it.
        CSPoolManager.Despawn(this.gameObject);
        Guide();

        //解决11进10关闭页面时头像碎片也关闭的问题,重置一下状态
        CSHeroList.f_instance.ResetGuideHeroName();
        //关闭英雄展示
        if (SCR_ShowHero.f_instance != null)
        {
            CSShowHero.ms_bControlShowHero = false;
            Destroy(SCR_ShowHero.f_instance.gameObject);
        }
        if (SCR_HeroStoneWay.f_instance != null)
        {
            Destroy(SCR_HeroStoneWay.f_instance.gameObject);
        }
    }

    private void Guide()
    {
        SCR_GuideMgr.DestroyGuideMark();
        // The UIRoot's name picks the guide event; other names fire none.
        switch (GameObject.FindGameObjectWithTag("UIRoot").name)
        {
            case "mainlineScene":
                SCR_GuideMgr.TriggerEvent("主界面");
                break;

            case "selectLevelScene":
                SCR_GuideMgr.TriggerEvent("选关界面");
                break;
        }
    }

    public void ShowHeroList(string NewHeroName = null, bool FromHeroMainMgr = false)
    {
        // A non-null name is stored with its origin flag; null clears it.
        if (NewHeroName != null)
        {
            m_sHeroName = NewHeroName;
            m_bCheckHeroName = FromHeroMainMgr;
        }
        else
        {
            m_sHeroName = null;
        }

        DelayShowHeroList();
    }

    //显示英雄列表
    private void DelayShowHeroList()
    {
        // Marks the hero as newly obtained unless SCR_HeroBtn is recording a guide hero.
        if (m_sHeroName != null && SCR_HeroBtn.f_instance.f_bRecordGuideHero == false)
        {
            CSHeroList.f_instance.SetGetNewHero(m_sHeroName, true);
        }

        CSHeroList.f_instance.ShowHeroList(_goHeroContent);

        float fTime = CSBattleValueCfg.GetData("兵种列表延迟拖动时间").f_fNum;
        // Invoke finds the method by name, so renaming DelayDragHeroList stops the delayed enable.
        Invoke("DelayDragHeroList", fTime);
    }

    //延迟拖动英雄列表
    private void DelayDragHeroList()
    {
        SCR_HeroListWnd.f_instance.SetScrollView(true);
    }

    void OnDestroy()
    {

    }
}
