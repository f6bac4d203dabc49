/*
 * Hosts one challenge memo under _transParent and shows stage rewards. CreateChallengeMemo builds
 * the memo only while none exists. RetChallengeAward opens a reward window for the stage just
 * passed and re-initialises that memo, so CreateChallengeMemo must have run first.
 */
using UnityEngine;
using GameLogic.Common;

public class SCR_DayChallengeTip : MonoBehaviour {

    public Transform _transParent;

    static SCR_DayChallengeTip ms_instance;
    public static SCR_DayChallengeTip f_instance { get { return ms_instance; } }

    SCR_ChallengeMemo m_scrCurChallenge;

    //局部奖励 勇气石榴石
    string[] m_arrAward = new string[] { "0", "5", "10", "15" };

    void Awake()
    {
        ms_instance = this;
    }

    //销毁挑战tip
    public void DestroyChallengeTip(float fTime)
    {
        Destroy(gameObject, fTime);
    }

    public void CreateChallengeMemo(int uDay, int uChallenge, int uCompleteCount, int uCurStage)
    {
        // Unity treats a destroyed memo as false, so a new one can be built after the old one is
        // gone.
        if (m_scrCurChallenge)
        {
            return;
        }

        GameObject goChallenge = CSPrefabMgr.CreateGameObject("ChallengeMemo");
        Transform transChallenge = goChallenge.transform;
        transChallenge.parent = _transParent;
        transChallenge.localPosition = Vector3.zero;
        transChallenge.localScale = Vector3.one;
        m_scrCurChallenge = goChallenge.GetComponent<SCR_ChallengeMemo>();

        m_scrCurChallenge.Init(uDay, uChallenge, uCompleteCount, uCurStage, true, true);
    }

    public void RetChallengeAward(int uDay, int uChallenge, int uProgress, int uCurStage, bool bCurChallenge)
    {
        // uCurStage is the new stage, so the reward comes from the stage before it. Example:
        // uCurStage 2 reads index 1, giving 5. uCurStage must lie in 1 to 4.
        ShowAwardWnd(uCurStage - 1);
        m_scrCurChallenge.Init(uDay, uChallenge, uProgress, uCurStage, bCurChallenge, false);
    }

    void ShowAwardWnd(int uStage)
    {
        GameObject goRewardWnd = CSPrefabMgr.CreateGameObject("RewardWnd");
        goRewardWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
        goRewardWnd.transform.localPosition = Vector3.zero;
        goRewardWnd.transform.localScale = Vector3.one;
        var dict = new System.Collections.Generic.Dictionary<string, int>();
        dict["胖火枪灵魂石"] = int.Parse(m_arrAward[uStage]);
        SCR_RewardMgr scrReward = goRewardWnd.GetComponent<SCR_RewardMgr>();
        scrReward.ShowReward(dict);
    }
}
