/*
 * Drives the auto-fight toggle button and a slide-out panel that holds a vertical fort-level
 * slider. Awake sets the singleton, and Start resets the static flags, wires the click,
 * reset-button and drag handlers, and subscribes to the death event, which blocks further
 * toggling. OnClickChangeBtnState flips auto-fight across the superman, CSAutoFightData, the DLL
 * and the label, then saves the setting. AutofightResetScene sets one of two flags, and
 * FixedUpdate reads them to slide the panel 20 units per step up or down. Slider drags change a
 * build count in steps of one eighth of a level, and f_fFortTechLevel maps the level to a config
 * value.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene;
using GameLogic.InitData;
using GameLogic.SuperMan;
using GameLogic.Fight.Attacker;
using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.Config;
using GameEngine.Tick;

public class SCR_AutoFishFightBtn : MonoBehaviour
{
    private static SCR_AutoFishFightBtn ms_instance = null;

    public SCR_AutoFight _scrAutoBtn = null;                                // 用于改变自动战斗时，按钮的缩放

    public GameObject _goAutoFightLabel;                                    // 自动战斗的文本
    public GameObject _goAutofightResetScene;                               // 自动战斗改变色阶按钮
    public GameObject _goAutofightResetBtn;                                 // 自动战斗收回按钮
    public GameObject _goFisheyeBtn;                                        // 鱼眼按钮
    public GameObject _goAutoFightBackGround;                               // 背景
    public UILabel _goFisheyeLable;                                         // 等级框的Text
    public GameObject _goDragText;                                          // 滑块下面的白字

    /// <summary>
    /// StopRest is the only code here that clears this tick.
    /// </summary>
    private static CSTick m_tick = null;

    private UILabel m_lableAutoFight;                                       // 自动战斗的文本

    /// <summary>
    /// True while the panel is down, meaning the next reset-button click raises it.
    /// </summary>
    private bool m_bResetbool = true;                                       
    private static bool m_bAutoFightState = false;                          // 控制自动战斗高亮状态
    private bool m_bAutofightReset = false;                                 // 用于自动战斗色阶按钮（就是缩回色阶按钮）
    private bool m_bAutofight = false;                                      // 用于自动战斗色阶按钮（增加色阶按钮）
    private bool m_bFisheyeDrag = false;                                    // 用于鱼竿拖动
    private bool m_bNormalAutoFight = false;                                // 控制正常的自动战斗状态
    private float m_fFishMoveSpeed = 20f;                                   // 鱼竿移动速度
    private float m_fFishFinalPosY = -140f;                                 // 调整鱼竿
    private float m_fFishbackground = -146f;                                // 调整背景
    private float m_fGragText = 40f;                                        // 调整 拖动文字
    /// <summary>
    /// Slider position counted in steps, with 8 steps per level.
    /// </summary>
    private float m_fBuildCount = 48f;
    private float m_fBuildlevel = 7f;
    private float m_fMaxBuildCount = 48f;
    private float m_fMaxBuildlevel = 7f;
    private float m_fAllLevelDis = 100f;                                                //滑块移动总距离
    /// <summary>
    /// Slider distance per step, recomputed in InitFishFortLevel.
    /// </summary>
    private float m_fPreLevelDis = 14.285714f;


    /// <summary>
    /// OnDie clears this, and OnClickChangeBtnState checks it.
    /// </summary>
    public static bool ms_bCanAutoFight;                                                        // 能否自动战斗

    public static bool f_bAutoFightState                                    // 自动战斗状态
    {
        get { return m_bAutoFightState; }
        set { m_bAutoFightState = value; }
    }

    public float f_fFortTechLevel
    {
        get
        {
            // Level 1 reads index 0, so a level outside 1..list count throws.
            int num = (int)(m_fBuildlevel - 1);
            return CSFortLevelCfg.f_lstAllFortLevel[num];
        }
    }

    public static SCR_AutoFishFightBtn f_instance
    {
        get { return ms_instance; }
    }

    public bool f_bAutofightReset
    {
        get { return m_bAutofightReset; }
        set { m_bAutofightReset = value; }
    }

    public bool f_bAutofight
    {
        get { return m_bAutofight; }
        set { m_bAutofight = value; }
    }

    public bool f_bNormalAutoFight
    {
        get { return m_bNormalAutoFight; }
    }



    void Awake()
    {
        ms_instance = this;
    }

    void Start()
    {
        ms_bCanAutoFight = true;
        // Static flags are reset each time this object starts.
        m_bAutoFightState = false;
        m_bNormalAutoFight = false;
        m_lableAutoFight = _goAutoFightLabel.GetComponent<UILabel>();
        _goAutofightResetBtn.SetActive(true);
        _goAutofightResetScene.SetActive(false);
        _goAutoFightBackGround.SetActive(false);
        _goDragText.SetActive(false);

        InitFishFortLevel();
        _goFisheyeLable.text = f_fFortTechLevel.ToString();


        UIEventListener.Get(gameObject).onClick = OnClickChangeBtnState;
        UIEventListener.Get(_goAutofightResetBtn).onClick = AutofightResetScene;
        UIEventListener.Get(_goFisheyeBtn).onDrag = onDragFisheye;

        SCR_Dll2Unity.OnDieEvent += OnDie;//战斗结束禁用自动战斗
    }

    void OnDie()
    {
        ms_bCanAutoFight = false;
    }

    void FixedUpdate()
    {
        // Positions come from values taken before the increment. Rising from -140 by 20 per step,
        // the panel reaches 140 after 14 steps, and the background (-146 to 146) after 15, when
        // time scale is set to 0. The flag stays set, so later steps keep writing the clamped
        // positions.
        if (m_bAutofightReset)//缩回色阶按钮
        {
            float __temppos = m_fFishFinalPosY;
            float __temp1 = m_fFishbackground;
            float __temp2 = m_fGragText;
            _goDragText.SetActive(true);

            _goAutofightResetScene.transform.localPosition = new Vector3(660f,__temppos, 0f);
            _goAutoFightBackGround.transform.localPosition = new Vector3(640f,__temp1,0f);                              // 调整背景
            _goDragText.transform.localPosition = new Vector3(622f,__temp2,0f);                                         // 拖动文本

            m_fFishFinalPosY += m_fFishMoveSpeed;
            m_fFishbackground += m_fFishMoveSpeed;
            m_fGragText += m_fFishMoveSpeed;

            if (m_fFishFinalPosY >= 140f)
            {
                _goAutofightResetScene.transform.localPosition = new Vector3(660f,140f,0f);
                m_fFishFinalPosY = 140f;
                m_bResetbool = false;
                m_fGragText = 320f;
            }

            if (m_fFishbackground >= 146f)
            {
                _goAutoFightBackGround.transform.localPosition = new Vector3(640f,146f,0f);
                m_fFishbackground = 146f;
                SCR_GameMain.SetTimeScale(0);
            }

        }

        // The reverse slide lowers the panel to -140 and the background to -167, and hides the
        // drag text once it is back at 40.
        if (m_bAutofight)//增添色阶按钮
        {
            float __temppos = m_fFishFinalPosY;
            float __temp1 = m_fFishbackground;
            float __temp2 = m_fGragText;

            _goAutofightResetScene.transform.localPosition = new Vector3(660f,__temppos,0f);
            _goAutoFightBackGround.transform.localPosition = new Vector3(640f,__temp1,0f);                                  // 调整背景
            _goDragText.transform.localPosition = new Vector3(622f,__temp2,0f);                                             // 拖动文本

            m_fFishbackground -= m_fFishMoveSpeed;
            m_fFishFinalPosY -= m_fFishMoveSpeed;
            m_fGragText -= m_fFishMoveSpeed;

            if (m_fFishFinalPosY <= -140f)
            {
                _goAutofightResetScene.transform.localPosition = new Vector3(660f,-140f,0f);
                m_fFishFinalPosY = -140f;
                m_fGragText = 40f;
                m_bResetbool = true;
            }

            if (m_fFishbackground <= -167f)
            {
                _goAutoFightBackGround.transform.localPosition = new Vector3(640f,-167f,0f);
                m_fFishbackground = -167f;
            }

            if (m_fGragText <= 40f)
            {
                _goDragText.SetActive(false);
            }
        }
    }

    public void OnClickChangeBtnState(GameObject go = null)
    {
        // Toggling stops working once the death event has fired.
        if (!ms_bCanAutoFight) return;

        // Turning auto-fight off disables the superman entrance, restores the normal sprite and
        // label, clears the shared flag, tells the DLL and hides the panel.
        if (m_bAutoFightState)
        {
            m_bNormalAutoFight = false;
            CSBaseAttacker superMan = GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
            if (superMan != null && !superMan.f_bIsDie)
            {
                GameLogic.SuperMan.CSSuperMan.ms_Instance.ChangeSuperState(false);      // 禁用掉超人出场
            }
            m_bAutoFightState = false;
            // A click passes the clicked object, while code such as SCR_AutoFight.ChangeState
            // passes none, so the sprite of this object is used instead.
            if (go != null)
            {
                UISprite sprite = go.GetComponent<UISprite>();
                sprite.spriteName = "自动战斗_正常";
            }
            if (go == null)
            {
                UISprite sprite = gameObject.GetComponent<UISprite>();
                sprite.spriteName = "自动战斗_正常";
            }
            CSAutoFightData.m_bAutoFight = false;      // 改变自动战斗状态（数据结构）
         
            I_Unity2Dll.ChangeAutoFightState(false);
            m_lableAutoFight.text = GameLogic.Config.ExposeToUnity.I_StaticTextCfg.GetStaticText(10006);         // 改变自动战斗显示状态
            
            _goAutoFightBackGround.SetActive(false);
            _goAutofightResetScene.SetActive(false);
            _goDragText.SetActive(false);

            // If the panel was raised or rising, the flags are switched so FixedUpdate slides it
            // back down.
            if (m_bAutofightReset)//缩小色阶按钮
            {
                m_bResetbool = true;
                m_bAutofightReset = false;
                m_bAutofight = true;
            }

            BattleBegin();
        }
        else
        {
            m_bNormalAutoFight = true;
            CSBaseAttacker superMan = GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
            if (superMan != null && !superMan.f_bIsDie)
            {
                GameLogic.SuperMan.CSSuperMan.ms_Instance.ChangeSuperState(true);      // 开启超人出场
            }
            m_bAutoFightState = true;
            if (go != null)
            {
                UISprite sprite = go.GetComponent<UISprite>();
                sprite.spriteName = "托管_正常";
            }
            if (go == null)
            {
                UISprite sprite = gameObject.GetComponent<UISprite>();
                sprite.spriteName = "托管_正常";
            }
            CSAutoFightData.m_bAutoFight = true;      // 改变自动战斗状态

            I_Unity2Dll.ChangeAutoFightState(true);
            m_lableAutoFight.text = GameLogic.Config.ExposeToUnity.I_StaticTextCfg.GetStaticText(10004);         // 改变自动战斗显示状态

        }
        // Saved after either branch, so the stored flag matches the new state.
        CSAutoFightData.SaveAutoFightSetData();
    }

    void AutofightResetScene(GameObject go = null)
    {
        _goAutoFightBackGround.SetActive(true);
        _goAutofightResetScene.SetActive(true);
        if (CSBubble.g_goBubble != null)
        {
            CSBubble.DestoryBubble();
        }

        // When the panel is down it starts rising, and otherwise it starts lowering. Both paths
        // set time scale 1 and run one FixedUpdate step at once, and the pause happens when the
        // background reaches the top.
        if (m_bResetbool)
        {
            BattleBreak();
            m_bAutofightReset = true;
            m_bAutofight = false;
        }
        if (!m_bResetbool)
        {
            m_bAutofightReset = false;
            m_bAutofight = true;
            BattleBegin();
        }
        _goDragText.SetActive(true);
    }

    void BattleBreak()
    {
        SCR_GameMain.SetTimeScale(1);
        FixedUpdate();
    }

    void BattleBegin()
    {
        SCR_GameMain.SetTimeScale(1);
        FixedUpdate();
    }

    static void StopRest()
    {
        if (null != m_tick)
        {
            // Unregisters the tick from the battle manager before dropping the reference.
            GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;
        }
    }

    // 初始化滑块（当前星球等级 和 滑块装填设定）
    private void InitFishFortLevel()
    {
        // For example, 8 config levels give a maximum count of 56. Level 2 gives count 8, a step
        // of 100/56, about 1.786, and a slider y of -50 + 8*1.786, about -35.7. The slider runs
        // from -50 at count 0 to +50 at the maximum count.
        m_fMaxBuildlevel = CSFortLevelCfg.f_lstAllFortLevel.Count;          // 获取所有性球等级
        m_fMaxBuildCount = (m_fMaxBuildlevel - 1f) * 8f;                    // 获取最大索引次数
        m_fBuildlevel = 2f;                                                 // 初始化滑块
        m_fBuildCount = (m_fBuildlevel - 1f) * 8f;                          
        m_fPreLevelDis = m_fAllLevelDis / m_fMaxBuildCount;                 // 初始化每次索引的位移
        _goFisheyeBtn.transform.localPosition = Vector3.up * (-50 + m_fPreLevelDis * m_fBuildCount);      // 调整滑块位置到指定地点
        _goFisheyeLable.text = f_fFortTechLevel.ToString();
    }

    /// <summary>
    /// 鱼竿拖动事件
    /// </summary>
    /// <param name="obj">滑块</param>
    private void onDragFisheye(GameObject obj, Vector2 delta)
    {
        float _moveValue = Mathf.Abs(delta.y);
        // Each 6 units of vertical drag is one count step.
        for (int i = 0; i < _moveValue; i += 6)
        {
            // The level is floor(count/8 + 1), so count 15 gives 2 and count 16 gives 3. Rising
            // stops when the level reaches the maximum, at the maximum count. Falling from count 8
            // stops at count 7, where the level becomes 1.
            if (delta.y > 0 && m_fBuildlevel < m_fMaxBuildlevel)
            {
                // The flag is set here to match the guard in AddAutoUpgradeFortLevel and
                // DelAutoUpgradeFortLevel, so each step passes its check.
                m_bFisheyeDrag = false;
                AddAutoUpgradeFortLevel();
            }
            else if (delta.y < 0 && m_fBuildlevel > 1)
            {
                m_bFisheyeDrag = true;
                DelAutoUpgradeFortLevel(true);

            }
        }
    }

    private void AddAutoUpgradeFortLevel()
    {
        if (!m_bFisheyeDrag)
        {
            m_fBuildCount++;
            _goFisheyeBtn.transform.localPosition += Vector3.up * m_fPreLevelDis;
            m_fBuildlevel = Mathf.Floor(m_fBuildCount / 8f + 1f);
            _goFisheyeLable.text = f_fFortTechLevel.ToString();
        }
    }

    private void DelAutoUpgradeFortLevel(bool bDelLoop)
    {
        if (m_bFisheyeDrag)
        {
            m_fBuildCount--;
            _goFisheyeBtn.transform.localPosition -= Vector3.up * m_fPreLevelDis;
            m_fBuildlevel = Mathf.Floor(m_fBuildCount / 8f + 1f);
            _goFisheyeLable.text = f_fFortTechLevel.ToString();
        }
    }

    void OnDestroy()
    {
        // Detaches the death handler that Start attached.
        SCR_Dll2Unity.OnDieEvent -= OnDie;
    }
}
