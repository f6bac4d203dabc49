using UnityEngine;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Load;

/// <summary>
/// Script of the first scene. It reads etc/GacConfig, runs the update step of a release build,
/// loads the bundles left under persistentDataPath (none there means nothing to load), and then
/// adds SCR_AddDllScript, which adds SCR_GameMain and the other game scripts.
/// </summary>
public class SCR_InitGame : MonoBehaviour
{
    // the scene the game is in or is going to (set by the scene code, read everywhere)
    public static string LoadedLevelName = "";

    // the unpacker's log lines, for display
    public static string testStr = "";

    bool m_bWaitUpData = false;

    void Start()
    {
        CSGacConfig.f_Inst.GetConfigInfo(OnConfigLoaded);
    }

    void OnConfigLoaded()
    {
        // A develop build loads from Resources; a release build fetches the update list first.
        if (SCR_ResourcesLoad.m_bIsDevelop)
        {
            StartGame();
        }
        else
        {
            m_bWaitUpData = true;
            CSUpDataGame.InitUpData();
        }
    }

    void Update()
    {
        if (m_bWaitUpData && CSUpDataGame.f_bLoadComplete)
        {
            m_bWaitUpData = false;
            StartGame();
        }
    }

    void StartGame()
    {
        CSUpDataGame.LoadInitFile();
        gameObject.AddComponent<SCR_AddDllScript>();
    }
}
