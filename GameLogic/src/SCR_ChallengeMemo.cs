/*
 * Shows one day's challenge card: Init looks up the challenge config, picks sprites and a goal by
 * stage, fills the labels and decides whether the claim button appears. With bChallengeTip set,
 * the card works as a pop-up tip instead. It slides in with its TweenPosition and closes itself
 * after a delay. In that mode both the card and the claim button only close it, so claiming works
 * only on cards made without the flag.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.DayTask;
using GameLogic.Common.Audio;

public class SCR_ChallengeMemo : MonoBehaviour
{
    public GameObject _goChild;
    public GameObject _goAward;
    public GameObject _goTimeBg;
    public UISprite _spIcon;
    public UISprite _spFlag;
    public UISprite _spChallengeBg;
    public UISprite _spAwardIcon;
    public UILabel _labelChallenge;
    public UILabel _labelProgress;
    public UILabel _labelDate;

    private TweenPosition m_tweenPos;
    private float m_fTweenPosTime;

    /// <summary>
    /// These arrays are indexed by the clamped stage. Entry 0 is the grey look, which is also used
    /// for every card that is not the current challenge.
    /// </summary>
    private string[] m_arrFlag = new string[]{"任务灰_1", "任务铜_1", "任务银_1", "任务金_1"};
    private string[] m_arrIcon = { "任务灰_2", "任务铜_2", "任务银_2", "任务金_2" };
    private string[] m_arrBg = { "任务灰", "任务铜_3", "任务银_3", "任务金_3" };

    private bool m_bChallengeTip;

    private void Awake()
    {
        _goAward.SetActive(false);
        _goTimeBg.SetActive(false);

        m_tweenPos = GetComponent<TweenPosition>();
        // The cached duration also sets the extra wait in PlaySkipAni and is passed to
        // SCR_DayChallengeTip on close.
        m_fTweenPosTime = m_tweenPos.duration;
    }

    private void Start()
    {
        UIEventListener.Get(_goChild).onClick = DoDestoryTip;
        UIEventListener.Get(_goAward).onClick = DoReceive;
    }

    private void DoDestoryTip(GameObject go = null)
    {
        if (!m_bChallengeTip)
        {
            return;
        }
        CSAudioMgr.PlaySound("点击界面正确响应");
  
        DestoryChallengeTip();
    }

    private void DoReceive(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        if (m_bChallengeTip)
        {
            DestoryChallengeTip();
            return;
        }

        CSDayChallenge.GetChallengeAward();

    }

    public void Init(int uDay, int uChallenge, int uProgress, int uCurStage, bool bCurChallenge, bool bChallengeTip = false)
    {
        m_bChallengeTip = bChallengeTip;

        CSDayChallengeCfg cfg = CSDayChallengeCfg.GetData(uChallenge);

        // Stages above 3 reuse index 3, but the claim button then stays hidden. For example, stage
        // 5 uses the last goal and sprites with no button.
        int uIndex = (uCurStage > 3) ? 3 : uCurStage;
        string text = cfg.f_sChallengeDesc;
        string unit = cfg.f_sChallengeUnit;

        string icon = (bCurChallenge) ? m_arrIcon[uIndex] : m_arrIcon[0];
        string flag = (bCurChallenge) ? m_arrFlag[uIndex] : m_arrFlag[0];
        string bg = (bCurChallenge) ? m_arrBg[uIndex] : m_arrBg[0];
        int goal = cfg.f_arrGoal[uIndex];

        // Example: stage 2, progress 12 and goal 10 shows the button, and the label reads 12/10
        // followed by the unit.
        _goAward.SetActive(uCurStage <= 3 && uProgress >= goal);
        _goTimeBg.SetActive(bCurChallenge);
        _spIcon.spriteName = icon;
        _spFlag.spriteName = flag;
        _spChallengeBg.spriteName = bg;
        _spAwardIcon.spriteName = icon;
        _labelDate.text = uDay.ToString();
        _labelChallenge.text = text;
        _labelProgress.text = string.Concat(uProgress, "/", goal, unit);

        PlaySkipAni();
    }

    private void PlaySkipAni()
    {
        if (m_bChallengeTip)
        {
            m_tweenPos.ResetToBeginning();
            m_tweenPos.PlayForward();
            // The wait is the configured stay time plus one tween duration, so the stay is counted
            // from the end of the slide-in.
            float destoryTime = CSMainLineValueCfg.GetData("每日挑战提示停留时间").f_fNum + m_fTweenPosTime;
            Invoke("DestoryChallengeTip", destoryTime);
        }
    }

    private void DestoryChallengeTip()
    {
        m_tweenPos.PlayReverse();
        if (SCR_DayChallengeTip.f_instance != null)
        {
            SCR_DayChallengeTip.f_instance.DestroyChallengeTip(m_fTweenPosTime);
        }
    }

}
