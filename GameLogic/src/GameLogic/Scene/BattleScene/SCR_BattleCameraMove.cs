/*
 * Moves the battle camera sideways and sets its zoom level on every frame. Update takes the
 * current state from CSCameraAnimatorRule and hands off to follow, shock-wave or freeze movement,
 * using a delta time measured with a CSTimeCheckPoint. Follow movement tracks the player unit that
 * GetPlayerFront picks as the front line, eases speed with accelerations derived from
 * constant-acceleration motion, and keeps the camera between borders that CameraToLeftBorder
 * records. GetMaxGears picks a zoom gear from visible units' attack ranges, population and flying
 * units, and CameraAutoMove applies that gear's configured offsets. Drag calls start timers that
 * return to follow mode and to automatic zoom after a configured delay. Update depends on fields
 * that Init sets.
 */
namespace GameLogic.Scene.BattleScene
{
    using Character = GameLogic.ConcretEntity.Character;

    /// <summary>
    /// MonoBehaviour with a static accessor. m_instance is set in Init, not in Awake, so f_instance
    /// stays null until Init has been called.
    /// </summary>
    internal class SCR_BattleCameraMove : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Unity calls Start before this component's first Update. That matters because the three
        /// lists created here are cleared and filled by GetPlayerFront and GetMaxGears during
        /// Update.
        /// </summary>
        void Start()
        {
            // m_fTimerCount is the delay in seconds that both Timer (return to follow after a drag
            // or skill) and AutoScaleTimer (re-enable automatic zoom) compare against
            // realtimeSinceStartup.
            m_fTimerCount = GameLogic.Config.CSBattleValueCfg.GetData("摄像机自动回归时间").f_fNum;
            // Speed scale passed to CameraAutoMove while dragging, on the first automatic zoom
            // after a drag, and by SetCarameFeeeze.
            m_fSpeedFactor = GameLogic.Config.CSBattleValueCfg.GetData("拖动摄像机快速抬起的速度系数").f_fNum;
            // Gear used when no unit contributes a gear, or when there is no followed player unit.
            m_uDefaultGears = GameLogic.Config.CSBattleValueCfg.GetData("没有兵的时候摄像机默认档位").f_uNum;
            m_lstPlayerSpecialSol = new System.Collections.Generic.List<Character.CSCharacter>();
            m_lstEnemySpecialSol = new System.Collections.Generic.List<Character.CSCharacter>();
            m_lstBatterySol = new System.Collections.Generic.List<Character.CSCharacter>();
        }

        /// <summary>
        /// Must be called before the battle starts. It sets the singleton, caches this component's
        /// own GameObject and transform as the camera, forces follow state, reads the speed limits,
        /// and records wall and fort X positions from CSBattleMgr.
        /// </summary>
        public void Init()
        {
            m_instance = this;
            m_fMainCamera = gameObject;
            m_transMainCamera = m_fMainCamera.transform;

            // Plays the follow rule first and then reads the rule's current state, so
            // m_curCamerState matches whatever the rule object actually entered.
            CSCameraAnimatorRule.instance.PlayAniRule(ECameraAnimatorState.eCAS_FollowSolider, true);
            m_curCamerState = CSCameraAnimatorRule.instance.f_curAnimatorState;
            m_fMoveMaxSpeed = GameLogic.Config.CSBattleValueCfg.GetData("摄像机移动最大速度").f_fNum;
            m_fMoveMinSpeed = GameLogic.Config.CSBattleValueCfg.GetData("摄像机移动最小速度").f_fNum;
            // Both directional speeds start at the maximum, and follow movement decelerates from
            // there toward the minimum or the unit's speed.
            m_fLeftSpeed = m_fMoveMaxSpeed;
            m_fRightSpeed = m_fMoveMaxSpeed;
            m_timeCheckPoint = new GameEngine.TimeMgr.CSTimeCheckPoint();
            // If there is no wall, the fort X is shifted three units toward the field centre (+3
            // for the player side, -3 for the enemy side on the next line). Example: player fort
            // at -20 gives -17.
            m_fPlayerWallPosX = CSBattleMgr.f_instance.f_playerTeam.f_wall == null ? CSBattleMgr.f_instance.f_vec3PlayerFortPos.x + 3 : CSBattleMgr.f_instance.f_playerTeam.f_wall.f_position.x;
            m_fEnemyWallPosX = CSBattleMgr.f_instance.f_enemyTeam.f_wall == null ? CSBattleMgr.f_instance.f_vec3EnemyFortPos.x - 3 : CSBattleMgr.f_instance.f_enemyTeam.f_wall.f_position.x;
            // Half-width of the buffer window placed around a stopped followed unit in
            // UpdateCameraFollow. With a value of 3 and the unit at x=10, the window is [7,13].
            m_fErrorRange = GameLogic.Config.CSBattleValueCfg.GetData("摄像机移动缓冲模式区间一半的格子数").f_fNum;
            // These are only starting values. Update overwrites both front positions every frame
            // from GetPlayerFront and GetEnemyFront.
            m_fPlayerFrontPosX = CSBattleMgr.f_instance.f_playerTeam.f_fort.f_position.x;
            m_fEnemyFrontPosX = CSBattleMgr.f_instance.f_enemyTeam.f_fort.f_position.x;

        }

        /// <summary>
        /// Clears the direction flags and restores both directional speeds to the maximum. Runs
        /// when the followed unit changes and when the drag return timer expires.
        /// </summary>
        void InitValue()
        {
            m_bIsToLeftMove = false;
            m_bIsToRightMove = false;
            m_fLeftSpeed = m_fMoveMaxSpeed;
            m_fRightSpeed = m_fMoveMaxSpeed;
        }

        /// <summary>
        /// The order of steps matters. Border search comes first, then the game-state gates, the
        /// refresh nudges, front recomputation, delta time, state dispatch, timers, and finally
        /// zoom.
        /// </summary>
        void Update()
        {
            // With _IsManual set, every automatic behaviour stops, zoom included. The camera is
            // left wherever other code puts it.
            if (_IsManual)
            {
                return;
            }

            string curFieldId = CSSceneMgr.f_sCurFieldId;
            // PVP refresh mode and fields whose id contains "Woodcutting" skip all automatic
            // camera work.
            if (CSSceneMgr.f_bPVPRefreshStyle || curFieldId.Contains("Woodcutting")) return;

            // This runs before the game-start and game-over checks, so the left-border search can
            // finish even before the battle begins.
            if (m_bIsAutoLeftBorder)
            {
                CameraToLeftBorder();
            }
            if (CSBattleMgr.f_instance.f_bGameOver)
            {
                m_bIsToLeftMove = false;
                m_bIsToRightMove = false;
            }

            // Everything below runs only while a battle is in progress.
            if (CSBattleMgr.f_instance.f_bGameOver || !CSBattleMgr.f_instance.f_bGameStart) return;

            // Refresh nudges apply only when no direction flag is set and the camera is not
            // frozen.
            if (!m_bIsToLeftMove && !m_bIsToRightMove && !m_bFreeze)
            {
                if (m_bRefreshRight)
                {
                    // Uses Camera.main for the screen projection, not necessarily this component's
                    // object.
                    UnityEngine.Vector3 fortPos = UnityEngine.Camera.main.WorldToScreenPoint(CSBattleMgr.f_instance.f_vec3PlayerFortPos);
                    if (fortPos.x > UnityEngine.Screen.width * 0.15f)
                    {
                        // A fixed step of 3.6*13/1000 = 0.0468 units per frame, not scaled by
                        // delta time. It repeats until the player fort is within 15% of the
                        // screen's left edge.
                        m_fMainCamera.transform.localPosition += UnityEngine.Vector3.right * (3.6f * 13.0f / 1000.0f);
                    }
                    else
                    {
                        m_bRefreshRight = false;
                    }
                }

                if (m_bRefreshLeft)
                {
                    UnityEngine.Vector3 fortPos = UnityEngine.Camera.main.WorldToScreenPoint(CSBattleMgr.f_instance.f_vec3EnemyFortPos);
                    // Mirror of the right nudge. It moves left until the enemy fort is within 15%
                    // of the screen's right edge.
                    if (fortPos.x < UnityEngine.Screen.width - UnityEngine.Screen.width * 0.15f)
                    {
                        m_fMainCamera.transform.localPosition += UnityEngine.Vector3.left * (3.6f * 13.0f / 1000.0f);
                    }
                    else
                    {
                        m_bRefreshLeft = false;
                    }
                }
            }


            // These also set m_curPlayerCharacter and m_curEnemyCharacter, which the follow code
            // and the zoom coefficients read later in this same frame.
            m_fPlayerFrontPosX = GetPlayerFront();
            m_fEnemyFrontPosX = GetEnemyFront();

            // Before the check point has ever been set, a fixed 0.013 is used. Otherwise the
            // elapsed value since the previous frame's check point is used.
            m_fDeltTime = (float)(m_timeCheckPoint.GetLastTime() == 0 ? (float)(13) / 1000 : m_timeCheckPoint.GetElapse());
            // Resetting right away makes the next frame's elapse cover only one frame.
            m_timeCheckPoint.SetCheckPoint();

            // While frozen, the freeze state stored by SetCarameFeeeze is kept instead of being
            // overwritten by the animator rule's state.
            if (!m_bFreeze)
            {
                m_curCamerState = CSCameraAnimatorRule.instance.f_curAnimatorState;
            }
            switch (m_curCamerState)
            {
                case ECameraAnimatorState.eCAS_HorizontalShockWave:
                    {
                        UpdateCameraHorizontalShockWave();
                        break;
                    }
                case ECameraAnimatorState.eCAS_FollowSolider:
                    {
                        UpdateCameraFollow();
                        break;
                    }
                case ECameraAnimatorState.eCAS_Freeze:
                    {
                        UpdateCameraFreeze();
                        break;
                    }
                // The drag state does no automatic movement. States without a case here, such as
                // the default state, also leave the position untouched.
                case ECameraAnimatorState.eCAS_Drag:
                    {
                        break;
                    }
            }

            // m_bIsTime is set by DragEndCamera and HerizontalShockWaveStop, and it stays set
            // until Timer fires.
            if (m_bIsTime)
            {
                Timer();
            }

            // Once a drag zoom has finished, the first frame records its end time via
            // m_bIsSetAutoScale, and AutoScaleTimer turns automatic zoom back on m_fTimerCount
            // seconds later.
            if (!m_bIsAutoScale && m_bIsFinishDragScale)
            {
                if (m_bIsSetAutoScale)
                {
                    m_fAutoScaleEndTime = UnityEngine.Time.realtimeSinceStartup;
                    m_bIsSetAutoScale = false;
                }
                AutoScaleTimer();
            }

            // Zoom is not recomputed while the shock-wave skill runs. CameraStartAutoMove clears
            // m_bIsDoSkill one second after the skill's stop.
            if (!m_bIsDoSkill)
            {
                GetMaxGears();
            }
        }

