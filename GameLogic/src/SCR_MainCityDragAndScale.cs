/*
 * Controls the camera this script sits on through EasyTouch events. A one-finger drag pans x
 * within _fLeft.._fRight and, when the drag is steep enough, pans z within the current stage's
 * limits; after the drag, Update keeps sliding x with decaying inertia. Pinches move the camera
 * along its tilted view axis between _minStage and _maxStage, and after a pinch Update carries it
 * on to the next height stage and picks that stage's z limits. Start must run first: it caches the
 * tilt's sine and cosine, takes the center stage from the starting height and registers the
 * handlers.
 */
using UnityEngine;

public class SCR_MainCityDragAndScale : MonoBehaviour {
	public float _fRoateSpeed = 1f;

	//主城左右极限值
	public float _fLeft = -10.0f;
	public float _fRight = 10.0f;

	//主城镜头最远，最近；最高，最低极限值
	public float _fCenterFarZ = -77;
	public float _fCenterNearZ = -24;
	public float _fTallFarZ = -77;
	public float _fTallNearZ = -24;
	public float _fLowFarZ = -35;
	public float _fLowNearZ = -16;

	//拖拽操作中判断摄像机上下拖拽的速度极限值
	float m_fLimitValue = 0.1f;
	
	//在手机上摄像机缩放的速度
	public float _fMobileScaleSpeed = 1.0f;
	//在PC上摄像机缩放的速度
	public float _fWinScaleSpeed = 5.0f;
	//变化高度极限值
	public float _minStage;
	public float _maxStage;

	float m_fAngleX;
	float m_fMathSinX;
	float m_fMathCosX;
	float m_fScaleSpeed;

	Camera mainCamera;
	Transform m_transCamera;
	Transform m_transMainCity;
	Vector3 vec3CameraPos;
	
	//是否是新的双点触控，第一次结束拖拽不继续执行
	[HideInInspector] public static bool _isCanDrag;

    /// <summary>
    /// While true, GetWorldPos recomputes its cached depth; pinch end sets it again because the
    /// height has changed.
    /// </summary>
    bool m_bNewPivot;

    //拖拽结束的时候，计算结束滑动
    bool m_bIsDragEnd;
    //点击结束的时候，计算结束滑动
    bool m_bIsToChange;

    float m_fDeltaSpeed;

	float m_fDeltaPosX;
	float m_fDeltaPosZ;

    float m_fPosX;
    float m_fPosZ;

	Vector2 m_vec2PosNow;
	Vector2 m_vec2PosPre;

    //缩放方法
    string m_sPinchType;

    //缩放挡位
    string m_sGears;

	//主场景镜头离开的Z方向距离
	float m_camerPosZ;

	//相机最远近，最高低
	float m_fCenterStage;
	float m_fCurNearZ;
	float m_fCurFarZ;

//----------------------方法-----------------------//
	void Start()
    {
		//手指拖动之后结束之后开始平移动画速度
		m_fDeltaSpeed = -0.1f;
		m_fDeltaPosX = 0.0f;
		m_fDeltaPosZ = 0.0f;
		//镜头高度
		m_camerPosZ = 0;
        m_bNewPivot = true;
		m_bIsDragEnd = false;
        m_bIsToChange = false;

		mainCamera = Camera.main;
		m_transCamera = transform;

		//极限角度
		m_fLimitValue = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgFloatNum("摄像机可上下拖动的临界值");

		m_fScaleSpeed = _fMobileScaleSpeed;

		ResetPinchCamera();

        OnBattleStart();

		_isCanDrag = true;

		m_fCurNearZ = _fCenterNearZ;
		m_fCurFarZ = _fCenterFarZ;
	}

    void OnBattleStart()
    {
        //战斗开始 

        RegisterEvent();

		//镜头离开时的Z方向距离
		m_camerPosZ = m_transCamera.position.z;

		//相机的距离XZ面的高度
		//界面高低
		m_fCenterStage = m_transCamera.position.y;
    }

	private void ResetPinchCamera()
    {
		m_fAngleX = this.transform.localEulerAngles.x * Mathf.PI / 180;
		m_fMathSinX = Mathf.Sin(m_fAngleX);
		m_fMathCosX = Mathf.Cos(m_fAngleX);
	}

