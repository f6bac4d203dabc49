/*
 * Drives the battle-objective bar. It announces the objective, moves the bar into place, tracks
 * progress for the given task type and marks the objective completed or failed. ShowTaskGoal fills
 * the labels and seeds the completion flag, then delayed calls run TaskGoalFly after m_fShowTime
 * and BattleStart after m_fFlyTime. During battle, RetTaskGoalInfo and RefreshSurvivalTime update
 * the display and the flag, and GameOverAccount settles the result and schedules the reward.
 * Delayed calls go through Invoke by method name, so renaming those private methods stops them
 * running.
 */
using GameLogic;
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Fb;

/// <summary>
/// class Name  :  SCR_TaskGoalStar
/// Description :  歼敌目标星级脚本
/// </summary>
public class SCR_TaskGoalStar : MonoBehaviour 
{

    #region  [自定义变量]
    public GameObject _goTaskTitle = null;                      /// 目标条标签
    public GameObject _goCompleteMark = null;                   /// 目标条完成标志
    public GameObject _goFailedMark = null;                     /// 目标条失败标志

    public GameObject _goTweenBg = null;                        /// 目标条背景

    public UILabel _TaskNameLabel = null;                       /// 目标条名称
    public UILabel _GoalValueLabel = null;                      /// 目标值

    private static SCR_TaskGoalStar ms_instance = null;         /// 该类实例
    private TweenPosition m_tweenPos = null;                    /// 位移动画
    private TweenScale m_tweenScale = null;                     /// 缩放动画

    private string m_sTaskType = "";                            /// 任务类型
    /// <summary>
    /// Seeded per task type in ShowTaskGoal. Types that are kept by not failing start true, and
    /// types that must be achieved start false. GameOverAccount reads it to decide the outcome.
    /// </summary>
    private bool m_bCompleteTask = false;                       /// 是否已经完成目标条
    private bool m_bIsWin = false;                              /// 是否为游戏胜利
    private float m_fShowTime;                                  /// 展示时间
    private float m_fFlyTime;                                   /// 飞行对象的时间
    /// <summary>
    /// Countdown shown between calls to ShowMilliSecond: the whole seconds left minus one, plus a
    /// hundredths value stepped from 99 down to 0 by MilliSecond.
    /// </summary>
    private int m_uSecond = 0;                                  /// 秒
    private int m_uMilliSecond = 0;                             /// 毫秒

    //-------------*生存类型任务目标-------------
    private GameObject m_goSurvivalTimeSlider = null;           /// 生存类型任务进度条
    private TweenAlpha m_tweenSliderAlpha;                      /// 透明度变化 
    private TweenScale m_tweenSliderScale;                      /// 缩放变化
    private UISlider m_sliderSurvivalTime = null;               /// 生存类型任务生存时间
    private string m_sSurvivalTitle;                            /// 生存类型任务生存标题
    #endregion

    #region  [内置函数Unity3D]
    /// <summary>
    /// 初始化函数
    /// </summary>
    void Awake()
    {
        ms_instance = this;
        m_bIsWin = false;            
        // The announcement stays for 2 s, and each scale, move and fade step takes 0.2 s.
        m_fShowTime = 2f;
        m_fFlyTime = 0.2f;
        m_tweenScale = _goTweenBg.GetComponent<TweenScale>();
        m_tweenPos = GetComponent<TweenPosition>();
        _goCompleteMark.SetActive(false);
        _goFailedMark.SetActive(false);
        _goTaskTitle.SetActive(true);
        _GoalValueLabel.gameObject.SetActive(false);
        _TaskNameLabel.fontSize = 60;
    }
    #endregion

