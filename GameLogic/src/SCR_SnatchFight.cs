/*
 * Panel for a snatch fight against one enemy, published as a static instance from Awake until
 * OnDestroy. Awake reads the resource order and stamina cost from config, and Init sets the title
 * and whether the panel came from the log. RetEnemyDefenceLine builds one defence-line entry per
 * configured resource, works out the current battle order and whether the next battle shows, then
 * applies the fight state. The snatch button asks to spend stamina, and RetCanEnterSnatch handles
 * the answer. DoExitSnatch destroys the panel, restores whichever screen opened it and resets
 * CSSnatch.
 */
using UnityEngine;
using System.Collections.Generic;

using GameLogic.Config;
using GameLogic.Config.ExposeToUnity;
using GameLogic.Rpc;
using GameLogic.Snatch;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Framework;

public class SCR_SnatchFight : MonoBehaviour
{
    public GameObject _goExit;
    public GameObject _goGrid;
    public GameObject _goSnatch;

    public UILabel _labelTitle;             // title
    public UILabel _labelStamina;           // stamina

    /// <summary>
    /// Static, so it outlives the panel; it is set when stamina is spent, cleared on exit, and
    /// cleared by SCR_MainLineRoot before reopening the snatch panel.
    /// </summary>
    public static bool ms_bBattleUndone = false;   // 是否进入了战斗

    private static SCR_SnatchFight ms_instance;
    private GameObject m_goSelectHero;
    private string[] m_arrSnatchOrder;      // 掠夺资源的先后顺序
    private bool m_bAvenger;                // 是否为复仇
    private bool m_bFromLog;                // 是否从日志发起

    private bool m_bShowNext;               // 是否显示下一场战斗
    private int m_uCurOrder;                // 当前战斗

    private List<SCR_SnatchDefenceLine> m_lstDefenceLine = new List<SCR_SnatchDefenceLine>();

    void Awake()
    {
        ms_instance = this;

        string sSnatchOrder = GameLogic.Config.CSActivitiesStrValueCfg.GetData("可掠夺资源顺序").f_sValue;
        // Comma-separated list; only entries equal to one of the three type strings in
        // RetEnemyDefenceLine produce a defence line.
        m_arrSnatchOrder = sSnatchOrder.Split(new char[] { ',' });

        // 设置掠夺耗费的耐力
        _labelStamina.text = CSActivitiesValueCfg.GetData("掠夺消耗耐力").f_uNum.ToString();
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(_goExit).onClick = DoExit;
        UIEventListener.Get(_goSnatch).onClick = DoSnatch;
    }

    /**
     * 掠夺消耗耐力
     */
    void DoSnatch(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        CSGac2GasShellCall.SnatchConsumeStamina();
    }

    /**
     * 返回消耗掠夺能否进入战斗
     */
    public void RetCanEnterSnatch(bool bSuc)
    { 
        // Success reapplies the fight state using the order and show-next values from the last
        // RetEnemyDefenceLine; failure shows a tip instead.
        if(bSuc)
        {
            ms_bBattleUndone = true;
            SetFightState(m_uCurOrder, m_bShowNext);
        }
        else
        {
            SCR_TipsLabel.CreateTipsWnd("耐力");
        }
    }

    void DoExit(GameObject go = null)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        
        // 如果已进入战斗，则弹出提示
        if (ms_bBattleUndone)
        {
            // The cancel callback does nothing, so declining leaves the panel open.
            SCR_ConfirmWnd.CreateConfirmWnd(I_StaticTextCfg.GetStaticText(10036), true, DoExitOK, DoExitCancel);

            return;
        }

