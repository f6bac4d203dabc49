/*
 * Shows one slave in the slave row, with a countdown until its resources can be collected.
 * SCR_SnatchMgr.ShowSlave calls Init with the remaining seconds. A negative time shows the award
 * at once. Otherwise CountDown updates the time label every m_uDeltaTime seconds until the time
 * drops below zero, and then the award appears. Clicking the icon shows a random line from
 * m_arrOath for one second, and clicking the award sends ReceiveRobotAward with the slave ID.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Snatch;
using GameLogic.Rpc;

public class SCR_SnatchSlave : MonoBehaviour
{
    public GameObject       _goChild;
	public GameObject		_goIcon;			//奴隶图标
	public GameObject		_goOath;			//奴隶说的话
	public GameObject		_goAward;			//物资奖励
	public UILabel			_labelTime;			//奴隶等待的时间
	public UILabel			_labelResCount;		//奴隶现在的物资

	private UILabel			m_labelSlaveOath;	//奴隶现在说的话


	private string[]		m_arrOath =
	{
		"工作~工作~",
		"采树叶和采茶叶好像差不多",
		"士兵为什么用这个就可以升级技能？",
		"已经很努力啦，没有加班费吗~",
	};

	private Animation		m_aniIcon;

	/// <summary>
	/// Countdown step in seconds; it is also the delay and interval for the CountDown repeat.
	/// </summary>
	private int             m_uDeltaTime = 30;                         //每次刷新的时间
	private float			m_uAllSnatchTime;			//奴隶可以收割的物资总时间
	private string			m_sSelfID;					//自身的ID
	private int				m_uResCount;
	private int				m_uTime;					//奴隶还需要多长时间


	void Awake()
	{
		_goOath.SetActive (false);
		m_labelSlaveOath	= _goOath.GetComponent<UILabel>();
		m_aniIcon			= _goIcon.GetComponent<Animation>();
		// Config hours converted to seconds, so 2 hours gives 7200; remaining times above this
		// show 排队中...
		m_uAllSnatchTime	= CSActivitiesValueCfg.GetData ("奴隶时间").f_fNum * 60 * 60;
	}
	
	void Start()
	{
		UIEventListener.Get (_goIcon).onClick	= DoOath;
		UIEventListener.Get (_goAward).onClick	= DoAward;
	}

	/// <summary>
	/// 初始化.
	/// </summary>
	/// <param name="uTime">还有多长时间可以收割物资.</param>
	public void Init(string sIcon, int uTime, int uResCount, string sSelfID)
	{
		m_sSelfID			= sSelfID;
        m_uResCount			= uResCount;
		m_uTime				= uTime;

        if (uTime < 0)        //物资收获已完成
        {
            _goChild.SetActive(false);
			_goAward.SetActive(true);
			_labelResCount.text	= uResCount.ToString();
		}
		else
		{
			_goChild.SetActive(true);
			_goAward.SetActive(false);
			_goIcon.GetComponent<UISprite>().spriteName	= sIcon;
			_labelTime.text 			= RetSlaveTimeLabel();
			InvokeRepeating("CountDown", m_uDeltaTime, m_uDeltaTime);
            //新掠夺到的敌人
            if (CSSnatch.ms_sPreEnemyID == sSelfID)
            {
                m_aniIcon["Birth"].time = 0f;
                m_aniIcon["Birth"].speed = 0.3f;
				m_aniIcon.Play("Birth");
                CSSnatch.ms_sPreEnemyID = "";
				SCR_SnatchMgr.f_instance.ShowSalveRulePanel(sSelfID, uResCount, true);	//掠夺成功后的逻辑
            }
		}
	}

	/// <summary>
	/// 返回物资领取的时间.
	/// </summary>
	/// <returns>The slave time label.</returns>
	private string RetSlaveTimeLabel()
	{
		string sTime = "排队中..";

		if(m_uTime < 0)
		{
			sTime = "可领取";
		}
		else if(m_uTime <= m_uAllSnatchTime)
		{
			int iHour = m_uTime / 3600;
            int iMin = Mathf.CeilToInt((m_uTime % 3600) / 60f);
            if (iMin == 60)
            {
                iHour++;
                sTime = iHour + "小时\n后可领取";
            }
            else
            {
                if (iHour == 0)
                {
                    sTime = iMin + "分\n后可领取";
                }
                else
                {
                    sTime = iHour + "小时" + iMin + "分\n后可领取";
                }
            }
		}

        return sTime;
	}

    /// <summary>
    /// 倒计时
    /// </summary>
	private void CountDown()
	{
        // With the 30 s step, 45 s left becomes 15 and then -15, and that second tick switches the
        // slave to the award view.
        m_uTime -= m_uDeltaTime;
        if (m_uTime < 0)
        {
            CancelInvoke("CountDown");
            _labelTime.text = "可领取";
            _goChild.SetActive(false);
            _goAward.SetActive(true);
            _labelResCount.text	= m_uResCount.ToString();
        }
        else
        {
            _labelTime.text = RetSlaveTimeLabel();
        }
	}

	/// <summary>
	/// 点击领取奴隶的物资.
	/// </summary>
	/// <param name="go">Go.</param>
	private void DoAward(GameObject go)
	{
		CSGac2GasShellCall.ReceiveRobotAward(m_sSelfID);
	}

	/// <summary>
	/// 奴隶随机开口说话.
	/// </summary>
	/// <param name="go">Go.</param>
	private void DoOath(GameObject go)
	{
		CSAudioMgr.PlaySound("点击界面正确响应");

		// Cancelling first restarts the hide timer, so the text stays up a full second after the
		// last click.
		CancelInvoke("HideOath");
		_goOath.SetActive(true);
		m_labelSlaveOath.text	= m_arrOath[Random.Range(0, m_arrOath.Length)];

		Invoke("HideOath", 1f);
	}

	private void HideOath()
	{
		_goOath.SetActive(false);
	}

    void OnDestroy()
    {
        // Stops the CountDown and HideOath invokes when the slave object is destroyed.
        CancelInvoke();
    }
}