        /// <summary>
        /// Eases the camera toward m_vecFreezePos.x and snaps to it once within 1 unit.
        /// m_bHaveFreeze then stops all freeze movement until SetCarameFeeeze is called again.
        /// </summary>
        void UpdateCameraFreeze()
        {
            if (m_bHaveFreeze)
            {
                return;
            }
            if (UnityEngine.Mathf.Abs(m_vecFreezePos.x - m_fMainCamera.transform.localPosition.x) < 1)
            {
                m_bHaveFreeze = true;
                m_fMainCamera.transform.localPosition = new UnityEngine.Vector3(m_vecFreezePos.x, m_fMainCamera.transform.localPosition.y, m_fMainCamera.transform.localPosition.z);
                return;
            }

            if (m_vecFreezePos.x < m_fMainCamera.transform.localPosition.x)
            {
                // Speed grows by 50 per unit of delta time when moving left and 20 when moving
                // right, with the minimum speed as a floor. m_fCamerSpeed is shared with follow
                // and shock-wave movement, so its value carries over between states.
                m_fCamerSpeed += 50 * m_fDeltTime;
                m_fCamerSpeed = UnityEngine.Mathf.Max(m_fMoveMinSpeed, m_fCamerSpeed);

                UnityEngine.Vector3 vec = m_fMainCamera.transform.localPosition + new UnityEngine.Vector3(-1, 0, 0) * m_fCamerSpeed * m_fDeltTime;
                // A step that would pass the target is not applied, so arrival is completed only
                // by the snap above.
                if (m_vecFreezePos.x < vec.x)
                {
                    m_fMainCamera.transform.localPosition = vec;
                }
            }
            else
            {
                m_fCamerSpeed += 20 * m_fDeltTime;
                m_fCamerSpeed = UnityEngine.Mathf.Max(m_fMoveMinSpeed, m_fCamerSpeed);
                UnityEngine.Vector3 vec = m_fMainCamera.transform.localPosition + new UnityEngine.Vector3(1, 0, 0) * m_fCamerSpeed * m_fDeltTime;
                if (m_vecFreezePos.x > vec.x)
                {
                    m_fMainCamera.transform.localPosition = vec;
                }
            }
        }

