/*
 * Validates the chosen team and stamina, then passes the level name and the comma-joined hero
 * names into the level scene. SetCurLevel must run first: it stores the level and its stamina
 * cost, and EnterBattleScene calls Contains on that name. OnClick resets auto-fight and
 * soldier-refresh state, may block an empty team during the tutorial, then calls EnterBattleScene.
 * That method may stop for a one-time quality prompt, builds the hero list, checks the field and
 * stamina, and CanMoreHeroWarm either asks about an incomplete team or goes straight to
 * ClickOkBtn, which enters the level.
 */
using GameLogic.InitData;
using GameLogic.Snatch;
using GameLogic.Config;
using GameLogic.Config.ExposeToUnity;
using GameLogic.Framework;
using GameLogic.Guide;
using GameLogic.Scene.BattleScene.Statistics;
using UnityEngine;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene.BattleScene;
using GameLogic.Common.Audio;


// 开始战斗按钮
public class SCR_FightBtn : MonoBehaviour 
{
    /// <summary>
    /// Validates team and stamina before starting a battle.
    /// </summary>
    public SCR_SelectHeroMgr _scrSelectHeroMgr;
    public SCR_PVPBtn        _scrPVPBtn;
    public UILabel           m_labelMagic;          // 体力显示标签

    /// <summary>
    /// Set by SetCurLevel and read by EnterBattleScene and ClickOkBtn.
    /// </summary>
    public string            m_sCurLevelName;
    /// <summary>
    /// Rebuilt on each EnterBattleScene pass; ClickOkBtn may append the system hero before it is
    /// sent to the level scene.
    /// </summary>
    private string           m_sFightHeroName;
    /// <summary>
    /// Keeps its previous value when the unlocked-soldier string is empty.
    /// </summary>
    private string[]         m_sPrefabsName;
	/// <summary>
	/// Cached in Start, so DoGuide frames the button at its starting size, while ShowWireFrame
	/// reads the sprite size live.
	/// </summary>
	private float            m_fWidth;
	private float            m_fHeight;
    /// <summary>
    /// Zero for a level that has no stamina config.
    /// </summary>
    private int              m_uNeedHPValue;        // 需要消耗的体力值

    void Awake()
    {
        // 注册英雄选择引导
        foreach (string sGuideName in SCR_GuideMgr.BattleGuideNameList)
        {
            // Every battle guide name maps to the same DoBattle handler.
            SCR_GuideMgr.RegisterGuide(sGuideName, DoBattle);
        }
    }

	void Start()
	{       
		m_fWidth = GetComponent<UISprite>().width;
		m_fHeight = GetComponent<UISprite>().height;
	}

    public void ShowWireFrame()
    {
        // The frame is centred on the button and 10 units wider and taller than its sprite.
        CSWireFrame.CreateWireFrame(transform.localPosition, GetComponent<UISprite>().width + 10, GetComponent<UISprite>().height + 10, CSWireFrame.TipPos.Center, "", false, true, true,false);
    }

	private void DoGuide(string sGuideName)
	{
		CSWireFrame.CreateWireFrame(transform.localPosition, m_fWidth + 10, m_fHeight + 10, CSWireFrame.TipPos.Center, "", false, true, true,false);
		I_Unity2Dll.ShowCommunicationWnd(sGuideName);
	}

    // 设置当前关卡
    public void SetCurLevel(string sLevelName)
    {
        m_sCurLevelName = sLevelName;

        // 增加竞技关卡体力默认为1
        if (sLevelName == "pvp0" )
        {
            m_uNeedHPValue = 1;
        }
        else if (sLevelName == "Snatch")
        {
            // Snatch takes its cost from the activities config, not from the per-level table.
            m_uNeedHPValue = CSActivitiesValueCfg.GetData("掠夺消耗耐力").f_uNum;
        }
        else if (CSPlayerUseHPCfg.GetData(m_sCurLevelName) == null)
        {
            // With no config the cost is 0, so the label shows "0".
            m_uNeedHPValue = 0;
        }
        else
        {
            m_uNeedHPValue = CSPlayerUseHPCfg.GetData(m_sCurLevelName).f_uWinNeedHPValue;
        }
        m_labelMagic.text = m_uNeedHPValue.ToString();

        // 获得以解锁的部队名字 
        string sAllPrefabsName = I_Unity2Dll.RetUnlockedSoldierName();
        // An empty unlocked-soldier string leaves m_sPrefabsName unchanged.
        if (sAllPrefabsName.Length != 0)
        {
            // An input such as "a,b" gives two prefab names.
            m_sPrefabsName = sAllPrefabsName.Split(',');
        }
    }

