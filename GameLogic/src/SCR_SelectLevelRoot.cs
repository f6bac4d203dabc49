/*
 * Root of the level-select UI, published as a static singleton in Awake. On enable it makes sure a
 * Woodcutting guide object exists, hands it this UI's transforms, swaps the UI background track
 * for the main-scene sound and records the start time. Update replays that sound each time the
 * configured length elapses. ShowSelectHeroWnd creates the hero-selection window once, parents it
 * under this root, gives the chosen field to the fight button and hides the level windows.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Scene;

public class SCR_SelectLevelRoot : MonoBehaviour
{
    public GameObject _LevelDescWnd;
    public GameObject _SelectLevelWnd;
    public GameObject _goPlayerInfo;
    public GameObject _goAboveChapter;

    public UILabel _MoneyLabel;
    public UILabel _ExpLabel;

    private static SCR_SelectLevelRoot ms_instance;
    private Transform m_transUIRoot;
    private GameObject m_goSelectHero;
    private string m_sCurField;

    float m_fLastTime = -9999.0f;
    /// <summary>
    /// Replay period in seconds, read from config in OnEnable.
    /// </summary>
    float m_fLength;
    bool m_bCanPlaySound;

    void Awake()
    {
        ms_instance = this;
        m_transUIRoot = transform;
    }

    void OnEnable()
    {
        if (SCR_Woodcutting.f_instance == null)
        {
            GameObject goGuideWoodcutting = GameLogic.Common.CSPrefabMgr.CreateGameObject("Woodcutting");
            goGuideWoodcutting.name = "Guide_Woodcutting";
        }
        // This dereferences f_instance without a check, so it relies on the prefab created above
        // having registered itself.
        SCR_Woodcutting.f_instance.UIRootOnEnable(_goAboveChapter.transform, this.transform);
        SCR_MainLineRoot.f_instance.f_bCanPlaySound = false;

        CSAudioMgr.StopUIBgSound();
        m_fLength = GameLogic.Config.CSBattleValueCfg.GetData("背景音乐播放时间").f_fNum;
        CSAudioMgr.PlaySound("主场景音效");
        m_bCanPlaySound = true;
        // realtimeSinceStartup ignores Time.timeScale, so the replay timing continues while the
        // game is paused.
        m_fLastTime = Time.realtimeSinceStartup;
    }

    public void ShowSelectHeroWnd(string sCurField)
    {
        m_sCurField = sCurField;
        // The window is kept and reused on later calls.
        if (m_goSelectHero == null)
        {
            m_goSelectHero = GameLogic.Common.CSPrefabMgr.CreateGameObject("SelectHero");
        }
        m_goSelectHero.transform.parent = f_instance.f_transUIRoot;
        // Parent assignment keeps the world transform, so the local position and scale are reset
        // to sit at the root's origin.
        m_goSelectHero.transform.localPosition = Vector3.zero;
        m_goSelectHero.transform.localScale = Vector3.one;
        m_goSelectHero.SetActive(true);

        SCR_SelectHeroMgr scrSelectHeroMgr = m_goSelectHero.GetComponent<SCR_SelectHeroMgr>();
        scrSelectHeroMgr._SelectLevelWnd = _SelectLevelWnd;

        // Needs an active object tagged "FightButton"; if there is none, the call returns null and
        // the next line throws.
        GameObject goFightBtn = GameObject.FindGameObjectWithTag("FightButton");
        SCR_FightBtn scrFightBtn = goFightBtn.GetComponent<SCR_FightBtn>();
        scrFightBtn.SetCurLevel(sCurField);

        _SelectLevelWnd.SetActive(false);
        _LevelDescWnd.SetActive(false);
        _goPlayerInfo.SetActive(false);
    }

    void Update()
    {
        float fNewTime = Time.realtimeSinceStartup;
        // For example, with a length of 120 and a last start at 10 s, the sound is stopped and
        // replayed at 130 s, and m_fLastTime becomes 130.
        if ( m_bCanPlaySound && (fNewTime - m_fLastTime) >= m_fLength)
        {
            m_fLastTime = fNewTime;
            CSAudioMgr.StopUIBgSound();           
            CSAudioMgr.PlaySound("主场景音效");
           
        }
    }

    public static SCR_SelectLevelRoot f_instance
    {
        get { return ms_instance; }
    }
    public Transform f_transUIRoot
    {
        get { return m_transUIRoot; }
    }
    public string f_sCurField
    {
        get { return m_sCurField; }
        set { m_sCurField = value; }
    }
}