    #region  [自定义函数]
    /// <summary>
    /// 展示作战任务开始动画
    /// </summary>
    /// <param name="sTaskType">任务类型</param>
    /// <param name="uGoalValue">任务目标值</param>
    public void ShowTaskGoal(string sTaskType, int uGoalValue, string sCurFieldId, string sSurvivalTitle)
    {
        m_sTaskType = sTaskType;
        m_sSurvivalTitle = sSurvivalTitle;
        // Unknown task types leave the labels untouched, but the animations below still run.
        switch (sTaskType)
        {
            case "时间":
                // 时间 starts as completed, and TimeOver fails it when its count reaches zero.
                m_bCompleteTask = true;
                _TaskNameLabel.text = GameLogic.Config.CSBattleTaskGaolCfg.GetData(sCurFieldId).f_sTaskDesc;
                _GoalValueLabel.text = "( " + uGoalValue + " \'\'00 )";
                break;

            case "逆时间":
            case "基地升级":
                // These start as not completed. TimeOver completes 逆时间, and RetTaskGoalInfo
                // completes 基地升级 when the fort level reaches the goal.
                m_bCompleteTask = false;
                _TaskNameLabel.text = GameLogic.Config.CSBattleTaskGaolCfg.GetData(sCurFieldId).f_sTaskDesc;
                _GoalValueLabel.text = "( " + uGoalValue + " \'\'00 )";
                break;

            case "杀敌":
            case "击杀":
            case "召唤":
            case "限时杀敌":
                m_bCompleteTask = false;
                _TaskNameLabel.text = GameLogic.Config.CSBattleTaskGaolCfg.GetData(sCurFieldId).f_sTaskDesc;
                _GoalValueLabel.text = "0/" + uGoalValue;
                break;

            case "死亡":
                m_bCompleteTask = true;
                _TaskNameLabel.text = GameLogic.Config.CSBattleTaskGaolCfg.GetData(sCurFieldId).f_sTaskDesc;
                _GoalValueLabel.text = "0/" + uGoalValue;
                break;

            case "伤害统计":
                m_bCompleteTask = true;
                _TaskNameLabel.text = GameLogic.Config.CSBattleTaskGaolCfg.GetData(sCurFieldId).f_sTaskDesc;
                _GoalValueLabel.text = "0";
                break;

            case "存活":
                m_bCompleteTask = true;
                _TaskNameLabel.text = GameLogic.Config.CSBattleTaskGaolCfg.GetData(sCurFieldId).f_sTaskDesc;
                // The survival slider is created hidden. m_sSurvivalTitle was set above because
                // the slider's label is built from it.
                CreateSurvivalSlider(false);
                break;
            default:
                break;
        }

        //-----------放大动画-------------
        m_tweenScale.from = Vector3.one * 0.2f;
        // Grows from 0.2 to 2 times size over m_fFlyTime and holds there until TaskGoalFly shrinks
        // it back.
        m_tweenScale.to = Vector3.one * 2f;
        m_tweenScale.ResetToBeginning();
        m_tweenScale.duration = m_fFlyTime;
        m_tweenScale.PlayForward();


        //--------------持续时间------------
        Invoke("TaskGoalFly", m_fShowTime);
    }

    /// <summary>
    /// 目标条飞行
    /// </summary>
    private void TaskGoalFly()
    {
        _goTaskTitle.SetActive(false);
        /// 缩小动画
        m_tweenScale.from = Vector3.one * 2f;
        m_tweenScale.to = Vector3.one;
        m_tweenScale.ResetToBeginning();
        m_tweenScale.duration = m_fFlyTime;
        m_tweenScale.PlayForward();

        /// 目标条飞行
        m_tweenPos.duration = m_fFlyTime;
        m_tweenPos.PlayForward();

        // BattleStart runs once the shrink and the move, both m_fFlyTime long, are done.
        Invoke("BattleStart",m_fFlyTime);
    }

    /// <summary>
    /// 战斗开始
    /// </summary>
    private void BattleStart()
    {
        // Survival progress is shown by the slider, so the value label stays hidden for that type.
        _GoalValueLabel.gameObject.SetActive(m_sTaskType != "存活" ? true : false);
        SCR_Demo2SceneObj.f_instance.ShowDown(false);
    }

