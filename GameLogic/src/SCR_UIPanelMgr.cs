/*
 * Builds the end-of-battle screens. BattleOver, raised through SCR_Dll2Unity, and the static PVP,
 * woodcutting and snatch variants share one pattern. They update tutorial guide state through
 * BattleOverSetGuide, stop the background music and play a result sound. They then instantiate a
 * GameOverWin or GameOverFail prefab under the UIRoot at zero position and unit scale, configure
 * its SCR_GameWinWnd and blur the scene. Event handlers are subscribed in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using System;
using GameLogic.Common;
using GameLogic.UI;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Config;
using GameLogic;
using GameLogic.InitData;
using GameLogic.UI.MainlineScene.PVP;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Framework;
public class SCR_UIPanelMgr : MonoBehaviour
{
    /// <summary>
    /// Time.realtimeSinceStartup recorded at the most recent OnDie event.
    /// </summary>
    private float m_fEndTime;
    void Awake()
    {
        SCR_Dll2Unity.OnDieEvent += OnDie;
        SCR_Dll2Unity.BattleOverEvent += BattleOver;
    }

    void OnDie()
    {
        m_fEndTime = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Always ends the battle start effect if one exists. Guide bookkeeping happens only on a win
    /// while a guide is running: woodcutting fields just mark the return as coming from battle,
    /// while fields whose id contains either listed marker also prune finished guides, check
    /// whether a next level exists and may finish the current guide.
    /// </summary>
    static void BattleOverSetGuide(bool bIsWin)
    {
        if (SCR_BattleScene.m_scrBattleStartEffect != null)
        {
            SCR_BattleScene.m_scrBattleStartEffect.BattleStartEffectOnDestroy();
        }
        if(bIsWin && SCR_GuideMgr.m_bGuideState && CSSceneMgr.f_sCurFieldId.Contains("Woodcutting"))
        {
            CSGuideCfg._bIsFromBattle = true;
        }
        if (bIsWin && SCR_GuideMgr.m_bGuideState && (CSSceneMgr.f_sCurFieldId.Contains("普通") || CSSceneMgr.f_sCurFieldId.Contains("竞技精英")))
        {

            CSTemporaryGuideCfg.currentEndChapter = CSSceneMgr.f_sCurFieldId;
            CSGuideCfg._bIsFromBattle = true;
            // Decrementing i after RemoveAt makes the element shifted into slot i get checked too.
            for (int i = 0; i < SCR_GuideMgr.BattleGuideNameList.Count; i++)
            {
                if (I_Unity2Dll.CheckFinished(SCR_GuideMgr.BattleGuideNameList[i]))
                {
                    SCR_GuideMgr.BattleGuideNameList.RemoveAt(i);
                    i--;
                }
            }
            string curchapter = CSSceneMgr.f_sCurFieldId;
            string curChapter = curchapter + "战斗";
            // The id is split at its last underscore and the numeric suffix is incremented, e.g.
            // "X_3" gives type "X_", level "3" and next id "X_4". int.Parse throws if the suffix
            // is not an integer.
            int lastIndex = curchapter.LastIndexOf('_');
            string curType = curchapter.Substring(0, lastIndex + 1);
            string curLevel = curchapter.Substring(lastIndex + 1, curchapter.Length - lastIndex - 1);
            int level = int.Parse(curLevel) + 1;
            string nextLevel = curType + level;
            // With no config for the next level, the guide no longer returns to the level
            // selection panel.
            if (CSBattlefieldSceneCfg.GetData(nextLevel) == null)
            {
                CSGuideCfg._bIsBackToSelectLevelPanel = false;
            }
            if (SCR_GuideMgr.m_sCurGuide == curChapter)
            {
                // An empty exit value changes nothing, "N" clears the guide-back flag, and any
                // other value is stored as the back communication.
                if (CSGuideCfg.GuideInfoDict.ContainsKey(curChapter) && CSGuideCfg.GuideInfoDict[SCR_GuideMgr.m_sCurGuide].SIsExitGuide != "")
                {
                    if (CSGuideCfg.GuideInfoDict[SCR_GuideMgr.m_sCurGuide].SIsExitGuide != "N")
                    {
                        CSGuideCfg._bIsGuideBack = true;
                        CSGuideCfg._sBackCommunication = CSGuideCfg.GuideInfoDict[SCR_GuideMgr.m_sCurGuide].SIsExitGuide;
                    }
                    else
                    {
                        CSGuideCfg._bIsGuideBack = false;
                    }
                }
                // The guide is finished only when the current guide is this field's battle guide,
                // named as the field id plus a fixed suffix.
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
            }
            
        }


    }
    /// <summary>
    /// Music, sound and guide state are handled before the time scale is restored and auto-fight
    /// refresh data is cleared; the award flag and scene blur come after the result window exists.
    /// </summary>
    void BattleOver(bool bIsWin)
    {
        SCR_PlayBGMusic.StopBGMusic();
        I_Unity2Dll.PlaySound(bIsWin ? "战斗胜利" : "游戏失败结束");
        SCR_SelectCounsellorMgr.isCreateCounsellor = false;
        BattleOverSetGuide(bIsWin);
        SCR_GameMain.SetTimeScale(1.0f);
        CSAutoFightData.m_dicSoliderRefreshTimes.Clear();
        CSAutoFightData.m_dicEnemySoliderRefreshTimes.Clear();
        CSRefreshSoldiersMgr.instance.ClearPlayerSoliderWeigh();
        if (bIsWin)
        {
            I_Unity2Dll.FbWinHeroAward();
            // The win score is the player wall's current HP truncated to an int.
            int score = (int)CSBattleMgr.f_instance.RetPlayerWallCurHp();
            UnityEngine.GameObject gameOverObj = I_Unity2Dll.CreateGameObject("GameOverWin");
            gameOverObj.name = "GameOverWin";
            gameOverObj.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("UIRoot").transform;
            gameOverObj.transform.localPosition = UnityEngine.Vector3.zero;
            gameOverObj.transform.localScale = UnityEngine.Vector3.one;
            SCR_GameWinWnd gameOverPage = gameOverObj.GetComponent<SCR_GameWinWnd>();
            gameOverPage._AniWin.SetActive(true);
            gameOverPage._AniFail.SetActive(false);
            gameOverPage.SucceedLabelAni(score,true);
        }
        else
        {
            UnityEngine.GameObject gameOverObj = I_Unity2Dll.CreateGameObject("GameOverFail");
            gameOverObj.name = "GameOverFail";
            gameOverObj.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("UIRoot").transform;
            gameOverObj.transform.localPosition = UnityEngine.Vector3.zero;
            gameOverObj.transform.localScale = UnityEngine.Vector3.one;
        }
        CSBattleMgr.f_instance.f_bAwardOver = true;
        I_Unity2Dll.SetSceneBlur(true);
    }

    /// <summary>
    /// Only a loss at PVP level 0 shows the plain fail screen. Any other result uses the win window
    /// with the fail or win animation set by bIsWin, and a loss passes the score change negated,
    /// e.g. 15 becomes -15.
    /// </summary>
    public static void SetPVPBattleOver(bool bIsWin, int uPVPScoreChange, int uPVPLevel, int uPVPPos, int uPVPScoreBefore)
    {
        BattleOverSetGuide(bIsWin);
        CSAutoFightData.m_dicSoliderRefreshTimes.Clear();
        CSAutoFightData.m_dicEnemySoliderRefreshTimes.Clear();
        CSRefreshSoldiersMgr.instance.ClearPlayerSoliderWeigh();
        SCR_GameMain.SetTimeScale(1.0f);
        SCR_PlayBGMusic.StopBGMusic();

        I_Unity2Dll.PlaySound(bIsWin ? "战斗胜利" : "游戏失败结束");
        if (!bIsWin && uPVPLevel == 0)
        {
            UnityEngine.GameObject gameOverObj = I_Unity2Dll.CreateGameObject("GameOverFail");
            gameOverObj.name = "GameOverFail";
            gameOverObj.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("UIRoot").transform;
            gameOverObj.transform.localPosition = UnityEngine.Vector3.zero;
            gameOverObj.transform.localScale = UnityEngine.Vector3.one;
        }
        else
        {
            UnityEngine.GameObject gameOverObj = I_Unity2Dll.CreateGameObject("GameOverWin");
            gameOverObj.name = "GameOverWin";
            gameOverObj.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("UIRoot").transform;
            gameOverObj.transform.localPosition = UnityEngine.Vector3.zero;
            gameOverObj.transform.localScale = UnityEngine.Vector3.one;
            SCR_GameWinWnd gameOverPage = gameOverObj.GetComponent<SCR_GameWinWnd>();
            gameOverPage.bIsPVP = true;
            gameOverPage._AniFail.SetActive(!bIsWin);
            gameOverPage._AniWin.SetActive(bIsWin);
            gameOverPage.SucceedLabelAni(0, bIsWin);
            gameOverPage.SetPVPData(bIsWin ? uPVPScoreChange : -uPVPScoreChange, uPVPLevel, uPVPPos, uPVPScoreBefore);
        }
        I_Unity2Dll.SetSceneBlur(true);
    }

    /// <summary>
    /// Woodcutting always ends as a win; the first woodcutting guide is finished if it is the
    /// current one, and CSWoodcutting is told to play its animation.
    /// </summary>
    public static void SetWoodBattleOver(int uAddNum)
    {
        BattleOverSetGuide(true);
        CSAutoFightData.m_dicSoliderRefreshTimes.Clear();
        CSAutoFightData.m_dicEnemySoliderRefreshTimes.Clear();
        CSRefreshSoldiersMgr.instance.ClearPlayerSoliderWeigh();
        SCR_PlayBGMusic.StopBGMusic();
        I_Unity2Dll.PlaySound("游戏胜利结束");
        if (SCR_GuideMgr.m_sCurGuide == "Woodcutting1战斗")
        {
            SCR_GuideMgr.CanFinishGuide();
            SCR_GuideMgr.FinishedGuide();
        }
        CSWoodcutting.ms_bPlayAni = true;
        UnityEngine.GameObject gameOverObj = I_Unity2Dll.CreateGameObject("GameOverWin");
        gameOverObj.name = "GameOverWin";
        gameOverObj.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("UIRoot").transform;
        gameOverObj.transform.localPosition = UnityEngine.Vector3.zero;
        gameOverObj.transform.localScale = UnityEngine.Vector3.one;
        SCR_GameWinWnd gameOverPage = gameOverObj.GetComponent<SCR_GameWinWnd>();
        gameOverPage.bIsWood = true;
        gameOverPage._AniFail.SetActive(false);
        gameOverPage._AniWin.SetActive(true);
        gameOverPage.SucceedLabelAni(0, true);
        gameOverPage.SetWoodData(uAddNum);
        I_Unity2Dll.SetSceneBlur(true);
    }

    /// <summary>
    /// Snatch battles always use the GameOverWin prefab, showing the fail animation on a loss.
    /// </summary>
    public static void SetSnatchBattleOver(bool bIsWin , string sSnatchType)
    {
        BattleOverSetGuide(bIsWin);
        SCR_PlayBGMusic.StopBGMusic();
        I_Unity2Dll.PlaySound(bIsWin ? "战斗胜利" : "游戏失败结束");

        UnityEngine.GameObject gameOverObj = I_Unity2Dll.CreateGameObject("GameOverWin");
        gameOverObj.name = "GameOverWin";
        gameOverObj.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("UIRoot").transform;
        gameOverObj.transform.localPosition = UnityEngine.Vector3.zero;
        gameOverObj.transform.localScale = UnityEngine.Vector3.one;
        SCR_GameWinWnd gameOverPage = gameOverObj.GetComponent<SCR_GameWinWnd>();
        gameOverPage.bIsSnatch = true;
        gameOverPage._AniFail.SetActive(!bIsWin);
        gameOverPage._AniWin.SetActive(bIsWin);
        gameOverPage.SucceedLabelAni(0, bIsWin);
        gameOverPage.SetSnatchData(sSnatchType);
        I_Unity2Dll.SetSceneBlur(true);
    }

    /// <summary>
    /// Removes the handlers added in Awake.
    /// </summary>
    void OnDestroy()
    {
        SCR_Dll2Unity.OnDieEvent -= OnDie;
        SCR_Dll2Unity.BattleOverEvent -= BattleOver;
    }
}
