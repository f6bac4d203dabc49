/*
 * Keeps a world-space HP bar above a fort and animates it. SetFortHpPosInfo stores the anchor
 * point and SetHpValue stores the HP ratio. Update runs Init on its first frame, then turns the
 * bar toward the main camera, re-anchors it while the bar is flagged visible, drains a trailing
 * center slider down to the main slider, and fades both through Gradually. There are two display
 * modes, a hit display and a birth display, and each holds the bar at full alpha for a set time
 * before fading it. The hit mode takes priority and cancels the birth mode.
 */
using UnityEngine;

public class SCR_FortHP : MonoBehaviour
{
    private const float HPBAR_MAICAMERA_DIS = 12.0f;
    public UILabel _labelText;
    /// <summary>
    /// Static, so every instance shares one label parent: the first Start fills it from the scene
    /// object and later instances reuse it.
    /// </summary>
    public static Transform ms_transUIText;
    public UISlider _goCenterSlider;
    private UISlider m_HpUISlider;
    private GameObject m_goMPLabel;
    private GameObject m_goMpSprite;
    private GameObject m_goPopulationLabel;
    private UILabel m_playerPopulationLabel;
    private Transform m_transLabelParent;
    private Camera m_cameraMain;
    private Transform m_transCamera;
    private Transform m_transFortHP;
    /// <summary>
    /// Static and reassigned by every instance's Start, so f_GuiCamera returns whichever lookup ran
    /// last.
    /// </summary>
    private static Camera m_GuiCamera;
    private Vector3 m_vecFort;
    private Vector3 m_vecHeadPos;
    private float Fomat;
    private float m_fHeight;
    private float m_fCurHp;
    private float m_fMaxHp;
    private bool m_bInit;
    private GameObject m_playerMagic;
    private bool m_bIsShow;              
    private float m_fGraduallyTime;
    private float m_fSpeed;
    private bool m_bBirthShowBar;         //出生血条显示.
    private float m_fBithShowTime;        //出生血条计时.
    private bool m_bIsSufferShowBar;      //受到攻击血条显示.
    private float m_fSufferShowTime;      //受到攻击血条计时.
    private GameObject m_fMainCamera;
    private float m_fDistanceCamera;
    private float m_fCurHpSpeed;
    /// <summary>
    /// Ratio (0 to 1) where the trailing center slider currently sits; it starts at full, so a
    /// first drain begins from a full bar.
    /// </summary>
    private float m_fPreHpValue = 1.0f;
    private bool m_bIsShowCenterground = false;  //中间灰色圆圈显示条件.
    private bool m_bIsFirstCollect = true;
    private bool m_bIsPlayPromptAni = false;
    private float m_fMoveSpeed = 1.0f;
    private float m_fShowTime;
    private bool m_bIsShowCharacterHp = true;
    private float m_fHpBarScale = 1.0f; //造型血条
    private string m_sHeroName = "";
    private string m_sBuildingType = "";
    public static float ms_fScaling = 4.0f;
    void Awake()
    {
        // The slider on this same object is the main HP bar, and most methods here dereference it,
        // so the component must be present.
        m_HpUISlider = GetComponent<UISlider>();

        // The numeric HP label is shown only while the battle manager's enemy-info flag is on;
        // SetHpValue fills it under the same flag.
        if (GameLogic.Scene.BattleScene.CSBattleMgr.ms_bShowEnemyInfo)
        {
            if (_labelText != null)
            {
                _labelText.gameObject.SetActive(true);
            }
        }
        else
        {
            if (_labelText != null)
            {
                _labelText.gameObject.SetActive(false);
            }
        }
    }
    // Use this for initialization
    void Start ()
    {
        m_transFortHP = transform;
        m_cameraMain = Camera.main;
        m_transCamera = Camera.main.transform;
        // Expects an object tagged GUICamera that carries a Camera component.
        m_GuiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();

        if (ms_transUIText == null)
        {
            ms_transUIText = SCR_Demo2SceneObj.f_instance._goUIText.transform;
        }

        m_transLabelParent = ms_transUIText;

        m_playerMagic = SCR_Demo2SceneObj.f_instance._goPlayerMagic;

        m_fMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // m_fSpeed is alpha per second: a configured fade time of 0.5 gives 2, so Gradually takes
        // the bar from 0 to 1 in 0.5 s.
        m_fGraduallyTime = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgFloatNum("血条渐隐渐现时间");
        m_fSpeed = 1.0f / m_fGraduallyTime;
        // This configured drain speed is only a default; every SetHpValue that finds the slider
        // replaces it with a speed fitted to the HP drop.
        m_fCurHpSpeed = GameLogic.Config.CSBattleValueCfg.GetData("扣血速度").f_fNum;
    }

