/*
 * Displays one daily-task reward box on a progress line. InitTaskItem stores the box number, and
 * ResetTaskItem sets the look from CSDayTaskAward. A claimed box shows the complete marker, a
 * completed but unclaimed box shakes and can be claimed, and any other box shows its number and a
 * partly filled line. The receive button claims the reward only when this is allowed, and plays an
 * error sound otherwise.
 */
using UnityEngine;

using GameLogic;
using GameLogic.Config;
using GameLogic.DayTask;
using GameLogic.Common.Audio;
using GameLogic.Framework;

public class SCR_TaskItem : MonoBehaviour {

    public GameObject _goIcon;
    public GameObject _goReceiveBtn;
    public GameObject _goDayTask;
    public GameObject _goComplete;
    public GameObject _goLine;
    public GameObject _goTips;
    public Animation _aniIconShake;
    public UISprite _spriteLineUp;
    UILabel m_labelTips;

    int m_uTaskNum;
    public int f_uTaskNum { get { return m_uTaskNum; } }
    bool m_bCanReceive;

    void Awake()
    {
        m_bCanReceive = false;
        _spriteLineUp.fillAmount = 0.0f;
        m_labelTips = _goTips.GetComponent<UILabel>();
    }

    void Start()
    {
        UIEventListener.Get(_goReceiveBtn).onClick = DoReceive;
    }

    void DoReceive(GameObject go)
    {
        // Only ResetTaskItem sets this flag to true, and only for a completed, unclaimed box.
        if (!m_bCanReceive)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            return;
        }
        CSAudioMgr.PlaySound("领取宝箱时");
        CSDayTaskAward.DayTaskAwardReceive(m_uTaskNum);
    }

    /// <summary>
    /// 初始化TaskItem
    /// </summary>
    /// <param name="uTaskNum"></param>
    public void InitTaskItem(int uTaskNum)
    {
        m_uTaskNum = uTaskNum;
        ResetTaskItem();
    }

    /// <summary>
    /// 每日任务状态改变后的自动调用重置方法
    /// </summary>
    public void ResetTaskItem()
    {
        CSDayTaskAward awardItem = CSDayTaskAward.GetDayTaskAward(m_uTaskNum);

        if (awardItem.f_bReceive == true)
        {
            _spriteLineUp.fillAmount = 1.0f;
            _goDayTask.SetActive(false);
            _goComplete.SetActive(true);
        }
        else
        {
            _goDayTask.SetActive(true);
            _goComplete.SetActive(false);

            //判断当前礼盒是否已经开启
            if (awardItem.f_bComplete == true)
            {
                _spriteLineUp.fillAmount = 1.0f;
                _goIcon.SetActive(true);
                m_bCanReceive = true;
                _aniIconShake.Play("TaskTipShake");
                _goTips.SetActive(false);
            }
            else
            {
                // The line is partly filled only when this box is fewer than 3 ahead of the
                // completed count. For box 6 with 4 done, 4 % 3 × 0.33 = 0.33; box 9 with 4 done
                // gets 0.
                _spriteLineUp.fillAmount = (m_uTaskNum - CSDayTask.ms_uCompleteNum) < 3 ? CSDayTask.ms_uCompleteNum % 3 * 0.33f : 0.0f;         
                _goIcon.SetActive(false);
                m_bCanReceive = false;
                _aniIconShake.Stop();
                _goTips.SetActive(true);
                m_labelTips.text = m_uTaskNum.ToString();
            }

        }
    }
}
