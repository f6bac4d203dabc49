/*
 * Main-menu entry button for the daily challenge. Awake hides the reward tip and greys its sprite
 * when the action is not open. A click plays a sound and requests challenge data, and
 * RetCanReceiveAward toggles the tip. The static instance is whichever one woke last.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Scene.MainlineScene;
using GameLogic.Common.Audio;
using GameLogic.DayTask;
using GameLogic.Guide;

public class SCR_DayChallenge : MonoBehaviour
{
    public GameObject _goTip;
	
	private static SCR_DayChallenge ms_instance = null;

    private void Awake()
    {
        ms_instance = this;
        _goTip.SetActive(false);
        GetComponent<UISprite>().spriteName = CSActionOpen.IsOpenAction("挑战") ? "任务_正常" : "任务_灰";
    }

    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = DayChallenge;
    }

    /// <summary>
    /// 挑战界面按钮
    /// </summary>
    private void DayChallenge(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        CSDayChallenge.GetDayChallengeData();
    }

    /// <summary>
    /// 设置挑战领取提示
    /// </summary>
    public void RetCanReceiveAward(bool bEnable)
    {
        _goTip.SetActive(bEnable);
    }

    public static SCR_DayChallenge f_instance
    {
        get { return ms_instance; }
    }
}