    void Init()
    {
        // Deferred to the first Update so it uses whatever anchor SetFortHpPosInfo has stored by
        // then; with none stored, the bar sits at the origin.
        m_bInit = true;
        m_vecHeadPos = new Vector3(m_vecFort.x, m_fHeight, m_vecFort.z);
        m_transFortHP.position = m_vecHeadPos;
        m_transFortHP.rotation = m_transCamera.rotation;
        m_fDistanceCamera = Mathf.Abs(m_fMainCamera.transform.position.y - m_vecHeadPos.y);
        m_transFortHP.localScale = Vector3.one * ms_fScaling;
        // Fomat records the orthographic size for an orthographic camera, otherwise the camera's
        // height, once at Init.
        Fomat = m_cameraMain.orthographic ? m_cameraMain.orthographicSize : m_transCamera.position.y;
    }

    // Update is called once per frame
    void Update ()
    {
        if (!m_bInit)
        {
            Init();
        }
        // Copying the camera rotation every frame keeps the bar facing the camera like a
        // billboard.
        m_transFortHP.rotation = m_transCamera.rotation;
        // Gradually clears this flag once the bar has faded fully out, and from then on the bar
        // stops following the anchor until f_bIsShowCharacterHp is set again.
        if (m_bIsShowCharacterHp)
        {
            m_vecHeadPos = new Vector3(m_vecFort.x, m_fHeight, m_vecFort.z);
            m_transFortHP.position = m_vecHeadPos;
        }

        //Centerground 移动特效
        if (m_bIsShowCenterground)
        {
            // The trail moves only while visible, and m_fShowTime delays the drain by 0.2 s after
            // f_bIsShowCenterground switches it on.
            if (_goCenterSlider.alpha > 0)
            {
                float fPreValue = m_fPreHpValue;
                m_fShowTime += Time.deltaTime;
                if (m_fShowTime > 0.2f)
                {
                    // Example: center at 0.8, HP slider at 0.5, speed about 0.23 per second; at 60
                    // fps the center drops about 0.0038 per frame until a step would reach 0.5,
                    // then it snaps to 0.5 and the drain ends.
                    fPreValue -= m_fCurHpSpeed * Time.deltaTime;                    //降低血条
                    if (fPreValue > m_HpUISlider.value)
                    {
                        m_fPreHpValue = fPreValue;
                        _goCenterSlider.value = m_fPreHpValue;
                    }
                    else
                    {
                        m_fPreHpValue = m_HpUISlider.value;
                        _goCenterSlider.value = m_fPreHpValue;
                        m_bIsShowCenterground = false;
                    }
                }

            }
        }

        if (m_bIsSufferShowBar)                                            //受到伤害时显示血条.
        {
            m_bBirthShowBar = false;
            // The hold timer counts only once the bar is fully opaque, so the 1 s hold starts
            // after the fade-in completes.
            if (m_HpUISlider.alpha >= 1)
                m_fSufferShowTime += Time.deltaTime;
            // After the hold the bar fades out and the flag clears only when alpha reaches 0; the
            // timer is not reset here, and f_fSufferShowTime lets callers restart the hold.
            if (m_fSufferShowTime >= 1.0f)
            {
                Gradually(false);
                if (m_HpUISlider.alpha <= 0)
                {
                    m_bIsSufferShowBar = false;
                }
            }
            else
            {
                Gradually(true);
            }

        }
        else if (m_bBirthShowBar)                       //出生时显示血条.
        {
            // Same pattern as the hit display, with a 0.5 s hold instead of 1 s.
            if (m_HpUISlider.alpha >= 1)
                m_fBithShowTime += Time.deltaTime;
            if (m_fBithShowTime >= 0.5f)
            {
                Gradually(false);
                if (m_HpUISlider.alpha <= 0)
                {
                    m_bBirthShowBar = false;    //出生血条显示.
                }
            }
            else
            {
                Gradually(true);
            }
        }
    }

