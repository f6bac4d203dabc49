/*
 * Bootstraps the game and stays alive across scene loads: Awake makes this the shared instance,
 * attaches a disabled battle scene component plus timing, audio and network components, starts
 * loading the server list, registers RPC functions and starts the network, and Start then
 * initialises effects, prefabs, audio config and action limits. Scene changes run in two steps:
 * OnPreLoadLevel raises a flag, and OnLevelWasLoaded clears it and finishes the load. Static
 * helpers set the mobile frame rate per scene and the global time scale.
 */
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Scene.LoginScene;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Engine.ActionLimit;
using GameEngine.NetWork.TCP;
using GameLogic.Fight.MagicEffect;

public class SCR_GameMain : MonoBehaviour, ISceneMgr
{
    private SCR_BattleScene m_scrGameMain;

    /// <summary>
    /// Set only in Awake, so f_instance is null until this component has woken.
    /// </summary>
    private static SCR_GameMain g_GameMain;
    public static SCR_GameMain f_instance
    {
        get { return g_GameMain; }
    }

    private int m_uAwardRecordID;
    public int f_uAwardRecordID
    {
        get { return m_uAwardRecordID; }
        set { m_uAwardRecordID = value; }
    }

    void Awake()
    {
        g_GameMain = this;
        DontDestroyOnLoad(this.gameObject);
        m_scrGameMain = this.gameObject.AddComponent<SCR_BattleScene>();
        // Added disabled, yet OnPreLoadLevel still calls it on each requested load.
        m_scrGameMain.enabled = false;
        this.gameObject.AddComponent<GameLogic.Scene.SCR_CommunicationCheckTime>();
        this.gameObject.AddComponent<SCR_AudioMgr>();
        this.gameObject.AddComponent<SCR_UIBgAudioMgr>();
        CSLoginMgr.f_instance.StartLoadServerList(); 
        CSRegisterRpcFunc.f_Inst.RegisterRpcFunc();
        this.gameObject.AddComponent<SCR_AsyncConnClient>();
        SCR_AsyncConnClient.StartNetwork(CSConnMgrHandler.f_Inst);
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming.
        Screen.sleepTimeout = -1;
    }

    void Start()
    {
        CSMagicEffect.Init();
        CSPrefabMgr.f_instance.Init();
        CSAudioCfg.InitAudioCfg();
        new CSActionLimits();
    }

    public void SceneInit()
    {
        CSSceneMgr.Init(this);
    }

    void OnDestroy()
    {
        SCR_AsyncConnClient.ShutDownNetwork();
        // Tears down the action limits built in Start.
        CSActionLimits.fs_ActionLimits.DestroyActionLimits();
    }

    void OnLevelWasLoaded()
    {
        // StressTest returns before the flag is touched, so a pending m_bLoadLevel stays set.
        if(Application.loadedLevelName=="StressTest")
        {
            return;
        }
        if (Application.loadedLevelName == "loadingScene")                                          //若是加载场景，则改名到目标场景
        {                                           
            Application.LoadLevel(SCR_InitGame.LoadedLevelName);
            return;
        }
        // Loads not announced through OnPreLoadLevel are ignored; clearing the flag makes each
        // request finish once.
        if (!m_bLoadLevel)
        {
            return;
        }
        m_bLoadLevel = false;
        if (CSBaseLoading.f_instance != null)
        {
            CSBaseLoading.f_instance.FinishLoadLevel();
        }
        else
        {
            // Without a loading screen, the UI root and scene manager are driven directly.
            CSLoadSceneUIRoot.LoadSceneUIRoot("");
            CSSceneMgr.OnLevelWasLoaded();
            if (SCR_ShiftBtn.f_instance != null)
            {
                SCR_ShiftBtn.f_instance.InitSelectLevelScene();
            }
        }
    }

    private bool m_bLoadLevel = false;
    public void OnPreLoadLevel()
    {
        m_bLoadLevel = true;
        CSDll2Unity.OnPreLoadLevel();
        m_scrGameMain.OnPreLoadLevel();
    }

    private bool m_bCheckTimeZero;
    public bool f_bCheckTimeZero
    {
        get
        {
            return m_bCheckTimeZero;
        }
        set
        {
            m_bCheckTimeZero = value;
        }
    }

    public static void SetPlatForm(string sPreLoadSceneName)
    {
        if ((Application.platform == RuntimePlatform.IPhonePlayer||Application.platform == RuntimePlatform.Android))
        {
            // Falls back to 30 for the mainline scene and 60 for others when no SCR_SetFrame
            // exists, e.g. "mainlineScene" on Android gives 30 fps.
            int uMainlineSceneFrame = SCR_SetFrame.f_instance == null ? 30 : SCR_SetFrame.f_instance._uMainlineSceneFrame;
            int uOthersSceneFrame = SCR_SetFrame.f_instance == null ? 60 : SCR_SetFrame.f_instance._uOthersSceneFrame;
            if (sPreLoadSceneName == "mainlineScene")
            {
                // Writes only on change.
                if (Application.targetFrameRate != uMainlineSceneFrame)
                {
                    Application.targetFrameRate = uMainlineSceneFrame;
                }
            }
            else
            {
                if (Application.targetFrameRate != uOthersSceneFrame)
                {
                    Application.targetFrameRate = uOthersSceneFrame;
                }
            }
        }
    }

    public static void SetTimeScale(float fTimeScale)
    {
        // Needs f_instance set; a scale of 0 marks the game paused, any other value clears it.
        f_instance.f_bCheckTimeZero = fTimeScale==0;
        Time.timeScale = fTimeScale;
        if (CSTaskGoalStar.ms_bSurvivalTask && CSTaskGoalStar.f_instance != null)                   //生存类型的关卡，需要发送设置暂停时间的命令
        {
            CSTaskGoalStar.f_instance.PauseTime(fTimeScale);
        }
    }
}