	public void RegisterEvent()
    {
		EasyTouch.On_Drag += this.On_Drag;
		EasyTouch.On_DragEnd += this.On_DragEnd;
		EasyTouch.On_PinchIn += this.On_PinchIn;
		EasyTouch.On_PinchOut += this.On_PinchOut;
		EasyTouch.On_PinchEnd += this.On_PinchEnd;
		EasyTouch.On_TouchDown += this.On_TouchDown;
		EasyTouch.On_TouchUp += this.On_TouchUp;
		EasyTouch.On_TouchStart += this.On_TouchStart;
	}

	void OnDestroy()
    {
		EasyTouch.On_Drag -= this.On_Drag;
		EasyTouch.On_DragEnd -= this.On_DragEnd;
		EasyTouch.On_PinchIn -= this.On_PinchIn;
		EasyTouch.On_PinchOut -= this.On_PinchOut;
		EasyTouch.On_PinchEnd -= this.On_PinchEnd;
		EasyTouch.On_TouchDown -= this.On_TouchDown;
		EasyTouch.On_TouchUp -= this.On_TouchUp;
		EasyTouch.On_TouchStart -= this.On_TouchStart;
	}

    void Update()
    {
        if (m_bIsDragEnd)      // 当拖动结束,按手指方向继续平滑移动
        {
			// Inertia moves the last drag delta 0.1 toward zero each frame: 0.35 becomes 0.25,
			// then 0.15, then 0.05. That last value lies inside (-0.1, 0.1), so the test below
			// zeroes it and ends the slide.
			m_fDeltaPosX = m_fDeltaPosX >= 0 ? m_fDeltaPosX + m_fDeltaSpeed : m_fDeltaPosX - m_fDeltaSpeed;
			
			if (m_fDeltaPosX < -m_fDeltaSpeed && m_fDeltaPosX > m_fDeltaSpeed)
			{    
                m_fDeltaPosX = 0;
                m_bIsDragEnd = false;
                return;
			}

			vec3CameraPos = m_transCamera.position;
			// The delta is previous minus current world x, so subtracting it makes the camera
			// follow the finger.
			m_fPosX = Mathf.Clamp(vec3CameraPos.x - m_fDeltaPosX, _fLeft, _fRight);
			m_transCamera.position = new Vector3(m_fPosX, vec3CameraPos.y , vec3CameraPos.z);
        }
//主场景滑动结束后移动
		if(m_bIsToChange)
		{
			// After a pinch, the camera keeps moving in the pinch direction while it stays inside
			// the height band chosen at pinch end. It stops at the first frame outside that band
			// and takes the z limits of the stage it reached: In rises to the center or top stage,
			// and Out sinks to the bottom or center stage.
			if(m_sPinchType == "In")
            {
				if(m_sGears == "1-2")	
                {
					if (m_transCamera.position.y > _minStage && m_transCamera.position.y < m_fCenterStage)
                    {
						ToChange();
					}
					else
                    {
						m_bIsToChange = false;
						m_fCurNearZ = _fCenterNearZ;
						m_fCurFarZ = _fCenterFarZ;
					}
				}
				else if(m_sGears == "2-3")	
                {
					if (m_transCamera.position.y < _maxStage && m_transCamera.position.y > m_fCenterStage)
                    {
						ToChange();
					}
					else
                    {
						m_bIsToChange = false;
						m_fCurNearZ = _fTallNearZ;
						m_fCurFarZ = _fTallFarZ;
					}
				}
			}
			else if(m_sPinchType == "Out")
            {
				if (m_sGears == "1-2")
                {
					if(m_transCamera.position.y > _minStage && m_transCamera.position.y < m_fCenterStage) 
                    {
						ToChange();
					}
					else
                    {
						m_bIsToChange = false;
						m_fCurNearZ = _fLowNearZ;
						m_fCurFarZ = _fLowFarZ;
					}
				}
				else if (m_sGears == "2-3")
                {
					if (m_transCamera.position.y < _maxStage && m_transCamera.position.y > m_fCenterStage)
                    {
						ToChange();
					}
					else
                    {
						m_bIsToChange = false;
						m_fCurNearZ = _fCenterNearZ;
						m_fCurFarZ = _fCenterFarZ;
					}
				}
			}

			m_camerPosZ = m_transCamera.position.z;
		}
    }