    private void DoBattle(string sGuideName)
    {
    }

    /// <summary>
    /// 玩家点击战斗开始按钮
    /// </summary>
    void OnClick()
    {
        // 刷新英雄信息
        CSHeroFetterProperty.GetFirstCurHeroLeaderValue();

        // Auto-fight and refresh counters are cleared before every battle attempt, even if the
        // checks below then stop it.
        CSAutoFightData.SendToGetAutoFightSetData();
        CSAutoFightData.m_dicSoliderRefreshTimes.Clear();
        CSAutoFightData.m_dicEnemySoliderRefreshTimes.Clear();

        CSRefreshSoldiersMgr.instance.f_HeroCreatIndex = 0;
        // The hero creation index is set to 0 before the refresh hero names are requested.
        CSRefreshSoldiersMgr.instance.SendToGetRefreshHeroName();

        I_Unity2Dll.PlaySound("点击界面正确响应");

        // 判断英雄上阵数量是否足够
        string strHeroTagName = CSBattleStrValueCfg.GetData("可添加英雄").Value;
        // Blocks the battle only when the hero-add tab is open, the hero-control tutorial is
        // unfinished and no hero is placed.
        if (SCR_SelectLevelRoot.f_instance != null
            && SCR_SelectLevelRoot.f_instance.gameObject.activeSelf
            && SCR_SelectLevelRoot.f_instance.f_sCurField == strHeroTagName 
            && !I_Unity2Dll.CheckFinished("英雄控制指引")
            && GameObject.FindGameObjectWithTag("PlayerHero").transform.childCount == 0)
        {
            I_Unity2Dll.ShowCommunicationWnd("提示英雄上阵") ;
            // Returning here also skips the guide step and EnterBattleScene.
            return;
        }

        // 如果响应点击则
        string strCurGuide = SCR_GuideMgr.m_sCurGuide;
        if (strCurGuide != null)
        {
            if ("普通1_1士兵上阵" == strCurGuide)
            {
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
            }
        }

        // A pvp type with m_uGuidePVPNum of 0 falls through to the final else and still enters
        // battle; only -1 is logged and stopped.
        if (_scrSelectHeroMgr.m_sSelectType == "PVE" || _scrSelectHeroMgr.m_sSelectType == "PVC" || _scrSelectHeroMgr.m_sSelectType == "ACTIVITY" || _scrSelectHeroMgr.m_sSelectType == "Woodcutting" || _scrSelectHeroMgr.m_sSelectType == "OneVSSeven" || _scrSelectHeroMgr.m_sSelectType == "Snatch")
        {
            EnterBattleScene();
        }
        else if (_scrSelectHeroMgr.m_sSelectType == "pvp" && _scrSelectHeroMgr.m_uGuidePVPNum > 0)
        {
            // A positive guide PVP count enters battle like the PVE modes.
            EnterBattleScene();
        }
        else if (_scrSelectHeroMgr.m_sSelectType == "pvp" && _scrSelectHeroMgr.m_uGuidePVPNum == -1)
        {
            Debug.LogError("竞技关卡赋值错误");
        }
        else
        {
            EnterBattleScene();
        }
    }