    /// <summary>
    /// 生成生存任务的滚动条
    /// </summary>
    public void CreateSurvivalSlider(bool bShow)
    {
        // The slider is built once and reused. Later calls only reset it.
        if(m_goSurvivalTimeSlider == null)
        {
            m_goSurvivalTimeSlider = GameLogic.Common.CSPrefabMgr.CreateGameObject("SurvivalTimeSlider");
            m_goSurvivalTimeSlider.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            m_goSurvivalTimeSlider.transform.localPosition = Vector3.zero;
            m_goSurvivalTimeSlider.transform.localScale = Vector3.one;
            m_sliderSurvivalTime = m_goSurvivalTimeSlider.GetComponentInChildren<UISlider>();
            m_tweenSliderAlpha = m_goSurvivalTimeSlider.GetComponent<TweenAlpha>();
            m_tweenSliderScale = m_goSurvivalTimeSlider.GetComponentInChildren<TweenScale>();

            UILabel label = m_goSurvivalTimeSlider.GetComponentInChildren<UILabel>();
            label.text = m_sSurvivalTitle + "出现";
        }

        m_sliderSurvivalTime.value = 1;
        
        // Playing the alpha tween backwards with zero duration snaps the slider to the tween's
        // start value, undoing a fade played earlier by Hide.
        m_tweenSliderAlpha.duration = 0;
        m_tweenSliderAlpha.PlayReverse();
        m_goSurvivalTimeSlider.SetActive(bShow);
    }

    /// <summary>
    /// 刷新生存任务生存时间
    /// </summary>
    public void RefreshSurvivalTime(float fSurvivalTime, int uGoalValue)
    {
        // Zero time left still counts as kept. Only a negative value fails the task and
        // unregisters the survival tick. Otherwise the slider shows time left over the goal, so 15
        // of 30 gives 0.5.
        m_bCompleteTask = (fSurvivalTime < 0 ? false : true);
        if (!m_bCompleteTask)
        {
            TaskFaild();

            GameLogic.Scene.BattleScene.TaskGoal.CSTaskGoalStar.f_instance.UnRegisterSurvivalTick();
        }
        else
        {
            m_sliderSurvivalTime.value = fSurvivalTime / uGoalValue;
        }
    }

    /// <summary>
    /// 销毁生生存任务滚动条
    /// </summary>
    public void DestroySurvivalSlider()
    {
        // The slider is scaled over m_fFlyTime and then faded by Hide. It is not destroyed or
        // deactivated.
        m_tweenSliderScale.duration = m_fFlyTime;
        m_tweenSliderScale.PlayForward();
        Invoke("Hide", m_fFlyTime);
    }

    private void Hide()
    {
        m_tweenSliderAlpha.duration = m_fFlyTime;
        m_tweenSliderAlpha.PlayForward();
    }

