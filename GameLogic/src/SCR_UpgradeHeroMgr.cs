/*
 * Collects the per-unit experience cards for the results screen and reports the deployed units'
 * state. RetHeroUpgradeInfo is called once per unit to add a card under this grid.
 * RetHeroUpgradeInfoEnd then starts every card's animation and enables tapping, and a
 * single-finger tap calls UpgradeEndState on every card. RetBattleHeroInfo builds a text record of
 * name, level and experience for the current field's unit group and, when allowed, the system
 * units.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Scene.BattleScene;

/// <summary>
/// class Name  :  SCR_UpgradeHeroMgr
/// Description :  战斗兵种信息统计脚本
/// </summary>
public class SCR_UpgradeHeroMgr : MonoBehaviour 
{
    #region  [自定义变量]
    private static SCR_UpgradeHeroMgr ms_instance = null;           ///  该类实例
    private List<SCR_UpgradeHero> m_lstUpgradeHero = new List<SCR_UpgradeHero>(); /// 升级兵种列表
    private UIGrid m_grid = null;                                   ///  容器
    private bool m_bIsShow;                                         ///  是否显示总得更新后的兵种
    /// <summary>
    /// Set when the first card is added and reported by f_bIsShowUpgradeInfo. It is cleared again
    /// in OnDestroy.
    /// </summary>
    private bool m_bIsShowUpgradeInfo = false;                      ///  是否显示兵种升级信息
    #endregion

    #region  [内置函数Unity3D]
    /// <summary>
    /// 初始化函数
    /// </summary>
    void Awake()
    {
        ms_instance = this;
        m_bIsShow = false;
        m_bIsShowUpgradeInfo = false;
        m_grid = GetComponent<UIGrid>();
    }

    /// <summary>
    /// 执行结束起
    /// </summary>
    void Update()
    {
        // Only a single touch that has just begun counts. Multi-touch and mouse input are ignored,
        // and taps before RetHeroUpgradeInfoEnd do nothing.
        if(Input.touchCount == 1)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ClickEvent();
            }
        }
    }
    #endregion

    #region  [自定义函数]

    /// <summary>
    /// 返回兵种升级信息
    /// </summary>
    /// <param name="uPreLevel">修改前等级</param>
    /// <param name="uPreExp">修改前经验</param>
    /// <param name="uCurLevel">修改后等级</param>
    /// <param name="uCurExp">修改后经验</param>
    public void RetHeroUpgradeInfo(string sHeroName,int uPreLevel,int uPreExp,int uCurLevel,int uCurExp,int uAddExp)
    {
        m_bIsShowUpgradeInfo = true;

        GameObject goUpgradeHero = GameLogic.Framework.I_Unity2Dll.CreateGameObject("UpgradeHero");
        goUpgradeHero.transform.parent = transform;
        goUpgradeHero.transform.localPosition = Vector3.zero;
        goUpgradeHero.transform.localScale = Vector3.one;

        SCR_UpgradeHero scrUpgradeHero = goUpgradeHero.GetComponent<SCR_UpgradeHero>();
        scrUpgradeHero.Init(sHeroName, uPreLevel, uPreExp, uCurLevel, uCurExp,uAddExp);
        m_lstUpgradeHero.Add(scrUpgradeHero);

        // Asks the grid to lay out the new card with the others.
        m_grid.repositionNow = true;
    }

    /// <summary>
    /// 返回兵种升级信息结束
    /// </summary>
    public void RetHeroUpgradeInfoEnd()
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("兵种升级");
        m_bIsShow = true;
        // Each card computes its own target fill and speed, and its own Update runs the animation.
        for (int i = 0; i < m_lstUpgradeHero.Count; i++)
        {
            m_lstUpgradeHero[i].SetExp();
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    private void ClickEvent()
    {
        if (!m_bIsShow)
            return;

        // Skips every running animation to its final state.
        for (int i = 0; i < m_lstUpgradeHero.Count; i++)
        {
            m_lstUpgradeHero[i].UpgradeEndState();
        }
    }

    /// <summary>
    /// 返回作战上阵兵种信息
    /// </summary>
    public string RetBattleHeroInfo()
    {
        string sHeroData = "";        
        // The group is a comma-separated list of names. Every name but the last gets a trailing @,
        // and the last gets none, so A,B,C gives A,lvA,expA@B,lvB,expB@C,lvC,expC.
        string sBattleHero = CSSoldierGroup.GetSoldierGroup(GameLogic.Scene.CSSceneMgr.f_sCurFieldId);

        if (sBattleHero.Length > 0)
        {
            string[] sHeroSoldierInfo = sBattleHero.Split(',');
            for (int i = 0; i < sHeroSoldierInfo.Length - 1; i++)
            {
                string sName = sHeroSoldierInfo[i];
                int uLevel = GameLogic.InitData.CSHeroData.GetHeroData(sName).f_uCurHeroLevel;
                int uLevelExp = GameLogic.InitData.CSHeroData.GetHeroData(sName).f_uCurHeroLevelExp;
                sHeroData += sName + "," + uLevel + "," + uLevelExp + "@";
            }
            string sSysName = sHeroSoldierInfo[sHeroSoldierInfo.Length - 1];
            int uSysLevel = GameLogic.InitData.CSHeroData.GetHeroData(sSysName).f_uCurHeroLevel;
            int uSysLevelExp = GameLogic.InitData.CSHeroData.GetHeroData(sSysName).f_uCurHeroLevelExp;
            sHeroData += sSysName + "," + uSysLevel + "," + uSysLevelExp;
        }

        // System units are appended from the client data entry in the same format. The first part
        // never ends with @, so the first system entry is prefixed with one when the first part is
        // non-empty. For example, A,1,0 plus S1,S2 gives A,1,0@S1,..@S2,...
        if (CSBattleMgr.f_bCanAddSystemHero)
        {
            string sSysHero = GameLogic.Framework.I_Unity2Dll.RetClientDataInfo("系统兵种上阵");
            string[] sHeroSoldierInfo = sSysHero.Split(',');
            for (int i = 0; i < sHeroSoldierInfo.Length - 1; i++)
            {
                string sName = sHeroSoldierInfo[i];
                int uLevel = GameLogic.InitData.CSHeroData.GetHeroData(sName).f_uCurHeroLevel;
                int uLevelExp = GameLogic.InitData.CSHeroData.GetHeroData(sName).f_uCurHeroLevelExp;

                if (sHeroData != "" && i == 0)
                    sHeroData += "@" + sName + "," + uLevel + "," + uLevelExp + "@";
                else
                    sHeroData += sName + "," + uLevel + "," + uLevelExp + "@";
            }

            string _sSysName = sHeroSoldierInfo[sHeroSoldierInfo.Length - 1];
            int _uSysLevel = GameLogic.InitData.CSHeroData.GetHeroData(_sSysName).f_uCurHeroLevel;
            int _uSysLevelExp = GameLogic.InitData.CSHeroData.GetHeroData(_sSysName).f_uCurHeroLevelExp;

            // The text ends with @ unless the system list held a single name. In that case a
            // separator is added only if the first part is non-empty.
            if (sHeroData != "" && !sHeroData.EndsWith("@"))
                sHeroData += "@" + _sSysName + "," + _uSysLevel + "," + _uSysLevelExp;
            else
                sHeroData += _sSysName + "," + _uSysLevel + "," + _uSysLevelExp;
        }

        return sHeroData;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    private void OnDestroy()
    {
        m_bIsShowUpgradeInfo = false;
    }
    #endregion

    #region  [自定义属性]
    /// <summary>
    /// 属性 -- 是否显示升级信息
    /// </summary>
    public bool f_bIsShowUpgradeInfo
    {
        get { return m_bIsShowUpgradeInfo; }
    }

    /// <summary>
    /// 属性 -- 实例
    /// </summary>
    public static SCR_UpgradeHeroMgr f_instance
    {
        get { return SCR_UpgradeHeroMgr.ms_instance; }
    }
    #endregion
}
