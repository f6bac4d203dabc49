/*
 * Shows the player's MP as a fraction of m_uMaxMagic on a main slider. When MP drops, a trailing
 * center slider drains from the old value to the new one over a configured time in Update.
 * SetCurMaigcValue is subscribed to an SCR_Dll2Unity event in Awake and removed in OnDestroy, and
 * it handles both sides. Player values move the sliders and reach the arms, skill, fort icon and
 * tech managers, while enemy values reach only the enemy arms manager. MagicValueBounce repeats
 * the player path, and the last instance to run Awake becomes f_instance.
 */
using UnityEngine;

public class SCR_SetCurMagicValue : MonoBehaviour
{
    public UISlider _goMagicSlider;
    public UISlider _goCenterSlider;
    public UISlider _goMagicSliderOneVSSeven;
    public UISlider _goCenterSliderOneVSSeven;

    public SCR_ArmsBtnMgr _scrPlayerArmsMgr;
    public SCR_ArmsBtnMgr _scrEnemyArmsMgr;
    public SCR_SkillBtnMgr _scrPlayerSkillMgr;
    public SCR_FortIconMgr _scrFortIconMgr;
    public SCR_FortLevelTechMgr _scrFortLevelTechMgr;
    public int m_uPlayerCurMp { get; set; }
    public int m_uEnemyCurMp { get; set; }
    private static SCR_SetCurMagicValue ms_instance;
    private UISlider m_goMagicSlider;
    private UISlider m_goCenterSlider;
    private int m_uCurPop;           //当前农民数
    private int m_uMaxMagic;            //当前最大魔力值
    private float m_fPreCenterValue;       //当前魔力回复前的末值
    private float m_fReduceSpeed;          //减速度
    private bool m_bIsStartRedue;          //开始缩减.
    private bool m_bIsReduing;             //正在缩减.
    private float m_fReduceTime = 1f;
	// Use this for initialization
	void Awake ()
    {
        ms_instance = this;
        _goMagicSlider.value = 0;
        _goCenterSlider.value = 0;
        _goMagicSliderOneVSSeven.value = 0;
        _goCenterSliderOneVSSeven.value = 0;
        m_fReduceTime = GameLogic.Config.CSBattleValueCfg.GetData("卡牌存量进度条减少时间").f_fNum;

        int totalclout = 5;     //加载完成后，设置最大魔力值
        m_goMagicSlider = _goMagicSlider;
        m_goCenterSlider = _goCenterSlider;
        _goMagicSliderOneVSSeven.gameObject.SetActive(false);
        // The cap is the configured per-segment amount times 5 segments: with 10 per segment the
        // cap is 50, so 20 MP shows as 0.4.
        m_uMaxMagic = GameLogic.Config.CSBattleValueCfg.GetData("卡牌存量进度条一格数量").f_uNum * totalclout;
        SCR_Dll2Unity.SetCurMaigcValueEvent += SetCurMaigcValue;
        SCR_Dll2Unity.DoMagicZoomEvent += DoMagicZoom;
	}

    void Start()
    {
       
    }

    public void MagicValueBounce(int uCurMP,int uMaxMP)
    {
        // b marks an unchanged MP value, which never restarts a running drain.
        bool b = m_uPlayerCurMp == uCurMP;
        m_uPlayerCurMp = uCurMP;
        m_uCurPop = SCR_SetPopulationText.f_instance.f_uCurPoPulation;              //获取当前农民数，根据当前农民数决定最大魔力值
        bool bIsReducing = (m_goMagicSlider.value > (float)uCurMP / (float)m_uMaxMagic);

        // A further drop during a running drain restarts it from the main slider's previous value,
        // so the center jumps to that point and drains to the new value at a recomputed speed.
        if (bIsReducing && m_bIsReduing && !b)
        {
            m_fPreCenterValue = m_goMagicSlider.value;
            m_bIsStartRedue = true;
            m_goCenterSlider.value = m_fPreCenterValue;
            m_fReduceSpeed = (m_fPreCenterValue - (float)uCurMP / (float)m_uMaxMagic) / m_fReduceTime;
        }

        // With no drain running, a drop starts one: slider at 0.6 and new MP 20 of 50 gives 0.4,
        // and with a 1 s reduce time the center drains at 0.2 per second. A rise or an unchanged
        // value snaps the center to the new ratio.
        if (!m_bIsStartRedue)
        {
            m_bIsStartRedue = bIsReducing;
            if (m_bIsStartRedue)
            {
                m_fPreCenterValue = m_goMagicSlider.value;
                m_goCenterSlider.value = m_fPreCenterValue;
                m_fReduceSpeed = (m_fPreCenterValue - (float)uCurMP / (float)m_uMaxMagic) / m_fReduceTime;
            }
            else
            {
                m_goCenterSlider.value = (float)uCurMP / (float)m_uMaxMagic;
            }
        }

        m_goMagicSlider.value = (float)uCurMP / (float)m_uMaxMagic;

        LimitPopulation();

        ms_instance._scrPlayerArmsMgr.SetButtonMagicState(uCurMP);
        ms_instance._scrPlayerSkillMgr.SetButtonMagicState(uCurMP);
        ms_instance._scrFortIconMgr.f_uCurMP = uCurMP;
        ms_instance._scrFortLevelTechMgr.f_uCurMP = uCurMP;
    }