        /// <summary>
        /// Logs the vector with a call-site tag (1 to 11 in this class) and returns true when any
        /// component is NaN. It only reports; callers still apply the value.
        /// </summary>
        bool testNan(UnityEngine.Vector3 vecTest, int testNum)
        {
            float fX = vecTest.x;
            float fY = vecTest.y;
            float fZ = vecTest.z;
            if (float.IsNaN(fX) || float.IsNaN(fY) || float.IsNaN(fZ))
            {
                UnityEngine.Debug.Log(vecTest + "   testNum " + testNum);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Has two modes. With no followed player unit, the camera drifts left toward the player
        /// fort. Otherwise it follows a target X equal to the unit's X plus half its attack range,
        /// using eased catch-up after drags and steady tracking with a buffer zone the rest of the
        /// time.
        /// </summary>
        void UpdateCameraFollow()
        {
            if (m_curPlayerCharacter == null)
            {
                // A zero acceleration means it has not yet been computed for this approach. It is
                // reset to 0 whenever a unit is followed, at drag end, and at shock-wave stop.
                if (m_fCamerAcceleration == 0)
                {
                    m_fCamerSpeed = m_fMoveMaxSpeed;

                    m_fCamerAcceleration = GetAccelerationToPlayerFort();
                }
                m_fCamerSpeed += m_fCamerAcceleration * m_fDeltTime;
                m_fCamerSpeed = UnityEngine.Mathf.Max(m_fMoveMinSpeed, m_fCamerSpeed);

                UnityEngine.Vector3 vecLeftResult = m_fMainCamera.transform.localPosition;
                vecLeftResult += UnityEngine.Vector3.left * m_fCamerSpeed * m_fDeltTime;
                // The camera moves left only while it stays right of both the player fort and the
                // left border.
                if (vecLeftResult.x > CSBattleMgr.f_instance.f_vec3PlayerFortPos.x && vecLeftResult.x > m_fLeftBorder)
                {
                    m_fMainCamera.transform.localPosition = vecLeftResult;
                    testNan(vecLeftResult, 1);
                    return;
                }

                // Otherwise the camera moves right at the fort's own move speed, staying left of
                // the fort's position, so it keeps pace with a moving fort.
                UnityEngine.Vector3 vecRightResult = m_fMainCamera.transform.localPosition;
                float fSpeedFort = CSBattleMgr.f_instance.f_playerTeam.f_fort.f_fMoveSpeed;
                vecRightResult += UnityEngine.Vector3.right * fSpeedFort * m_fDeltTime;
                if (vecRightResult.x < CSBattleMgr.f_instance.f_vec3PlayerFortPos.x)
                {
                    m_fMainCamera.transform.localPosition = vecRightResult;
                    testNan(vecRightResult, 2);
                }
            }
            else
            {
                m_fCamerAcceleration = 0;
                m_fCamerSpeed = m_fMoveMaxSpeed;
                // Example: a unit at x=10 with attack range 4 gives a target of 12.
                float soliderPosX = m_curPlayerCharacter.f_position.x + m_curPlayerCharacter.attackRange / 2;
                if (m_prePlayerCharacter != m_curPlayerCharacter)
                {
                    InitValue();
                    m_prePlayerCharacter = m_curPlayerCharacter;
                    // Set to the opposite of the current run state, so the catch-up code below
                    // sees a transition and recomputes its stop acceleration on the first frame.
                    m_bPreIsRun = !m_curPlayerCharacter.f_bIsRun;
                }

                // Eased catch-up mode, entered from DragEndCamera or from the large-gap case at
                // the bottom. It ends when the camera gets within 0.2 of the target or no
                // direction applies.
                if (m_bIsDragEnd)
                {
                    // For a stopped unit, the deceleration is computed once per run-to-stop
                    // transition and then applied every frame.
                    if (!m_curPlayerCharacter.f_bIsRun)
                    {
                        // The 0.2 dead zone keeps the camera from jittering around the target. The
                        // camera must also not already be past the right border.
                        if (soliderPosX - m_fMainCamera.transform.localPosition.x > 0.2f && m_fMainCamera.transform.localPosition.x < m_fRightBorder)
                        {
                            if (m_bPreIsRun != m_curPlayerCharacter.f_bIsRun)
                            {
                                m_bPreIsRun = m_curPlayerCharacter.f_bIsRun;
                                UnityEngine.Vector3 soliderStopPos = new UnityEngine.Vector3(soliderPosX, m_curPlayerCharacter.f_position.y, m_curPlayerCharacter.f_position.z);
                                m_fMoveDeltaSpeed = GetAccelerationSoliderStop(soliderStopPos, m_fRightSpeed);
                            }
                            m_fRightSpeed += m_fMoveDeltaSpeed * m_fDeltTime;
                            // The minimum-speed floor keeps deceleration from ever reversing the
                            // camera's direction.
                            m_fRightSpeed = UnityEngine.Mathf.Max(m_fMoveMinSpeed, m_fRightSpeed);

                            UnityEngine.Vector3 testVec = m_fMainCamera.transform.localPosition;
                            testVec += UnityEngine.Vector3.right * m_fRightSpeed * m_fDeltTime;
                            // If this step would land within 0.2 of the target or beyond it, the
                            // step is dropped and catch-up ends. Clearing m_bIsReachMaxLimit lets
                            // GetMaxGears re-evaluate the population gear.
                            if (soliderPosX - testVec.x < 0.2f)
                            {
                                m_bIsReachMaxLimit = false;
                                m_bIsDragEnd = false;
                            }
                            else
                            {
                                var nantest = testNan(UnityEngine.Vector3.right * m_fRightSpeed * m_fDeltTime, 3);
                                if (nantest)
                                {
                                    UnityEngine.Debug.Log(m_fRightSpeed + " " + m_fDeltTime);
                                }
                                m_fMainCamera.transform.localPosition += UnityEngine.Vector3.right * m_fRightSpeed * m_fDeltTime;
                            }
                        }
                        else if (m_fMainCamera.transform.localPosition.x - soliderPosX > 0.2f && m_fMainCamera.transform.localPosition.x > m_fLeftBorder)
                        {
                            if (m_bPreIsRun != m_curPlayerCharacter.f_bIsRun)
                            {
                                m_bPreIsRun = m_curPlayerCharacter.f_bIsRun;
                                UnityEngine.Vector3 soliderStopPos = new UnityEngine.Vector3(soliderPosX, m_curPlayerCharacter.f_position.y, m_curPlayerCharacter.f_position.z);
                                // Same deceleration as for rightward movement.
                                // GetAccelerationSoliderStop does not use the direction flag, so
                                // only the distance and speed matter.
                                m_fMoveDeltaSpeed = GetAccelerationSoliderStop(soliderStopPos, m_fLeftSpeed, false);
                            }

                            m_fLeftSpeed += m_fMoveDeltaSpeed * m_fDeltTime;
                            m_fLeftSpeed = UnityEngine.Mathf.Max(m_fMoveMinSpeed, m_fLeftSpeed);
                            UnityEngine.Vector3 testVec = m_fMainCamera.transform.localPosition;
                            testVec += UnityEngine.Vector3.left * m_fLeftSpeed * m_fDeltTime;
                            if (testVec.x - soliderPosX < 0.2f)
                            {
                                m_bIsReachMaxLimit = false;
                                m_bIsDragEnd = false;
                            }
                            else
                            {
                                var nantest = testNan(UnityEngine.Vector3.left * m_fLeftSpeed * m_fDeltTime, 4);
                                if (nantest)
                                {
                                    UnityEngine.Debug.Log(m_fLeftSpeed + " " + m_fDeltTime);
                                }

                                m_fMainCamera.transform.localPosition += UnityEngine.Vector3.left * m_fLeftSpeed * m_fDeltTime;
                            }
                        }
                        else
                        {
                            m_bIsDragEnd = false;
                        }
                    }
                    else
                    {
                        // For a running unit, the acceleration is recomputed every frame toward
                        // the moving target. The unit's speed is the floor, so the camera never
                        // falls behind it.
                        if (soliderPosX - m_fMainCamera.transform.localPosition.x > 0.2f && m_fMainCamera.transform.localPosition.x < m_fRightBorder)
                        {
                            UnityEngine.Vector3 soliderGoPos = new UnityEngine.Vector3(soliderPosX, m_curPlayerCharacter.f_position.y, m_curPlayerCharacter.f_position.z);
                            m_fMoveDeltaSpeed = GetAccelerationSoliderMove(m_curPlayerCharacter, soliderGoPos, m_fRightSpeed);
                            m_fRightSpeed += m_fMoveDeltaSpeed * m_fDeltTime;
                            m_fRightSpeed = UnityEngine.Mathf.Max(m_curPlayerCharacter.f_fMoveSpeed, m_fRightSpeed);

                            UnityEngine.Vector3 testVec = m_fMainCamera.transform.localPosition;
                            testVec += UnityEngine.Vector3.right * m_fRightSpeed * m_fDeltTime;
                            if (soliderPosX - testVec.x < 0.2f)
                            {
                                m_bIsDragEnd = false;
                                m_bIsReachMaxLimit = false;
                            }
                            else
                            {
                                var nantest = testNan(UnityEngine.Vector3.right * m_fRightSpeed * m_fDeltTime, 5);
                                if (nantest)
                                {
                                    UnityEngine.Debug.Log(m_fRightSpeed + " " + m_fDeltTime);
                                }
                                m_fMainCamera.transform.localPosition += UnityEngine.Vector3.right * m_fRightSpeed * m_fDeltTime;
                            }
                        }
                        else if (m_fMainCamera.transform.localPosition.x - soliderPosX > 0.2f && m_fMainCamera.transform.localPosition.x > m_fLeftBorder)
                        {
                            UnityEngine.Vector3 soliderGoPos = new UnityEngine.Vector3(soliderPosX, m_curPlayerCharacter.f_position.y, m_curPlayerCharacter.f_position.z);
                            // The leftward branch of GetAccelerationSoliderMove uses a different
                            // formula; see that method.
                            m_fMoveDeltaSpeed = GetAccelerationSoliderMove(m_curPlayerCharacter, soliderGoPos, m_fLeftSpeed, false);
                            m_fLeftSpeed += m_fMoveDeltaSpeed * m_fDeltTime;
                            m_fLeftSpeed = UnityEngine.Mathf.Max(m_curPlayerCharacter.f_fMoveSpeed, m_fLeftSpeed);


                            UnityEngine.Vector3 testVec = m_fMainCamera.transform.localPosition;
                            testVec += UnityEngine.Vector3.left * m_fLeftSpeed * m_fDeltTime;
                            if (testVec.x - soliderPosX < 0.2f)
                            {
                                m_bIsDragEnd = false;
                                m_bIsReachMaxLimit = false;
                            }
                            else
                            {
                                var nantest = testNan(UnityEngine.Vector3.left * m_fLeftSpeed * m_fDeltTime, 6);
                                if (nantest)
                                {
                                    UnityEngine.Debug.Log(m_fLeftSpeed + " " + m_fDeltTime);
                                }

                                m_fMainCamera.transform.localPosition += UnityEngine.Vector3.left * m_fLeftSpeed * m_fDeltTime;
                            }
                        }
                        else
                        {
                            m_bIsDragEnd = false;
                        }
                    }
                }
                else
                {
                    // When the unit has stopped and the camera is within 0.2 of the target, a
                    // window of ±m_fErrorRange is placed around the unit's own X (not the target
                    // X) and checking begins.
                    if (!m_curPlayerCharacter.f_bIsRun && !m_bIsBufferModel && UnityEngine.Mathf.Abs(soliderPosX - m_fMainCamera.transform.localPosition.x) < 0.2f)
                    {
                        m_fBufferModelLeft = m_curPlayerCharacter.f_position.x - m_fErrorRange;
                        m_fBufferModelRifht = m_curPlayerCharacter.f_position.x + m_fErrorRange;
                        m_bIsStartCheck = true;
                    }

                    // Buffer mode holds while IsBreakBufferModel returns false, that is, while
                    // both sides have a unit inside the window. Otherwise both flags are cleared
                    // and normal tracking resumes.
                    if (m_bIsStartCheck)
                    {
                        bool curPlayerBreak = IsBreakBufferModel();
                        if (curPlayerBreak == true)
                        {
                            m_bIsBufferModel = false;
                            m_bIsStartCheck = false;
                        }
                        else
                        {
                            m_bIsBufferModel = true;
                        }
                    }

                    // In buffer mode the camera does not move at all this frame.
                    if (m_bIsBufferModel)
                    {
                        return;
                    }

                    // If the camera is left of the left border, it moves right at the unit's speed
                    // and snaps onto the border instead of passing it.
                    if (m_fMainCamera.transform.localPosition.x < m_fLeftBorder)
                    {
                        UnityEngine.Vector3 vecResult = m_fMainCamera.transform.localPosition;
                        vecResult += UnityEngine.Vector3.right * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime;
                        if (vecResult.x < m_fLeftBorder)
                        {
                            var nantest = testNan(UnityEngine.Vector3.right * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime, 7);
                            if (nantest)
                            {
                                UnityEngine.Debug.Log(m_curPlayerCharacter.f_fMoveSpeed + " " + m_fDeltTime);

                            }

                            m_fMainCamera.transform.localPosition += UnityEngine.Vector3.right * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime;
                        }
                        else
                        {
                            UnityEngine.Vector3 vecTemp = m_fMainCamera.transform.localPosition;
                            vecTemp.x = m_fLeftBorder;
                            m_fMainCamera.transform.localPosition = vecTemp;
                            m_bIsReachMaxLimit = false;
                            testNan(vecTemp, 8);

                        }
                    }
                    else if (soliderPosX > m_fLeftBorder && soliderPosX - m_fMainCamera.transform.localPosition.x > 0.2f && m_fMainCamera.transform.localPosition.x <= m_fRightBorder)
                    {
                        UnityEngine.Vector3 vecResult = m_fMainCamera.transform.localPosition;
                        vecResult += UnityEngine.Vector3.right * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime;
                        if (vecResult.x < m_fRightBorder)
                        {

                            var nantest = testNan(UnityEngine.Vector3.right * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime, 9);
                            if (nantest)
                            {
                                UnityEngine.Debug.Log(m_curPlayerCharacter.f_fMoveSpeed + " " + m_fDeltTime);
                            }

                            m_fMainCamera.transform.localPosition += UnityEngine.Vector3.right * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime;
                        }
                        else
                        {
                            UnityEngine.Vector3 vecTemp = m_fMainCamera.transform.localPosition;
                            vecTemp.x = m_fRightBorder;
                            m_fMainCamera.transform.localPosition = vecTemp;
                            m_bIsReachMaxLimit = false;

                        }
                    }
                    else if (m_fMainCamera.transform.localPosition.x > m_fRightBorder)
                    {
                        UnityEngine.Vector3 leftResult = m_fMainCamera.transform.localPosition;
                        leftResult += UnityEngine.Vector3.left * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime;
                        if (leftResult.x > m_fRightBorder)
                        {
                            var nantest = testNan(UnityEngine.Vector3.left * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime, 11);
                            if (nantest)
                            {
                                UnityEngine.Debug.Log(m_curPlayerCharacter.f_fMoveSpeed + " " + m_fDeltTime);

                            }

                            m_fMainCamera.transform.localPosition += UnityEngine.Vector3.left * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime;
                        }
                        else
                        {
                            UnityEngine.Vector3 vecTemp = m_fMainCamera.transform.localPosition;
                            vecTemp.x = m_fRightBorder;
                            m_fMainCamera.transform.localPosition = vecTemp;
                            m_bIsReachMaxLimit = false;
                        }
                    }
                    else if (m_fMainCamera.transform.localPosition.x - soliderPosX > 0.2f && m_fMainCamera.transform.localPosition.x <= m_fRightBorder && m_fMainCamera.transform.localPosition.x - m_fLeftBorder >= 0.2f)
                    {
                        // If the run state changed and the gap exceeds 5, eased catch-up takes
                        // over next frame. Otherwise the camera drifts left at the unit's speed
                        // without a clamp.
                        if (m_bPreIsRun != m_curPlayerCharacter.f_bIsRun && m_fMainCamera.transform.localPosition.x - soliderPosX > 5)
                        {
                            m_bIsDragEnd = true;
                        }
                        else
                        {
                            m_fMainCamera.transform.localPosition += UnityEngine.Vector3.left * m_curPlayerCharacter.f_fMoveSpeed * m_fDeltTime;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Camera path for the shock-wave skill, paused while the return timer runs. First it
        /// accelerates left while the player fort is within 15% of the screen's left edge. Once
        /// that ends, m_bIsMoveToFort stays false, and the camera moves right at 8*2000/1000 = 16
        /// per unit of delta time while the enemy fort lies beyond 85% of the screen width.
        /// </summary>
        void UpdateCameraHorizontalShockWave()
        {
            if (m_bIsTime)
            {
                return;
            }
            UnityEngine.Vector3 fortPos = UnityEngine.Camera.main.WorldToScreenPoint(CSBattleMgr.f_instance.f_vec3PlayerFortPos);
            if (fortPos.x < UnityEngine.Screen.width * 0.15f && m_bIsMoveToFort)
            {
                if (m_fCamerAcceleration == 0)
                {
                    // DoSkillHorizontalShockWave sets the acceleration to 2, so this computation
                    // with a half-unit time only happens after something else resets it to 0.
                    m_fCamerAcceleration = GetAccelerationToPlayerFort(0.5f);
                }
                m_fCamerSpeed += m_fCamerAcceleration * m_fDeltTime;
                m_fCamerSpeed = UnityEngine.Mathf.Max(m_fMoveMinSpeed, m_fCamerSpeed);

                m_fMainCamera.transform.localPosition += UnityEngine.Vector3.left * m_fCamerSpeed * m_fDeltTime;
            }
            else
            {
                m_bIsMoveToFort = false;
                fortPos = UnityEngine.Camera.main.WorldToScreenPoint(CSBattleMgr.f_instance.f_vec3EnemyFortPos);
                if (fortPos.x > UnityEngine.Screen.width - UnityEngine.Screen.width * 0.15f)
                {
                    m_fMainCamera.transform.localPosition += UnityEngine.Vector3.right * 8 * (2000.0f / 1000) * m_fDeltTime;
                }
            }
        }

        /// <summary>
        /// When m_fTimerCount seconds have passed since m_fStartTime, this returns to follow mode,
        /// restores the speeds and restarts the delta-time check point.
        /// </summary>
        void Timer()
        {
            float fInterval = UnityEngine.Time.realtimeSinceStartup - m_fStartTime;
            if (fInterval > m_fTimerCount)
            {
                m_bIsTime = false;
                InitValue();
                CSCameraAnimatorRule.instance.PlayAniRule(ECameraAnimatorState.eCAS_FollowSolider, true);
                m_timeCheckPoint.SetCheckPoint();
            }
        }

        /// <summary>
        /// Re-enables automatic zoom m_fTimerCount seconds after the drag zoom's recorded end time,
        /// and re-arms the end-time latch for the next drag.
        /// </summary>
        void AutoScaleTimer()
        {
            float fAutoScaleInterval = UnityEngine.Time.realtimeSinceStartup - m_fAutoScaleEndTime;
            if (fAutoScaleInterval > m_fTimerCount)
            {
                m_bIsAutoScale = true;
                m_bIsSetAutoScale = true;
                m_bIsFinishDragScale = false;
            }
        }

        /// <summary>
        /// Uses d = v0·t + a·t²/2 solved for a, with v0 = max speed. Distance is measured to the
        /// left border, not the fort. Default time is distance over the mean of max and min speed,
        /// so the speed ends at the minimum. Example: d=20, max=10, min=2 gives t=3.33 and a=-2.4,
        /// and the speed falls from 10 to 2. A zero distance makes 0/0 = NaN, which returns 0.
        /// </summary>
        float GetAccelerationToPlayerFort(float fTime = 0)
        {
            float fAcceleration = 0;
            float fDistance = UnityEngine.Mathf.Abs(m_fLeftBorder - m_fMainCamera.transform.localPosition.x);
            float fMidSpeed = (m_fMoveMaxSpeed + m_fMoveMinSpeed) / 2;
            if (fTime == 0)
            {
                fTime = fDistance / fMidSpeed;
            }
            fAcceleration = (2 * fDistance - 2 * m_fMoveMaxSpeed * fTime) / (fTime * fTime);
            if (float.IsNaN(fAcceleration))
            {
                return 0;
            }
            return fAcceleration;
        }

        /// <summary>
        /// Same formula with v0 = fCurSpeed, so the speed decays to the minimum on arrival.
        /// Distance uses the world position. Example: d=6, v0=10, min=2 gives t=1 and a=-8. The
        /// direction flag is not used.
        /// </summary>
        float GetAccelerationSoliderStop(UnityEngine.Vector3 vecCharacter, float fCurSpeed, bool bIsRight = true)
        {
            float fAcceleration = 0;
            float fDistance = UnityEngine.Mathf.Abs(vecCharacter.x - m_fMainCamera.transform.position.x);
            float fMidSpeed = (fCurSpeed + m_fMoveMinSpeed) / 2;
            float fTime = fDistance / fMidSpeed;
            fAcceleration = (2 * fDistance - 2 * fCurSpeed * fTime) / (fTime * fTime);
            if (float.IsNaN(fAcceleration))
            {
                return 0;
            }
            return fAcceleration;
        }

        /// <summary>
        /// Acceleration that brings the camera's speed down to a moving unit's speed as it closes
        /// the gap. The two directions use different formulas.
        /// </summary>
        float GetAccelerationSoliderMove(Character.CSCharacter character, UnityEngine.Vector3 vecCharacter, float fCurSpeed, bool bIsRight = true)
        {
            float fAcceleration = 0;
            float fDistance = 0;
            float fTimeNeed = 0;
            float fTime = 0;
            // Rightward: T is the time to close d at the average relative speed, and the camera
            // must cover d plus the unit's travel u·T. Example: d=4, v0=10, u=2 gives T=1, a
            // covered distance of 6, and a=(12-20)/1=-8, so the speed ends at 2. When v0 equals u,
            // T is infinite and the result is NaN, so 0 is returned.
            if (bIsRight)
            {
                fDistance = UnityEngine.Mathf.Abs(vecCharacter.x - m_fMainCamera.transform.position.x);
                float fMidSpeed = (fCurSpeed + character.f_fMoveSpeed) / 2;
                fTimeNeed = fDistance / (fMidSpeed - character.f_fMoveSpeed);
                fTime = fDistance + character.f_fMoveSpeed * fTimeNeed;
                fAcceleration = (2 * fTime - 2 * fCurSpeed * fTimeNeed) / (fTimeNeed * fTimeNeed);
            }
            else
            {
                fDistance = UnityEngine.Mathf.Abs(m_fMainCamera.transform.position.x - vecCharacter.x);
                // Leftward: T = 2d/(3u+v0) and a = (u-v0)/T. Example: d=4, v0=10, u=2 gives T=0.5
                // and a=-16.
                fTimeNeed = 2 * fDistance / (3 * character.f_fMoveSpeed + fCurSpeed);
                fAcceleration = (character.f_fMoveSpeed - fCurSpeed) / fTimeNeed;
            }
            if (float.IsNaN(fAcceleration))
            {
                return 0;
            }

            return fAcceleration;
        }

        /// <summary>
        /// Enters the drag state and marks dragging, which sends GetMaxGears into its drag branch
        /// (gear 4 at m_fSpeedFactor).
        /// </summary>
        public void DragCamera()
        {
            CSCameraAnimatorRule.instance.PlayAniRule(ECameraAnimatorState.eCAS_Drag, true);
            m_bIsSetAutoScale = true;
            m_bIsDraging = true;
        }

        /// <summary>
        /// Starts the return-to-follow timer and arms eased catch-up from fresh speeds. The
        /// inverted m_bPreIsRun forces the stop acceleration to be recomputed on the first catch-up
        /// frame.
        /// </summary>
        public void DragEndCamera()
        {
            m_fStartTime = UnityEngine.Time.realtimeSinceStartup;
            m_bIsTime = true;
            m_bIsDragEnd = true;
            m_bIsDraging = false;
            // If the drag zoom is already finished, automatic zoom stays off until AutoScaleTimer
            // restores it.
            if (m_bIsFinishDragScale)
            {
                m_bIsAutoScale = false;
            }
            m_fLeftSpeed = m_fMoveMaxSpeed;
            m_fRightSpeed = m_fMoveMaxSpeed;
            m_fCamerAcceleration = 0;
            m_fCamerSpeed = m_fMoveMaxSpeed;
            m_bPreIsRun = m_curPlayerCharacter != null ? !m_curPlayerCharacter.f_bIsRun : true;
        }

        /// <summary>
        /// In the default state (entered after a shock wave), a floor click restarts the return
        /// timer and so postpones the return to follow.
        /// </summary>
        public void DragClickFloor()
        {
            if (m_curCamerState == ECameraAnimatorState.eCAS_Default)
            {
                m_fStartTime = UnityEngine.Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// m_bIsDoSkill suppresses per-frame zoom during the skill, and CameraAutoMove asks for
        /// gear 4 (effective only with a coefficient other than 1, or 1 when not pulling far).
        /// </summary>
        public void DoSkillHorizontalShockWave()
        {
            m_fCamerSpeed = m_fMoveMaxSpeed;
            m_fCamerAcceleration = 2;
            CSCameraAnimatorRule.instance.PlayAniRule(ECameraAnimatorState.eCAS_HorizontalShockWave, true);
            m_bIsMoveToFort = true;
            // Invoke finds the method by its name string, so renaming HerizontalShockWaveStop
            // without updating this string would stop it from running.
            Invoke("HerizontalShockWaveStop", 1);
            m_bIsDoSkill = true;
            CameraAutoMove(4, 1, true);
        }

        /// <summary>
        /// Switches to the default state, which Update's dispatch ignores, so the camera holds
        /// still. It starts the timer back to follow, doubles the shared speed, and lets zoom
        /// resume one second later.
        /// </summary>
        void HerizontalShockWaveStop()
        {
            m_fStartTime = UnityEngine.Time.realtimeSinceStartup;
            m_bIsTime = true;
            CSCameraAnimatorRule.instance.PlayAniRule(ECameraAnimatorState.eCAS_Default, true);
            m_fCamerSpeed = m_fMoveMaxSpeed * 2;
            m_fCamerAcceleration = 0;
            Invoke("CameraStartAutoMove", 1);
        }

        void CameraStartAutoMove()
        {
            m_bIsDoSkill = false;
        }

        /// <summary>
        /// Clears the battery flag on every listed unit now standing inside the last buffer window,
        /// so GetPlayerFront can consider them as the front again.
        /// </summary>
        void RefreshBatterySol()
        {
            for (int i = 0; i < m_lstBatterySol.Count; i++)
            {
                if (m_lstBatterySol[i] == null) continue;

                float fSolPosX = m_lstBatterySol[i].f_position.x;
                if (fSolPosX >= m_fBufferModelLeft && fSolPosX <= m_fBufferModelRifht)
                {
                    m_lstBatterySol[i].f_bIsBatterySoldier = false;
                }

            }
        }

        /// <summary>
        /// Last run state seen for the followed unit. Comparing it with the current state detects
        /// run/stop transitions.
        /// </summary>
        private bool m_bPreIsRun = true;

        private bool m_bIsMoveToFort = true;

        /// <summary>
        /// Placeholder until Init and Update fill in real front positions.
        /// </summary>
        private float m_fPlayerFrontPosX = -100;
        private float m_fTimerCount = 1;

        /// <summary>
        /// Finds the rightmost player unit not marked camera-ignore, break-front or battery. It
        /// becomes m_curPlayerCharacter, and the method returns its X plus a row offset (1 or 2 for
        /// the two row types checked, 0 otherwise). It also refills m_lstBatterySol with every
        /// player unit.
        /// </summary>
        float GetPlayerFront()
        {
            m_lstBatterySol.Clear();
            Character.CSCharacter maxPosX = null;
            float fMaxPosX = float.MinValue;
            // If the team or its floor list is missing, no unit is followed and the player fort X
            // is returned.
            if (CSBattleMgr.f_instance.f_playerTeam == null || CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers == null)
            {
                m_curPlayerCharacter = maxPosX;
                return CSBattleMgr.f_instance.f_vec3PlayerFortPos.x;
            }

            bool preIsRestTime = true;
            bool curIsRestTime = true;
            var allPlayerMembers = GetAllPlayerMembers();
            for (int i = 0; i < allPlayerMembers.Count; i++)
            {
                var listOfSufferers = allPlayerMembers[i];
                for (int j = 0; j < listOfSufferers.Count; j++)
                {
                    var soldier = listOfSufferers[j] as Character.CSCharacter;
                    if (soldier != null)
                    {
                        m_lstBatterySol.Add(soldier);
                        string specialSoldier = "仙人掌 人间大炮";
                        // Contains is a substring test on the fixed string, so model names that
                        // appear anywhere in it count as special.
                        if (specialSoldier.Contains(soldier.f_sModelName) == false)
                        {
                            curIsRestTime = false;
                        }
                        if (allPlayerMembers[i][j].f_position.x > fMaxPosX && !soldier.f_bCameraMoveIgnore && !soldier.f_bIsBreakFront && !soldier.f_bIsBatterySoldier)
                        {
                            fMaxPosX = allPlayerMembers[i][j].f_position.x;
                            maxPosX = soldier;
                        }

                        // At the first non-special unit, the running maximum is reset to that unit
                        // whatever its flags. Example: special A at 5, then normal B at 3, then
                        // normal C at 8: B replaces A, then C wins at 8.
                        if (preIsRestTime != curIsRestTime)
                        {
                            fMaxPosX = allPlayerMembers[i][j].f_position.x;
                            maxPosX = soldier;
                        }

                        preIsRestTime = curIsRestTime;
                    }
                }
            }

            m_curPlayerCharacter = maxPosX;
            // During rest time no unit is followed, so follow mode drifts to the fort, but the
            // front value is still computed.
            if (CSBattleMgr.f_instance.f_bIsRestTime)
            {
                m_curPlayerCharacter = null;
            }
            if (maxPosX == null)
            {
                return CSBattleMgr.f_instance.f_vec3PlayerFortPos.x;
            }
            var soldierCfg = Config.CSSoldierCfg.GetData(maxPosX.f_sModelName);

            float fMaxWidth = 0;
            if (soldierCfg.f_sType == "中排")
            {
                fMaxWidth = 1;
            }
            else if (soldierCfg.f_sType == "后排")
            {
                fMaxWidth = 2;
            }

            // Break-front units that are now behind the front edge and not being dragged lose that
            // flag, so they count in the front search again from the next frame.
            for (int i = 0; i < allPlayerMembers.Count; i++)
            {
                var listOfSufferers = allPlayerMembers[i];
                for (int j = 0; j < listOfSufferers.Count; j++)
                {
                    var soldier = listOfSufferers[j] as Character.CSCharacter;
                    if (soldier != null && soldier.f_bIsBreakFront && soldier.f_position.x < maxPosX.f_position.x + fMaxWidth && !soldier.f_bDrag)
                    {
                        soldier.f_bIsBreakFront = false;
                    }
                }
            }

            RefreshBatterySol();
            return maxPosX.f_position.x + fMaxWidth;
        }

        /// <summary>
        /// Mirror of GetPlayerFront for the enemy: the lowest X wins, and the row offset is
        /// subtracted. Camera-ignore units are allowed while only special models have been seen.
        /// There is no battery filter and no rest-time clearing.
        /// </summary>
        float GetEnemyFront()
        {
            Character.CSCharacter minPosX = null;
            float fMixPosX = float.MaxValue;
            if (CSBattleMgr.f_instance.f_enemyTeam == null || CSBattleMgr.f_instance.f_enemyTeam.f_lstFloorMembers == null)
            {
                return CSBattleMgr.f_instance.f_vec3EnemyFortPos.x;
            }

            bool preIsRestTime = true;
            bool curIsRestTime = true;
            var allEnemyMembers = GetAllEnemyMembers();
            for (int i = 0; i < allEnemyMembers.Count; i++)
            {
                var listOfSufferers = allEnemyMembers[i];
                for (int j = 0; j < listOfSufferers.Count; j++)
                {
                    var soldier = listOfSufferers[j] as Character.CSCharacter;
                    if (soldier != null)
                    {
                        string specialSoldier = "仙人掌 人间大炮";
                        if (specialSoldier.Contains(soldier.f_sModelName) == false)
                        {
                            curIsRestTime = false;
                        }
                        if (listOfSufferers[j].f_position.x < fMixPosX)
                        {
                            if (!soldier.f_bCameraMoveIgnore || curIsRestTime)
                            {
                                if (!soldier.f_bIsBreakFront)
                                {
                                    fMixPosX = listOfSufferers[j].f_position.x;
                                    minPosX = soldier;
                                }
                            }
                        }

                        if (preIsRestTime != curIsRestTime)
                        {
                            fMixPosX = listOfSufferers[j].f_position.x;
                            minPosX = soldier;
                        }

                        preIsRestTime = curIsRestTime;
                    }
                }
            }

            // Read by PassFrontCoefficient, and exposed through f_curEnemyCharacter.
            m_curEnemyCharacter = minPosX;

            if (minPosX == null)
            {
                return CSBattleMgr.f_instance.f_vec3EnemyFortPos.x;
            }
            var soldierCfg = Config.CSSoldierCfg.GetData(minPosX.f_sModelName);

            float fMaxWidth = 0;
            if (soldierCfg.f_sType == "中排")
            {
                fMaxWidth = 1;
            }
            else if (soldierCfg.f_sType == "后排")
            {
                fMaxWidth = 2;
            }

            for (int i = 0; i < allEnemyMembers.Count; i++)
            {
                var listOfSufferers = allEnemyMembers[i];
                for (int j = 0; j < listOfSufferers.Count; j++)
                {
                    var soldier = listOfSufferers[j] as Character.CSCharacter;
                    // Uses >= here, where the player side uses a strict < comparison.
                    if (soldier != null && soldier.f_bIsBreakFront && soldier.f_position.x >= minPosX.f_position.x - fMaxWidth && !soldier.f_bDrag)
                    {
                        soldier.f_bIsBreakFront = false;
                    }
                }
            }

            return minPosX.f_position.x - fMaxWidth;
        }

        /// <summary>
        /// Collects camera-ignore units standing ahead of their own side's front line.
        /// SpecificSolCoefficient uses them to pull the camera farther out.
        /// </summary>
        void SetSpecialSoldier(Character.CSCharacter chara)
        {
            if (chara.f_bCameraMoveIgnore)
            {
                if (chara.f_bIsPlayer)
                {
                    if (chara.f_position.x > m_fPlayerFrontPosX)
                    {
                        m_lstPlayerSpecialSol.Add(chara);
                    }
                }
                else
                {
                    if (chara.f_position.x < m_fEnemyFrontPosX)
                    {
                        m_lstEnemySpecialSol.Add(chara);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses and applies the zoom gear each frame. In automatic mode it combines range gears,
        /// a flying-unit minimum and population gears with hysteresis. While dragging, or with
        /// automatic zoom off, it uses gear 4 at the drag speed factor.
        /// </summary>
        void GetMaxGears()
        {
            var _uiRootObj = UnityEngine.GameObject.FindGameObjectWithTag("UIRoot");
            var _uiRoot = _uiRootObj.GetComponent<UIRoot>();

            // The ratio of NGUI virtual pixels to screen pixels. Example: an active height of 720
            // on a 1080-pixel screen gives 0.667. Unit positions are compared in screen pixels.
            float fScreenHeight = (float)_uiRoot.activeHeight / UnityEngine.Screen.height;
            float fScreenWidth = UnityEngine.Screen.width;

            // The special-unit lists are rebuilt here on every call, so the coefficients in
            // CameraAutoMove only see units found this frame.
            m_lstPlayerSpecialSol.Clear();
            m_lstEnemySpecialSol.Clear();
            int fMaxGears = 0;
            if (!m_bIsDraging && m_bIsAutoScale)
            {
                int _fPopulation = 0;
                bool m_bIsSky = false;
                var allMembers = GetAllMembers();
                for (int i = 0; i < allMembers.Count; i++)
                {
                    var listOfSufferers = allMembers[i];
                    for (int j = 0; j < listOfSufferers.Count; j++)
                    {
                        var soldier = listOfSufferers[j] as Character.CSCharacter;
                        if (soldier != null)
                        {
                            string sSoliderType = soldier.f_sSoliderType;
                            // A single flying unit anywhere, on screen or not, turns on the
                            // flying-unit minimum gear.
                            if ("天空" == sSoliderType)
                            {
                                m_bIsSky = true;
                            }
                            var soldierCfg = Config.CSSoldierCfg.GetData(soldier.f_sModelName);
                            string soldierType = soldierCfg.f_sType;
                            UnityEngine.Vector3 charPosition = soldier.f_position;
                            float fAttackRange = soldier.attackRange;
                            UnityEngine.Vector3 charScreenPos = UnityEngine.Camera.main.WorldToScreenPoint(charPosition);
                            // Only units whose projected X lies on screen contribute a range gear
                            // and their population.
                            if ((charScreenPos.x >= 0 && charScreenPos.x <= fScreenWidth))
                            {
                                SetSpecialSoldier(soldier);
                                var fGears = GetCharacterGears(fAttackRange);
                                if (fGears > fMaxGears)
                                {
                                    fMaxGears = fGears;
                                }
                                _fPopulation += Config.CSSoldierCfg.GetData(soldier.f_sModelName).population;
                            }
                            else if (charScreenPos.x < 0 || charScreenPos.x > fScreenWidth)
                            {
                                // Off-screen units of the two checked row types still count if the
                                // point one attack range to their right projects onto the screen.
                                if (soldierType == "后排" || soldierType == "中排")
                                {
                                    charPosition = new UnityEngine.Vector3(soldier.f_position.x + soldier.attackRange, soldier.f_position.y, soldier.f_position.z);
                                    UnityEngine.Vector3 charSceenPos = UnityEngine.Camera.main.WorldToScreenPoint(charPosition);
                                    if (charSceenPos.x >= 0 && charSceenPos.x <= fScreenWidth)
                                    {
                                        SetSpecialSoldier(soldier);
                                        var fGears = GetCharacterGears(fAttackRange);
                                        if (fGears > fMaxGears)
                                        {
                                            fMaxGears = fGears;
                                        }
                                        _fPopulation += Config.CSSoldierCfg.GetData(soldier.f_sModelName).population;
                                    }
                                }
                            }
                        }
                    }
                }

                // A gear of 0 means no unit contributed, which falls through to the default gear.
                if (fMaxGears != 0)
                {
                    if (m_bIsSky)
                    {
                        int fForceSkyGears = Config.CSBattleValueCfg.GetData("有空军时的摄像机档位").f_uNum;
                        if (fForceSkyGears > fMaxGears)
                        {
                            fMaxGears = fForceSkyGears;
                        }
                    }

                    int fPopulationGears = GetGearsByPopulation(_fPopulation);
                    // Hysteresis: the first time the population gear exceeds the range gear, it is
                    // used and locked. This keeps the zoom from flipping as units enter and leave
                    // the screen.
                    if (m_bIsReachMaxLimit == false)
                    {
                        if (fMaxGears < fPopulationGears)
                        {
                            fMaxGears = fPopulationGears;
                            m_uGearsPopulation = fPopulationGears;
                            m_bIsReachMaxLimit = true;
                        }
                    }
                    else
                    {
                        if (m_uGearsPopulation != 0)
                        {
                            int minPopulation = Config.CSPopulationGearsCfg.GetData(m_uGearsPopulation).f_uMinLimit;
                            int maxPopulation = Config.CSPopulationGearsCfg.GetData(m_uGearsPopulation).f_uMaxLimit;
                            // While the population stays inside the locked gear's configured
                            // limits and that gear is active with no pending drag resync, the zoom
                            // is left as it is.
                            if (_fPopulation >= minPopulation && _fPopulation <= maxPopulation && m_uCurGears == m_uGearsPopulation && m_bIsReachMaxLimit && m_bDragMovePre == m_bDragMoveNext)
                            {
                                if (m_lstPlayerSpecialSol.Count > 0 || m_lstEnemySpecialSol.Count > 0)
                                {
                                    m_bIsToPullFar = true;
                                    CameraAutoMove(4, 1, true);
                                }

                                // This returns early, so only the pull-far request above can move
                                // the camera this frame.
                                return;
                            }
                            else if (_fPopulation < minPopulation && m_bIsReachMaxLimit)
                            {
                                // If the population falls below the locked gear's minimum, the
                                // lock is stepped down one gear (never below 1) and released.
                                // Example: 3 becomes 2, and 1 stays 1.
                                m_uGearsPopulation = m_uGearsPopulation - 1 > 0 ? m_uGearsPopulation - 1 : 1;
                                m_bIsReachMaxLimit = false;
                            }
                            else
                            {
                                fMaxGears = fPopulationGears;
                            }
                        }
                    }


                    // With no followed player unit, the default gear overrides everything computed
                    // above.
                    if (m_curPlayerCharacter == null)
                    {
                        fMaxGears = m_uDefaultGears;
                    }
                    if (!m_bFreeze)
                    {
                        // The drag branch toggled m_bDragMoveNext, so the first automatic frame
                        // after a drag zooms at m_fSpeedFactor and then resynchronises the pair.
                        if (m_bDragMovePre != m_bDragMoveNext)
                        {
                            CameraAutoMove(fMaxGears, m_fSpeedFactor);
                            m_bDragMovePre = m_bDragMoveNext;

                            if (m_lstPlayerSpecialSol.Count > 0 || m_lstEnemySpecialSol.Count > 0)
                            {
                                m_bIsToPullFar = true;
                                CameraAutoMove(4, 1, true);
                            }
                        }
                        else
                        {
                            CameraAutoMove(fMaxGears, 1);
                        }

                    }
                }
                else
                {
                    CameraAutoMove(m_uDefaultGears, 1);
                }
            }
            else
            {
                // Toggles only while the pair is in sync, so one pending resync is kept however
                // many frames the drag lasts.
                if (m_bDragMovePre == m_bDragMoveNext)
                {
                    m_bDragMoveNext = !m_bDragMoveNext;
                }

                CameraAutoMove(4, m_fSpeedFactor, false);
            }
        }

        /// <summary>
        /// Returns 1 unless either front unit is a flying type. In that case it looks up a
        /// coefficient by the gap between the fronts, truncated toward zero (7.8 becomes 7, and
        /// -3.5 becomes -3).
        /// </summary>
        float PassFrontCoefficient()
        {
            float fCoefficient = 1;
            if (m_curEnemyCharacter != null && m_curPlayerCharacter != null)
            {
                if (m_curEnemyCharacter.f_sSoliderType == "天空" || m_curPlayerCharacter.f_sSoliderType == "天空")
                {
                    int fDeltaX = (int)(m_fPlayerFrontPosX - m_fEnemyFrontPosX);
                    fCoefficient = Config.CSSoldierGearsCoefficientCfg.GetCfgCoefficient(fDeltaX);
                }
            }

            return fCoefficient;
        }

        /// <summary>
        /// Finds the farthest-ahead special unit on each side, takes its truncated distance beyond
        /// its own front, and looks up a coefficient. It returns the larger of the two sides'
        /// values, or 1 when both lists are empty.
        /// </summary>
        float SpecificSolCoefficient()
        {
            float fCoefficient = 1;
            float fPlayerMaxCoefficient = 1;
            float fEnemyMaxCoefficient = 1;
            if (m_lstPlayerSpecialSol != null && m_lstPlayerSpecialSol.Count > 0)
            {
                Character.CSCharacter specialSol = m_lstPlayerSpecialSol[0];
                for (int i = 0; i < m_lstPlayerSpecialSol.Count; i++)
                {
                    if (m_lstPlayerSpecialSol[i].f_position.x > specialSol.f_position.x)
                    {
                        specialSol = m_lstPlayerSpecialSol[i];
                    }
                }

                if (specialSol != null)
                {
                    int fPlayerDeltaX = (int)(specialSol.f_position.x - m_fPlayerFrontPosX);
                    fPlayerMaxCoefficient = Config.CSSoldierGearsCoefficientCfg.GetCfgCoefficient(fPlayerDeltaX);
                }
            }

            if (m_lstEnemySpecialSol != null && m_lstEnemySpecialSol.Count > 0)
            {
                Character.CSCharacter specialSol = m_lstEnemySpecialSol[0];
                for (int i = 0; i < m_lstEnemySpecialSol.Count; i++)
                {
                    if (m_lstEnemySpecialSol[i].f_position.x < specialSol.f_position.x)
                    {
                        specialSol = m_lstEnemySpecialSol[i];
                    }
                }

                if (specialSol != null)
                {
                    int fEnemyDeltaX = (int)(m_fEnemyFrontPosX - specialSol.f_position.x);
                    fEnemyMaxCoefficient = Config.CSSoldierGearsCoefficientCfg.GetCfgCoefficient(fEnemyDeltaX);
                }
            }

            fCoefficient = fPlayerMaxCoefficient >= fEnemyMaxCoefficient ? fPlayerMaxCoefficient : fEnemyMaxCoefficient;
            return fCoefficient;
        }

        /// <summary>
        /// Applies a gear through CSDll2Unity. A coefficient other than 1 forces gear 4 and scales
        /// its Y and Z offsets; rotation is never scaled. A pull-far request with a coefficient of
        /// exactly 1 is dropped without moving the camera.
        /// </summary>
        void CameraAutoMove(int uCurGears, float fSpeedScale, bool m_bIsAuto = true)
        {
            float fSoliderCoefficient = 1; 
            float fPassCoe = PassFrontCoefficient();
            float fSpecCoe = SpecificSolCoefficient();

            fSoliderCoefficient = fPassCoe >= fSpecCoe ? fPassCoe : fSpecCoe;

            if (fSoliderCoefficient != 1)
            {
                uCurGears = 4;
            }
            else if (m_bIsToPullFar)
            {
                m_bIsToPullFar = false;
                return;
            }
            m_bIsToPullFar = false;

            // Example: a gear with a Y offset of 10 and a coefficient of 1.2 gives Y = 12.
            float fPositionY = Config.CSSoldierGearsCfg.GetData(uCurGears).f_fPositionY * fSoliderCoefficient;
            float fPositionZ = Config.CSSoldierGearsCfg.GetData(uCurGears).f_fPositionZ * fSoliderCoefficient;
            float fRotationX = Config.CSSoldierGearsCfg.GetData(uCurGears).f_fRotationX;
            GameLogic.Framework.CSDll2Unity.CameraAutoMove(fPositionY, fPositionZ, fRotationX, fSpeedScale, m_bIsAuto);
            // Recorded so that GetMaxGears can check whether the locked population gear is the one
            // actually applied.
            m_uCurGears = uCurGears;
        }

        /// <summary>
        /// Assumes gears are numbered 1 to GetAllGears. It scans from the top gear down and returns
        /// the gear above the first one whose maximum limit the population exceeds, capped at the
        /// top gear, or 1 if none is exceeded. Example: maxima 10, 20, 30, 40 with a population of
        /// 25 gives 3, a population of 45 gives 4, and a population of 5 gives 1.
        /// </summary>
        int GetGearsByPopulation(int uPopulationCout)
        {
            int uAllGears = Config.CSPopulationGearsCfg.GetAllGears();
            for (int uCurGears = uAllGears; uCurGears > 0; uCurGears--)
            {
                var temp = Config.CSPopulationGearsCfg.GetData(uCurGears);
                if (uPopulationCout > temp.f_uMaxLimit)
                {
                    if ((uCurGears + 1) >= uAllGears)
                    {
                        return uAllGears;
                    }
                    else
                    {
                        return uCurGears + 1;
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Maps attack range to gears 1 to 3 through three configured upper limits, with anything
        /// above the third giving 4. Example: limits 2, 4, 6 with a range of 3 give 2. A negative
        /// range also gives 4.
        /// </summary>
        int GetCharacterGears(float fAttackRange)
        {
            float fFirstGears = Config.CSBattleValueCfg.GetData("摄像机第一档射程范围").f_fNum;
            float fSecondGears = Config.CSBattleValueCfg.GetData("摄像机第二档射程范围").f_fNum;
            float fThirdGears = Config.CSBattleValueCfg.GetData("摄像机第三档射程范围").f_fNum;
            float fFourthGears = Config.CSBattleValueCfg.GetData("摄像机第四档射程范围").f_fNum;
            if (fAttackRange >= 0 && fAttackRange <= fFirstGears)
            {
                return 1;
            }
            if (fAttackRange > fFirstGears && fAttackRange <= fSecondGears)
            {
                return 2;
            }
            if (fAttackRange > fSecondGears && fAttackRange <= fThirdGears)
            {
                return 3;
            }

            return 4;
        }

        private float m_fSpeedFactor = 1;
        /// <summary>
        /// Freezes automatic state selection, stores the current state for ResumCarameState, and
        /// zooms straight to gear 5 with no coefficients. m_uCurGears is not updated.
        /// </summary>
        public void SetCarameFeeeze(UnityEngine.Vector3 vecFreeze)
        {
            m_bFreeze = true;
            m_bHaveFreeze = false;
            m_vecFreezePos = vecFreeze;
            m_preCamerState = m_curCamerState;
            m_curCamerState = ECameraAnimatorState.eCAS_Freeze;

            float fPositionY = Config.CSSoldierGearsCfg.GetData(5).f_fPositionY;
            float fPositionZ = Config.CSSoldierGearsCfg.GetData(5).f_fPositionZ;
            float fRotationX = Config.CSSoldierGearsCfg.GetData(5).f_fRotationX;
            GameLogic.Framework.CSDll2Unity.CameraAutoMove(fPositionY, fPositionZ, fRotationX, m_fSpeedFactor, true);
        }

        /// <summary>
        /// Update reads the animator rule's state again on the next unfrozen frame, so the restored
        /// state lasts only until then.
        /// </summary>
        public void ResumCarameState()
        {
            m_bFreeze = false;
            m_curCamerState = m_preCamerState;
        }

        /// <summary>
        /// Moves at 8 per unit of delta time until the player fort crosses 15% of the screen width,
        /// going in the direction picked by the f_bIsAutoLeftBorder setter. It then stops and
        /// records the borders.
        /// </summary>
        public void CameraToLeftBorder()
        {
            UnityEngine.Vector3 fortPos = UnityEngine.Camera.main.WorldToScreenPoint(CSBattleMgr.f_instance.f_vec3PlayerFortPos);
            // The direction flags make the camera move one way only, so it stops when the fort
            // crosses the 15% line rather than oscillating around it.
            if (fortPos.x > UnityEngine.Screen.width * 0.15f && m_bToLeftBorderFromRight)
            {
                m_fMainCamera.transform.localPosition += UnityEngine.Vector3.right * 8 * m_fDeltTime;
            }
            else if (fortPos.x < UnityEngine.Screen.width * 0.15f && m_bToLeftBorderFromLeft)
            {
                m_fMainCamera.transform.localPosition += UnityEngine.Vector3.left * 8 * m_fDeltTime;
            }
            else
            {
                m_bIsAutoLeftBorder = false;
                // This is the only place the borders are assigned. Until then both are 0, which
                // the follow code uses as its limits.
                m_fLeftBorder = m_fMainCamera.transform.localPosition.x;
                m_fRightBorder = CSBattleMgr.f_instance.f_vec3EnemyFortPos.x - 5f;
            }
        }

        /// <summary>
        /// Returns false only when both the player and enemy sides have at least one unit inside
        /// the buffer window, and true otherwise, including when the window is empty of either
        /// side.
        /// </summary>
        public bool IsBreakBufferModel()
        {
            bool playerBreak = false;
            bool enemyBreak = false;

            var allPlayerMembers = GetAllPlayerMembers();
            var allEnemyMembers = GetAllEnemyMembers();

            for (int i = 0; i < allPlayerMembers.Count; i++)
            {
                var listOfSufferers = allPlayerMembers[i];
                for (int j = 0; j < listOfSufferers.Count; j++)
                {
                    var soldier = listOfSufferers[j] as Character.CSCharacter;
                    if (soldier != null)
                    {
                        float fSolPosX = soldier.f_position.x;
                        if (fSolPosX >= m_fBufferModelLeft && fSolPosX <= m_fBufferModelRifht)
                        {
                            playerBreak = true;
                            // This break leaves only the inner list. The flag is already true, so
                            // scanning the remaining lists does not change the result.
                            break;
                        }
                    }
                }
            }

            for (int i = 0; i < allEnemyMembers.Count; i++)
            {
                var listOfSufferers = allEnemyMembers[i];
                for (int j = 0; j < listOfSufferers.Count; j++)
                {
                    var soldier = listOfSufferers[j] as Character.CSCharacter;
                    if (soldier != null)
                    {
                        float fSolPosX = soldier.f_position.x;
                        if (fSolPosX >= m_fBufferModelLeft && fSolPosX <= m_fBufferModelRifht)
                        {
                            enemyBreak = true;
                            break;
                        }
                    }
                }
            }

            if (playerBreak && enemyBreak)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the team lists themselves in the order player floor, player sky, enemy floor,
        /// enemy sky. The lists are added by reference, so callers see live contents.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer>> GetAllMembers()
        {
            var allMembers = new System.Collections.Generic.List<System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer>>();

            var playerFloorMembers = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers;
            var playerSkyMembers = CSBattleMgr.f_instance.f_playerTeam.f_lstSkyMembers;
            var enemyFloorMembers = CSBattleMgr.f_instance.f_enemyTeam.f_lstFloorMembers;
            var enemySkyMembers = CSBattleMgr.f_instance.f_enemyTeam.f_lstSkyMembers;

            allMembers.Add(playerFloorMembers);
            allMembers.Add(playerSkyMembers);
            allMembers.Add(enemyFloorMembers);
            allMembers.Add(enemySkyMembers);

            return allMembers;
        }

        private System.Collections.Generic.List<System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer>> GetAllPlayerMembers()
        {
            var allMembers = new System.Collections.Generic.List<System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer>>();

            var playerFloorMembers = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers;
            var playerSkyMembers = CSBattleMgr.f_instance.f_playerTeam.f_lstSkyMembers;

            allMembers.Add(playerFloorMembers);
            allMembers.Add(playerSkyMembers);

            return allMembers;
        }

        private System.Collections.Generic.List<System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer>> GetAllEnemyMembers()
        {
            var allMembers = new System.Collections.Generic.List<System.Collections.Generic.List<GameLogic.Fight.Sufferer.CSBaseSufferer>>();

            var enemyFloorMembers = CSBattleMgr.f_instance.f_enemyTeam.f_lstFloorMembers;
            var enemySkyMembers = CSBattleMgr.f_instance.f_enemyTeam.f_lstSkyMembers;

            allMembers.Add(enemyFloorMembers);
            allMembers.Add(enemySkyMembers);

            return allMembers;
        }

        public UnityEngine.Vector3 f_CameraPosition { get { return m_transMainCamera.position; } }

        public float f_fPlayerFrontPosX { get { return m_fPlayerFrontPosX; } }

        public float f_fEnemyFrontPosX { get { return m_fEnemyFrontPosX; } }

        public float f_fPlayerWallPosX { get { return m_fPlayerWallPosX; } }

        public float f_fEnemyWallPosX { get { return m_fEnemyWallPosX; } }

        /// <summary>
        /// Setting this, even to false, picks the travel direction from where the player fort
        /// projects at that moment: at or right of 15% of the screen width means move right,
        /// otherwise move left.
        /// </summary>
        public bool f_bIsAutoLeftBorder
        {
            set
            {
                float testPos = UnityEngine.Camera.main.WorldToScreenPoint(CSBattleMgr.f_instance.f_vec3PlayerFortPos).x;
                if (testPos >= UnityEngine.Screen.width * 0.15)
                {
                    m_bToLeftBorderFromRight = true;
                    m_bToLeftBorderFromLeft = false;
                }
                else
                {
                    m_bToLeftBorderFromRight = false;
                    m_bToLeftBorderFromLeft = true;
                }

                m_bIsAutoLeftBorder = value;
            }
            get { return m_bIsAutoLeftBorder; }
        }

        /// <summary>
        /// Automatic zoom switch. It is cleared at drag end once the drag zoom is finished, and
        /// AutoScaleTimer sets it again.
        /// </summary>
        private bool m_bIsAutoScale = true;

        /// <summary>
        /// Set externally through f_bIsFinishDragScale, and cleared by AutoScaleTimer once
        /// automatic zoom resumes.
        /// </summary>
        private bool m_bIsFinishDragScale = true;

        /// <summary>
        /// Latch so that AutoScaleTimer's start time is recorded only once per drag.
        /// </summary>
        private bool m_bIsSetAutoScale = true;

        public static SCR_BattleCameraMove f_instance { get { return m_instance; } }

        public bool f_bIsDraging
        {
            set
            {
                m_bIsDraging = value;
            }
            get
            {
                return m_bIsDraging;
            }
        }

        public bool f_bIsFinishDragScale
        {
            set
            {
                m_bIsFinishDragScale = value;
            }
            get
            {
                return m_bIsFinishDragScale;
            }
        }

        public Character.CSCharacter f_curPlayerCharacter { get { return m_curPlayerCharacter; } }
        public Character.CSCharacter f_curEnemyCharacter { get { return m_curEnemyCharacter; } }

        public bool _Log = false;

        /// <summary>
        /// Public MonoBehaviour field, so it can be toggled in the inspector as well as from code.
        /// </summary>
        public bool _IsManual = false;

        private static SCR_BattleCameraMove m_instance = null;
        /// <summary>
        /// This component's own GameObject, cached by Init and moved through its localPosition.
        /// </summary>
        private UnityEngine.GameObject m_fMainCamera;
        private UnityEngine.Transform m_transMainCamera;
        private float m_fLeftSpeed;
        private float m_fRightSpeed;
        /// <summary>
        /// Speed shared by freeze movement, fortless follow movement and shock-wave movement.
        /// </summary>
        private float m_fCamerSpeed;
        /// <summary>
        /// True while the return-to-follow timer runs, and it also pauses shock-wave movement.
        /// </summary>
        private bool m_bIsTime = false;
        private float m_fStartTime;
        private bool m_bIsDragEnd = false;
        /// <summary>
        /// Acceleration last computed for eased catch-up. For stopped units it persists across
        /// frames until the next run-state transition.
        /// </summary>
        private float m_fMoveDeltaSpeed;
        private bool m_bIsToRightMove = false;
        private bool m_bIsToLeftMove = false;
        private float m_fMoveMaxSpeed = 0;
        private float m_fMoveMinSpeed = 0;

        private ECameraAnimatorState m_curCamerState;

        private Character.CSCharacter m_prePlayerCharacter;
        private Character.CSCharacter m_curPlayerCharacter;

        private Character.CSCharacter m_curEnemyCharacter;

        private GameEngine.TimeMgr.CSTimeCheckPoint m_timeCheckPoint;

        UnityEngine.Vector3 m_vecFreezePos;
        float m_fCamerAcceleration = 0;
        float m_fDeltTime = 0;
        float m_fEnemyFrontPosX;
        private float m_fPlayerWallPosX;
        private float m_fEnemyWallPosX;
        bool m_bIsDoSkill = false;
        bool m_bRefreshRight = false;
        bool m_bRefreshLeft = false;

        ECameraAnimatorState m_preCamerState;
        bool m_bFreeze = false;
        bool m_bHaveFreeze = false;
        /// <summary>
        /// Locks the population gear in GetMaxGears. Reaching or clamping at a target in follow
        /// mode clears it.
        /// </summary>
        bool m_bIsReachMaxLimit = false;
        bool m_bIsAutoLeftBorder = false;
        private bool m_bToLeftBorderFromRight = false;
        private bool m_bToLeftBorderFromLeft = false;
        private float m_fLeftBorder;
        private float m_fRightBorder;
        private float m_fErrorRange = 0;
        private bool m_bIsBufferModel = false;
        /// <summary>
        /// Buffer window bounds, which also serve as the area RefreshBatterySol uses to clear
        /// battery flags.
        /// </summary>
        private float m_fBufferModelLeft = 0;
        private float m_fBufferModelRifht = 0;
        private bool m_bIsStartCheck = false;
        private int m_uGearsPopulation = 0;
        private int m_uCurGears = 0;
        private int m_uDefaultGears = 0;
        private System.Collections.Generic.List<Character.CSCharacter> m_lstPlayerSpecialSol;
        private System.Collections.Generic.List<Character.CSCharacter> m_lstEnemySpecialSol;
        private bool m_bIsToPullFar = false;

        private System.Collections.Generic.List<Character.CSCharacter> m_lstBatterySol;

        private bool m_bIsDraging = false;

        private float m_fAutoScaleEndTime;

        /// <summary>
        /// Resync pair between the drag and automatic zoom branches. They differ only between a
        /// drag frame and the next automatic frame.
        /// </summary>
        bool m_bDragMovePre = false;
        bool m_bDragMoveNext = false;
    }
}
