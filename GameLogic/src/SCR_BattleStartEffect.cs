/*
 * Runs the camera intro before a battle, then hands control to the battle. CameraPlayAni picks an
 * opening for the current field: test, boss and woodcutting fields and non-stage openings place
 * the camera directly and call Startup, while PVP and stage openings play a camera animation and
 * invoke Startup after its length. Startup computes waypoints and per-second velocities, spawns
 * the side markers, picks a state and enables Update, which steps a state machine on elapsed time.
 * Every finishing state limits the HP camera to layer 8, calls m_callback, disables this behaviour
 * and runs GameBegin.
 */
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Fight.MagicEffect;
using GameLogic.ConcretEntity.Character;
using GameLogic.Framework;
using GameLogic.UI.Demo2Scene.Guide;
using UnityEngine;
using GameLogic.Guide;
using GameEngine.TimeMgr;
using GameEngine.Tick;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.BattleAddSoldier;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.RefreshSoldiers;

/// <summary>
/// 战斗开始前镜头移动
/// </summary>
class SCR_BattleStartEffect : MonoBehaviour
{
    /// <summary>
    /// 镜头归位的状态
    /// </summary>
    public static bool ms_bLookAtPlayerFort = false;
    /// <summary>
    /// 战斗开始回调函数
    /// </summary>
    CallBackDelegate m_callback;


    /// <summary>
    /// 动画持续时间
    /// </summary>
    private float m_fAniTime;

    /// <summary>
    /// 停留时间
    /// </summary>
    private float m_fStopTime = 1;

    /// <summary>
    /// 移动时间
    /// </summary>
    private float m_fMoveTime = 1;

    /// <summary>
    /// 回到主基地的时间
    /// </summary>
    private float m_fBackTime = 1.4f;

    /// <summary>
    /// 计时器
    /// </summary>
    private float m_fTimeCount;

    /// <summary>
    /// 镜头运行的状态
    /// </summary>
    private EEffectState m_eEffectState;

    /// <summary>
    /// Reset in Startup and shown by ShowBattleStartTips when the field has no start dialog.
    /// </summary>
    private CSBattleStartTips m_uiBattleStartTips = new CSBattleStartTips();

    Vector3 m_vec3CameraPos;                //摄像机初始位置
    Vector3 m_vecFarToEnemyFortPos;         //摄像机朝敌方基地移动目标点
    Vector3 speed2;                         //镜头飞向敌方基地的速度
    Vector3 m_vecEnemyToPlayerFortPos = new Vector3();  //镜头飞回来路上经过的目标点
    /// <summary>
    /// Velocity of the return leg, from the enemy-fort waypoint to m_vecEnemyToPlayerFortPos,
    /// covered in m_fBackTime.
    /// </summary>
    Vector3 speed3;

    /// <summary>
    /// 飞回的镜头位置
    /// </summary>
    Vector3 m_vedFarToPlayerFortPos;        //摄像机初始位置（反方向）
    /// <summary>
    /// Velocity from the starting camera position to m_vedFarToPlayerFortPos over m_fMoveTime, set
    /// in Startup.
    /// </summary>
    Vector3 speed4;

    /// <summary>
    /// 目标位置
    /// </summary>
    Vector3 m_vecTargetPos;

    /// <summary>
    /// 距离面板的距离
    /// </summary>
    float m_fCameraDist;
    /// <summary>
    /// Open style from the battlefield config; only the last branch of CameraPlayAni assigns it,
    /// and Startup reads it to choose the camera state.
    /// </summary>
    private string m_sOpenStype = "";                    //舞台

    /// <summary>
    /// 关卡id
    /// </summary>
    string m_sLevelId;


    /// <summary>
    /// 时间检测
    /// </summary>
    private CSTimeCheckPoint m_timeCheckPoint;

    /// <summary>
    /// Released and cleared by OnTickPlayTalk.
    /// </summary>
    private CSTick m_tick;