    /// <summary>
    /// The bar is placed exactly at fortPos, its y included, so the caller supplies the bar's own
    /// height.
    /// </summary>
    public void SetFortHpPosInfo(Vector3 fortPos)    
    {
        m_vecFort = fortPos;
        m_fHeight = fortPos.y;

    }
    
    /// <summary>
    /// Sets the main slider to fCurHP / fMaxHP, so fMaxHP must be nonzero. The trail is parked at
    /// the slider's previous value, or at the new ratio when bFirst is true, in which case nothing
    /// drains. The speed lets the gap close in 0.8 s plus the fade time: going from 0.8 to 0.5 with
    /// a 0.5 s fade gives 0.3 / 1.3 ≈ 0.23 per second. The drain waits until f_bIsShowCenterground
    /// is set true, because this method switches it off.
    /// </summary>
    public void SetHpValue(float fCurHP,float fMaxHP,bool bIsPlayer,bool bIsEnemyFort = false ,bool bFirst = false)
    {
        m_fCurHp = fCurHP;// f_fCurHp
        m_fMaxHp = fMaxHP;
        if (m_HpUISlider != null)
        {
            m_bIsShowCenterground = false;
            if (bFirst)
            {
                m_fPreHpValue = fCurHP / fMaxHP;
            }
            else
            {
                m_fPreHpValue = m_HpUISlider.value;
            }
            _goCenterSlider.value = m_fPreHpValue;
            m_HpUISlider.value = fCurHP / fMaxHP;
            m_fCurHpSpeed = (m_fPreHpValue - fCurHP / fMaxHP) / (0.8f + m_fGraduallyTime);
        }
        if (GameLogic.Scene.BattleScene.CSBattleMgr.ms_bShowEnemyInfo && _labelText != null)
        {
            _labelText.text = fCurHP + "/" + fMaxHP;
        }
        // For the building type matching this literal, falling below half HP pins the bar visible
        // and starts its looping warning animation.
        if (m_sBuildingType == "围墙" && m_HpUISlider.value < 0.5)
        {
            PlayHpBarAni();
        }
    }

    private void ShowCommunication()    //弹出空姐对话.
    {
        GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd("1_4作弊");
    }
    void DestroyStar()  //轰炸机星爆动画.
    {
        GameObject starbombprefab = GameLogic.Framework.I_Unity2Dll.CreateGameObject("StarCrack");
        starbombprefab.transform.localPosition = Vector3.zero;
        starbombprefab.transform.localScale = Vector3.one;
    }
    void OnDestroy()
    {

    }

    public static Camera f_GuiCamera
    {
        get { return m_GuiCamera; }
    }

    public float f_fCurHp
    {
        get { return m_fCurHp; }
    }

    public float f_fMaxHP
    {
        get { return m_fMaxHp; }
    }

    public bool f_bBirthShowBar
    {
        set
        {
            // The birth display is forced off while the battle manager's HP bar setting is "OFF";
            // the hit-display setter below applies the same gate.
            if (GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_sHPBarSetState != "OFF")
                m_bBirthShowBar = value;
            else
                m_bBirthShowBar = false;
        }
        get
        {
            return m_bBirthShowBar;
        }
    }

    public bool f_bIsShowCharacterHp
    {
        get { return m_bIsShowCharacterHp; }
        set { m_bIsShowCharacterHp = value; }
    }