    /// <summary>
    /// 作战任务目标信息更新
    /// </summary>
    /// <param name="sTaskType">任务类型</param>
    /// <param name="uCount">任务值</param>
    public void RetTaskGoalInfo(string sTaskType, int uCount,int uGoalValue = -1)
    {
        switch (sTaskType)
        {
            case "时间":
                _GoalValueLabel.text = "( " + uCount + " '' " + "00 )";
                ShowMilliSecond(uCount);
                break;
            
            case "逆时间":
                _GoalValueLabel.text = "( " + uCount + " '' " + "00 )";
                ShowMilliSecond(uCount);
                break;

            case "杀敌":
            case "击杀":
            case "召唤":
            case "限时杀敌":
                _GoalValueLabel.text = uCount + "/" + uGoalValue;
                // The assignment inside the condition also stores the flag. With goal 5, a count
                // of 3 leaves it false, and a count of 5 sets it true and marks the bar completed.
                if ((m_bCompleteTask = uCount < uGoalValue ? false : true) == true)
                {
                    TaskCompleted();
                }
                break;

            case "死亡":
                _GoalValueLabel.text = uCount + "/" + uGoalValue;
                // Here the flag holds while the count stays at or below the goal. Goal 2 with a
                // count of 3 clears it and marks the bar failed.
                if ((m_bCompleteTask = uCount > uGoalValue ? false : true) == false)
                {
                    TaskFaild();//任务失败
                }
                break;

            case "基地升级":
                // Once completed, later updates are ignored. Completion needs the player's fort to
                // exist and its level to reach the goal. It also stops the hundredths ticker, so
                // the countdown freezes.
                if (!m_bCompleteTask)
                {
                    if (GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_playerTeam.f_fort != null)
                    {
                        if (uCount >= 0 && GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_playerTeam.f_fort.f_fFortLevel >= uGoalValue)
                        {
                            m_bCompleteTask = true;
                            base.CancelInvoke("MilliSecond");
                            TaskCompleted();
                        }
                        else
                        {
                            _GoalValueLabel.text = "( " + uCount + " '' " + "00 )";
                            ShowMilliSecond(uCount);
                        }
                    }
                }
                break;

            case "伤害统计":
                _GoalValueLabel.text = uCount.ToString();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 发送毫秒值给界面
    /// </summary>
    /// <param name="uSecond">秒</param>
    private void ShowMilliSecond(int uSecond)
    {
        // No countdown runs during rest time.
        if (GameLogic.Scene.BattleScene.CSBattleMgr.f_instance.f_bIsRestTime)
            return;
        // A zero count ends the timer. TimeOver settles 时间 and 逆时间 and does nothing for other
        // types such as 基地升级.
        if (uSecond == 0)
        {
            Invoke("TimeOver", 0.01f);
            return;
        }
        // Cancelling first keeps a single ticker running. For a count of 5, the label reads ( 4 ''
        // 99 ) and steps down every 0.01 s, holding at 0 until the next call.
        base.CancelInvoke("MilliSecond");
        m_uSecond = uSecond - 1;
        m_uMilliSecond = 99;
        InvokeRepeating("MilliSecond", 0.01f, 0.01f);
    }

    /// <summary>
    /// 毫秒值
    /// </summary>
    private void MilliSecond()
    {
        _GoalValueLabel.text = "( " + m_uSecond + " \'\' " + m_uMilliSecond + " )";
        m_uMilliSecond--;
        // Clamped so the display stays at zero while it waits for the next whole-second update.
        if (m_uMilliSecond <= 0)
        {
            m_uMilliSecond = 0;
        }
    }

    /// <summary>
    /// 时间到
    /// </summary>
    private void TimeOver()
    {
        switch (m_sTaskType)
        {
            case "时间":
                m_bCompleteTask = false;
                TaskFaild();
                break;

            case "逆时间":
                m_bCompleteTask = true;
                TaskCompleted();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 游戏结算
    /// </summary>
    public void GameOverAccount(bool bIsWin)
    {
        // Survival ticking is stopped before the result is settled.
        if (GameLogic.Scene.BattleScene.TaskGoal.CSTaskGoalStar.ms_bSurvivalTask && GameLogic.Scene.BattleScene.TaskGoal.CSTaskGoalStar.f_instance != null)
        {
            GameLogic.Scene.BattleScene.TaskGoal.CSTaskGoalStar.f_instance.UnRegisterSurvivalTick();
        }

        // The bar is completed only when the objective was kept and the battle was won. A won
        // battle with an unmet objective still shows failed.
        if (m_bCompleteTask && bIsWin)
        {
            TaskCompleted();
        }
        else
        {
            TaskFaild();
        }
        // Stored for FbAward, which runs after m_fShowTime.
        m_bIsWin = bIsWin;
        Invoke("FbAward", m_fShowTime);
    }

    /// <summary>
    /// 副本奖励
    /// </summary>
    private void FbAward()
    {
        CSFbItemAward.FbWinAward(m_bIsWin);
    }

    /// <summary>
    /// 是否已经完成作战目标
    /// </summary>
    public bool HasCompleteTask()
    {
        return m_bCompleteTask;
    }

    /// <summary>
    /// 完成目标条
    /// </summary>
    private void TaskCompleted()
    {
        // The active completion mark stops repeat effects and sounds when several updates complete
        // the task.
        if (_goCompleteMark.activeSelf)
            return;        
        GameObject goTaskComplete = GameLogic.Common.CSPrefabMgr.CreateGameObject("TaskComplete");
        GameLogic.Framework.I_Unity2Dll.PlaySound("任务完成");
        goTaskComplete.transform.position = this.transform.position;
        _goCompleteMark.SetActive(true);
        _TaskNameLabel.color = Color.green;
        _GoalValueLabel.color = Color.green;
    }

    /// <summary>
    /// 未完成目标条
    /// </summary>
    private void TaskFaild()
    {
        // Same guard for failure. The two marks are checked separately.
        if (_goFailedMark.activeSelf)
            return;
        _goFailedMark.SetActive(true);
        _TaskNameLabel.color = Color.red;
        _GoalValueLabel.color = Color.red;
    }
    #endregion

    #region  [自定义属性]
    /// <summary>
    /// 属性 -- 实例
    /// </summary>
    public static SCR_TaskGoalStar f_instance
    {
        get { return SCR_TaskGoalStar.ms_instance; }
    }
    #endregion
}
