/*
 * Runs the sweep result flow for level select. CreateAwardWnd either shows a failure message and
 * re-enables sweeping on any live tournament chapter manager, or shows the award window. If the
 * player levelled up, it first waits for the level-up display's callback. The window is rebuilt
 * each time under the object tagged "SelectLevelMgr", and a material panel follows 0.2 s later if
 * SetSweepEquip recorded a name. The RetSweepAwardInfo calls fill and animate the window, so
 * ShowSweepAwardWnd must have run first. Registered SCR_SweepEquip counters get SetEquipCount
 * broadcasts.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.UI.Common;

/// <summary>
/// 战斗场景，扫荡
/// </summary>
public class SCR_SweepMgr : MonoBehaviour 
{
    public static SCR_SweepMgr ms_instance;

    //扫荡界面
    private GameObject m_goSweepWnd;

    //扫荡界面材料
    private GameObject m_goSweepEquip;

    //扫荡材料计数
    private List<SCR_SweepEquip> m_lstSweepEquip = new List<SCR_SweepEquip>();
    private string m_sEquipName = "";
    private int m_uEquipCount;
    private SCR_SweepWnd m_scrSweepWnd;
    private Transform m_transLevelMgr;
    private string m_sCurLevelName;
	// Use this for initialization
	void Awake () 
    {
        ms_instance = this;
        // Looked up once in Awake. Every sweep window and material panel created later is parented
        // under it.
        m_transLevelMgr = GameObject.FindGameObjectWithTag("SelectLevelMgr").transform;
    }

    //记录扫荡材料计数
    public void RegisterSweepEquip(SCR_SweepEquip scrSweepEquip)
    {
        m_lstSweepEquip.Add(scrSweepEquip);
    }

    //去掉扫荡材料计数
    public void UnRegisterSweepEquip(SCR_SweepEquip scrSweepEquip)
    {
        m_lstSweepEquip.Remove(scrSweepEquip);
    }

    //记录扫荡装备
    public void SetSweepEquip(string sEquipName, int uEquipCount)
    {
        m_sEquipName = sEquipName;
        m_uEquipCount = uEquipCount;
    }

    //设置扫荡装备数量
    public void SetEquipCount(int uAddCount, int uNeedCount)
    {
        for (int i = 0, iMax = m_lstSweepEquip.Count; i < iMax; i++ )
        {
            // Every registered counter gets the same added and needed counts.
            m_lstSweepEquip[i].SetEquipCount(uAddCount, uNeedCount);
        }
    }

    //清空对装备计数的记录
    public void ClearSweepEquip()
    {
        // With the name emptied, CreateEquipItem skips until SetSweepEquip is called again. Any
        // current panel is also destroyed.
        m_lstSweepEquip.Clear();
        m_sEquipName = "";
        DestroySweepEquip();
    }

    public void CreateAwardWnd(bool bSuccess, string sCurlevelName)
    {
        m_sCurLevelName = sCurlevelName;
        if (!bSuccess)
        {
            GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("扫荡失败", Vector3.zero, false, 1f);
            // Each manager is checked separately because either one may be absent in the current
            // view.
            if (SCR_TournamentChapMgr.f_instance != null)
            {
                SCR_TournamentChapMgr.f_instance.f_bCanSweep = true;
            }
            if (SCR_TournamentEliteChapMgr.f_instance != null)
            {
                SCR_TournamentEliteChapMgr.f_instance.f_bCanSweep = true;
            }
            
            return;
        }

        if (GameLogic.InitData.CSUserData.f_bPlayerUpLevel)
        {
            GameLogic.InitData.CSUserData.PlayerUpLevelShow();
            // The award window is shown only once the level-up display calls back.
            SCR_PlayerUpLevelShow.SetPlayerUpLevelCallBackFun(ShowSweepAwardWnd);
        }
        else
        {
            ShowSweepAwardWnd();
        }
    }

    private void ShowSweepAwardWnd()
    {
        if (m_goSweepWnd != null)
        {
            // Destroy is deferred to the end of the frame, so the old and new windows briefly
            // coexist. The field now points to the new one.
            Destroy(m_goSweepWnd);
        }
        m_goSweepWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("SweepPanel");
        m_goSweepWnd.transform.parent = m_transLevelMgr;
        m_goSweepWnd.transform.localPosition = Vector3.zero;
        m_goSweepWnd.transform.localScale = Vector3.one;

        m_scrSweepWnd = m_goSweepWnd.GetComponent<SCR_SweepWnd>();
        m_scrSweepWnd.Init(m_sCurLevelName, GameLogic.Fb.CSFbItemAward.GetItemCount());

        // Invoke looks the method up by its name string, so renaming CreateEquipItem needs this
        // string changed too.
        Invoke("CreateEquipItem", 0.2f);
    }

    private void CreateEquipItem()
    {
        //若扫荡材料为空，则不显示
        if (m_sEquipName == "" || m_goSweepEquip != null)
        {
            return;
        }

        m_goSweepEquip = GameLogic.Common.CSPrefabMgr.CreateGameObject("SweepEquipInPanel");
        m_goSweepEquip.transform.parent = m_transLevelMgr;
        m_goSweepEquip.transform.localPosition = Vector3.zero;
        m_goSweepEquip.transform.localScale = Vector3.one;

        SCR_SweepEquip scrSweepEquip = m_goSweepEquip.GetComponent<SCR_SweepEquip>();
        scrSweepEquip.SetSweepEquip(m_sEquipName, m_uEquipCount);
    }

    //销毁扫荡材料
    public void DestroySweepEquip()
    {
        if (m_goSweepEquip != null)
        {
            Destroy(m_goSweepEquip);
        }
    }

    public void RetSweepAwardInfoBegin()
    {        
        // Money comes from the user-level config for f_uLastLevel. Experience comes from the
        // battlefield config for the level name stored by CreateAwardWnd.
        int uMoney = GameLogic.Config.CSUserLevelExpCfg.GetData(GameLogic.InitData.CSUserData.f_uLastLevel).f_uAwardMoney;
        int uExp = GameLogic.Config.CSBattlefieldSceneCfg.GetData(m_sCurLevelName).f_uExp;

        m_scrSweepWnd.CreatrToken("金币", uMoney, false);
        m_scrSweepWnd.CreatrToken("EXP", uExp, true);
        
    }

    public void RetSweepAwardInfo(string sItemName,int uItemCount)
    {
        m_scrSweepWnd.CreateIteam(sItemName, uItemCount);
    }

    public void RetSweepAwardInfoEnd()
    {
        // The end of the item sequence starts the window's animation.
        m_scrSweepWnd.PlayAnimation();
    }

    public void ShowPrompt()
    {
        m_scrSweepWnd.ShowPrompt();
    }

    public void SweepAnimationEnd(Dictionary<string, int> dicAwardItem)
    {
        // Hands the collected award items to the scene manager.
        GameLogic.Scene.CSSceneMgr.SweepAnimationEnd(dicAwardItem);
    }

    public static SCR_SweepMgr f_instance
    {
        get { return ms_instance; }
    }
}