    /// <summary>
    /// 镜头动画
    /// </summary>
    private Animation m_ani;

    /// <summary>
    /// 指引事件
    /// </summary>
    void Awake()
    {
        // Paired with UnRegisterGuide in OnDestroy; the handler starts the upgrade talk.
        SCR_GuideMgr.RegisterGuide("基地升级", DoFontUpgradeGuide);
    }

    /// <summary>
    /// 播放镜头移动的动画
    /// </summary>
    public void CameraPlayAni()
    {
        // Both flags are cleared so Update stays idle until Startup runs, which may happen later
        // through Invoke.
        m_bIsStartMove = false;
        ms_bLookAtPlayerFort = false;
        GameObject objCamera = GameObject.FindGameObjectWithTag("MainCamera");
        m_ani = objCamera.GetComponent<Animation>();
        //播放镜头移动，主基地显示动画，动画结束后调用Startup()
        string _sFieldName = CSSceneMgr.f_sCurFieldId;
        // Test and boss fields skip the animation and start from a fixed camera position.
        if (_sFieldName == "test" || _sFieldName == "boss")
        {
            Camera.main.transform.position = new Vector3(7.9f, 44.7f, -50.7f);
            Startup();
        }
        else if(CSSceneMgr.f_bPVPRefreshStyle)
        {
            m_ani.Play("Camera_MoveJJC");
            m_fAniTime = m_ani["Camera_MoveJJC"].length;
            // Invoke looks the method up by name, so Startup must keep this name. CancelInvoke in
            // BattleStartEffectOnDestroy stops it while it is still pending.
            Invoke("Startup", m_fAniTime);
            ms_bLookAtPlayerFort = true;
        }
        else if (_sFieldName.Contains("Woodcutting"))
        {
            // The config value is read as a bracketed list. The first and last characters are
            // stripped, then the comma-separated parts are used in order as x, y, z.
            string _postion = CSBattleStrValueCfg.GetData("伐木固定镜头位置").Value;
            _postion = _postion.Substring(1,_postion.Length-2);
            string[] _arrPos = _postion.Split(',');
            // Fewer than three comma-separated parts throws IndexOutOfRangeException, and a
            // non-numeric part throws from float.Parse.
            float _x = float.Parse(_arrPos[0]);
            float _y = float.Parse(_arrPos[1]);
            float _z = float.Parse(_arrPos[2]);
            Camera.main.transform.position = new Vector3(_x,_y, _z);

            float _oAngle = CSBattleValueCfg.GetData("伐木固定镜头X旋转").f_fNum;
            // Sets only the X rotation; the Y and Z rotation become 0.
            Camera.main.transform.localEulerAngles =  Vector3.right * _oAngle;
            Startup();
        }
        else
        {

            // The GetData result is used directly, so the current field needs a battlefield config
            // entry here.
            m_sOpenStype = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sOpenStyle;
            if (m_sOpenStype == "舞台")
            {
                I_Unity2Dll.PlaySound("核心战斗开场");
                m_ani.Play("Camera_Move");
                m_fAniTime = m_ani["Camera_Move"].length;
                Invoke("Startup", m_fAniTime);
            }
            else
            {
                //直接开始游戏
                Camera.main.transform.position = new Vector3(7.9f, 44.7f, -50.7f);
                Startup();
                // The camera is placed directly for this style too; only the flag differs.
                if (m_sOpenStype == "我方")
                {
                    ms_bLookAtPlayerFort = true;
                }
            }
        }

    }