    public static void SetObjAlive(bool bIsActive) 
    {
    }

    public void OneVSSevenShowMp()
    {
        GameObject obj = GameLogic.Common.CSPrefabMgr.CreateGameObject("OneVSSevenShowMp");
        obj.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        GameLogic.UI.Demo2Scene.BattleStart.SCR_OneVSSevenMpShow scrMpShow = obj.GetComponent<GameLogic.UI.Demo2Scene.BattleStart.SCR_OneVSSevenMpShow>();
        scrMpShow.SetShowMp(m_goMagicSlider, m_uMaxMagic);
    }

    /// <summary>
    /// bPlayer picks the side, and for the player the slider ratio is uCurMP over m_uMaxMagic.
    /// </summary>
    public void SetCurMaigcValue(bool bPlayer, int uCurMP, int uMaxMP)
    {
        string battlefieldName = GameLogic.Config.CSBattlefieldSceneCfg.GetData(GameLogic.Scene.CSSceneMgr.f_sCurFieldId).f_sFieldName;

        if (bPlayer)
        {
            m_uCurPop = SCR_SetPopulationText.f_instance.f_uCurPoPulation;              //获取当前农民数，根据当前农民数决定最大魔力值
            bool b = m_uPlayerCurMp == uCurMP;
            m_uPlayerCurMp = uCurMP;

            bool bIsReducing = (m_goMagicSlider.value > (float)uCurMP / (float)m_uMaxMagic);
            

            if (bIsReducing && m_bIsReduing && !b)
            {
                m_fPreCenterValue = m_goMagicSlider.value;
                m_bIsStartRedue = true;
                m_goCenterSlider.value = m_fPreCenterValue;
                m_fReduceSpeed = (m_fPreCenterValue - (float)uCurMP / (float)m_uMaxMagic) / m_fReduceTime;
            }

            
            if (!m_bIsStartRedue)
            {
                m_bIsStartRedue = bIsReducing;
                if(m_bIsStartRedue)
                {
                    m_fPreCenterValue = m_goMagicSlider.value;
                    m_goCenterSlider.value = m_fPreCenterValue;
                    m_fReduceSpeed = (m_fPreCenterValue - (float)uCurMP / (float)m_uMaxMagic) / m_fReduceTime;
                }
                else
                {
                    m_goCenterSlider.value = (float)uCurMP / (float)m_uMaxMagic;
                }
            }
            
            m_goMagicSlider.value = (float)uCurMP / (float)m_uMaxMagic;
            if (!GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle)
            {
                if (battlefieldName == "决赛")
                {
                    if (uCurMP == 999)
                    {
                        Debug.Log(uCurMP);
                    }
                }
                else
                {
                    if (uCurMP == 999)
                    {
                        Debug.Log(uCurMP);
                    }
                }
            }
            LimitPopulation();
            _scrPlayerArmsMgr.SetButtonMagicState(uCurMP);
            _scrPlayerSkillMgr.SetButtonMagicState(uCurMP);
            _scrFortIconMgr.f_uCurMP = uCurMP;
            _scrFortLevelTechMgr.f_uCurMP = uCurMP;
        }
        else
        {
            // Enemy MP is stored and sent to the enemy arms manager only; neither slider changes.
            m_uEnemyCurMp = uCurMP;
            _scrEnemyArmsMgr.SetButtonMagicState(uCurMP);
        }
    }

    void LimitPopulation()
    {
    }

    public void GuideLevelShowMagic()
    {
        
    }

    public void DoMagicZoom()
    {   
       
    }

	// Update is called once per frame
	void Update ()
    {
        //收缩伤害
        if (m_bIsStartRedue)
        {
            // m_bIsReduing is raised only here, so until the first Update of a drain a further
            // drop cannot restart it.
            m_bIsReduing = true;
            float fPreValue = m_fPreCenterValue;
            fPreValue -= m_fReduceSpeed * Time.deltaTime;
            if (fPreValue > m_goMagicSlider.value)
            {
                m_fPreCenterValue = fPreValue;
                m_goCenterSlider.value = m_fPreCenterValue;
            }
            else
            {
                // Reached on the frame a step would pass the main slider, or at once if MP rose
                // above the center; the center snaps to the main value and both flags clear.
                m_fPreCenterValue = m_goMagicSlider.value;
                m_goCenterSlider.value = m_fPreCenterValue;
                m_bIsStartRedue = false;
                m_bIsReduing = false;
            }
        }
	}

    void MultiTalk()
    {
        GameLogic.Framework.I_Unity2Dll.DoNextGuide();
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static events from calling into this destroyed instance.
        SCR_Dll2Unity.SetCurMaigcValueEvent -= SetCurMaigcValue;
        SCR_Dll2Unity.DoMagicZoomEvent -= DoMagicZoom;
    }

    public static SCR_SetCurMagicValue f_instance { get { return ms_instance; } }
}
