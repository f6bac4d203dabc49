/*
 * Runs a battle scene's lifecycle. Awake attaches the update and tick managers, OnPreLoadLevel
 * pauses the scene and resets the shared battle manager, and Init loads data, prefabs, music and
 * the camera before starting the opening camera animation. That animation's callback, OnStart,
 * enables updating and marks the game started, while LoginSceneInit reaches the same started state
 * directly.
 */
using UnityEngine;

using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Guide;
using GameLogic.InitData;

class SCR_BattleScene : MonoBehaviour 
{
    /// <summary>
    /// Static, so it outlives a scene instance: Init re-enables it when set, and only the call that
    /// creates it assigns OnStart as its callback.
    /// </summary>
    public static SCR_BattleStartEffect m_scrBattleStartEffect = null;
    public static SCR_BattleCameraMove m_scrBattleCameraMove = null;

    SCR_UpdateMgr   m_scrUpdateMgr;
    SCR_TickMgr     m_scrTickMgr;

    void Awake()
    {
        m_scrUpdateMgr = gameObject.AddComponent<SCR_UpdateMgr>();
        m_scrTickMgr = gameObject.AddComponent<SCR_TickMgr>();
    }

    public void OnPreLoadLevel()
    {
        enabled = false;

        m_scrUpdateMgr.OnPreLoadLevel();

        if (m_scrBattleStartEffect != null)
        {
            m_scrBattleStartEffect.enabled = false;
        }

        CSBattleMgr.f_instance.f_bGameStart = false;
        CSBattleMgr.f_instance.f_bIsWin = false;
        CSBattleMgr.f_instance.ClearBattleMgr();
    }

    public void Init()
    {
        CSAutoFightData.LoginSetAtuoFightData();

        CSInitPrefabs.f_instance.InitPrefabs();

        CSGuideTrigger.GuideTrigger(CSSceneMgr.f_sCurFieldId);

        CSBattleMgr.f_instance.InitBattleMgr();

        CSBattleSkillMgr.f_instance.InitBattleSkill();

        
        CSRefreshSoldiersMgr.instance.InitRefreshSoldiersMgr();

        
        CSLoadEffectPrefabs.ReadEffectPrefabXML();

        CSBattlefieldSceneCfg sceneCfg = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId);

        // Only this field id delays the music, by a configured number of seconds; Invoke finds
        // PlayBgMusic by its name string.
        if (sceneCfg.f_sFieldId == "Woodcutting1")
        {
            float soundDelayTime = (float)CSBattleValueCfg.GetData("伐木音乐前置空白时间").f_uNum;

            Invoke("PlayBgMusic", soundDelayTime);
        }
        else
        {
            PlayBgMusic();
        }

        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        if (mainCamera != null)
        {
            m_scrBattleCameraMove = mainCamera.AddComponent<SCR_BattleCameraMove>();
            m_scrBattleCameraMove.Init();
        }


        if (m_scrBattleStartEffect != null)
        {
            m_scrBattleStartEffect.enabled = true;
        }
        else
        {
            m_scrBattleStartEffect = gameObject.AddComponent<SCR_BattleStartEffect>();
            m_scrBattleStartEffect.f_callback = OnStart;
        }

        m_scrBattleStartEffect.CameraPlayAni();
    }

    void StopBgMusic()
    {
        SCR_PlayBGMusic.StopBGMusic();
    }

    void PlayBgMusic()
    {      
        SCR_PlayBGMusic.PlayBGMusic(CSSceneMgr.f_sCurFieldId);
    }

    public void LoginSceneInit(int uOpenShow)
    {
        CSBattleMgr.f_instance.LoginSceneInitBattleMgr(uOpenShow);

        m_scrUpdateMgr.enabled = true;
        CSBattleMgr.f_instance.f_bGameStart = true;
    }

    /// <summary>
    /// Invoked through the start effect's callback once the camera animation has played.
    /// </summary>
    void OnStart()
    {
        m_scrUpdateMgr.enabled = true;
        CSBattleMgr.f_instance.f_bGameStart = true;

        CSBattleMgr.f_instance.InitCollect();
        CSBattleMgr.f_instance.InitBuff();
    }
}
