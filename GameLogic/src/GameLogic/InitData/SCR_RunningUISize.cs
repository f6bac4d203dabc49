/*
 * Computes the screen extent in UI units from the UIRoot's active height and the screen size, adds
 * a 10-unit margin, and caches the result in statics read through f_uRealWidth and f_uRealHeight.
 */
using GameLogic.Scene;
using UnityEngine;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Framework;


namespace GameLogic.InitData
{
    /// <summary>
    /// 运行时窗口大小(参考中心)
    /// </summary>
    public class SCR_RunningUISize : MonoBehaviour
    {

        static private int ms_uRealWidth;
        static private int ms_uRealHeight;


        void Start()
        {
            // Runs on every Start, even once sizes are cached: it re-enables the auto-fight button
            // state and resets the time scale to 1.
            if (SCR_AutoFishFightBtn.f_instance != null)
            {
                SCR_AutoFishFightBtn.f_instance.f_bAutofight = true;
                SCR_AutoFishFightBtn.f_instance.f_bAutofightReset = false;
                SCR_GameMain.SetTimeScale(1);
            }
            // Example: activeHeight 540 on a 1920x1080 screen gives a factor of 0.5, so a width of
            // 970 and a height of 550. Without a UIRoot both stay 0 and the next Start tries
            // again.
            if (ms_uRealWidth > 0 && ms_uRealHeight > 0)
            {
                return;
            }
            UIRoot root = UIRoot.FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (root != null)
            {
                float fReal = (float)root.activeHeight / (float)Screen.height;
                ms_uRealWidth = Mathf.CeilToInt(Screen.width * fReal) + 10;
                ms_uRealHeight = Mathf.CeilToInt(Screen.height * fReal) + 10;
            }
        }


        static public int f_uRealWidth
        {
            get
            {
                return ms_uRealWidth;
            }
        }
        static public int f_uRealHeight
        {
            get
            {
                return ms_uRealHeight;
            }
        }
    }
}