        // 退出掠夺界面
        DoExitSnatch();
    }

    void DoExitOK()
    {
        // 退出掠夺界面
        DoExitSnatch();
    }
    
    void DoExitCancel()
    {
    }

    public void DoExitSnatch()
    {
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(gameObject);

        // The panel opened from the log restores the log panel, otherwise the snatch manager; each
        // only if its instance exists.
        if (!m_bFromLog)
        {
            if (SCR_SnatchMgr.f_instance != null)
            {
                // Slave and enemy data are requested again only after a return or once a battle
                // has started.
                if ((CSSnatch.ms_CurFightEnemy == "返回掠夺") || ms_bBattleUndone)
                {
                    CSGac2GasShellCall.GetSlave();
                    CSGac2GasShellCall.CheckSnatchEnemy();
                }

                SCR_SnatchMgr.f_instance.gameObject.SetActive(true);
            }
        }
        else
        {
            if (SCR_SnatchLog.f_instance != null)
            {
                if (CSSnatch.ms_CurFightEnemy == "返回掠夺")
                {
                    // 日志
                    CSSnatch.GetSnatchDefenceLog();
                    CSSnatch.GetSnatchFightLog();
                }

                SCR_SnatchLog.f_instance.gameObject.SetActive(true);
            }
        }

        // Whenever no snatch manager instance exists, a snatch panel is opened with false.
        if (SCR_SnatchMgr.f_instance == null)
        {
            CSSnatch.OpenSnatchPanel(false);
        }

        CSSnatch.Reset();

        ms_bBattleUndone = false;
    }

    /**
     * 初始化标题
     */
    public void Init(string sEnemyID, bool bAvenger, bool bFromLog = false)
    {
        m_bFromLog = bFromLog;
        m_bAvenger = bAvenger;

        int uID = 0;
        // A numeric enemy ID selects the first title text; any other ID selects the second.
        if (int.TryParse(sEnemyID, out uID))
        {
            _labelTitle.text = "战胜全部防守阵容，得技能点奖励";
        }
        else
        {
            _labelTitle.text = "战胜全部防守阵容，将其收服为奴隶";
        }
    }

    /**
     * 显示防守方阵容
     */
    public void RetEnemyDefenceLine(string sEnemyID, string sFoodHero, string sGoldHero, string ScrollHero)
    {
        // An unknown enemy is ignored, leaving the snatch manager visible.
        if (!CSSnatch.ms_dicEnemyData.ContainsKey(sEnemyID))
        {
            return;
        }

        if(SCR_SnatchMgr.f_instance != null)
        {
            SCR_SnatchMgr.f_instance.gameObject.SetActive(false);
        }

        CSSnatchEnemyData csEnemyData = CSSnatch.ms_dicEnemyData[sEnemyID];

        int uEnemResCount = csEnemyData.m_uEnemyResCount;
        int uBattleState = 0;
        // 当前战斗
        m_uCurOrder = 1;
        // 显示下一场战斗
        m_bShowNext = true;

        // The lambda writes the captured uBattleState, which the loop reads after each call; a
        // type matching no case leaves the previous value in place.
        DefenceLineAction DefenceLineAct = (string sType, int uOrder) =>
        {
            switch (sType)
            {
                case "食物":
                    {
                        uBattleState = csEnemyData.m_uFoodFightState;
                        CreateDefenceLine(sEnemyID, sType, sFoodHero, uEnemResCount, uBattleState, uOrder);
                        break;
                    }
                case "金币":
                    {
                        uBattleState = csEnemyData.m_uGoldFightState;

                        CreateDefenceLine(sEnemyID, sType, sGoldHero, uEnemResCount, uBattleState, uOrder);
                        break;
                    }
                case "卷轴":
                    {
                        uBattleState = csEnemyData.m_uScrollFightState;

                        CreateDefenceLine(sEnemyID, sType, ScrollHero, uEnemResCount, uBattleState, uOrder);
                        break;
                    }
            }
        };

        // 按配置表顺序生成防守阵容
        for (int i = 0; i < m_arrSnatchOrder.Length; ++i)
        {
            // Orders are 1-based, following the position in the configured list.
            DefenceLineAct(m_arrSnatchOrder[i], i + 1);

            // 设置当前战斗
            if (i < m_uCurOrder && uBattleState != 0)
            {
                // The order advances past each leading line with a nonzero state: states 1,1,0
                // give 2 after i=0, 3 after i=1, and stay at 3 for i=2 because its state is 0.
                ++m_uCurOrder;
            }

            // 设置是否显示下一场战斗
            if (uBattleState == 2)
            {
                // Any line with state 2 hides the next battle.
                m_bShowNext = false;
             }
        }

        // 如果已进入战斗或已有战斗进度
        // 重置状态
        if (ms_bBattleUndone || m_uCurOrder > 1)
        {
            // The fight state is applied here only when a battle is underway or some progress
            // exists.
            SetFightState(m_uCurOrder, m_bShowNext);
        }

        // Makes the grid lay out the entries just added.
        _goGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private delegate void DefenceLineAction(string sType, int uOrder);

    /**
     * 生成防守战阵容
     */
    void CreateDefenceLine(string sEnemyID, string sType, string sHero, int uResource, int uFightState, int uOrder)
    {
        GameObject goDefenceLine = CSPrefabMgr.CreateGameObject("SnatchDefenceLine");
        // Each entry is parented under the grid with zero local position and unit scale before it
        // is set up.
        goDefenceLine.transform.parent = _goGrid.transform;
        goDefenceLine.transform.localPosition = Vector3.zero;
        goDefenceLine.transform.localScale = Vector3.one;

        SCR_SnatchDefenceLine scrDefenceLine = goDefenceLine.GetComponent<SCR_SnatchDefenceLine>();
        // SetFightState later addresses these entries by index.
        m_lstDefenceLine.Add(scrDefenceLine);

        scrDefenceLine.DefenceLine(sEnemyID, sType, sHero, uResource, uFightState, uOrder, m_bAvenger);
    }

    /**
     * 设置战斗状态
     */
    public void SetFightState(int uCurOrder, bool bShowNext = true)
    {
        _goSnatch.SetActive(false);

        if (uCurOrder > 1)
        {
            _goSnatch.SetActive(false);
        }

        // Exactly three entries are indexed, so at least three lines must exist; fewer throws
        // ArgumentOutOfRangeException.
        for (int i = 0; i < 3; ++i)
        {
            m_lstDefenceLine[i].SetFightState(uCurOrder, i + 1, bShowNext);
        }
    }

    /**
     * 雇佣奴隶时选择英雄
     */
    public void CreateSelectHero()
    {
        // An existing selector is reused instead of creating another one.
        if (m_goSelectHero == null)
        {
            m_goSelectHero = CSPrefabMgr.CreateGameObject("SelectHero");
        }

        m_goSelectHero.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        m_goSelectHero.transform.localPosition = Vector3.zero;
        m_goSelectHero.transform.localScale = Vector3.one;
        m_goSelectHero.SetActive(true);

        SCR_SelectHeroMgr scrSelectHeroMgr = m_goSelectHero.GetComponent<SCR_SelectHeroMgr>();
        // The select type is set before Init runs.
        scrSelectHeroMgr.m_sSelectType = "Snatch";
        scrSelectHeroMgr.Init(0);

        // 隐藏之前的界面
        SetMainLineRootActive(false);
    }

    /**
     * 关闭当前界面
     */
    public void CloseSelectHero()
    {
        Destroy(m_goSelectHero);

        // Cleared so the next CreateSelectHero creates a fresh selector.
        m_goSelectHero = null;

        // 显示之前的界面
        SetMainLineRootActive(true);
    }

    /**
     * 设置主界面主要附件显示情况
     */
    private void SetMainLineRootActive(bool bActive)
    {
        // The main player info and menu are hidden or shown with bChange true, so
        // ms_bNeedShowMainMenu follows; this panel is toggled the same way.
        SCR_MainLineRoot scrMainLineRoot = SCR_MainLineRoot.f_instance;
        if (scrMainLineRoot)
        {
            // 是否显示玩家信息
            scrMainLineRoot._goPlayerInfo.SetActive(bActive);

            // 是否显示菜单按钮
            scrMainLineRoot.ShowMainlineMenu(bActive,true);
        }

        gameObject.SetActive(bActive);
    }

    public static SCR_SnatchFight f_instance
    {
        get { return ms_instance; }
    }

    void OnDestroy()
    {
        // Cleared so f_instance returns null once this panel is gone.
        ms_instance = null;
        
    }
}
