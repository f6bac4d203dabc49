/*
 * Turns taps in the main city into activity actions. On mouse down a physics ray that misses the
 * NGUI layer plays the pressed animation on the hit building; on mouse up it opens that building's
 * activity or claims a reward bubble. The three panel activities share ShowActivityPanel, which
 * records the type in ms_sActivityType, asks the server for button state and rebuilds the one
 * shared ActiviesPanel; the other buildings open their own windows or RPC calls.
 * m_CanTiggerBuilding gates both animation and action.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Guide;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Scene.MainlineScene.MainCity;
using GameLogic.Scene.BattleScene.OneVSSeven;
using GameLogic.Common.Audio;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.MainlineScene;
using GameLogic.Snatch;
using GameLogic.Scene.selectLevelScene.card;

public class SCR_ActivityMgr : MonoBehaviour
{

    private static SCR_ActivityMgr ms_instance;
    /// <summary>
    /// Type of the activity whose panel is showing; ShowActivityPanel returns at once while it is
    /// unset, and SCR_ActivityPanel resets it when closed.
    /// </summary>
    public static string ms_sActivityType = "";
    /// <summary>
    /// The single live activity panel; ShowActivityPanel destroys the previous one before creating
    /// another.
    /// </summary>
    public static GameObject ms_goActivityPanel;

    [HideInInspector]
    public bool m_CanTiggerBuilding = true; //打开建筑开关
    
    public static SCR_ActivityMgr f_instance
    {
        get { return SCR_ActivityMgr.ms_instance; }
    }

    #region 生命周期

    private void Awake()
    {
        ms_instance = this;
    }

    private void Update()
    {
        //输入检测
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Taps that land on an NGUI collider are left to the UI and never reach city
            // buildings.
            if (!IsClickUI())
            {
                // The mask limits the ray to the layers it selects, out to 1000 units.
                if (Physics.Raycast(ray, out hit, 1000f, 67108864))
                {
                    OnTriggerBuildingAni(hit.collider.gameObject);
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (!IsClickUI())
            {
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000f, 67108864))
                {
                    OnTriggerBuilding(hit.collider.gameObject);
                }

                if (Physics.Raycast(ray, out hit, 1000f, 67108864))
                {
                    OnTriggerAwardBubble(hit.collider.gameObject);
                }
            }
        }
    }


    private bool IsClickUI()
    {
        Vector3 mousePosition = Input.mousePosition;
        // UICamera.Raycast also stores the hit in the shared UICamera.lastHit; any collider under
        // the pointer counts as a UI click.
        GameObject hitCollider = UICamera.Raycast(mousePosition, out UICamera.lastHit) ? UICamera.lastHit.collider.gameObject : null;

        if (hitCollider != null)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// 设置传送门触发状态
    /// </summary>
    /// <param name="sActivityType">活动类型</param>
    public void SetClickActivity(string sActivityType)
    {
        // Opens a panel as if its building were tapped, finding the building by the tag for that
        // activity; only the three panel activities are mapped, anything else logs an error.
        GameObject building = null;
        switch (sActivityType)
        {
            case "NewGamingType":
                building = GameObject.FindGameObjectWithTag("ActivesOne");
                break;
            case "threeMinutes":
                building = GameObject.FindGameObjectWithTag("ActivesTwo");
                break;
            case "FightGoldHill":
                building = GameObject.FindGameObjectWithTag("ActivesThree");
                break;
        }

        if (building == null)
        {
            Debug.LogError("跳转参数有误");
            return;
        }

        OnTriggerBuilding(building);
    }

    #endregion

    #region 活动按钮相关
    
    /// <summary>
    /// 按键变黑
    /// </summary>
    /// <param name="goBuilding"></param>
    private void OnTriggerBuildingAni(GameObject goBuilding)
    {
        // Each tag is looked up in ms_dictBulidingWireFrames by indexer, which throws
        // KeyNotFoundException for a missing key, so every tagged building needs an entry there.
        if (!m_CanTiggerBuilding) return;

        switch (goBuilding.tag)
        {
            case "ActivesOne":
                SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesOne"].OnPlayerClickAni(1);
                break;
            case "ActivesTwo":
                SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesTwo"].OnPlayerClickAni(2);
                break;
            case "ActivesThree":
                SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesThree"].OnPlayerClickAni(3);
                break;
            case "ActivesFour":
                SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesFour"].OnPlayerClickAni(4);
                break;
            case "ActivesFive":
                SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesFive"].OnPlayerClickAni(5);
                break;
            case "ActivesSix":
                SCR_LightTowerWireFrame.ms_dictBulidingWireFrames["ActivesSix"].OnPlayerClickAni(6);
                break;
            default:
                break;
        }
    }

    private void OnTriggerBuilding(GameObject goBuilding)
    {
        if (!m_CanTiggerBuilding) return;

        // Any accepted hit re-enables city dragging, even for objects whose tag matches no case.
        SCR_MainCityDragAndScale._isCanDrag = true;
        switch (goBuilding.tag)
        {
            #region //1
            case "ActivesOne":
                CSAudioMgr.PlaySound("游戏厅");

                ms_sActivityType = "NewGamingType";
                ShowActivityPanel();

                break;
            #endregion
            #region //2
            case "ActivesTwo":
                CSAudioMgr.PlaySound("点击建筑 科研所");

                ms_sActivityType = "threeMinutes";
                ShowActivityPanel();

                break;
            #endregion
            #region //3
            case "ActivesThree":
                CSAudioMgr.PlaySound("训练馆");

                ms_sActivityType = "FightGoldHill";
                ShowActivityPanel();

                break;
            #endregion
            #region //4
            case "ActivesFour":
                //功能限制
                if (!CSActionOpen.IsOpenAction("1v7", true)) return;

                CSAudioMgr.PlaySound("点击界面正确响应");

                CSGac2GasShellCall.EnterOneVSSeven();
                break;
            #endregion
            #region 5
            case "ActivesFive":
                CSCardMgr.f_instance.OpenCardWnd();
                break;
            #endregion
            #region 6
            case "ActivesSix":
                CSAudioMgr.PlaySound("点击界面正确响应");
                CSSnatch.OpenSnatchPanel();
                break;
            #endregion
            default:
                break;
        }
    }
    #endregion 活动按钮相关

    #region 处理领取宝箱奖励

    /// <summary>
    /// 点击领取奖励气泡
    /// </summary>
    /// <param name="goBubble"></param>
    private void OnTriggerAwardBubble(GameObject goBubble)
    {
        // Any object on the raycast layers can reach here; only those carrying SCR_BuildStudyAward
        // send a claim for their activity type.
        if (goBubble == null) return;

        SCR_BuildStudyAward studyAward = goBubble.GetComponent<SCR_BuildStudyAward>();
        if (studyAward == null) return;

        string sucType = studyAward.f_sActibityType;

        CSGac2GasShellCall.GetAward(sucType);
    }
    #endregion

    #region 工具方法
    /// <summary>
    /// 活动黑界面
    /// </summary>
    public static void ShowActivityPanel()
    {
        if(ms_sActivityType == "")
        {
            return;
        }

        // A locked activity clears the pending type so a later call does not reopen it.
        if (!CSActionOpen.IsOpenAction(ms_sActivityType, true))
        {
            ms_sActivityType = "";
            return;
        }

        CSGac2GasShellCall.GetShowActivityBtn(ms_sActivityType);

        //每日任务界面
        if(SCR_DayTask.f_instance != null)
        {
            // The daily-task and 1v7 windows are closed so only one activity window is up.
            SCR_DayTask.f_instance.DestroyDayTask(false);
        }

        //1v7界面
        if(CSOneVSSeven.ms_OneVsSevenPanel != null)
        {
            GameObject.Destroy(CSOneVSSeven.ms_OneVsSevenPanel);
            CSOneVSSeven.ms_OneVsSevenPanel = null;
        }

        // Destroying the old panel before replacing the reference keeps a single ActiviesPanel
        // alive; this also runs when the panel is rebuilt after a box claim.
        if (ms_goActivityPanel != null)
        {
            GameObject.Destroy(ms_goActivityPanel);
        }

        //创建新界面
        ms_goActivityPanel = GameLogic.Common.CSPrefabMgr.CreateGameObject("ActiviesPanel");
        ms_goActivityPanel.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        ms_goActivityPanel.transform.localScale = Vector3.one;
        ms_goActivityPanel.transform.localPosition = Vector3.zero;
        // Created inactive so its Start, which reads the type and layer, waits until
        // SetActivityBtnState activates it, after SetActivityType below has run.
        ms_goActivityPanel.SetActive(false);
        SCR_ActivityPanel activityPanel = ms_goActivityPanel.GetComponent<SCR_ActivityPanel>();
        activityPanel.SetActivityType(ms_sActivityType);

        // Guide steps that point at an activity building drop their marker once the panel opens;
        // SetActivityBtnState later draws the next wireframe.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入限时杀敌":
            case "进入BOSS战":
            case "进入打金山":
                SCR_GuideMgr.DestroyGuideMark();
                break;
        }


    }
    #endregion
}