    public void EnterBattleScene()
    {
        // 判断游戏画质是否需要讯问
        if (CSStatFPS.f_SetLevel)
        {
            // While the quality prompt is pending, no hero list is built and nothing is saved.
            ShowSetLevelTip();
            FightGuide();
            // ClickNo calls EnterBattleScene again; f_SetLevel is false by then, so the second
            // pass goes on to the checks below.
            return;
        }

        // 判断是否有英雄上阵
        UnityEngine.GameObject[] arrObj = _scrSelectHeroMgr.f_chosenArr;
        m_sFightHeroName = "";
        bool bHaveHero = false;
        // This loop only tests whether any slot is filled; the next loop finds the index itself.
        for (int i = arrObj.Length - 1; i >= 0; i--)
        {
            if (arrObj[i] != null)
            {
                bHaveHero = true;
                break;
            }
        }
        if (bHaveHero)
        {
            // 将英雄没有传入LevelScene的数组顶替进去
            int uMaxIndex = 0;
            // Finds the last occupied slot so the joined names get no trailing comma; e.g. slots
            // A,null,C gives "A,C".
            for (int i = arrObj.Length - 1; i >= 0; i--)
            {
                if (arrObj[i] != null)
                {
                    uMaxIndex = i;
                    break;
                }
            }

            for (int i = 0; i < uMaxIndex; i++)
            {
                if (arrObj[i] != null)
                {
                    m_sFightHeroName += arrObj[i].GetComponent<SCR_UnlockedHeroBtn>().f_sHeroName + ",";
                }
            }
            // The last occupied slot is appended without a trailing comma.
            m_sFightHeroName += arrObj[uMaxIndex].GetComponent<SCR_UnlockedHeroBtn>().f_sHeroName;
        }
        else
        {
            GameObject.FindGameObjectWithTag("UIRoot");
            // With no hero placed, a tip is shown and no hero or formation data is saved.
            SCR_TipsWnd.CreateTipsWnd(I_StaticTextCfg.GetStaticText(10009), true, "");
            return;
        }
        // Snatch levels are keyed by the current snatch fight type, e.g. "Snatch" plus that type.
        string strLevelName = m_sCurLevelName.Contains("Snatch") ? "Snatch" + CSSnatch.ms_CurFightType : m_sCurLevelName;
        // Hero names and level name are saved before the formation and before the open and stamina
        // checks, so they are stored even if those checks then fail.
        I_Unity2Dll.SetArmsHeroNameData(m_sFightHeroName, strLevelName);

        // 保存阵型数据
        I_Unity2Dll.EnterBattlerSetYokePro();

        // 进入竞技场判断是否有空位
        if (_scrSelectHeroMgr.m_sSelectType == "pvp")
        {
            // pvp skips the open-field and stamina checks.
            CanMoreHeroWarm();
        }
        else if (CSActionOpen.IsOpenField(m_sCurLevelName, true))
        {
            // A level with no stamina config always passes; otherwise the player needs at least
            // the cost.
            if (CSPlayerUseHPCfg.GetData(m_sCurLevelName) == null || m_uNeedHPValue <= CSInitIntegral.f_uPhysical)
            {
                CanMoreHeroWarm();
            }
            else
            {
                CSAudioMgr.PlaySound("点击界面错误反馈");
                // Too little stamina plays the error sound and shows the stamina tip; the battle
                // does not start.
                SCR_TipsLabel.CreateTipsWnd("体力");
            }
        }
    }

    void CanMoreHeroWarm()
    {
        if (CheckCanMoreHero())
        {
            // Confirming runs ClickOkBtn; no cancel callback is given.
            SCR_ConfirmWnd.CreateConfirmWnd("上阵人数不足，是否开始战斗？", true, ClickOkBtn, null);
        }
        else
        {
            ClickOkBtn();
        }
    }

    public bool CheckCanMoreHero()
    {
        // These modes never warn about an incomplete team.
        if (_scrSelectHeroMgr.m_sSelectType == "Snatch" || _scrSelectHeroMgr.m_sSelectType == "ACTIVITY" || _scrSelectHeroMgr.m_sSelectType == "Woodcutting")
        {
            return false;
        }

        // Warns only when both fewer heroes than allowed slots and fewer than the heroes the
        // player has unlocked are placed.
        bool bPresentLessTotal = _scrSelectHeroMgr.f_uHeroCount < _scrSelectHeroMgr.f_uFightHeroNum;
        // With 3 placed, 5 slots and 4 unlocked, both tests hold and the player is warned; with 3
        // unlocked there is no warning.
        bool bPresentLessUnlock = _scrSelectHeroMgr.f_uHeroCount < _scrSelectHeroMgr.f_UnlockedHeroCount;
        if (bPresentLessTotal && bPresentLessUnlock)
        {
            return true;
        }
        return false;
    }

    // 如果竞技场对手数不够则显示对手
    private bool CanAddMoreHero()
    {
        // Returns false only for pvp with a guide PVP count of 0.
        if (_scrSelectHeroMgr.m_sSelectType != "pvp"
            || (_scrSelectHeroMgr.m_sSelectType == "pvp" && _scrSelectHeroMgr.m_uGuidePVPNum != 0))
        {
            return true;
        }
        return false;
    }