	//缩放结束后的变化
	void ToChange()
    {
		// Steps along (0, -sin, cos) of the camera tilt: In adds sin to y and subtracts cos from
		// z, and Out does the reverse. With a 30 degree tilt and speed 1, In changes y by +0.5 and
		// z by -0.866.
		if(m_sPinchType == "In")
        {
			Vector3 vec3 = new Vector3(0, -m_fMathSinX , m_fMathCosX);
			m_transCamera.position -= (vec3 * m_fScaleSpeed);
		}
		else if(m_sPinchType == "Out")
        {
			Vector3 vec3 = new Vector3(0, -m_fMathSinX, m_fMathCosX);
			m_transCamera.position += vec3 * m_fScaleSpeed;
		}
	}

    //主城旋转场景
    void On_Roate(Gesture gesture)
    {
        if (!_isCanDrag)
        {
            return;
        }

        if (m_transMainCity == null && GameLogic.Scene.CSSceneMgr.f_MainCity != null)
        {
            Transform trans = GameLogic.Scene.CSSceneMgr.f_MainCity.transform;
            foreach (Transform t in trans.GetComponentsInChildren<Transform>())
            {
                if (t.name == "roate")
                {
                    m_transMainCity = t; break;
                }
            }
        }

        if (gesture.touchCount == 1 && !m_bIsToChange)
        {
            //当前点
            m_vec2PosNow = gesture.position;

            if (m_vec2PosPre != Vector2.zero)
            {
                if (m_vec2PosPre.x > m_vec2PosNow.x)    // 顺时针旋转
                {
                    if (m_transMainCity != null)
                    {
                        m_transMainCity.localEulerAngles += Vector3.up * _fRoateSpeed;
                    }
                    
                }
                else if (m_vec2PosPre.x < m_vec2PosNow.x) // 逆时针旋转
                {
                    if (m_transMainCity != null)
                    {
                        m_transMainCity.localEulerAngles -= Vector3.up * _fRoateSpeed;
                    }
                } 
            }

            //上一个点
            m_vec2PosPre = gesture.position;
        }
    }

    //摄像机拖拽
	void On_Drag(Gesture gesture)
    {
		// Cleared on every drag event, before the _isCanDrag check; On_DragEnd sets it back to
		// true.
		SCR_ActivityMgr.f_instance.m_CanTiggerBuilding = false;
		
        if (!_isCanDrag)
        {
            return;
        }
        
		if (gesture.touchCount == 1 && !m_bIsToChange)
        {
			//当前点
			m_vec2PosNow = gesture.position;
			
			// The first event after a drag end only records the point, because m_vec2PosPre was
			// reset to zero.
			if (m_vec2PosPre != Vector2.zero && m_vec2PosNow != m_vec2PosPre)
			{
				//拖拽时镜头距离游戏世界的X方向距离 = 屏幕坐标转换来的世界坐标上一点 - 当前点 (x)
				m_fDeltaPosX = GetWorldPos(m_vec2PosPre).x - GetWorldPos(m_vec2PosNow).x;
				
				vec3CameraPos = m_transCamera.position;
				//判断x方向
				m_fPosX = Mathf.Clamp(vec3CameraPos.x - m_fDeltaPosX, _fLeft, _fRight);
				
				//Z方向距离上一个值
				float _fPosZ = vec3CameraPos.z;
	
				//拖拽时镜头距离游戏世界的Z方向距离 = 屏幕坐标转换来的世界坐标上一点 - 当前点 (Z)
				m_fDeltaPosZ = GetWorldPos(m_vec2PosPre).z - GetWorldPos(m_vec2PosNow).z;
				
				//计算拖拽速度与拖拽方向
				float _fValue = Mathf.Atan(Mathf.Abs(m_fDeltaPosZ) / Mathf.Abs(m_fDeltaPosX)) * Mathf.Rad2Deg; 

				//拖动超出临界
				if (_fValue > m_fLimitValue)
				{
					// Clamp needs the smaller bound first. The stage limits are negative, so near
					// -24 and far -77 are swapped to clamp between -77 and -24, and the swap stays
					// in the fields.
					if (m_fCurNearZ > m_fCurFarZ)
					{
						float a = m_fCurNearZ;
						m_fCurNearZ = m_fCurFarZ;
						m_fCurFarZ = a;
					}

					_fPosZ = Mathf.Clamp(vec3CameraPos.z - m_fDeltaPosZ, 
									    m_fCurNearZ,
										m_fCurFarZ);
				}
	
				m_transCamera.position = new Vector3(m_fPosX , vec3CameraPos.y, _fPosZ);
			}
			
			//上一个点
			m_vec2PosPre = gesture.position;
		}
	}
	
