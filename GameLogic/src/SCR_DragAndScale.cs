/*
 * Lets the player pan the battle camera by dragging, issue a move order by tapping the floor, and
 * animates the camera to a target height, depth and pitch on request. OnEnable subscribes to the
 * DLL bridge events; the EasyTouch handlers are attached only on battle start and removed on level
 * preload or disable. A drag pans X (and Z at low height), then coasts to a stop in Update, and Z
 * snaps back to its resting value. CameraAutoMove computes per-second rates in SetScaleSpeed, and
 * Update steps them in DoCameraAutoAnimation until the target height would be passed, when
 * DoCameraAutoStop snaps to the target.
 */
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene;
using GameLogic.ConcretEntity.Character;
using GameLogic.SuperMan;
using GameLogic.Common.Audio;
using UnityEngine;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Rpc;

/// <summary>
/// 摄像机缩放，拖动
/// </summary>
public class SCR_DragAndScale : MonoBehaviour
{
    /// <summary>
    /// _fLeft/_fRight bound the camera X, and _fDown/_fUp bound Z while dragging.
    /// </summary>
    public float _fLeft = -10f;
    public float _fRight = 10f;
    public float _fUp = 4.0f;
    public float _fDown = -8.0f;


    public static SCR_DragAndScale _instance;

    public float _fWinScaleSpeed;

    public float _fMobileScaleSpeed;

    public float _recentlyDisY;               //镜头所能达到的最近距离Y
    public float _recentlyDisZ;               //镜头所能达到的最近距离Z
    public float _recentlyDisAngleX;          //镜头所能达到的最近度数的X

    public float _farDisY;               //镜头所能达到的最远距离Y
    public float _farDisZ;               //镜头所能达到的最远距离Z
    public float _farDisAngleX;          //镜头所能达到的最远度数的X

    /// <summary>
    /// The minimum drag angle in degrees from horizontal before a drag also moves Z; Start
    /// overwrites it from battle config.
    /// </summary>
    private float m_fLimitValue = 0.1f;  //上下拖动镜头的临界值

    private float m_fCenterDisY;
    private float m_fCenterDisZ;
    private float m_fCenterDisAngleX;

    private float m_fPosZScaleSpeed;

    private float m_fAngleXScaleSpeed;

    private float m_fDeltaPosZ;
    private float m_fCameraZ;
    private float m_fMathSinX;
    


    /// <summary>
    /// 摄像机改变
    /// </summary>
    private Vector3 m_vecScaleDir = Vector3.zero;
    private float m_fScaleSpeed;
    private float m_fTargetY;

    private float m_fTargetZ;
    private float m_fTargetAngleX;

    private float m_fSpeedScale = 1;

    private bool m_bIsPinchIn;

    private bool m_bIsPinchOut;

    private float m_fPreTargetY;

    private Camera mainCamera;
    private Transform m_transCamera;
    private Vector3 vec3CameraPos;
    /// <summary>
    /// When true, GetWorldPos recomputes its cached ray distance from the current height and pitch.
    /// </summary>
    private bool m_bNewPivot;

    /// <summary>
    /// Set when a real drag ends, so that Update keeps sliding the camera in X with a decaying
    /// speed.
    /// </summary>
    private bool m_bIsDragEnd;
    private float m_fDeltaSpeed;
    private float m_fDeltaPosX;

    private float m_fPosX;
    private float m_fPosZ;

    private Vector2 m_vec2PosNow;
    private Vector2 m_vec2PosPre; 
    
    // 点击移动所需
    private bool m_bIsTouchStart;
    private bool m_bIsTouchEnd; 

    private float m_fStartTimeCount;
    private bool m_bIsAutoScale;
    private bool m_bCanMove = true;

    
    /// <summary>
    /// Marks that the current gesture passed the drag threshold, so On_DragEnd only acts on real
    /// drags and not on taps.
    /// </summary>
    private bool m_bIsBelongDrag;

