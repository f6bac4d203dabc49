/*
 * Pause dialog for a battle. Continue restores time scale 1 and closes the dialog. Exit also
 * closes it, then clears battle-wide static state: task goal, auto-fight refresh counts, soldier
 * weights, damage statistics, skills and counsellor selection. It saves auto-fight data and
 * returns to a scene chosen from the current field id. Finally it resets the Main object's HP bar
 * manager, unless the pvp case returns early.
 */
using UnityEngine;
using System;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Statistics;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameEngine.Tick;
using GameLogic.Scene.BattleScene.BattleAddSoldier;
using GameLogic.Scene;
using GameLogic.Config;
using GameLogic.Snatch;
using GameLogic.UI.MainlineScene.PVP;
using GameLogic.Item.Counsellor;

public class SCR_PauseGame : MonoBehaviour 
{
    public GameObject _goClickLoadGame;
    public GameObject _goClickExitGame;

	void Start () 
    {
        UIEventListener.Get(_goClickLoadGame).onClick = LoadGame;
        UIEventListener.Get(_goClickExitGame).onClick = ExitGame;
    }

    private void LoadGame(GameObject go)
    {
        SCR_GameMain.SetTimeScale(1f);
        Destroy(gameObject);
    }

    private void ExitGame(GameObject go)
    {
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(gameObject);
        SCR_GameMain.SetTimeScale(1f);
        I_Unity2Dll.PlaySound("返回关闭按钮");

        CSTaskGoalStar.f_instance = null;
        CSAutoFightData.m_dicSoliderRefreshTimes.Clear();
        CSAutoFightData.m_dicEnemySoliderRefreshTimes.Clear();
        CSRefreshSoldiersMgr.instance.ClearPlayerSoliderWeigh();
        CSDamageStatistics.ms_CheckBeginStatistic = false;

        if (SCR_BattleScene.m_scrBattleStartEffect != null)
        {
            //清空无当前场景的资源
            SCR_BattleScene.m_scrBattleStartEffect.BattleStartEffectOnDestroy();
        }

        //INFO:进入战斗时自动战斗设为true;
        if (SCR_AutoFishFightBtn.f_instance != null)
        {
            SCR_AutoFishFightBtn.f_instance.f_bAutofight = true;
            SCR_AutoFishFightBtn.f_instance.f_bAutofightReset = false;
        }

        if (CSBattleMgr.f_instance.f_bIsRestTime)
        {
            SCR_BattleDuration.f_instance.ResetRestState();
        }
 
        CSAutoFightData.SaveAutoFightData();
        CSBattleSkillMgr.f_instance.SkillAccounts();//清除技能
        SCR_SelectCounsellorMgr.isCreateCounsellor = false;
        // Only when a counsellor took part: clears it locally and tells the server to delete its
        // random counsellor names.
        if(CSCounsellor._sOnBattleCounsellorName != null)
        {
            CSCounsellor._sOnBattleCounsellorName = null;
            CSCounsellor._OnBattleCounsellor = null;
            CSCounsellor._RandomCounsellorNames = "not exist";
            GameLogic.Rpc.CSGac2GasShellCall.DeleteRandomCounsellorNames("");
        }
        string sFieldType = CSSceneMgr.f_sCurFieldId;
        // Substring checks run in order, so the longer elite-arena key is tested before the plain
        // elite key that it contains.
        if (sFieldType.Contains("普通"))
        {
            I_Unity2Dll.RetSelectLevelScene("主线普通");
        }
        else if (sFieldType.Contains("竞技精英"))
        {
            I_Unity2Dll.RetSelectLevelScene("主线精英");   
        }
        else if (sFieldType.Contains("精英"))
        {
            I_Unity2Dll.RetSelectLevelScene("精英");
        }
        else if (sFieldType.Contains("Woodcutting"))
        {
            if (CSWoodcutting.ms_bFromMainline)
            {
                I_Unity2Dll.RetMainLineScene();   
            }
            else
            {
                I_Unity2Dll.RetSelectLevelScene("主线普通");
            }
        }
        else if (sFieldType == "pvp0")
        {
            if (CSBattleMgr.f_instance.f_bGameOver)
            {
                return;
            }
            I_Unity2Dll.SelfFortDie();
        }
        else
        {
            CSSnatch.ResetSnatchData();//夺旗数据重置
            I_Unity2Dll.RetMainLineScene();   
            // Any other field returns to the main line, and fields configured as a play mode also
            // record their activity type.
            if (CSBattlefieldSceneCfg.GetData(sFieldType).f_sFieldType == "玩法")
            {
                SCR_ActivityMgr.ms_sActivityType = CSActivitiesInfoPanelCfg.GetData(sFieldType).f_sActivityType;
            }
        }

        GameObject m_MainLineScene = GameObject.Find("Main");
        if (m_MainLineScene != null)
        {
            // Done after routing, and only if an object named Main is found.
            m_MainLineScene.GetComponent<SCR_HpBarMgr>().Reset();
        }
    }
}
