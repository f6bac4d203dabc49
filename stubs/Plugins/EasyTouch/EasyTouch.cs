// Stands in for the EasyTouch plug-in: the gesture events and the NGUI camera settings. No touch input reaches it here, so no event is raised.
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

    public bool enabledNGuiMode;
    public List<Camera> nGUICameras = new List<Camera>();
    public LayerMask nGUILayers;

    void Awake()
    {
        instance = this;
    }
}
