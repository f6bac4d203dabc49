/*
 * Builds the daily challenge window. Init hides the main menu, fills the header from the current
 * stage and creates three SCR_ChallengeMemo cards under the grid: today's with real progress, and
 * the next two days' as grey previews. Today's memo is kept so RetChallengeAward can refresh it
 * after a claim. At that point it also updates the header and opens a reward window for the stage
 * just finished. DoExit destroys the window and shows the main menu again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Common.Audio;

public class SCR_DayChallengeMgr : MonoBehaviour
{
    public GameObject _goExitBtn;
    public UISprite _spIcon;
    public UILabel _labelCurChallenge;
    public UILabel _labelAwardCount;
    public UIGrid _gridMemo;

    private static SCR_DayChallengeMgr ms_instance = null;
    private SCR_ChallengeMemo m_scrCurChallenge;
    /// <summary>
    /// The header tables are indexed by the stage clamped to 3. Entry 0 is blank and its award is
    /// zero.
    /// </summary>
    private string[] m_arrIcon = { "", "任务铜_2", "任务银_2", "任务金_2" };
    private string[] m_arrChallenge = { "", "完成铜牌任务可获得", "完成银牌任务可获得", "完成金牌任务可获得" };
    private string[] m_arrAward = { "0", "5", "10", "15" };
    private int m_uChallengeSum;

    private void Awake()
    {
        ms_instance = this;
        m_uChallengeSum = CSMainLineValueCfg.GetData("每日挑战总挑战数").num; 
    }

    private void Start()
    {
        UIEventListener.Get(_goExitBtn).onClick = DoExit;
	}

    public void DoExit(GameObject go = null)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        Destroy(this.gameObject);
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true);
    }

    public void Init(int uDay1, int uDay2, int uDay3, int uCurChallenge, int uCompleteCount, int uCurStage)
    {
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false);

        int uIndex = (uCurStage > 3) ? 3 : uCurStage;
        _spIcon.spriteName = m_arrIcon[uIndex];
        _labelCurChallenge.text = m_arrChallenge[uIndex];
        _labelAwardCount.text = m_arrAward[uIndex];

        // Only today's card gets real progress and the current flag. The previews always start at
        // stage 1 with zero progress.
        CreateChallengeMemo(uDay1, uCurChallenge, uCompleteCount, uCurStage, true);

        // Challenge ids wrap after the configured total. With a total of 10 and current 9, the
        // previews are 10 and 1; with current 10, they are 1 and 2.
        uCurChallenge += 1;
        uCurChallenge = (uCurChallenge > m_uChallengeSum) ? 1 : uCurChallenge;
        CreateChallengeMemo(uDay2, uCurChallenge, 0, 1, false);

        uCurChallenge += 1;
        uCurChallenge = (uCurChallenge > m_uChallengeSum) ? 1 : uCurChallenge;
        CreateChallengeMemo(uDay3, uCurChallenge, 0, 1, false);
    }

    private void CreateChallengeMemo(int uDay, int uCurChallenge, int uCompleteCount, int uCurStage, bool bCurChallenge)
    {
        GameObject goMemo = CSPrefabMgr.CreateGameObject("ChallengeMemo");
        Transform tTrans = goMemo.transform;
        tTrans.parent = _gridMemo.transform;
        tTrans.localPosition = Vector3.zero;
        tTrans.localScale = Vector3.one;

        SCR_ChallengeMemo scrMemo = goMemo.GetComponent<SCR_ChallengeMemo>();
        scrMemo.Init(uDay, uCurChallenge, uCompleteCount, uCurStage, bCurChallenge);
        if (bCurChallenge)
        {
            m_scrCurChallenge = scrMemo;
        }
    }

    public void RetChallengeAward(int uDay, int uChallenge, int uProgress, int uCurStage, bool bCurChallenge)
    {
        int uIndex = (uCurStage > 3) ? 3 : uCurStage;
        _spIcon.spriteName = m_arrIcon[uIndex];
        _labelCurChallenge.text = m_arrChallenge[uIndex];
        _labelAwardCount.text = m_arrAward[uIndex];

        // The stage has already advanced, so the award shown is for the previous one. For example,
        // stage 2 opens a window with the count from entry 1.
        ShowAwardWnd(uCurStage - 1);
        m_scrCurChallenge.Init(uDay, uChallenge, uProgress, uCurStage, bCurChallenge, false);
    }

    private void ShowAwardWnd(int uStage)
    {
        GameObject goReward = CSPrefabMgr.CreateGameObject("RewardWnd");
        goReward.transform.parent = SCR_MainLineRoot.GetTransformParent();
        goReward.transform.localPosition = Vector3.zero;
        goReward.transform.localScale = Vector3.one;

        // The single reward's count comes from the same award table as the header text, parsed to
        // an int.
        Dictionary<string, int> dicMails = new Dictionary<string, int>() { { "胖火枪灵魂石", int.Parse(m_arrAward[uStage]) } };
        SCR_RewardMgr scrReward = goReward.GetComponent<SCR_RewardMgr>();
        scrReward.ShowReward(dicMails);
    }

    public static SCR_DayChallengeMgr f_instance
    {
        get { return ms_instance; }
    }
}