    /// <summary>
    /// 镜头状态转换
    /// </summary>
    void Startup()
    {
        //初始化
        m_uiBattleStartTips.Reset();
        // Read after the animation or direct placement, so this is where the camera sits before
        // the fly-over.
        m_vec3CameraPos = Camera.main.transform.position;
        Vector3 dir = Camera.main.transform.forward;

        //射线和面板求交
        m_vecFarToEnemyFortPos = new Vector3(CSBattleMgr.f_instance.f_vec3EnemyFortPos.x, 9, -7f);

        // Velocity that covers the gap in m_fMoveTime seconds. For example, from (7.9, 44.7,
        // -50.7) to an enemy fort at x 30, target (30, 9, -7), it is (22.1, -35.7, 43.7) per
        // second.
        speed2 = (m_vecFarToEnemyFortPos - m_vec3CameraPos) / m_fMoveTime;


        //目标位置
        m_vecTargetPos = CSBattleMgr.f_instance.f_vec3PlayerFortPos;
        // Distance along the forward ray from the player fort back to the plane y 9; e.g. fort y 0
        // and forward y -0.6 give (0 - 9) / -0.6 = 15.
        m_fCameraDist = (m_vecTargetPos.y - 9) / dir.y;

        // Stepping back from the fort by that distance lands on y 9, since 0 - (-0.6 × 15) = 9.
        // The camera therefore stops at height 9, still looking along its forward at the fort.
        m_vecEnemyToPlayerFortPos = m_vecTargetPos - dir * m_fCameraDist;
        // Velocity for the return leg, from the enemy waypoint to that point, over m_fBackTime
        // (1.4 s).
        speed3 = (m_vecEnemyToPlayerFortPos - m_vecFarToEnemyFortPos) / m_fBackTime;





        //远方一点位置
        m_vedFarToPlayerFortPos = new Vector3(-8.263206f,9, -7f);



        speed4 = (m_vedFarToPlayerFortPos - m_vec3CameraPos) / m_fMoveTime;


        // Boss fields get only the player-side marker.
        CSPrefabMgr.CreateGameObject("You");

        if (CSSceneMgr.f_sCurFieldId != "boss")
        {
            CSPrefabMgr.CreateGameObject("Enemy");
        }


        m_sLevelId = CSSceneMgr.f_sCurFieldId;
        SCR_GameMain.SetTimeScale(1);

        // Mirrors the branches of CameraPlayAni so the state matches how the camera was placed.
        // Stage and enemy open styles fly to the enemy fort first; any other style snaps to the
        // player-side far point.
        if (m_sLevelId == "test" || m_sLevelId == "boss")
        {
            m_eEffectState = EEffectState.eEs_Test;
        }
        else if(m_sLevelId.Contains("Woodcutting") || CSSceneMgr.f_bPVPRefreshStyle)
        {
            m_eEffectState = EEffectState.eEs_Fixed;
        }
        else
        {
            if (m_sOpenStype == "舞台" || m_sOpenStype == "敌方")
            {
                m_eEffectState = EEffectState.eES_FarToEnemyFort;
            }
            else
            {
                m_eEffectState = EEffectState.eEs_FarToPlayerFort;
            }
        }
        m_fTimeCount = 0;
        m_timeCheckPoint = new CSTimeCheckPoint();
        m_bIsStartMove = true;
        // PVP fields skip the start-of-battle soldier refresh.
        if(!CSSceneMgr.f_bPVPRefreshStyle)
        {
            CSBattleStartRefreshSoldier.BattleStartRefreshSoldier(CSSceneMgr.f_sCurFieldId);
        }       


    }


