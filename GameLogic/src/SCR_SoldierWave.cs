/*
 * A next-wave countdown widget. Start hides the widget and subscribes to the SCR_Dll2Unity wave
 * events, and OnDestroy unsubscribes. A wave event stores the wave index and duration, refills the
 * bar, shows the widget and starts the countdown. Update then drains the bar over that duration.
 * Clicking the button asks for the next wave right away and hides the widget; a hide event for the
 * current wave also hides it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic;
using GameLogic.Framework;

public class SCR_SoldierWave : MonoBehaviour
{

    public GameObject _ClockBtn;
    public UISprite _TimeBar;
    public GameObject _Clock;
    public GameObject _NextWaveBtn;

    private float m_fPassTime;
    private float m_fShowBtnTime;
    private int m_uCurWaveIndex = 0;
    private bool m_bCountDown = false;
	// Use this for initialization
	void Start ()
    {
        m_bCountDown = false;
        _ClockBtn.SetActive(false);
        // The widget starts hidden; the handlers subscribed below show it again when a wave
        // arrives.
        gameObject.SetActive(false);
        UIEventListener.Get(_NextWaveBtn).onClick = OnClickNextBtn;

        SCR_Dll2Unity.CreateNextWaveSoldiersEvent += NextWaveSoldiers;
        SCR_Dll2Unity.CreateHideNextWaveBtnEvent += HideNextWaveBtn;
	}

    private void NextWaveSoldiers(int uWaveIndex, float fShowBtnTime, Dictionary<string, int> dictSolider)
    {
        m_uCurWaveIndex = uWaveIndex;
        m_fShowBtnTime = fShowBtnTime;
        _TimeBar.fillAmount = 1;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        _NextWaveBtn.SetActive(true);
        m_bCountDown = true;
        m_fPassTime = 0;
    }

    /// <summary>
    /// 隐藏下一波按钮
    /// </summary>
    /// <param name="uWaveIndex"></param>
	private void HideNextWaveBtn(int uWaveIndex)
	{
		// Ignores hide requests for any wave other than the one shown.
		if(uWaveIndex != m_uCurWaveIndex)
			return;
        gameObject.SetActive(false);
        _ClockBtn.SetActive(false);
	}

    /// <summary>
    /// 点击下一波按钮，刷兵
    /// </summary>
    /// <param name="go"></param>
    private void OnClickNextBtn(GameObject go)
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");
        // Sends the stored wave index, so the request refers to the wave that showed the button.
        GameLogic.Framework.I_Unity2Dll.RefreshNextWave(m_uCurWaveIndex);
        gameObject.SetActive(false);
        _ClockBtn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bCountDown == false)
        {
            return;
        }
        m_fPassTime += Time.deltaTime;
        // The bar drains at 1/m_fShowBtnTime per second, so a 5-second duration drains 0.2 per
        // second and empties after about 5 seconds.
        _TimeBar.fillAmount -= (1 / m_fShowBtnTime)*Time.deltaTime;
        _NextWaveBtn.SetActive(true);
        // Clamps the bar at zero and stops the countdown; the button stays visible after the bar
        // empties.
        if (_TimeBar.fillAmount <= 0f)
        {
            _TimeBar.fillAmount = 0f;
            m_bCountDown = false;
        }
	}

    void OnDestroy()
    {
        // Unsubscribing stops the events from calling into a destroyed object.
        SCR_Dll2Unity.CreateNextWaveSoldiersEvent -= NextWaveSoldiers;
        SCR_Dll2Unity.CreateHideNextWaveBtnEvent -= HideNextWaveBtn;
    }
}
