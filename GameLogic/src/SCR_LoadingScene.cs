/*
 * Runs a loading screen whose progress follows a clock rather than the loading work. OnStart shows
 * a random tip and resets the slider. After a random delay, it starts a coroutine that calls
 * DoLoading. Update counts down the configured duration and maps it onto the slider up to 99%.
 * When time runs out it calls FinishShowLoading(false) once, then calls FinishShowLoading(true)
 * every frame after a three-second real-time hold, until the component is disabled.
 */
using UnityEngine;
using System.Collections;
using GameLogic.Framework;
using System.Net.NetworkInformation;
using GameLogic.Config;

public class SCR_LoadingScene : MonoBehaviour 
{
	private static SCR_LoadingScene ms_instance = null;
    public float m_ProgressHeadOffset = 0f;
    public GameObject _ProgressHead = null;
    public UISprite _Foreground = null;
    public UISlider _SliderProcess = null;
    public UILabel _TextLabel = null;
    public UILabel _TitleLabel = null;
    public UILabel _DesLabel = null;
	public UILabel _goRandomMsgLabel = null;
	
	float m_fTotalShowTime = 0.0f;
	/// <summary>
	/// Real-time seconds held at 99% before FinishShowLoading(true) is sent.
	/// </summary>
	float m_fFinishShowTime = 3.0f;
	float m_fCurShowTime = 0.0f;
	float m_fLastTime = 0.0f;
	bool m_bStartLoading = false;
	bool m_bFisishing = false;
	float m_fFinishTime = 0.0f;

    void Awake()
    {
        ms_instance = this;
		m_bFisishing = false;
		m_fFinishShowTime = 3.0f;
		// Update divides by this value, so the configured length must be positive.
		m_fTotalShowTime = CSMainLineValueCfg.GetData("loading时间长度").f_fNum;
    }

    void Start()
    {
        _SliderProcess.value = 0.0f;

        if (_ProgressHead != null)
        {
			int width = _Foreground.width;
			float fval = _SliderProcess.value;
			// The head sits at the slider's left edge plus the offset plus the filled share of the
			// width. For width 400, value 0.5 and offset 0, x = -200 + 200 = 0. width/2 is integer
			// division.
			float x = - width/2 + m_ProgressHeadOffset + width * fval;
			float y = _ProgressHead.transform.localPosition.y;

            _ProgressHead.transform.localPosition =  new Vector3(x, y);
        }
		_TextLabel.text = "0";
    }

    private string RandomMsg()
    {
        string str = "";
        int nCount = CSLoadingMsgCfg.GetMsgCount();
        // Unity's int Range excludes its maximum, so this picks a message id from 1 to nCount.
        int num = Random.Range(1, nCount + 1);
        str = CSLoadingMsgCfg.GetData(num).f_sContent;

        return str;
    }

	public void OnStart()
    {
        _goRandomMsgLabel.text = RandomMsg();

		_SliderProcess.value = 0.0f;
		if(_ProgressHead != null)
        {
			int width = _Foreground.width;
			float fval = _SliderProcess.value;
			float x = - width/2 + m_ProgressHeadOffset + width * fval;
			float y = _ProgressHead.transform.localPosition.y;
			_ProgressHead.transform.localPosition = new Vector3(x, y);
		}
		_TextLabel.text = "0";
		m_fCurShowTime = m_fTotalShowTime;
		m_bFisishing = false;
		m_bStartLoading = true;
		m_fLastTime = Time.time;
        // For a 7-second duration, DoLoading starts between 1 and 1.75 seconds after OnStart.
        float time = Random.Range(m_fCurShowTime / 7, m_fCurShowTime / 4);
        Invoke("StartLoad", time);		
    }

    void StartLoad()
    {
        StartCoroutine(loading());
    }

    void Update()
    {
		if(m_bStartLoading == false)
			return;
		if(m_bFisishing == true)
        {
			// The hold is measured in real time, so it is unaffected by Time.timeScale, while the
			// countdown uses scaled Time.time.
			if(Time.realtimeSinceStartup - m_fFinishTime >= m_fFinishShowTime)
            {
                I_Unity2Dll.FinishShowLoading(true);
			}
			return;
		}
		
		m_fCurShowTime -= (Time.time - m_fLastTime);
		m_fLastTime = Time.time;
		if(m_fCurShowTime > 0)
        {
			// With 10 seconds total and 4 left, the value is 0.99 × 0.6 = 0.594 and the label
			// reads 59.
			_SliderProcess.value = 0.99f * (1.0f - m_fCurShowTime / m_fTotalShowTime);
			_TextLabel.text = ((int)(_SliderProcess.value * 100)).ToString();

        }
        else
        {
			_SliderProcess.value = 0.99f;
			_TextLabel.text = "99";
			m_bFisishing = true;
			m_fFinishTime = Time.realtimeSinceStartup;

            // Sent once, because m_bFisishing sends every later frame into the branch above.
            I_Unity2Dll.FinishShowLoading(false);
		}

        SetProgressHeadPos();
    }

    void OnDisable()
    {
        // Update stops while this is false, and only OnStart sets it again.
        m_bStartLoading = false;
    }
    void SetProgressHeadPos()
    {
        if (_ProgressHead != null)
        {
            int width = _Foreground.width;
            float fval = _SliderProcess.value;
            float x = -width / 2 + m_ProgressHeadOffset + width * fval;
            float y = _ProgressHead.transform.localPosition.y;
            _ProgressHead.transform.localPosition = new Vector3(x, y);
        }
    }

    public void InitLoadingMsg(string sBgName, string sTitle, string sDes)
    {
        _TitleLabel.text = sTitle;
        _DesLabel.text = sDes;
    }

    IEnumerator loading()
    {
        I_Unity2Dll.DoLoading();

        yield return null;

    }

    public static SCR_LoadingScene f_instance
    {
        get { return ms_instance; }
    }
}