    /// <summary>
    /// 镜头移动开始
    /// </summary>
    private bool m_bIsStartMove = false;
    // Update is called once per frame
    void Update()
    {
        // Idle until Startup has computed the waypoints and created m_timeCheckPoint.
        if(!m_bIsStartMove)
        {
            return;
        }
        // m_fTimeCount is the time spent in the current state; every transition resets it to 0.
        m_fTimeCount += m_timeCheckPoint.GetElapse();

        switch (m_eEffectState)
        {
            case EEffectState.eES_Stop:
                // Holds at the enemy fort for m_fStopTime (1 s) before flying back.
                if (m_fTimeCount > m_fStopTime)
                {
                    m_eEffectState = EEffectState.eES_EnemyToPlayerFort;
                    m_fTimeCount = 0;
                }
                break;
            case EEffectState.eES_FarToEnemyFort:
                // Positions are integrated per frame, and when time runs out the camera snaps to
                // the exact waypoint to remove overshoot. The path runs FarToEnemyFort (1 s), then
                // Stop (1 s), then EnemyToPlayerFort (1.4 s), 3.4 s in total with the default
                // times.
                Camera.main.transform.position += speed2 * m_timeCheckPoint.GetElapse();
                if (m_fTimeCount > m_fMoveTime)
                {
                    Camera.main.transform.position = m_vecFarToEnemyFortPos;
                    m_fTimeCount = 0;
                    m_eEffectState = EEffectState.eES_Stop;
                    CSBattleMgr.f_instance.ShowFortBirth();
                }
                break;
            case EEffectState.eES_EnemyToPlayerFort:
                Camera.main.transform.position += speed3 * m_timeCheckPoint.GetElapse();
                if (m_fTimeCount > m_fBackTime)
                {
                    Camera.main.transform.position = m_vecEnemyToPlayerFortPos;
                    // 1 << 8 limits the camera's culling mask to layer 8 alone.
                    CSLoadSceneUIRoot.f_objUICam.cullingMask = 1 << 8;

                    CSBattleMgr.f_instance.DestroySceneEffect();
                    CSBattleMgr.f_instance.f_HPcam.cullingMask = 1 << 8;

                    // A null callback throws here, so f_callback must be assigned before the intro
                    // finishes.
                    m_callback();
                    // Disabling the behaviour stops further Update calls, so the final state runs
                    // only once.
                    enabled = false;
                    GameBegin();
                }
                break;
            case EEffectState.eEs_FarToPlayerFort:
                // This state snaps to the far point in one frame; no movement is animated.
                Camera.main.transform.position = m_vedFarToPlayerFortPos;
                CSBattleMgr.f_instance.ShowFortBirth();
                m_fTimeCount = 0;

                CSLoadSceneUIRoot.f_objUICam.cullingMask = 1 << 8;

                CSBattleMgr.f_instance.DestroySceneEffect();
                CSBattleMgr.f_instance.f_HPcam.cullingMask = 1 << 8;

                m_callback();
                enabled = false;
                GameBegin();
                break;
            case EEffectState.eEs_Test:
                // Unlike the other end states, this one leaves the UI camera mask and scene
                // effects alone and sets a fixed camera angle and position.
                CSBattleMgr.f_instance.ShowFortBirth();
                Camera.main.transform.eulerAngles = new Vector3(36.6f, 0, 0);
                Camera.main.transform.position = new Vector3(10.02f, 9.0f, -9.8f);

                CSBattleMgr.f_instance.f_HPcam.cullingMask = 1 << 8;

                m_callback();
                enabled = false;
                GameBegin();
                break;
            case EEffectState.eEs_Fixed:
                CSBattleMgr.f_instance.ShowFortBirth();
                m_fTimeCount = 0;

                CSLoadSceneUIRoot.f_objUICam.cullingMask = 1 << 8;

                CSBattleMgr.f_instance.DestroySceneEffect();
                CSBattleMgr.f_instance.f_HPcam.cullingMask = 1 << 8;

                m_callback();
                enabled = false;
                GameBegin();

                break;
            case EEffectState.eEs_Top:
                break;
        }
        // Marks this frame so the next GetElapse covers only one frame.
        m_timeCheckPoint.SetCheckPoint();
    }

