/*
 * Keeps the hero-list button above the chapter map and its red tip dot in step with guide
 * progress, and opens the hero list window when it is clicked. Awake publishes the instance
 * through f_instance, refreshes the can-equip check for the dot, and registers DoGuide under one
 * guide key that OnDestroy removes. A click, or BattleExitShowHeroList after a battle, runs
 * ShowHeroList, which opens the window and then calls Guide. Guide picks a hero name from the
 * current guide and passes it to GuideAction. GuideAction and two timed Invoke steps, each half a
 * second apart, scroll to that hero, put a wire frame around it, then turn scrolling off.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Item.Hero;
using GameLogic.Item;
using GameLogic.Item.Equip;
using GameLogic.Framework;
using GameLogic.Common.Audio;
using GameLogic.Scene;

public class SCR_AboveChapterBtn : MonoBehaviour 
{
    public GameObject _goHeroBtn = null;                    //英雄按钮
    public GameObject _goHeroTips = null;                   //英雄按钮小红点

    /// <summary>
    /// Set in Awake with no check, so the most recently awakened button is the one static callers
    /// reach through f_instance.
    /// </summary>
    private static SCR_AboveChapterBtn ms_instance = null;  // 静态实例

    private void Awake()
    {
        ms_instance = this;
        _goHeroTips.SetActive(false);

        // RetCanEquip runs first so f_bCanEquip is up to date before its value drives the red dot.
        CSHeroMain.RetCanEquip();  // force update HeroTips
        SetCanEquip(CSHeroMain.f_bCanEquip);

        // Registered here and removed in OnDestroy with the same key; DoGuide runs when that guide
        // fires.
        SCR_GuideMgr.RegisterGuide("穿装备", DoGuide);
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(_goHeroBtn).onClick = ShowHeroList;
    }

    private void OnEnable()
    {
        // While a guide is running and the equip guide is not finished, the button stays hidden
        // until DoGuide shows it.
        if (SCR_GuideMgr.m_bGuideState && !I_Unity2Dll.CheckFinished("穿装备"))
        {
            _goHeroBtn.SetActive(false);
            return;
        }

        _goHeroBtn.SetActive(true);
    }

    #region 是否可以装备

    /// <summary>
    /// 设置可以装备标志
    /// </summary>
    /// <param name="bCanEquip"></param>
    public void SetCanEquip(bool bCanEquip)
    {
        _goHeroTips.SetActive(bCanEquip);
    }

    #endregion

    #region 通用方法

    /// <summary>
    /// 显示英雄列表（单一，psb转scb需要）
    /// </summary>
    public static void BattleExitShowHeroList()
    {
        // Acts only when the hero list window was reached from the battle scene and a button
        // instance exists; otherwise it returns without doing anything.
        if (!SCR_HeroListWnd.ms_bFromBattleScene || f_instance == null)
        {
            return;
        }
        f_instance.ShowHeroList();
    }

    /// <summary>
    /// 显示英雄列表
    /// </summary>
    /// <param name="go">GameObject</param>
    public void ShowHeroList(GameObject go = null)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        // SCR_HeroAddExpBtn passes this flag to the add-exp window, so opening the list from here
        // marks the main-hero path as not taken.
        SCR_HeroBtn.ms_bClickMainHero = false;
        SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(false);

        // Guide must come after the window opens, because GuideAction works on
        // SCR_HeroListWnd.f_instance.
        SCR_HeroListWnd.ShowHeroListWnd("", false);
        Guide();
    }

    #endregion

    #region 静态实例

    /// <summary>
    /// 静态获取f_instance
    /// </summary>
    public static SCR_AboveChapterBtn f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    #endregion

    #region 指引相关

    /// <summary>
    /// 英雄界面相关指引
    /// </summary>
    private void Guide()
    {
        string sGuideName = null;

        // The three config-backed guides read a hero name from CSMainLineStrValueCfg, the sweep
        // guide takes it from CSEquipInlayState, and any other guide does nothing.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "穿装备":  // 打开英雄界面 往英雄身上穿装备教学
                sGuideName = CSMainLineStrValueCfg.GetData("穿装备指引").SContent;
                GuideAction(sGuideName);
                break;
            case "升级穿装备":  // 吃体验药膏指引
                sGuideName = CSMainLineStrValueCfg.GetData("吃药膏指引").SContent;
                GuideAction(sGuideName);
                break;
            case "英雄技能升级":  // 英雄技能升级指引
                sGuideName = CSMainLineStrValueCfg.GetData("技能升级指引").SContent;
                GuideAction(sGuideName);
                break;
            case "扫荡":
                {
                    sGuideName = CSEquipInlayState.m_sGuideHeroName;
                    GuideAction(sGuideName);
                }
                break;
            default:
                {
                }
                break;
        }
    }

    private void GuideAction(string GuideName)
    {
        SCR_HeroListWnd.f_instance.SetScrollView(false);
        SCR_GuideMgr.DestroyGuideMark();
        
        // The guide hero name is set before the list is rebuilt so the rebuild can place that
        // hero. The 0.5 second delay gives the rebuilt list time to settle before CreateWireFrame
        // measures it.
        CSHeroList.f_instance.SetGuideHreoName(GuideName, true);
        SCR_HeroListWnd.f_instance.ShowHeroList(null, false);

        I_Unity2Dll.SetHeroSummonItemActive(false);
        
        SCR_GuideMgr.CreateBgCollider(0.5F);
        Invoke("CreateWireFrame", 0.5F);
    }

    private void CreateWireFrame()
    {
        I_Unity2Dll.SetHeroSummonItemActive(true);
        Transform HeroTrans = SCR_HeroListWnd.f_instance._goHeroContent.transform;
        // GetGuideHeroIndex is treated as 1-based, so index 3 selects child 2, the third hero
        // entry. The frame size comes from that entry's second child sprite.
        UISprite Sprite = HeroTrans.GetChild(CSHeroList.f_instance.GetGuideHeroIndex() - 1).transform.GetChild(1).GetComponent<UISprite>();
        // The hero's world position is converted into UIRoot local space so the wire frame lines
        // up with the entry on screen.
        Vector3 position = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(HeroTrans.GetChild(CSHeroList.f_instance.GetGuideHeroIndex() - 1).transform.position);
        CSWireFrame.CreateWireFrame(position, Sprite.width, Sprite.height, CSWireFrame.TipPos.Left, "选择英雄", false, true, true, false);
        // The guide name is cleared once the frame exists, and scrolling is turned off again 0.5
        // seconds later.
        CSHeroList.f_instance.ResetGuideHeroName();
        Invoke("CloseScrollView", 0.5F);
    }

    private void CloseScrollView()
    {
        SCR_HeroListWnd.f_instance.SetScrollView(false);
    }
    #endregion

    #region private method

    /// <summary>
    /// 指引回调
    /// </summary>
    /// <param name="sGuideName"></param>
    private void DoGuide(string sGuideName)
    {
        // Shows the button that OnEnable may have hidden during the guide, then opens the
        // communication window for the guide name.
        _goHeroBtn.SetActive(true);
        GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    private void OnDestroy()
    {
        SCR_GuideMgr.UnRegisterGuide("穿装备");
    }
    
    #endregion
}
