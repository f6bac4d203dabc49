/*
 * Root behaviour of the main-line UI, published as a static instance in Awake. Each enable sends
 * several data requests, makes sure the woodcutting object exists, and starts the main background
 * sound. Depending on CSSnatch state it also reopens the snatch panel or its fight panel, and it
 * refreshes player info and hero button state half a second later. Update replays the background
 * sound every m_fLength seconds while m_bCanPlaySound is set. Other code can change that flag and
 * the last-play time through properties.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.UI;
using GameLogic.Item.Equip;

public class SCR_MainLineRoot : MonoBehaviour
{
    public GameObject _goMainlineMenu;
    public GameObject _goPlayerInfo;

    private static SCR_MainLineRoot ms_instance;
    /// <summary>
    /// Static, so the wanted menu visibility outlives this object; only ShowMainlineMenu with
    /// bChange true updates it.
    /// </summary>
    public static bool ms_bNeedShowMainMenu = true;
    private Transform m_transfrom;
    private float m_fLength;
    // 是否能播放声音
    private bool m_bCanPlaySound = false;
    // 最后一次播放声音的时间
    private float m_fLastTime = -9999;

    void Awake()
    {
        ms_instance = this;
        m_transfrom = transform;
    }

    void Start()
    {
        ShowReahrgeAward();
    }

    void OnEnable()
    {
        GameLogic.Rpc.CSGac2GasShellCall.RetSkillPointNum();
        GameLogic.InitData.CSHeroSkillData.SendToGetSkillResearchCount();
        GameLogic.InitData.CSHeroFetterProperty.GetAllLeaderShipValue();
        GameLogic.InitData.CSHeroFetterProperty.SendToGetSoliderSetData();

        // 生成伐树通知
        if (GameLogic.Scene.SCR_Woodcutting.f_instance == null)
        {
            // The following line reads SCR_Woodcutting.f_instance, so the created prefab must have
            // registered that instance by then.
            GameObject goWood = CSPrefabMgr.CreateGameObject("Woodcutting");
            goWood.name = "Guide_Woodcutting";
        }
        GameLogic.Scene.SCR_Woodcutting.f_instance.UIRootOnEnable(this._goMainlineMenu.transform, transform);

        // 主界面背景音乐
        m_fLength = GameLogic.Config.CSBattleValueCfg.GetData("背景音乐播放时间").f_fNum;
        CSAudioMgr.StopUIBgSound();
        CSAudioMgr.PlaySound("主场景音效");
        m_bCanPlaySound = true;

        // Resetting the timestamp makes the first replay come m_fLength seconds after this enable.
        m_fLastTime = Time.realtimeSinceStartup;



        // A successful snatch, or the return value in ms_CurFightEnemy, reopens the snatch panel
        // after 0.5 s, and a background collider is created with 0.6 meanwhile.
        if ((GameLogic.Snatch.CSSnatch.ms_bSnatchSuc) || (GameLogic.Snatch.CSSnatch.ms_CurFightEnemy == "返回掠夺"))
        {
            Invoke("InvokeShowSnatch", 0.5f);
            SCR_GuideMgr.CreateBgCollider(0.6f);
        }
        else if (GameLogic.Snatch.CSSnatch.ms_CurFightEnemy != "")
        {
            // Any other non-empty enemy value opens the snatch fight panel right away.
            GameLogic.Snatch.CSSnatch.CreateSnatchFightPanel();
        }

        Invoke("SetFightValueData", 0.5f);
        Invoke("SetHeroBtnRedCode", 0.5f);
    }

    void InvokeShowSnatch()
    {
        SCR_SnatchFight.ms_bBattleUndone = false;
        GameLogic.Snatch.CSSnatch.OpenSnatchPanel(GameLogic.Snatch.CSSnatch.ms_bSnatchSuc);
        // OpenSnatchPanel reads the flag first; clearing it afterwards keeps the next enable from
        // reopening the panel.
        GameLogic.Snatch.CSSnatch.ms_bSnatchSuc = false;
    }

    void SetHeroBtnRedCode()
    {
        GameLogic.Item.Hero.CSHeroMain.RetCanEquip();
    }

    void SetFightValueData()
    {
        GameLogic.InitData.CSUserData.SetPlayerInfo(GameLogic.InitData.CSUserData.f_uLevel, GameLogic.InitData.CSUserData.f_uLevelExp, GameLogic.InitData.CSUserData.f_uVIPLevel, false, true);
    }

    void Update()
    {
        float fCurTime = Time.realtimeSinceStartup;
        if (m_bCanPlaySound)
        {
            // Uses realtimeSinceStartup, so timeScale has no effect; with m_fLength 60 and a last
            // play at 100 s, the sound restarts at 160 s or later.
            if (fCurTime - m_fLastTime >= m_fLength)
            {
                m_fLastTime = fCurTime;
                CSAudioMgr.StopUIBgSound();
                CSAudioMgr.PlaySound("主场景音效");
            }
        }
    }

    public static Transform GetTransformParent()
    {
        // A PVP-tagged object takes precedence as parent; otherwise an object tagged UIRoot must
        // exist, or reading .transform throws.
        GameObject goPVP = GameObject.FindGameObjectWithTag("PVP");
        if (goPVP)
        {
            return goPVP.transform;
        }

        return GameObject.FindGameObjectWithTag("UIRoot").transform;
    }

    public static SCR_MainLineRoot f_instance
    {
        get { return ms_instance; }
    }

    public Transform f_transfrom
    {
        get { return m_transfrom; }
    }

    public bool f_bCanPlaySound
    {
        get { return m_bCanPlaySound; }
        set { m_bCanPlaySound = value; }
    }

    public float f_fLastTime
    {
        set { m_fLastTime = value; }
        get { return m_fLastTime; }
    }

    /// <summary>
    /// With bChange false only visibility changes and the remembered ms_bNeedShowMainMenu stays as
    /// it was.
    /// </summary>
    public void ShowMainlineMenu(bool bShow, bool bChange = false)
    {
        if (bChange)
        { 
            ms_bNeedShowMainMenu = bShow;
        }

        _goMainlineMenu.SetActive(bShow);
    }

    /**
     * 显示充值礼包回馈内容
     * */
    void ShowReahrgeAward()
    {
        Debug.Log("ShowReahrgeAward");
        GameLogic.Scene.MainlineScene.Recharge.CSRechargeMgr.f_instance.ShowResumeAwardWnd();
        GameLogic.UI.MainlineScene.Recharge.TimelimitGift.CSTimelimitGiftMgr.f_instance.ShowResumeAwardWnd();
    }
}
