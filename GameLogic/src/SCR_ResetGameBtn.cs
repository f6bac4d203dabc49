/*
 * A restart button that is active only in the test, boss and autoTest fields. A click plays a
 * sound, restores the scene, resets the HP bars on an object named Main if one exists, and sets
 * the time scale back to 1.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Scene;
using GameLogic.Framework;


public class SCR_ResetGameBtn : MonoBehaviour
{

    void Start()
    {
        string sCurFieldId = CSSceneMgr.f_sCurFieldId;
        bool bIsActive = sCurFieldId == "test" || sCurFieldId == "boss" || sCurFieldId == "autoTest";

        gameObject.SetActive(bIsActive);
    }

    void OnClick()
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");

        I_Unity2Dll.RecoveryScene();

        GameObject goMain = GameObject.Find("Main");
        if (goMain != null)
        {
            goMain.GetComponent<SCR_HpBarMgr>().Reset();
        }

        SCR_GameMain.SetTimeScale(1);
    }
}