    public bool f_bIsSufferShowBar
    {
        set
        {
            if (GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_sHPBarSetState != "OFF")
                m_bIsSufferShowBar = value;
            else
                m_bIsSufferShowBar = false;
        }
        get
        {
            return m_bIsSufferShowBar;
        }
    }

    public bool f_bIsShowCenterground
    {
        set
        {
            // Switching the trail on restarts its 0.2 s start delay; switching it off leaves the
            // timer as it is.
            m_bIsShowCenterground = value;
            if (m_bIsShowCenterground)
            {
                m_fShowTime = 0;
            }
        }
        get
        {
            return m_bIsShowCenterground;
        }
    }

    public float f_fSufferShowTime
    {
        set
        {
            m_fSufferShowTime = value;
        }
        get
        {
            return m_fSufferShowTime;
        }
    }

    public float f_fHpBarScale         //血条scale
    {
        set
        {
            m_fHpBarScale = value;
        }
        get
        {
            return m_fHpBarScale;
        }
    }
    public string f_sHeroName   //兵种名
    { 
        set 
        {
            m_sHeroName = value;
        }
        get
        {
            return m_sHeroName;
        }
    }

    public string f_sBuildingType
    {
        set
        {
            m_sBuildingType = value;
        }
        get
        {
            return m_sBuildingType;
        }
    }

    /// <summary>
    /// The label is created on the first call only, placed 1.2 right and 0.5 down from the head
    /// position at that moment; later calls just rewrite its text.
    /// </summary>
    public void SetCollectCount(int uPopulation)
    {
        if (m_playerPopulationLabel == null)
        {
            m_goPopulationLabel = GameLogic.Framework.I_Unity2Dll.CreateGameObject("Label");

            Transform tempTransForm = m_goPopulationLabel.transform;
            tempTransForm.parent = m_transLabelParent;
            tempTransForm.position = m_vecHeadPos + Vector3.right * 1.2f + Vector3.down * 0.5f;
            tempTransForm.rotation = m_transCamera.rotation;
            tempTransForm.localScale = Vector3.one * ms_fScaling;
            m_playerPopulationLabel = m_goPopulationLabel.GetComponent<UILabel>();
            m_playerPopulationLabel.color = Color.magenta;
        }
        m_playerPopulationLabel.text = "农民总数：" + uPopulation;
    }
    public void SetRecoverMP(bool bIsPlayer, int uPreSecondRecover, bool bIsGuide = false)
    {
        // In guide mode the first call pauses time, and m_bIsFirstCollect keeps any later call
        // from pausing again.
        if (bIsGuide)        //引导关下，第一次回魔暂停.
        {
            if (m_bIsFirstCollect)
            {
                m_bIsFirstCollect = false;
                GameLogic.Framework.I_Unity2Dll.TimePause();
            }
        }
    }

