/*
 * Plays a named feedback sound each time this object is clicked.
 */
using UnityEngine;

public class SCR_BadClickAudio : MonoBehaviour 
{

    void OnClick()
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面错误反馈");
    }

}
