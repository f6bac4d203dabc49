/*
 * Builds the reward panel for a cleared stage in three calls. RetFbAwardInfoBegin lays out hidden
 * EXP, play-point and gold tokens. RetFbAwardInfo adds one item for each reward. RetFbAwardInfoEnd
 * reveals the tokens and hands the item list to the win window. The static instance is whichever
 * component ran Awake last.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Scene;

public class SCR_AwardItemMgr : MonoBehaviour
{
    static SCR_AwardItemMgr ms_instance;
    public SCR_GameWinWnd _scrGameWinWnd;
    public UIGrid _gridItem;
    public UIGrid _gridToken;

    List<SCR_AwardItem> m_lstAwardItem = new List<SCR_AwardItem>();
    List<GameObject> m_lstToken = new List<GameObject>();

    bool bShowActivityAward = false;

    void Awake()
    {
        ms_instance = this;
    }

    public static SCR_AwardItemMgr f_instance
    {
        get { return ms_instance; }
    }

    public void RetFbAwardInfoBegin(int uCount)
    {
        if (uCount >= 1)
        {
            // Shifts the grid left by half a cell for each extra item to centre the row; for
            // example, 3 items with cellWidth 100 give x = -2 * 50 = -100.
            _gridItem.transform.localPosition = new Vector3(-(uCount - 1) * (_gridItem.cellWidth * 0.5f), _gridItem.transform.localPosition.y, 0);
        }

        int uGold = GameLogic.Config.CSUserLevelExpCfg.GetData(CSUserData.f_uLastLevel).f_uAwardMoney;//layer上次经验值更新的等级
        int uPlayPoint = 0;
        int uExp = I_Unity2Dll.GetLevelRewardExp("");

        // Only stages whose field type is 玩法 award play points and set the activity-award flag
        // passed to DoAwardBegin.
        if (CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sFieldType == "玩法")
        {
            uPlayPoint = CSActivitiesValueCfg.GetData("通关玩法奖励积分").f_uNum;
            bShowActivityAward = true;
        }

        // Slot indexes are fixed, so gold always sits in slot 2 and slot 1 stays empty when no
        // play points are given.
        CreatrToken("EXP", uExp, true, 0);
        if (uPlayPoint > 0)
        {
            CreatrToken("玩法积分", uPlayPoint, false, 1);
        }
        CreatrToken("金币", uGold, false, 2);

        // The tokens stay hidden until RetFbAwardInfoEnd calls ShowAwardToken.
        for (int i = 0; i < m_lstToken.Count; i++)
        {
            m_lstToken[i].SetActive(false);
        }
    }
    public void RetFbAwardInfo(string sItemName, int uItemCount)
    {
        CreateAwardItem(sItemName, uItemCount);
    }

    public void RetFbAwardInfoEnd()
    {
        ShowAwardToken();
        _scrGameWinWnd.ShowEliteExtraAward();
        _scrGameWinWnd.DoAwardBegin(m_lstAwardItem, bShowActivityAward);
    }

    void CreatrToken(string sIconName, int uCount, bool bLongIcon, int uIndex)
    {
        GameObject goToken = I_Unity2Dll.CreateGameObject("AwardToken");
        goToken.transform.parent = _gridToken.transform;
        goToken.transform.localPosition = Vector3.right * _gridToken.cellWidth * uIndex;
        goToken.transform.localScale = Vector3.one;
        m_lstToken.Add(goToken);
        SCR_AwardToken scrAwardToken = goToken.GetComponent<SCR_AwardToken>();
        scrAwardToken.Init(sIconName, uCount, bLongIcon);
    }

    void CreateAwardItem(string sItemName, int uItemCount)
    {
        GameObject goItem = I_Unity2Dll.CreateGameObject("AwardItem");
        goItem.transform.parent = _gridItem.transform;
        goItem.transform.localPosition = Vector3.zero;
        goItem.transform.localScale = Vector3.one;

        SCR_AwardItem scrAwardItem = goItem.GetComponent<SCR_AwardItem>();
        scrAwardItem.Init(sItemName, uItemCount);
        m_lstAwardItem.Add(scrAwardItem);

        // Items are placed at zero, and the grid then lays them out again.
        _gridItem.repositionNow = true;
    }

    void ShowAwardToken()
    {
        for (int i = 0; i < m_lstToken.Count; i++)
        {
            m_lstToken[i].SetActive(true);
        }
    }
}