    void ShowRecoverFortMP(bool bIsPlayer, int uPreSecondRecover)
    {
        // The MP object is looked up or created only once; later calls only update its text, which
        // shows the rate per second, so 3 becomes "3/s".
        if (m_goMpSprite == null)
        {
            //创建三倍速底板
            if (!bIsPlayer)
            {
                m_goMpSprite = GameLogic.Framework.I_Unity2Dll.CreateGameObject("Label");

                Transform tempTransForm = m_goMpSprite.transform;
                tempTransForm.parent = m_transLabelParent;
                tempTransForm.position = m_vecHeadPos + Vector3.down * 1.5f;
                if (bIsPlayer)
                {
                    tempTransForm.position = m_vecHeadPos + Vector3.down * 1.5f + Vector3.left * 5.5f;
                }
                tempTransForm.rotation = m_transCamera.rotation;
                tempTransForm.localScale = Vector3.one * ms_fScaling * 2;
            }
            //创建三倍速Sprite
            else if (m_playerMagic!=null)
            {
                // Every child is checked, so with several named RecoverMpSpeed the last wins; with
                // none, the sprite stays null and the text update is skipped.
                foreach (Transform child in m_playerMagic.transform)
                {
                    if (child.name == "RecoverMpSpeed")
                    {
                        m_goMpSprite = child.gameObject;
                    }
                }
                if (m_goMpSprite)
                {
                    Color color;
                    color = m_goMpSprite.GetComponent<UILabel>().color;
                    color.a = 0;
                    m_goMpSprite.GetComponent<UILabel>().color = color;
                }
            }
            
            if (m_goMpSprite)
            {
                m_goMpSprite.GetComponent<UILabel>().color = Color.red;
            }
            
        }

        if (m_goMpSprite)
        {
            m_goMpSprite.GetComponent<UILabel>().text = uPreSecondRecover.ToString() + "/s";
        }
    }
    /// <summary>
    /// 显示扩散为透明
    /// </summary>
    /// <param name="bIsShow"></param>
    void MPLabelMoveAni(bool bIsShow)
    {
        // Expects m_goMpSprite to exist. Alpha moves by m_fMoveSpeed per second, so a full fade
        // takes 1 s at the default speed. The object is deactivated only on a call made after
        // alpha has already reached 0.
        Color color = m_goMpSprite.GetComponent<UILabel>().color;
        if (bIsShow)
        {
            m_goMpSprite.SetActive(true);
            if (color.a < 1)
            {
                color.a += m_fMoveSpeed * Time.deltaTime;
            }
        }
        else
        {
            if (color.a > 0)
            {
                color.a -= m_fMoveSpeed * Time.deltaTime;
            }
            else
            {
                m_goMpSprite.SetActive(false);
            }
        }
        m_goMpSprite.GetComponent<UILabel>().color = color;
    }
    void HideMPLabel()
    {
        m_goMPLabel.SetActive(false);
    }

    private void PlayHpBarAni()
    {
        // Both sliders are forced fully visible on every call, but the looping child animation
        // starts only the first time for this component.
        m_HpUISlider.alpha = 1.0f;
        _goCenterSlider.alpha = 1.0f;

        if (!m_bIsPlayPromptAni)
        {
            Animation animation = gameObject.GetComponentInChildren<Animation>();
            if (animation != null)
            {
                animation.wrapMode = WrapMode.Loop;
                animation.Play();
            }

            m_bIsPlayPromptAni = true;
        }
    }

    public void Gradually(bool bIsShow)
    {

        // For a named soldier whose configured type matches this literal, falling below half HP
        // pins the bar visible and the fade request is ignored.
        if (m_sHeroName != "")           //造型类兵种的血条显示
        {
            string strlook = GameLogic.Config.CSSoldierCfg.GetData(m_sHeroName).f_sSystemSoldierType;
            if (strlook == "系统兵种" && m_HpUISlider.value < 0.5)
            {
                PlayHpBarAni();
                return;
            }
        }

        // While the enemy-info flag is on, fade-out requests act as fade-in, so the bar stays
        // visible.
        if (bIsShow || GameLogic.Scene.BattleScene.CSBattleMgr.ms_bShowEnemyInfo)
        {
            if (m_HpUISlider.alpha < 1.0f)
            {
                m_HpUISlider.alpha = m_HpUISlider.alpha + m_fSpeed * Time.deltaTime;
                // The center slider copies the main slider's alpha so both fade together.
                _goCenterSlider.alpha = m_HpUISlider.alpha;
            }
        }
        else
        {
            if (m_HpUISlider.alpha > 0f)
            {
                m_HpUISlider.alpha = m_HpUISlider.alpha - m_fSpeed * Time.deltaTime;
                _goCenterSlider.alpha = m_HpUISlider.alpha;
            }
            if (m_HpUISlider.alpha <= 0)
            {
                // Clearing this stops Update from re-anchoring the bar each frame.
                f_bIsShowCharacterHp = false;
            }
        }
    }

    /// <summary>
    /// 销毁血条
    /// </summary>
    public void DestroyHpBar()
    {
        // Removes the MP and population label objects if they exist; the bar's own object is not
        // destroyed here.
        if (m_goMPLabel)
        {
            Destroy(m_goMPLabel);
        }
        if (m_playerPopulationLabel)
        {
            Destroy(m_goPopulationLabel);
        }
    }
}