    void ClickOkBtn()
    {
        // 进入战斗先清空状态
        string strFightArmsName = I_Unity2Dll.RetUnlockedSoldierName();
        // Every unlocked soldier name has its new mark reset before battle.
        string[] sNameList = strFightArmsName.Split(',');
        foreach (string sName in sNameList)
        {
            I_Unity2Dll.ResetHeroNewMark(sName);
        }

        // The system hero is appended after the chosen heroes, so it must happen after
        // EnterBattleScene built m_sFightHeroName.
        if (SCR_SelectHeroMgr.ms_bHasSystemHero)
        {
            // For heroes "A,B" and system hero S, the list becomes "A,B,S".
            m_sFightHeroName = m_sFightHeroName + "," + CSBattleMgr.f_sSystemHeroName;
            I_Unity2Dll.SaveSystemHeroData(CSBattleMgr.f_sSystemHeroName);
        }

        // Copied so the battle knows whether a system hero is in the team.
        CSBattleMgr.f_bCanAddSystemHero = SCR_SelectHeroMgr.ms_bHasSystemHero;
        // 进入战斗场景
        I_Unity2Dll.EnterLevelScene(m_sCurLevelName, m_sFightHeroName);
        // 清空战报管理器内技能链中英雄信息
        CSDamageStatistics.ms_CheckBeginStatistic = true;
        // Damage statistics are cleared so this battle's report starts empty.
        CSDamageStatistics.ms_dicHeroDamage.Clear();
        CSDamageStatistics.ms_HeroNameList.Clear();

        // 引导检测
        Input.multiTouchEnabled = true;  // 引导时可以双击
        // The soldier guide step is checked after the level scene is requested.
        FightGuide();
    }

    /// <summary>
    /// 显示画质调整提示
    /// </summary>
    void ShowSetLevelTip()
    {
        string sTip = I_StaticTextCfg.GetStaticText(10018);
        // OK opens the settings window; cancel goes straight back into EnterBattleScene.
        SCR_ConfirmWnd.CreateConfirmWnd(sTip, false, ClickOk, ClickNo);
        // Cleared here so the quality prompt appears only once.
        CSStatFPS.f_SetLevel = false;
    }

    // 点击确定，进入人物场景
    private void ClickOk()
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        // The settings window is parented beside the hero manager, then its local position and
        // scale are reset so it sits at the parent's origin at unit size.
        GameObject objSetBtn = GameLogic.Common.CSPrefabMgr.CreateGameObject("SetWnd");
        objSetBtn.transform.parent = _scrSelectHeroMgr.transform.parent;
        // Marks the settings window as opened from level selection.
        objSetBtn.GetComponent<SCR_CloseSetWnd>().m_bInSelectLevel = true;
        objSetBtn.transform.localPosition = Vector3.zero;
        objSetBtn.transform.localScale = Vector3.one;
    }

    // 点击取消，不进入人物场景
    private void ClickNo()
    {
        // By now the quality flag is cleared, so this call runs the team, stamina and entry
        // checks.
        EnterBattleScene();
    }
    
    /// <summary>
    /// 士兵展示引导
    /// </summary>
    private void FightGuide()
    {
        // 删除之前的引导标记
        SCR_GuideMgr.DestroyGuideMark();

        // 如果响应点击则
        string strCurGuide = SCR_GuideMgr.m_sCurGuide;
        if (strCurGuide != null)
        {
            if ("普通1_1士兵上阵" == strCurGuide)
            {
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
            }
        }

        // Fires the battle-screen guide event after any soldier-placement step has been finished.
        SCR_GuideMgr.TriggerEvent("战斗界面");
    }

    /// <summary>
    /// Mirrors the registration in Awake so guide callbacks do not outlive this button.
    /// </summary>
    void OnDestroy()
    {
        // 注销英雄选择引导
        for (int i = 0; i < SCR_GuideMgr.BattleGuideNameList.Count; i++)
        {
            // Each name registered in Awake is unregistered here.
            SCR_GuideMgr.UnRegisterGuide(SCR_GuideMgr.BattleGuideNameList[i]);
        }
    }
}