    /// <summary>
    /// 镜头移动完成之后显示出兵面板,并且启动游戏
    /// </summary>
    private void GameBegin()
    {
        //在镜头移动结束后再播放开始对话，如果关卡支持战斗开启对话才播对话
        CSPVPMgr.ms_bPVPStartPre = false;
        CSDll2Unity.ResetPinchCamera();
        // After 0.5 s, StartCameraAutoMove sets the battle camera's auto left-border flag.
        Invoke("StartCameraAutoMove", 0.5f); 

        // Shows the start dialog or tips through the static SCR_BattleScene reference.
        SCR_BattleScene.m_scrBattleStartEffect.ShowBattleStartTips();
    }
    /// <summary>
    /// 自动移动
    /// </summary>
    private void StartCameraAutoMove()
    {
        SCR_BattleScene.m_scrBattleCameraMove.f_bIsAutoLeftBorder = true;
    }


    

    #region   指定指引

    /// <summary>
    /// 镜头确定以后播放出兵指引
    /// </summary>
    void OnTickPlayTalk()
    {
        // The tick unregisters itself so the talk plays once; time scale 0 then pauses the battle
        // while it shows.
        CSBattleMgr.f_instance.UnRegisterTick(m_tick);
        m_tick = null;
        CSCommunication.PlayTalk("小弟2");
        SCR_GameMain.SetTimeScale(0f);

    }




    #region  互动红点框

    /// <summary>
    /// 划动红点框
    /// </summary>
    void InvokeShowArmsBtn()
    {
        // Shows the configured communication window and pauses time; reached only through the
        // delayed Invoke in StartCheckAddSoldierTime.
        I_Unity2Dll.ShowCommunicationWnd(CSBattleAddSoldier.ms_BattleAddEventCfg.f_sCommunication);
        SCR_GameMain.SetTimeScale(0f);
    }


    /// <summary>
    /// 开始对话指引计时
    /// </summary>
    void StartCheckAddSoldierTime()
    {
        // The delay runs only while the current guide is this level's battle guide (level id plus
        // the battle suffix). f_uAddTime is passed to Invoke as a delay in seconds.
        if (SCR_GuideMgr.m_sCurGuide == m_sLevelId + "战斗")
        {
            int _itime = CSBattleAddSoldier.ms_BattleAddEventCfg.f_uAddTime;
            Invoke("InvokeShowArmsBtn", _itime);
        }

    }

    /// <summary>
    /// 开始前序引导
    /// </summary>
    public void PrologueGuide()
    {
        // The timer reads ms_BattleAddEventCfg again when it fires, so it starts only when a
        // config is present now.
        if(CSBattleAddSoldier.ms_BattleAddEventCfg!=null)
        {
            //开启对话触发指引
            StartCheckAddSoldierTime();
        }
        if (!CSSceneMgr.f_bPVPRefreshStyle)
        {
            SCR_ArmsBtnMgr.InstancePlayer.SetCanRefreshSoldier(true);
        }
        // m_sLevelId is set in Startup, so this must be called after it; a null id matches no
        // case.
        switch(m_sLevelId)
        {
            case "普通1_1":
                {
                    if(SCR_GuideMgr.m_sCurGuide == "普通1_1战斗")
                    {
                        //1-1开幕指引 
                        CSSoldierClickGuide.ArmsBtnCreateWireFrameByName("胖火枪",true,true);
                    }
                }
                break;
            case "普通1_4":
                {
                    if (SCR_GuideMgr.m_sCurGuide == "普通1_4战斗")
                    {
                        CSSoldierClickGuide.ArmsBtnCreateWireFrameByName("投石机", true, true);
                    }
                }
                break;
            case  "FightThreeHeadsDragon":
                {
                    GameLogic.Scene.BattleScene.Activities.CSFightThreeDragon._instace.CreateWaveSoldiers(1);

                }
                break;
            case "Woodcutting1":
                {
                    CSBattleMgr.f_instance.f_enemyTeam.f_woodcutting.CreateSoldier();
                }
                break;
            case "OneVSSeven":
                {
                    GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_OpenOneVSSeven = true;
                }
                break;
            case "Snatch":
                {
                    // The pause and window appear only until that story step is recorded as
                    // finished.
                    if (!I_Unity2Dll.CheckFinished("掠夺剧情"))
                    {
                        SCR_GameMain.SetTimeScale(0f);
                        I_Unity2Dll.ShowCommunicationWnd("掠夺2");
                    }
                }
                break;
        }
    }
    #endregion