    private float m_fTouchTime;

    private Vector3 m_vecFingerMoveStartPos;


    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Per-frame decay applied to the last drag delta while coasting; see Update.
        m_fDeltaSpeed = -0.1f;
        m_fDeltaPosX = 0;

        m_vecFingerMoveStartPos = Vector3.zero;
        m_fCameraZ = 0;
        m_bNewPivot = true;
        m_bIsDragEnd = false;
        mainCamera = Camera.main;
        m_transCamera = transform;
        m_fLimitValue = I_Unity2Dll.RetBattleValueCfgFloatNum("摄像机可上下拖动的临界值");
        //相应的缩放
        m_fScaleSpeed = _fMobileScaleSpeed;
        
    }

    void OnEnable()
    {
        SCR_Dll2Unity.OnPreLoadLevelEvent += OnPreLoadLevel;
        SCR_Dll2Unity.OnBattleStartEvent += OnBattleStart;
        SCR_Dll2Unity.ResetPinchCameraEvent += ResetPinchCamera;
        SCR_Dll2Unity.CameraAutoMoveEvent += CameraAutoMove;
    }

    void OnDisable()
    {
        SCR_Dll2Unity.OnPreLoadLevelEvent -= OnPreLoadLevel;
        SCR_Dll2Unity.OnBattleStartEvent -= OnBattleStart;
        SCR_Dll2Unity.ResetPinchCameraEvent -= ResetPinchCamera;
        SCR_Dll2Unity.CameraAutoMoveEvent -= CameraAutoMove;



        UnsubscribeEvent();

    }
    void OnPreLoadLevel()
    {
        UnsubscribeEvent();
    }

    void OnBattleStart()
    {
        // The EasyTouch handlers are attached only while this component is enabled; calling
        // RegisterEvent twice without unsubscribing attaches each handler twice.
        if (enabled)
        {
            RegisterEvent();
            // The camera Z at battle start becomes the resting Z that On_DragEnd snaps back to.
            m_fCameraZ = m_transCamera.position.z;
            m_fCenterDisZ = m_transCamera.position.z;
            m_fCenterDisY = m_transCamera.position.y;
            m_fCenterDisAngleX = m_transCamera.localEulerAngles.x;
        }
    }


    private void ResetPinchCamera()
    {
        // Pitch in degrees to radians; its sine is what GetWorldPos uses to turn camera height
        // into ray distance.
        float fRotationAngle = transform.localEulerAngles.x * Mathf.PI / 180;
        m_fMathSinX = Mathf.Sin(fRotationAngle);
        m_bNewPivot = true;


        // Any GlowEffect on the camera is switched off whenever the pitch is reset.
        GlowEffect glowEffect = GetComponent<GlowEffect>();
        if (glowEffect != null)
        {
            glowEffect.enabled = false;
        }

        
    }

    /// <summary>
    /// 注册EasyTouch事件
    /// </summary>
    public void RegisterEvent()
    {
            EasyTouch.On_Drag += On_Drag;
            EasyTouch.On_DragEnd += On_DragEnd;
            EasyTouch.On_TouchUp += On_TouchUp;
            EasyTouch.On_TouchStart += On_TouchStart;

    }

    /// <summary>
    /// 注销
    /// </summary>
    public void UnsubscribeEvent()
    {
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
    /// <summary>
    /// 指导界面 停止 拖动
    /// </summary>
    public void GuideStopDrag()
    {
        // The Guide methods detach or reattach the drag pair and the touch pair separately, so a
        // guide step can lock either one.
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    /// <summary>
    /// 指导界面 开始拖动
    /// </summary>
    public void GuideOpenDrag()
    {
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragEnd += On_DragEnd;
    }
    /// <summary>
    /// 指导界面 停止 点击
    /// </summary>
    public void GuideStopTouch()
    {
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    /// <summary>
    /// 指导界面 开始点击
    /// </summary>
    public void GuideOpenTouch()
    {
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    private void CameraAutoMove(float fPositonY, float fPositionZ, float fRotationX, float fSpeedScale, bool bIsAutoScale = true)
    {
        // A request with the same target height as the previous one is ignored, even if the other
        // targets differ.
        if (m_fPreTargetY == fPositonY)
        { 
            return;
        }
        //相应的缩放
        m_fScaleSpeed = _fMobileScaleSpeed;


        m_fSpeedScale = fSpeedScale;
        m_fPreTargetY = fPositonY;

        m_fTargetY = fPositonY;
        m_fTargetZ = fPositionZ;
        m_fTargetAngleX = fRotationX;

        m_bIsAutoScale = bIsAutoScale;

        SetScaleSpeed();





        // A target above the camera starts a pinch-in animation, and one below starts a pinch-out;
        // if it is equal, neither flag is set and nothing animates.
        if (m_fTargetY > m_transCamera.position.y)
        {
            m_bIsPinchIn = true;
        }
        else if (m_fTargetY < m_transCamera.position.y)
        {
            m_bIsPinchOut = true;
        }
    }

    void On_TouchUp(Gesture gesture =null)
    {
        //指导用
        if (m_bIsTouchEnd)
        {
            SCR_BattleScene.m_scrBattleCameraMove.DragEndCamera();
            m_bIsTouchEnd = false;
        }



        //指导用
        m_bIsTouchStart = false;
        m_fStartTimeCount = 0;
        // A drag sets m_bCanMove false, and this release returns without issuing a move order;
        // the next touch start clears it.
        if (m_bCanMove == false)
        {
            return;
        }
        if (CSSuperMan.ms_Instance.f_bCanControl == false)
        {
            return;
        }
        // Only a touch released within 0.5 s of its start counts as a tap that can issue a move
        // order.
        if (Time.realtimeSinceStartup - m_fTouchTime > 0.5f)
        {
            return;
        }
        if (CSSuperMan.ms_Instance.f_bIsEndSkill == false)
        {
            return;
        }
        if (CSSuperMan.ms_Instance.f_bIsDebuff == true)
        {
            return;
        }
        if (GameLogic.Fight.PassiveSkillOp.CSHeroPassiveSkillOpMgr.IsReleaseSkill() == true)
        {
            return;
        }

     


        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // A null lastHit collider means the release did not land on NGUI, so it can go on to the
        // world.
        if (UICamera.lastHit.collider == null)
        {			
            RaycastHit hitInfo;
            CSBaseAttacker attacker = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
            if (attacker == null)
            { 
                return;
            }
            if (attacker.f_bIsDie == true)
            { 
                return;
            }
            //如果选中了敌人还按住了
            CSBaseSufferer targetObj = null;
            CSCharacter playerCharacter = attacker as CSCharacter;


            //如果选中的敌军角色不为空，则跟随敌军角色移动
            if (targetObj != null)
            {
                //超级曼判断是否符合跟随条件
                if (CSSuperMan.ms_Instance.SetSuperManMovePos(targetObj.f_position, false))
                {
                    return;
                }
            }


            // Raycast up to 1000 units against the "dimian" layer only; the hit must also carry
            // the Floor tag.
            if (Physics.Raycast(ray, out hitInfo, 1000f, 1 << LayerMask.NameToLayer("dimian")))
            {
                if (hitInfo.collider.gameObject.CompareTag("Floor"))
                {
                    //取消格挡装
                    if (CSSuperMan.ms_Instance != null)
                    {
                        CSSuperMan.ms_Instance.ChangeSuperState(false);
                    }

                    Vector3 selectPos;
                    // The destination takes X and Z from the hit point but keeps the hero's
                    // current Y.
                    selectPos = new Vector3(hitInfo.point.x, playerCharacter.f_position.y, hitInfo.point.z);

                    CSSuperMan.ms_Instance.SetSuperManMovePos(selectPos, true);

                    CSSuperMan.ms_Instance.f_bMove = true;
                    CSSuperMan.ms_Instance.f_bAttack = false;
                    if (CSSuperMan.ms_Instance.f_goJianTou != null)
                    {
                        CSSuperMan.ms_Instance.ShowMovePos(selectPos);
                        SCR_BattleCameraMove.f_instance.DragClickFloor();
                    }
                }

            }
        }
    }

    /// <summary>
    /// 得到被点中的对象
    /// </summary>
    /// <param name="hitInfo"></param>
    /// <returns></returns>
    private CSBaseSufferer GetHitBaseSufferer(RaycastHit hitInfo)
    {
        CSBaseSufferer targetObj = null;
        if ((hitInfo.collider).gameObject.CompareTag("EnemySoldier"))
        {
            //点中士兵
            targetObj = (hitInfo.collider).gameObject.transform.parent.GetComponent<SCR_Character>().m_character;
        }
        else if ((hitInfo.collider).gameObject.CompareTag("EnemyWall"))
        {//点中墙体
            targetObj = CSBattleMgr.f_instance.f_enemyTeam.f_wall;
        }
        else if ((hitInfo.collider).gameObject.CompareTag("EnemyFort"))
        {//点中防御塔
            targetObj = CSBattleMgr.f_instance.f_enemyTeam.f_fort;
        }
        return targetObj;

    }
    void Update()
    {
        // Polling the mouse release each frame calls On_TouchUp as well as the EasyTouch event.
        if (Input.GetMouseButtonUp(0))
        {
            On_TouchUp();
        }


        // After game over, coasting, camera animation and long-press detection all stop.
        if (CSBattleMgr.f_instance.f_bGameOver == true)
        {
            return;
        }

        if (m_bIsDragEnd == true && m_bCanMove == false)
        {
            // Decays the drag delta toward zero by 0.1 per frame: 0.35 steps to 0.25, then to
            // 0.15, then to 0.05.
            m_fDeltaPosX = m_fDeltaPosX >= 0 ? m_fDeltaPosX + m_fDeltaSpeed : m_fDeltaPosX - m_fDeltaSpeed;
            // With m_fDeltaSpeed at -0.1 this test means |delta| < 0.1; the coast then ends
            // without a final move, so 0.05 is never applied.
            if (m_fDeltaPosX < -m_fDeltaSpeed && m_fDeltaPosX > m_fDeltaSpeed)
            {
                m_fDeltaPosX = 0;
                m_bIsDragEnd = false;
                return;
            }

            vec3CameraPos = m_transCamera.position;
            m_fPosX = Mathf.Clamp(vec3CameraPos.x - m_fDeltaPosX, _fLeft ,_fRight);
            m_transCamera.position = new Vector3(m_fPosX, vec3CameraPos.y, vec3CameraPos.z);
            
        }

        // Either flag means an animation started by CameraAutoMove is still running.
        if (m_bIsPinchIn == true || m_bIsPinchOut == true)
        {
            DoCameraAutoAnimation();
        }

        // Holding a touch longer than 0.5 s tells the battle camera a drag has begun, and
        // m_bIsTouchEnd makes the next release report its end.
        if (m_bIsTouchStart == true)
        {
            m_fStartTimeCount += Time.deltaTime;
            if (m_fStartTimeCount > 0.5f)
            {
                m_bIsTouchStart = false;
                m_bIsTouchEnd = true;
                m_fStartTimeCount = 0;

                SCR_BattleScene.m_scrBattleCameraMove.DragCamera();

            }
        }
    }

    /// <summary>
    /// 处理拖动操作
    /// </summary>
    /// <param name="gesture"></param>
    void On_Drag(Gesture gesture)
    {
 
        // A gesture becomes a drag once the pointer is more than 50 pixels from its start or has
        // been held over 0.5 s; before that it stays a possible tap.
        if (Vector3.Distance(m_vecFingerMoveStartPos, Input.mousePosition) > 50 || Time.realtimeSinceStartup - m_fTouchTime > 0.5f)
        {
            m_bCanMove = false;
            m_bIsBelongDrag = true;
        }
        else
        {
            m_bCanMove = true;
            return;
        }


		if (gesture.touchCount == 1)
		{
			m_vec2PosNow = gesture.position;

			// A zero previous position marks the first sample after a drag starts; On_DragEnd
			// resets it, so that sample only records a position.
			if (m_vec2PosPre != Vector2.zero && m_vec2PosNow != m_vec2PosPre)
			{
				// The X delta is measured in world units by projecting both screen points to the
				// same depth.
				m_fDeltaPosX = GetWorldPos(m_vec2PosPre).x - GetWorldPos(m_vec2PosNow).x;
				vec3CameraPos = m_transCamera.position;
				m_fPosX = Mathf.Clamp(vec3CameraPos.x - m_fDeltaPosX, _fLeft, _fRight);
				float fPosZ = vec3CameraPos.z;
				// Z panning is allowed only when the camera is below height 30 and no auto
				// animation is running.
				if (vec3CameraPos.y < 30 && m_bIsPinchIn == false && m_bIsPinchOut == false)
				{
					m_fDeltaPosZ = GetWorldPos(m_vec2PosPre).z - GetWorldPos(m_vec2PosNow).z;
					// The angle of the drag against the X axis in degrees; a purely vertical drag
					// (zero X delta) gives an infinite ratio and 90 degrees.
					float fangle = Mathf.Atan(Mathf.Abs(m_fDeltaPosZ) / Mathf.Abs(m_fDeltaPosX)) * 180 / Mathf.PI;
					if (fangle > m_fLimitValue)
					{
						fPosZ = Mathf.Clamp(vec3CameraPos.z - m_fDeltaPosZ, _fDown, _fUp);
					}
				}
				m_transCamera.position = new Vector3(m_fPosX, vec3CameraPos.y, fPosZ);
			}
			m_vec2PosPre = gesture.position;
			SCR_BattleScene.m_scrBattleCameraMove.DragCamera();
		}
    }
    /// <summary>
    /// 停止拖动
    /// </summary>
    /// <param name="gesture"></param>
    void On_DragEnd(Gesture gesture)
    {
        if (m_bIsBelongDrag)
        {
            m_bIsDragEnd = true;
            m_bIsBelongDrag = false;
            m_vec2PosPre = Vector2.zero;
            // Z panning is temporary: Z goes back to m_fCameraZ when the drag ends, while X keeps
            // coasting.
            m_transCamera.position = new Vector3(m_transCamera.position.x, m_transCamera.position.y, m_fCameraZ);
            SCR_BattleScene.m_scrBattleCameraMove.DragEndCamera();
            m_bIsTouchStart = false;
        }
        

    }

    private Vector3 GetWorldPos(Vector2 screenPos)
    {
        // The ray distance is worked out once, then cached until m_bNewPivot is set again; it is
        // set in Start and whenever the pitch is reset.
        if (m_bNewPivot == true)
        {
            // Height divided by the sine of the pitch is the distance along the view direction to
            // the plane y = 0; for example height 10 at 30 degrees gives 20.
            m_fPosZ = m_transCamera.position.y / m_fMathSinX;
            m_bNewPivot = false;
        }
        return mainCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, -m_fPosZ));

    }


    private void On_TouchStart(Gesture gesture)
    {

        // The start time and start position are what On_Drag and On_TouchUp use for their 0.5 s
        // and 50 pixel checks.
        m_fTouchTime = Time.realtimeSinceStartup;
        m_bIsTouchStart = true;
        m_vecFingerMoveStartPos = Input.mousePosition;
        m_bCanMove = true;
        m_bIsDragEnd = false;

        CSBubble.DestoryBubble();

   
    }

    /// <summary>
    /// 放大缩小速度
    /// </summary>
    private void SetScaleSpeed()
    {
        // Both flags are cleared here; CameraAutoMove sets the right one again afterwards.
        m_bIsPinchIn = m_bIsPinchOut = false;

        m_fScaleSpeed = m_fScaleSpeed > 0 ? m_fScaleSpeed : -m_fScaleSpeed;
        // fScaleFrame is the duration in seconds: from height 10 to 20 at speed 5 with scale 2
        // gives 10 / 10 = 1 s.
        float fScaleFrame = Mathf.Abs(m_fTargetY - m_transCamera.position.y) / (m_fScaleSpeed * m_fSpeedScale);

        // A zero distance zeroes every rate, so no movement happens.
        if (fScaleFrame == 0)
        {
            m_fScaleSpeed = 0;
            m_fAngleXScaleSpeed = 0;
            m_fPosZScaleSpeed = 0;
            return;
        }
        // The sign of the Y speed follows the direction of the target.
        m_fScaleSpeed = m_fTargetY > m_transCamera.position.y ? m_fScaleSpeed : -m_fScaleSpeed;

        //调节旋转角度
        m_fAngleXScaleSpeed = (m_fTargetAngleX - m_transCamera.localEulerAngles.x) / fScaleFrame;

        //调节Z坐标
        m_fPosZScaleSpeed = (m_fTargetZ - m_transCamera.position.z) / fScaleFrame;

    }
    //自动拉动摄像机的移动
    void DoCameraAutoAnimation()
    {
        // The next height is predicted first, so the step that would overshoot the target snaps to
        // it instead.
        Vector3 vecCamPos = m_transCamera.position;
        vecCamPos.y = vecCamPos.y + m_fScaleSpeed * Time.deltaTime * m_fSpeedScale;
        float fNowCurPositionY = vecCamPos.y;

        if (m_bIsPinchIn == true)
        {
            if (m_fTargetY < fNowCurPositionY)
            {
                DoCameraAutoStop();
            }
            else
            {
                DoCameraAnimation();
            }
        }

        else if (m_bIsPinchOut == true)
        {
            if (m_fTargetY > fNowCurPositionY)
            {
                DoCameraAutoStop();
            }
            else
            {
                DoCameraAnimation();
            }
        }

    }
    void DoCameraAutoStop()
    {
        Vector3 vecCamPos = m_transCamera.position;
        vecCamPos.y = m_fTargetY;
        vecCamPos.z = m_fTargetZ;
        m_transCamera.position = vecCamPos;
        // The final rotation is pure pitch: any Y or Z rotation is set to zero.
        m_transCamera.localEulerAngles = Vector3.right * m_fTargetAngleX;
        m_fCameraZ = m_transCamera.position.z;


        // The new height and pitch change the ray distance, so GetWorldPos must recompute it.
        ResetPinchCamera();

        if (m_bIsPinchIn)
        {
            m_bIsPinchIn = false;
        }

        if (m_bIsPinchOut)
        {
            m_bIsPinchOut = false;
        }
        
        

        // Only animations requested with bIsAutoScale false report finishing to the battle camera.
        if (m_bIsAutoScale == false)
        {
            SCR_BattleCameraMove.f_instance.f_bIsFinishDragScale = true;
        }

    }

    void DoCameraAnimation()
    {
        Vector3 vecCamPos = m_transCamera.position;
        // Y uses the signed speed times the speed scale, while Z and pitch use the per-second
        // rates from SetScaleSpeed, so all three reach their targets together.
        vecCamPos.y = vecCamPos.y + m_fScaleSpeed * Time.deltaTime * m_fSpeedScale;
        vecCamPos.z = vecCamPos.z + m_fPosZScaleSpeed * Time.deltaTime;
        m_transCamera.position = vecCamPos;
        m_transCamera.localEulerAngles += Vector3.right * m_fAngleXScaleSpeed * Time.deltaTime;
    }
}
