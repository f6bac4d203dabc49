/*
 * Keeps a static handle to the most recently woken window manager and switches the main-line
 * window between its normal view and an activity hero-selection screen. It also decides whether
 * opening the ball game first needs fresh data.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.Activities;
using GameLogic.Engine.DateTimes;
using System;

public class SCR_MainLineWndMgr : MonoBehaviour {
    public GameObject   _playInfo;
    public GameObject   _BtnMenu;

    private SCR_SelectHeroMgr m_scrSelectHeroMgr;

    static SCR_MainLineWndMgr ms_instance;
    void Awake()
    {
        ms_instance = this;
    }
    /// <summary>
    /// Hides the play info and menu and creates the SelectHero prefab only when no reference is
    /// held. It then reparents the prefab under the main-line root with a reset transform and
    /// starts it in ACTIVITY mode for the given activity.
    /// </summary>
    public void CreateActivitiesSelectHero(string sActivitiesType)
    {
        _playInfo.SetActive(false);
        _BtnMenu.SetActive(false);
        if (m_scrSelectHeroMgr == null)
        {
            m_scrSelectHeroMgr = CSPrefabMgr.CreateGameObject("SelectHero").GetComponent<SCR_SelectHeroMgr>();
        }
        m_scrSelectHeroMgr.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        m_scrSelectHeroMgr.transform.localPosition = Vector3.zero;
        m_scrSelectHeroMgr.transform.localScale = Vector3.one;
        m_scrSelectHeroMgr.gameObject.SetActive(true);
        m_scrSelectHeroMgr._SelectLevelWnd = GameObject.FindGameObjectWithTag("SelectLevelMgr");
        m_scrSelectHeroMgr.m_sSelectType = "ACTIVITY";
        m_scrSelectHeroMgr.m_sActivityName = sActivitiesType;
        m_scrSelectHeroMgr.Init(0);
    }

    public void CloseActivitiesSelectHero(bool bShowMenu = true)
    {
        // Only drops the reference, so the next CreateActivitiesSelectHero builds a new SelectHero
        // prefab.
        m_scrSelectHeroMgr = null;
        _playInfo.SetActive(true);
        _BtnMenu.SetActive(bShowMenu);
    }

    public void OpenBallGame()
    {
        // Zero when no gold CD time is stored; otherwise now minus that time, e.g. stored 1000 and
        // now 4700 give 3700, which exceeds 3600 and forces a data request.
        int timeInterval = (CSBallGameMgr._uGoldCDTime == 0) ? 0 : (int)(CSDateTimes.ConvertDateTimeInt(DateTime.Now) - CSBallGameMgr._uGoldCDTime);
        if(CSBallGameMgr._NeedGetBallGameData == true || timeInterval > 3600)
        {
            // Requests data and sets _OpenBallGame instead of creating BallGameBg here.
            GameLogic.Rpc.CSGac2GasShellCall.GetBallGameData(timeInterval);
            CSBallGameMgr._OpenBallGame = true;
            return;
        }

        GameObject ballGame = CSPrefabMgr.CreateGameObject("BallGameBg");
        ballGame.GetComponent<GameLogic.UI.Activities.SCR_BallGameMgr>().OpenBallGame();   
    }

    public static SCR_MainLineWndMgr f_instance//为了方便，访问权限应为public
    {
        get
        {
            return ms_instance;
        }
    }
}
