/*
 * Shows the auto-fight button, its disabled twin or neither, based on the unlock key, PVP refresh
 * mode and field index. It also runs a short pulse on the common auto-fight button. Awake keeps
 * the first instance as the static singleton, hides all four objects, clears
 * SCR_AutoFishFightBtn's shared highlight flag and subscribes to the show-button and enemy-refresh
 * events. Other scripts reach this object through f_instance and toggle auto-fight through
 * ChangeState.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene;
using GameLogic.InitData;
using GameLogic.SuperMan;
using GameLogic.Fight.Attacker;
using GameLogic.Framework;
using GameLogic.Common;

public class SCR_AutoFight : MonoBehaviour
{
    private static SCR_AutoFight ms_instance = null;

    public GameObject _goAutoFightBtn;
    public GameObject _goAutoFightDisabledBtn;
    public GameObject _goEnemyArmsWnd;

    public GameObject _goPVPStartBtn;
    public GameObject _goCommonAutoFightBtn;

    public static SCR_AutoFight f_instance
    {
        get { return ms_instance; }
    }

    private int m_uInvokeRepeat = 0;
    public int f_uInvokeRepeat
    {
        get { return m_uInvokeRepeat; }
        set { m_uInvokeRepeat = value; }
    }

    private void Awake()
    {
        // Later instances do not replace the singleton, but they still run the rest of Awake and
        // subscribe.
        if (ms_instance == null)
        {
            ms_instance = this;
        }
        _goEnemyArmsWnd.SetActive(false);
        _goAutoFightBtn.SetActive(false);
        _goPVPStartBtn.SetActive(false);
        _goAutoFightDisabledBtn.SetActive(false);
        SCR_AutoFishFightBtn.f_bAutoFightState = false;

        SCR_Dll2Unity.ShowAutoFightBtnEvent += ShowAutoFightBtn;
        SCR_Dll2Unity.EnemyAutoRefreshSolidersEvent += ShowEnemyAutoRefreshSoliders;
    }

    void Start()
    {
        UIEventListener.Get(_goAutoFightDisabledBtn).onClick = ClickDisabled;
    }

    private void ShowAutoFightBtn()
    {
        string sCurFieldID = GameLogic.Scene.CSSceneMgr.f_sCurFieldId;
        // The field index is stored as a string, and float.Parse throws if it is not numeric.
        float fBGIndex = float.Parse(GameLogic.Config.CSBattlefieldSceneCfg.GetData(sCurFieldID).f_sFieldIndex);
        float fAutoNotingBGIndex = GameLogic.Config.CSBattleValueCfg.GetData("自动战斗未开启时初始显示关卡对应ID").f_fNum;

        // Auto-fight counts as locked without the unlock key, or in PVP refresh mode. In that case
        // the disabled button appears only from the configured field index upward, and below it
        // both buttons stay hidden.
        if (!GameLogic.Scene.SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("开启自动战斗") || GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle)
        {
            if (fBGIndex >= fAutoNotingBGIndex)
            {
                _goAutoFightDisabledBtn.SetActive(true);
                _goAutoFightBtn.SetActive(false);
            }
            else
            {
                _goAutoFightDisabledBtn.SetActive(false);
                _goAutoFightBtn.SetActive(false);
            }
        }
        else
        {
            _goAutoFightDisabledBtn.SetActive(false);
            _goAutoFightBtn.SetActive(true);
        }

        // A saved active auto-fight state overrides the choice above and shows the live button.
        if (CSAutoFightData.m_bAutoFight)
        {
            _goAutoFightBtn.SetActive(true);
            _goAutoFightDisabledBtn.SetActive(false);
        }
    }

    /// <summary>
    /// ChangeScale and ChangeAutoFightState call each other through Invoke, enlarging the button
    /// for 0.30 s and then resting 0.15 s. Starting from 0, the counter reaches 4 on the fourth
    /// call, so three pulses play. The counter is not reset here, so callers set f_uInvokeRepeat to
    /// replay the pulse.
    /// </summary>
    public void ChangeScale()
    {
        m_uInvokeRepeat++;
        if(m_uInvokeRepeat >= 4)
        {
            CancelInvoke("ChangeAutoFightState");
            return;
        }
        // If the button is inactive, nothing is scheduled and the pulse chain stops.
        if (_goAutoFightBtn.activeSelf)
        {
            _goCommonAutoFightBtn.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Invoke("ChangeAutoFightState", 0.30f);
        }
    }

    private void ChangeAutoFightState()
    {
        _goCommonAutoFightBtn.transform.localScale = new Vector3(1f, 1f, 1f);
        Invoke("ChangeScale", 0.15f);
    }

    public void ChangeState()
    {
        SCR_AutoFishFightBtn.f_instance.OnClickChangeBtnState();
    }

    private void ClickDisabled(GameObject go)
    {
        // When the key is owned but PVP refresh mode is on, the click is ignored. Otherwise it
        // shows static text 10019 as a wave label.
        if (GameLogic.Scene.SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("开启自动战斗") && GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle) 
        {
            return;
        }
        string text = GameLogic.Config.ExposeToUnity.I_StaticTextCfg.GetStaticText(10019);
        CSShowWaveLabel.ShowWaveLabel(text, new Vector3(-360, 0, 0), false, 1);
    }

    private void ShowEnemyAutoRefreshSoliders()
    {
        // Unity's object test also treats a destroyed window as false.
        if (_goEnemyArmsWnd)
        {
            _goEnemyArmsWnd.SetActive(true);
        }
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.ShowAutoFightBtnEvent -= ShowAutoFightBtn;
        SCR_Dll2Unity.EnemyAutoRefreshSolidersEvent -= ShowEnemyAutoRefreshSoliders;
    }
}
