/*
 * Registers the camera tagged "GUICamera" as EasyTouch's NGUI camera, turns on EasyTouch's NGUI
 * mode, and sets its NGUI layer mask to the "NGUI" and "NGUI2D" layers.
 */
using UnityEngine;

public class SCR_SetEasyTouchCamera : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        GameObject goWndCamera = GameObject.FindGameObjectWithTag("GUICamera");
        Camera cameraNGUI = goWndCamera.GetComponent<Camera>();
        if (cameraNGUI != null)
        {
            EasyTouch.instance.enabledNGuiMode = true;
            if (!EasyTouch.instance.nGUICameras.Contains(cameraNGUI))
            {
                // The camera list is cleared and replaced only when this camera is not already in
                // it.
                EasyTouch.instance.nGUICameras.Clear();
                EasyTouch.instance.nGUICameras.Add(cameraNGUI);
            }
            EasyTouch.instance.nGUILayers = (1 << LayerMask.NameToLayer("NGUI"));
            // Adds the second layer's bit to the mask; layers 8 and 9 would give 256 + 512 = 768.
            EasyTouch.instance.nGUILayers += (1 << LayerMask.NameToLayer("NGUI2D"));
        }
        
	}
}
