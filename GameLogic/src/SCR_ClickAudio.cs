/*
 * Plays a click sound on the frame a single-finger touch begins; multi-touch is ignored.
 */
using UnityEngine;

public class SCR_ClickAudio : MonoBehaviour 
{
    void Update()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面响应");
            }
        }
    }
}
