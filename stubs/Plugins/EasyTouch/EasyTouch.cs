// Stands in for the EasyTouch plug-in: the gesture events, raised from Unity's touches each frame, and the NGUI
// camera settings. One finger: TouchStart, TouchDown while it rests or moves, Drag while it moves, DragEnd
// (after a drag) and TouchUp. Two fingers: PinchIn/PinchOut as their distance shrinks/grows, PinchEnd as they lift.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void GestureHandler(Gesture gesture);

    public static EasyTouch instance;

    public static event GestureHandler On_TouchStart;
    public static event GestureHandler On_TouchDown;
    public static event GestureHandler On_TouchUp;
    public static event GestureHandler On_Drag;
    public static event GestureHandler On_DragEnd;
    public static event GestureHandler On_PinchIn;
    public static event GestureHandler On_PinchOut;
    public static event GestureHandler On_PinchEnd;

    /// <summary>
    /// These NGUI settings are never read here, so touches over NGUI widgets still raise gestures.
    /// In EasyTouch, NGUI mode drops touches that land on NGUI layers.
    /// </summary>
    public bool enabledNGuiMode;
    public List<Camera> nGUICameras = new List<Camera>();
    public LayerMask nGUILayers;

    bool m_bDragged;
    bool m_bTwoFingers;
    float m_fPinchDistance;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (instance != this)
        {
            return;
        }
        int n = Input.touchCount;
        if (n >= 2)
        {
            Touch t0 = Input.GetTouch(0);
            Touch t1 = Input.GetTouch(1);
            Gesture g = new Gesture { position = (t0.position + t1.position) / 2f, touchCount = n };
            float fDistance = Vector2.Distance(t0.position, t1.position);
            if (m_bTwoFingers && fDistance < m_fPinchDistance) Raise(On_PinchIn, g);
            else if (m_bTwoFingers && fDistance > m_fPinchDistance) Raise(On_PinchOut, g);
            m_bTwoFingers = true;
            m_fPinchDistance = fDistance;
            if (t0.phase == TouchPhase.Ended || t1.phase == TouchPhase.Ended)
            {
                m_bTwoFingers = false;
                Raise(On_PinchEnd, g);
            }
        }
        else if (n == 1)
        {
            Touch t = Input.GetTouch(0);
            Gesture g = new Gesture { position = t.position, touchCount = 1 };
            if (t.phase == TouchPhase.Began)
            {
                m_bDragged = false;
                Raise(On_TouchStart, g);
            }
            else if (t.phase == TouchPhase.Ended)
            {
                if (m_bDragged) Raise(On_DragEnd, g);
                m_bDragged = false;
                Raise(On_TouchUp, g);
            }
            else
            {
                Raise(On_TouchDown, g);
                if (t.phase == TouchPhase.Moved)
                {
                    m_bDragged = true;
                    Raise(On_Drag, g);
                }
            }
        }
    }

    static void Raise(GestureHandler handler, Gesture g)
    {
        if (handler != null)
        {
            handler(g);
        }
    }
}