	void On_DragEnd(Gesture gesture)
    {
		SCR_ActivityMgr.f_instance.m_CanTiggerBuilding = true;
		
        if (!_isCanDrag)
        {
            return;
        }
        
		m_bIsDragEnd = true;
		m_vec2PosPre = Vector2.zero;
	}

	//屏幕坐标--->世界坐标
	Vector3 GetWorldPos(Vector2 screenPos)
    {
		if (m_bNewPivot)
		{
			// Distance along the tilted view down to ground level, found as height divided by the
			// sine of the tilt: height 20 at 30 degrees gives 40. It stays cached until the next
			// pinch end.
			m_fPosZ = m_transCamera.position.y / m_fMathSinX;
			m_bNewPivot = false;
		}

		return mainCamera.ScreenToWorldPoint(new Vector3(screenPos.x , screenPos.y , -m_fPosZ));
	}

	void On_PinchIn(Gesture gesture)
    {
        m_sPinchType = "In";
        // Clearing m_bIsToChange stops the post-pinch motion while a new pinch is in progress.
        m_bIsToChange = false;

		// Orthographic cameras change size instead of position. Perspective cameras rise one step
		// along the view axis while below _maxStage and are otherwise snapped to it.
		if (camera.orthographic)
        {
			if (camera.orthographicSize < m_fCenterStage)
            {
				camera.orthographicSize += m_fScaleSpeed;
			}
		}
		else
        {
			if (m_transCamera.position.y < _maxStage)
			{
				Vector3 vec3 = new Vector3(0.0f, -m_fMathSinX, m_fMathCosX);
				m_transCamera.position -= vec3 * m_fScaleSpeed;
			}
			else
			{
				Vector3 vec3 = m_transCamera.position;
				vec3.y = _maxStage;
				m_transCamera.position = vec3;

				m_camerPosZ = m_transCamera.position.z;
			}
		}
	}

	void On_PinchOut(Gesture gesture)
    {
        m_sPinchType = "Out";
        m_bIsToChange = false;

		if(camera.orthographic)
        {
			if(camera.orthographicSize > 1)
            {
				camera.orthographicSize -= m_fScaleSpeed;
			}
		}
		else
        {
			// Mirror of pinch in: the camera sinks one step while above _minStage and is otherwise
			// snapped to it.
			if(m_transCamera.position.y > _minStage)
            {
				Vector3 vec3 = new Vector3(0.0f, -m_fMathSinX, m_fMathCosX);
				m_transCamera.position += vec3 * m_fScaleSpeed;
			}
			else
			{
				Vector3 vec3 = m_transCamera.position;
				vec3.y = _minStage;
				m_transCamera.position = vec3;

				m_camerPosZ = m_transCamera.position.z;
			}
        }
	}

	void On_PinchEnd(Gesture gesture)
    {
        m_bNewPivot = true;
        m_bIsToChange = true;

        Input.multiTouchEnabled = false;

		// A height exactly at the center stage takes the lower band. Outside both bands, m_sGears
		// keeps its last value.
		if (m_transCamera.position.y >= _minStage && m_transCamera.position.y <= m_fCenterStage)
        {
            m_sGears = "1-2";
        }
		else if(m_transCamera.position.y <= _maxStage && m_transCamera.position.y >= m_fCenterStage)
        {
            m_sGears = "2-3";
        }

		// Exact equality holds when a pinch snapped y onto _minStage or _maxStage, or when y still
		// equals its start height. Otherwise the z limits stay unchanged until Update reaches a
		// stage.
		if (m_transCamera.position.y == _minStage)
		{
			m_fCurNearZ = _fLowNearZ;
			m_fCurFarZ = _fLowFarZ;
		}
		else if (m_transCamera.position.y == m_fCenterStage)
		{
			m_fCurNearZ = _fCenterNearZ;
			m_fCurFarZ = _fCenterFarZ;
		}
		else if (m_transCamera.position.y == _maxStage)
		{
			m_fCurNearZ = _fTallNearZ;
			m_fCurFarZ = _fTallFarZ;
		}
    }

	void On_TouchDown(Gesture gesture)
    {
		// Multitouch is allowed only while a finger is down; touch up and pinch end turn it off.
		Input.multiTouchEnabled = true;
	}

	void On_TouchUp(Gesture gesture)
    {
        Input.multiTouchEnabled = false;
	}

	void On_TouchStart(Gesture gesture)
    {

	}
}