    #endregion


    #region  基地升级前指引开始
    /// <summary>
    /// 对话完了以后才发送引导
    /// </summary>
    /// <param name="sGuideName"></param>
    private void DoFontUpgradeGuide(string sGuideName)
    {
        // The guide name is ignored; any trigger of the registered guide starts the talk.
        invokePlayerTalkk();
    }

    /// <summary>
    /// 战斗开始指引
    /// </summary>
    /// <param name="sGuideName"></param>
    private void DoGuide(string sGuideName)
    {
      
    }

    /// <summary>
    /// 播第一步指引
    /// </summary>
    void invokePlayerTalkk()
    {
        // An empty field id means no battle field is loaded, so no talk is played.
        if (CSSceneMgr.f_sCurFieldId =="")
        {
            return;
        }
        I_Unity2Dll.ResetClientDataInfo("已完成指引");
        CSCommunication.PlayTalk("基地升级1");
        // Time stays paused after the talk starts.
        SCR_GameMain.SetTimeScale(0);
    }

    /// <summary>
    /// 播第一步指引
    /// </summary>
    void invokePlakTalk()
    {
        if (CSSceneMgr.f_sCurFieldId == "")
        {
            return;
        }
        I_Unity2Dll.ResetClientDataInfo("已完成指引");
        CSCommunication.PlayTalk("免费2级兵1");
    }

    #endregion
    #region 属性
    public CSBattleStartTips f_uiBattleStartTips
    {
        get { return m_uiBattleStartTips; }
    }

    public CallBackDelegate f_callback
    {
        set { m_callback = value; }
    }
    #endregion

    /// <summary>
    /// OnDestroy
    /// </summary>
    public void OnDestroy()
    {
        // Removes the handler registered in Awake.
        SCR_GuideMgr.UnRegisterGuide("基地升级");
    }

    public void ShowBattleStartTips()
    {
        //检测剧情对话
        if (CSDialogTriggerCfg.HasStartDialog(CSSceneMgr.f_sCurFieldId))
        {
            // A field with a start dialog plays it and returns, so the tips are shown only for
            // fields without one.
            CSDialogTrigger.PlayStartDialog(CSSceneMgr.f_sCurFieldId);
            return;
        }
        f_uiBattleStartTips.Show();
    }

    private void AddSoldier()
    {
        List<CSGuideSoldierCfg> _cfg = CSGuideSoldierCfg.GetDictionary();

        List<CSCharacter> _characters = new List<CSCharacter>();

        for (int i = 0; i < _cfg.Count; i++)
        {
            CSCharacter _temp = CSBattleMgr.f_instance.RecruitDiggerSoldiers(_cfg[i].name, 1, _cfg[i].pos, _cfg[i].isPlayer);
            _characters.Add(_temp);

        }

        for (int i = 0; i < _characters.Count; ++i)
        {
            _characters[i].ResetTarget();
        }

    }

    public void BattleStartEffectOnDestroy()
    {
        // Cancels every pending Invoke on this behaviour, including a delayed Startup,
        // StartCameraAutoMove and InvokeShowArmsBtn.
        CancelInvoke();
        CSBattleAddSoldier.Reset();
        
    }

    /// <summary>
    /// 镜头运行状态
    /// </summary>
    private enum EEffectState
    {
        eEs_Top,
        /// <summary>
        /// Entered from eES_FarToEnemyFort and left for eES_EnemyToPlayerFort after m_fStopTime.
        /// </summary>
        eES_Stop,
        eES_FarToEnemyFort,
        eES_EnemyToPlayerFort,
        eEs_FarToPlayerFort,
        eES_Down,
        eES_PlayerFort,
        eEs_Test,
        eEs_Fixed,
    }
}
