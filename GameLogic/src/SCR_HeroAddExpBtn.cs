/*
 * Drives the hero add-exp button. Awake publishes the instance through f_instance and hides the
 * button while a guide runs and the level-up guide step is unfinished. A click, or ShowHeroAddExp
 * after a battle, builds the HeroAddExpWnd window under UIRoot. ShowHeroAddExp acts only when
 * SCR_HeroAddExpMgr reports the battle-scene origin and an instance exists.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Item.Hero;
using GameLogic.Item;
using GameLogic.Item.Equip;
using GameLogic.Common;
using GameLogic.Framework;

public class SCR_HeroAddExpBtn : MonoBehaviour
{
    private static SCR_HeroAddExpBtn ms_instance;

    /// <summary>
    /// 静态属性f_instance
    /// </summary>
    public static SCR_HeroAddExpBtn f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    /// <summary>
    /// 本身初始化
    /// </summary>
    private void Awake()
    {
        ms_instance = this;

        // 显示时先判断当前指引
        if (SCR_GuideMgr.m_bGuideState
            && !I_Unity2Dll.CheckFinished("升级穿装备"))
        {
            // The check runs only in Awake; this class never shows the object again.
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击事件注册
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = ShowHeroAddExpWnd;
    }

    #region 通用方法

    /// <summary>
    /// 吃药判断（单一，psb转scb需要）
    /// </summary>
    public static void ShowHeroAddExp()
    {
        if (!SCR_HeroAddExpMgr.ms_bFromBattleScene || f_instance == null)
        {
            return;
        }

        f_instance.ShowHeroAddExpWnd();
    }

    /// <summary>
    /// 显示升级界面
    /// </summary>
    /// <param name="go">GameObject</param>
    private void ShowHeroAddExpWnd(GameObject go = null)
    {
        // Any guide mark is removed before the window opens.
        SCR_GuideMgr.DestroyGuideMark();

        I_Unity2Dll.PlaySound("点击确认");
        GameObject goHeroAddExpWindow = CSPrefabMgr.CreateGameObject("HeroAddExpWnd");
        // The window is parented under UIRoot with its position and scale reset. It receives the
        // main-hero flag that SCR_AboveChapterBtn.ShowHeroList clears.
        goHeroAddExpWindow.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        goHeroAddExpWindow.transform.localPosition = Vector3.zero;
        goHeroAddExpWindow.transform.localScale = Vector3.one;
        SCR_HeroAddExpMgr scrHeroAddExpWnd = goHeroAddExpWindow.GetComponent<SCR_HeroAddExpMgr>();
        scrHeroAddExpWnd.ShowItemName(false, SCR_HeroBtn.ms_bClickMainHero);
        I_Unity2Dll.ShowAddExpHeroList();
    }

    #endregion

    #region 指引相关

    /// <summary>
    /// 引导事件前触发
    /// </summary>
    public void OpenEatFood()
    {
        // Raises the select-level event in the guide manager.
        SCR_GuideMgr.TriggerEvent("选关界面");
    }

    #endregion
}
