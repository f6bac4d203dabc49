/*
 * Provides an in-game IMGUI debug panel and a battle log panel, both gated by flags in CSGacConfig
 * and SCR_DebugToolButton. Holding any input for over four seconds in Update toggles test mode,
 * which makes OnGUI show a GM button. That button opens a window where one of 27 commands is
 * picked from a four-column grid and a parameter is typed; the confirm button then dispatches on
 * the picked index to game, battle or server calls. The static SetBattleEvent and SetGMRetMsg
 * record damage lines and status text, which the two windows display. Most state is static, so
 * every instance shares it.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Framework;
using GameLogic.Item;
using GameLogic.Map;
using GameLogic.Rpc;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Activities;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.UI.Demo2Scene.Fort;
using UnityEngine;


namespace GameLogic.Gm
{
    public class SCR_GMTools : MonoBehaviour
    {
        /// <summary>
        /// Per-pass click results keyed by button label; GUI.Button returns true only on the pass
        /// in which the click happens.
        /// </summary>
        private static Dictionary<string, bool> m_buttonData = new Dictionary<string, bool>();//是否点击过那个列表的按钮
        /// <summary>
        /// Grid cell (column, row) of each label, filled once in Awake.
        /// </summary>
        private static Dictionary<string, Vector2> m_VecbuttonData = new Dictionary<string, Vector2>();//按钮在列表中的位置


        /// <summary>
        /// Labels match m_GMDes and the case numbers in DoMyWindow's switch by index, so inserting
        /// or reordering an entry shifts every command.
        /// </summary>
        private string[] toolbarString =new string []{"通关章节", "增加星数", "增加魔法值","增加物品","增加英雄","增加积分","开启连续出兵","清除CD","关闭指引",
            "策划加兵","显示敌方数值","加玩家经验","一键NB","基地升到满级","测试按钮","魔法值上限","取消PVP限制","切换出兵方式","KO","脉冲回复魔法值",
            "取消落球限制","加技能点","加速","取消玩法限制",
            "加耐力","关卡测试按钮" ,"加充值钻石升级VIP"};//GM工具列表
        /// <summary>
        /// Index of the last clicked grid button; it persists, so confirm repeats that command
        /// until another button is picked.
        /// </summary>
        private int toolbarint = 0;//GM工具参数2控制选取哪个 
        private string[] m_GMDes = new string[] { "通关章节GM:填写所要通关的章节和章节类型。 0-主线普通， 1-主线精英， 不填就默认所有类型都开启。例如1,1 开启精英的第一章", "增加星星总数", "增加魔法值：(在游戏运行场景使用，如果在进入游戏场景前使用则第一次进入游戏场景直接增加魔法值。)", 
            "增加物品：输入所要增加物品的名字和数量用“，”隔开，例如：1级宝石，5则是增加1级宝石5个,如果想一起输入多条用@分割，例如：1级宝石,2@2级方便面,1", 
            "增加英雄：一键添加所有英雄输入“all”或者0，否则输入要添加的英雄名，多个英雄用@分隔。例如：大象@胖火枪（注：已有的英雄不能通过GM添加，也不会自动转化成灵魂石，如果需要添加灵魂石，请通过添加物品的方式添加）", 
            "增加积分:积分现在分为三种，1,金币，2，钻石，3，体力值。使用方法：积分类型加数量，例如想要加1000金币，则输入1,1000，支持多条添加，用@分割", 
            "开启连续出兵:开启后点击按钮持续出兵，再次点击按钮关闭持续出兵",  "清除CD:清除招兵和技能按钮的CD", 
             "关闭指引","策划摆兵用", "显示敌方魔法值,战斗场景内起作用","加玩家经验 参数整数","NB懂么？都不带花钱的!直接点确定", "基地升到满级", "测试啦"
        ,"增加魔法值上限，直接点确定","取消PVP限制","出兵点位置修改","瞬间胜利", "脉冲回复魔法值","取消落球限制","添加技能点","加速","取消玩法限制", "加耐力", "显示或隐藏测试按钮" , "加充值钻石升级VIP"}; //GM工具描述

        /// <summary>
        /// Shared text parameter for every command; several cases read it with int.Parse or
        /// float.Parse, which throw on non-numeric text.
        /// </summary>
        private string stringToEdit = "0";//GM工具参数

        private float Width = Screen.width;//屏幕宽
        private float Heigh = Screen.height;//屏幕高

        /// <summary>
        /// Screen.width and Screen.height are int, so these are integer divisions: 1920×1080 gives
        /// 38 and 21 pixels per unit, and all layout is expressed in these units.
        /// </summary>
        private float m_fWidth = Screen.width / 50;//每一份屏幕宽
        private float m_fHeigh = Screen.height / 50;//每一份屏幕高

        /// <summary>
        /// Initial values only; Init rebuilds both rects on every OnGUI pass.
        /// </summary>
        private Rect windowRect = new Rect(Screen.width / 10, Screen.height / 5, Screen.width * 4 / 5, Screen.height * 4 / 5); //工具面板按钮
        private Rect windowRecto = new Rect(Screen.width / 10, Screen.height / 5, Screen.width * 4 / 5, Screen.height * 4 / 5); //战场信息面板按钮

        /// <summary>
        /// Accumulates messages through SetGMRetMsg while the message overlay stays open.
        /// </summary>
        private static string m_sGmRetMsg = "";//GM提示
        /// <summary>
        /// Rendered battle log text, rebuilt by SetBattleEvent and shown in the battle window's
        /// editable text area.
        /// </summary>
        private static string stringtoxiugai = "";//战斗信息面板
        private static string stringto = "";//战斗信息面板
        private static bool m_bIsShowRetMsg = false;//是否显示提示
        public static string m_sAttackerName = null;
        public static string m_sSuffererName = null;
        public static float m_uDamage = 0;
        public static float m_sSufferHP = 0;
        public static float m_sSufferMaxHP = 0;
        public static float hp1 = 0;
        public static float hp2 = 0;
        public static float verticalValue = 15;

        /// <summary>
        /// Whether the GM window itself is open, as opposed to only its GM button being shown.
        /// </summary>
        private static bool m_bIsOpenGM = false;//gm工具是否开启
        private static bool m_bIsOpenBattleInfor = false;//战斗信息面板是否开启
        private static bool m_bIsCalculate = false;//计时开启
        /// <summary>
        /// Toggled by the four-second hold in Update; while the window is closed, it decides
        /// whether the GM button appears.
        /// </summary>
        private static bool m_bIsOpenTestMode = false;//GM工具开关
        private static bool m_bIsOpenBattleInformation = false;//战斗信息工具开关
        /// <summary>
        /// Battle events are recorded only while this is true; the window's start button sets it
        /// and its close button clears it.
        /// </summary>
        private static bool m_bbeginBattleInformation = false;//战斗信息工具开关

        /// <summary>
        /// Recent battle messages, oldest first, trimmed to 99 entries by SetBattleEvent.
        /// </summary>
        private static List<string> lstTest = new List<string>();//存字符串
        private static bool ms_bShowTestBtn = false;//是否显示测试按钮
        private static float m_fBeagintime;  //记录第一次计时时间
        private static float m_fEndtime;     //记录最终计时时间

        private bool m_bIsShowDes;//是否显示描述
        private GameObject m_objBackground;//GM工具背景

        /// <summary>
        /// Set in Awake to this component's GameObject; if several instances wake, the last one
        /// wins.
        /// </summary>
        private static GameObject ms_MainObject;//GM工具面板
        public static bool f_bIsOpenTestMode { get { return m_bIsOpenTestMode; } }
        public static bool f_bIsOpenGM { set { m_bIsOpenGM = value; } get { return m_bIsOpenGM; } }

        public static bool f_bShowTestBtn
        {
            get
            {
                return ms_bShowTestBtn;
            }
        }

        public static GameObject  f_MainObject
        {
            get
            {
                return ms_MainObject;
            }
        }

        private void Awake()
        {
            ms_MainObject = this.gameObject;
            // Lays labels out row-major in four columns: index 9 gets column 1, row 2, and the 27
            // labels fill rows 0 to 6.
            for (int i = 0; i < toolbarString.Length; i++)
            {
                var vecData = new Vector2();
                vecData.x = i % 4;
                vecData.y = i / 4;
                m_VecbuttonData[toolbarString[i]] = vecData;

            }
        }

        void Start()
        {
        }


        void Update()
        {
            // Input.anyKey covers any key or mouse button held down.
            if (Input.anyKey)   //计时是否开启,检测是否有任何按键或按钮被按下
            {
                // The start time is taken only on the first frame of a hold; releasing every input
                // resets it.
                if (m_bIsCalculate == false)
                {
                    m_fBeagintime = Time.time; //只执行一次											
                }
                m_bIsCalculate = true;
                m_fEndtime = Time.time;
                // After more than 4 seconds of continuous holding, the debug button, test mode,
                // battle info button and gas error button flags all flip and the timer restarts.
                // Holding for about 8 seconds therefore flips them back.
                if (m_fEndtime - m_fBeagintime > 4)//计时4秒
                {
                    m_bIsCalculate = false;
                    SCR_DebugToolButton.f_bIsShowDebugButton = !SCR_DebugToolButton.f_bIsShowDebugButton;
                    m_bIsOpenTestMode = !m_bIsOpenTestMode;
                    m_bIsOpenBattleInformation = !m_bIsOpenBattleInformation;
                    // The tools camera is switched on exactly when test mode is on after the flip.
                    CSDll2Unity.SetToolsCameraAlive(m_bIsOpenTestMode);
                    SCR_GasErrorMsg.f_bIsShowGasErrorMsgButton = !SCR_GasErrorMsg.f_bIsShowGasErrorMsgButton;
                }
            }
            else
            {
                m_bIsCalculate = false;
            } 
        }

        /// <summary>
        /// 初始化按钮位置
        /// </summary>
        private void Init()
        {
            // Runs at the start of every OnGUI pass so layout follows the current resolution; both
            // windows get the same rect, 80% of the width and height, placed 10% in and 20% down.
            m_fWidth = Screen.width / 50;
            m_fHeigh = Screen.height / 50;
            windowRect = new Rect(Screen.width / 10, Screen.height / 5, Screen.width * 4 / 5, Screen.height * 4 / 5);
            windowRecto = new Rect(Screen.width / 10, Screen.height / 5, Screen.width * 4 / 5, Screen.height * 4 / 5);
        }

        private bool bolNum(string str)
        {
            // Returns true only if every character has code 48 to 57 (ASCII digits). An empty
            // string returns true, and a character above code 255 makes Convert.ToByte throw
            // OverflowException.
            for (int i = 0; i < str.Length; i++)
            {
                byte temp = Convert.ToByte(str[i]);
                if (temp < 48 || temp > 57)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// GM工具
        /// </summary>
        /// <param name="num"></param>
        private void DoMyWindow(int num)
        {
            // Rich text and wrapping are off for the grid and are turned back on only for the
            // overlays later in the pass. The font scales with width, e.g. 24×1920/1000 = 46 in
            // integer math.
            GUI.skin.button.richText = false;//关闭RICH功能
            GUI.skin.button.wordWrap = false;
            GUI.skin.button.fontSize = 24 * Screen.width / 1000;
            for (int i = 0; i < toolbarString.Length; i++)
            {
                // Button rect: x = w + 8.5w·column, y = 2h + 4.5h·row, size 8w by 4h. With w = 38,
                // a column-1 button starts at x = 361 px.
                m_buttonData[toolbarString[i]] = GUI.Button(new Rect(m_fWidth + 8.5f * m_fWidth * m_VecbuttonData[toolbarString[i]].x, 
                    m_fHeigh * 2 + 4.5f * m_VecbuttonData[toolbarString[i]].y * m_fHeigh, m_fWidth * 8, m_fHeigh * 4), toolbarString[i]);
                // If several buttons report a click in one pass, the highest index wins.
                if (m_buttonData[toolbarString[i]])
                {
                    toolbarint = i;
                }

            }

            // The typed parameter persists between commands and is capped at 10000 characters.
            stringToEdit = GUI.TextField(new Rect(m_fWidth * 6, m_fHeigh * 35, m_fWidth * 25, m_fHeigh * 4), stringToEdit, 10000);

          
            if (GUI.Button(new Rect(m_fWidth * 33, m_fHeigh * 35, m_fWidth * 6, m_fHeigh * 4), "确定"))
            {
                // Cases that need a particular scene check SCR_InitGame.LoadedLevelName; when the
                // check fails, the command silently does nothing.
                switch (toolbarint)
                {
                    case 0://章节通关
                        if (SCR_InitGame.LoadedLevelName == "selectLevelScene")
                            CSMapInfo.GM_SetChapter(stringToEdit);
                       break;
                    case 1://增加星数
                        if (SCR_InitGame.LoadedLevelName != "mainlineScene")
                            CSGac2GasShellCall.GM_AddStarNum(int.Parse(stringToEdit));
                        break;
                    case 2://魔法值
                        if (SCR_InitGame.LoadedLevelName != "mainlineScene" && CSBattleMgr.f_instance != null)
                            CSBattleMgr.f_instance.GM_RecoverMP(int.Parse( stringToEdit));
                        break;
                    case 3://物品
                        if (SCR_InitGame.LoadedLevelName != "mainlineScene")
						    CSItem.GM_AddItem(stringToEdit);
                        break;
                    case 4://英雄
                        if (SCR_InitGame.LoadedLevelName != "loginScene")
                            CSSoldierCfg.GM_AddHero(stringToEdit);
                        break;
                    case 5://积分
                        if (SCR_InitGame.LoadedLevelName != "mainlineScene" && SCR_InitGame.LoadedLevelName!= "loginScene")
                            CSGac2GasShellCall.GM_AddIntegral(stringToEdit);
                        break;
                    case 6://自动出兵
                        CSDll2Unity.ResetAutoArms();
                        break;
                    case 7://清除CD
                        CSDll2Unity.ClearAllCD();
                        break;
                    case 8://清除指引
                        CSDll2Unity.SetGuideState();
                        break;
                    case 9://出兵
                        {
                            // Expects "name,count": text without a comma makes strArray[1] out of
                            // range. Like cases 13, 15 and 18, this uses CSBattleMgr.f_instance
                            // without a null check, so it needs an active battle.
                            var strArray = stringToEdit.Split(',');
                            CSBattleMgr.f_instance.RecruitSoldiers(strArray[0], int.Parse(strArray[1]), Vector3.zero, true, false, false, false, false, 0, 1f, true, true, false);
                        }
                        break;
                    case 10://敌人血量
                        // Toggle: flips ms_bShowEnemyInfo, reports the change, and shows or hides
                        // the enemy MP display if one exists.
                        if (CSBattleMgr.ms_bShowEnemyInfo == true)
                        {
                            SetGMRetMsg("关闭敌方数据");
                            CSBattleMgr.ms_bShowEnemyInfo = false;
                            if (SCR_EnemyMP.f_instance != null)
                                SCR_EnemyMP.f_instance.gameObject.SetActive(false);
                        }
                        else
                        { 
                            SetGMRetMsg("显示敌方数据"); 
                            CSBattleMgr.ms_bShowEnemyInfo = true; 
                            if (SCR_EnemyMP.f_instance != null)
                                SCR_EnemyMP.f_instance.gameObject.SetActive(true);
                        }
                        break;
                    case 11://玩家经验
                        CSGac2GasShellCall.GM_AddPlayerExp(int.Parse(stringToEdit));
                        break;
                    case 12:
                        // Unlike the other cases, this returns from the whole window function, so
                        // on these scenes the close, hint and drag controls are skipped for that
                        // pass.
                        if (SCR_InitGame.LoadedLevelName == "mainlineScene" || SCR_InitGame.LoadedLevelName == "loginScene")
                            return;
                        // Grants all heroes, 999999 experience and every item in one click; the
                        // text parameter is ignored.
                        CSGac2GasShellCall.GM_AddHero("all");
                        CSGac2GasShellCall.GM_AddPlayerExp(999999);
                        CSItem.GM_AddItemAll();
                        break;
                    case 13://基地升级
                        CSBattleMgr.f_instance.GMFortUpgrade();
                        break;
                    case 14:
                        CSSceneMgr.ms_bDebug = !CSSceneMgr.ms_bDebug;
                        break;
                    case 15:
                        CSBattleMgr.f_instance.f_playerTeam.f_fort.GMFortMaxMp();  
                        break;
                    case 16://取消PVP限制
                        SCR_PVPMgr._bOpenPVPGM = true;
                        SetGMRetMsg("关闭PVP限制");
                        break;
                    case 17://改变出兵方式
                        // Each toggle case flips a static flag and reports the new state through
                        // SetGMRetMsg.
                        CSParabolicRefreshSoldiers.ms_bGMRefreshStyle = !CSParabolicRefreshSoldiers.ms_bGMRefreshStyle;
                        var szMsg = CSParabolicRefreshSoldiers.ms_bGMRefreshStyle ? "取消战线出兵" : "开启战线出兵";
                        SetGMRetMsg(szMsg);
                        break;
                    case 18://敌方基地血量置为0
                        // A running survival tick is unregistered first; then Death is called on
                        // the enemy team's fort.
                        if (CSTaskGoalStar.ms_bSurvivalTask && CSTaskGoalStar.f_instance != null)
                            CSTaskGoalStar.f_instance.UnRegisterSurvivalTick();
                        CSBattleMgr.f_instance.f_enemyTeam.f_fort.Death(Vector3.zero, Vector3.zero, true, true, false, null);
                        break;
                    case 19://基地升级增加魔法值
                        CSFortMp.ms_bUpgradeAddMp = !CSFortMp.ms_bUpgradeAddMp;
                        var szMsg1 = CSFortMp.ms_bUpgradeAddMp ? "开启" : "关闭";
                        SetGMRetMsg(szMsg1);
                        break;
                    case 20:
                        CSBallGameMgr._UseGM = true;
                        SetGMRetMsg("关闭落球限制");
                        break;
                    case 21://send技能
                        SetGMRetMsg("添加技能点");
                        CSGac2GasShellCall.GM_AddSkillPointNum(int.Parse(stringToEdit));
                        break;
                    case 22:
                        if (CSBattleMgr.f_instance != null && CSBattleMgr.f_instance.f_playerTeam != null)
                        CSBattleMgr.f_instance.f_playerTeam.GM_AddSpeed(float.Parse(stringToEdit));
                        break;
                    case 23:
                        SCR_ActivityPanel.m_bCheckActivityNum = false;
                        break;
                    case 24:
                        CSGac2GasShellCall.AddStamina(int.Parse(stringToEdit));
                        break;
                    case 25:
                        // Works only in the level-select scene with the chapter button panel
                        // present; the flag is also read through f_bShowTestBtn.
                        if (SCR_InitGame.LoadedLevelName == "selectLevelScene")
                        {
                            if (SCR_BelowChapterBtn.f_instance != null)
                            {
                                ms_bShowTestBtn = !ms_bShowTestBtn;
                                SetGMRetMsg(ms_bShowTestBtn ? "显示测试按钮" : "隐藏测试按钮");
                                SCR_BelowChapterBtn.f_instance.SetTestBtnState(ms_bShowTestBtn);
                            }
                        }
                        break;
                    case 26:
                        CSGac2GasShellCall.GM_AddRechargeTicket(int.Parse(stringToEdit));
                        break;
                    default:
                        break;
                }
            }

          
            // Closing only clears the flag; on later passes OnGUI stops drawing the window and
            // hides the background.
            if (GUI.Button(new Rect(m_fWidth * 35, m_fHeigh * 2, m_fWidth * 5, m_fHeigh * 4), "关闭"))
            {
                f_bIsOpenGM = false;
            }

            if (GUI.Button(new Rect(m_fWidth, m_fHeigh * 35, m_fWidth * 4, m_fHeigh * 4), "提示"))
            {
                m_bIsShowDes = true;
            }

            // The description and the result message share one rect; the result message is drawn
            // later, so it sits on top. Clicking either overlay dismisses it.
            if (m_bIsShowDes)
            {
                GUI.skin.button.richText = true;//开启RICH功能
                GUI.skin.button.wordWrap = true;

                // toolbarint indexes m_GMDes, which holds one entry per grid label.
                if (GUI.Button(new Rect(0, 0, Screen.width * 3 / 5, Screen.height * 3 / 5), m_GMDes[toolbarint]))
                {
                    m_bIsShowDes = false;
                }
            }

            if (m_bIsShowRetMsg)
            {
                GUI.skin.button.richText = true;//开启RICH功能
                GUI.skin.button.wordWrap = true;

                if (GUI.Button(new Rect(0, 0, Screen.width * 3 / 5, Screen.height * 3 / 5), m_sGmRetMsg)) 
                {
                    m_bIsShowRetMsg = false;
                }
            }
            // Only the top-left 40×40-unit area acts as a drag handle.
            GUI.DragWindow(new Rect(0, 0, m_fWidth * 40, m_fHeigh * 40));
        }

        public static void SetBattleEvent(string sAttackerName, string sSuffererName, float uDamage, float sSufferCurHP)
        {
            // Events are dropped until the battle window's start button is pressed.
            if (m_bbeginBattleInformation == false)
            {
                return;
            }
            m_sAttackerName = sAttackerName;
            m_sSuffererName = sSuffererName;
            m_uDamage = uDamage;
            m_sSufferHP = sSufferCurHP;
            stringto = string.Format("{0}遭到{1}攻击，所受伤害为{2}，当前血量为{3}", m_sSuffererName, m_sAttackerName, m_uDamage, m_sSufferHP);
            stringtoxiugai = "";

            // The log is rebuilt newest first with 1-based numbers, so the newest line carries the
            // largest number. With 99 entries stored, a call adds a 100th, renders all 100, then
            // removes the oldest; the list stays at 99 while the text shows 100 lines.
            if (lstTest.Count <= 99)
            {
                lstTest.Add(stringto);
                for (int i = lstTest.Count - 1; i >= 0; i--)
                {
                    stringtoxiugai = stringtoxiugai + (i + 1) + ":   " + lstTest[i] + "\r\n";
                }
            }
            if (lstTest.Count > 99)
            {
                // Index 0 is the oldest entry.
                lstTest.Remove(lstTest[0]);          
            }
        }
        /// <summary>
        /// 战斗信息面板
        /// </summary>
        /// <param name="num"></param>
        private void DoWindowBattleInformation(int num)
        {
            // Edits in the text area last only until the next recorded event or a clear rebuilds
            // the string; 200000 is its character cap.
            stringtoxiugai = GUI.TextArea(new Rect(m_fWidth * 2, m_fHeigh * 2, m_fWidth * 30, m_fHeigh * 38), stringtoxiugai, 200000);
            
            if (GUI.Button(new Rect(m_fWidth * 35, m_fHeigh * 2, m_fWidth * 5, m_fHeigh * 4), "关闭"))
            {
                // Closing also stops recording, so after reopening the window the start button is
                // needed again.
                m_bIsOpenBattleInfor = false;
                m_bbeginBattleInformation = false;
            }
            if (GUI.Button(new Rect(m_fWidth * 35, m_fHeigh * 30, m_fWidth * 5, m_fHeigh * 4), "清屏"))
            {
                // Clears both the stored entries and the rendered text.
                lstTest.Clear();
                stringtoxiugai = "";
            }
            if (GUI.Button(new Rect(m_fWidth * 35, m_fHeigh * 16, m_fWidth * 5, m_fHeigh * 4), "开启"))
            {
                m_bbeginBattleInformation = true;
            }
        }


        void OnGUI()
        {
            // The GM panel needs both the config switch and the open debug tool; Init runs first
            // so every rect below uses the current screen size.
            if (CSGacConfig.f_Inst.f_bIsOpenGM && SCR_DebugToolButton.f_bIsOpenDebugTool == true)
            {

                Init();

                if (f_bIsOpenGM)
                {
                    // The background prefab is created once, on first need, at the position of the
                    // object tagged UIRoot; after that it is only shown or hidden.
                    if (m_objBackground == null)
                    {
                        m_objBackground = CSPrefabMgr.CreateGameObject("DebugToolBackground");
                        m_objBackground.transform.position = GameObject.FindGameObjectWithTag("UIRoot").transform.position;
                    }
                    if (m_objBackground.activeSelf == false)
                    {
                        m_objBackground.SetActive(true);
                    }
                    // Window id 5 differs from the battle window's id 6, which keeps the two IMGUI
                    // windows apart.
                    windowRect = GUI.Window(5, windowRect, DoMyWindow, "GM 工具");
                }
                else if (m_bIsOpenTestMode)
                {
                    if (m_objBackground != null && m_objBackground.activeSelf == true)
                    {
                        m_objBackground.SetActive(false);
                    }
                    // The GM button is reachable only in test mode, which Update toggles.
                    if (GUI.Button(new Rect(m_fWidth * 8, 0, m_fWidth * 8, m_fHeigh * 8), "GM"))
                    {
                        f_bIsOpenGM = true;
                    }
                }
                else
                {
                    if (m_objBackground != null && m_objBackground.activeSelf == true)
                    {
                        m_objBackground.SetActive(false);
                    }
                }
            }

            // When GM is off in config, this component disables itself, so Unity stops calling its
            // Update and OnGUI; the battle panel call below still runs for this pass.
            if (CSGacConfig.f_Inst.f_bIsOpenGM == false)
            {
                this.gameObject.GetComponent<SCR_GMTools>().enabled = false;
            }

            OnGUIgagin();

        }

        private void OnGUIgagin()
        {
            // Gated by a separate config flag; it runs only from OnGUI, so it also depends on this
            // component staying enabled.
            if (CSGacConfig.f_Inst.f_bIsOpenFightMsg && SCR_DebugToolButton.f_bIsOpenDebugTool == true)
            {
                Init();

                if (m_bIsOpenBattleInfor)
                {
                    windowRecto = GUI.Window(6, windowRecto, DoWindowBattleInformation, "战斗信息 工具");
                }
                else if (m_bIsOpenBattleInformation)
                {
                    // Shown while the battle info flag toggled in Update is on; it opens the
                    // window, but recording still waits for the start button.
                    if (GUI.Button(new Rect(m_fWidth * 24, 0, m_fWidth * 8, m_fHeigh * 8), "战斗信息"))
                    {
                        m_bIsOpenBattleInfor = true;
                    }
                }
            }
        }

        public static void SetGMRetMsg(string sGmRetMsg)
        {
            // While the overlay is visible, each new message is appended on a new line; once the
            // overlay is dismissed, the next message replaces the text.
            if (m_bIsShowRetMsg)
            {
                m_sGmRetMsg = m_sGmRetMsg + "\n" + sGmRetMsg;
            }
            else
            {
                m_sGmRetMsg = sGmRetMsg;
            }
            m_bIsShowRetMsg = true;
        }
    }
}
