/*
 * Widens the camera's field of view in proportion to the real screen height over 720; a
 * 1080-pixel-high screen multiplies it by 1.5.
 */
using UnityEngine;
using GameLogic;
using GameLogic.InitData;

public class SCR_PVP3DCamera : MonoBehaviour 
{
	void Start () 
    {
        float _rationScreen = (float)SCR_RunningUISize.f_uRealHeight / 720;
        GetComponent<Camera>().fieldOfView *= _rationScreen;
	}
}
