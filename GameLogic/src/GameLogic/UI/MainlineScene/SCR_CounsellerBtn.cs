/*
 * Opens the counsellor display from a button: a click plays a sound, hides the main city and
 * creates the ShowCounsellor prefab. At start the same prefab is also created when _sFigthNikename
 * is non-null.
 */
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Common;
using GameLogic.Item.Counsellor;
using GameLogic.Rpc;
using GameLogic.Framework;

namespace GameLogic.UI.MainlineScene
{
    /// <summary>
    /// 副官按钮
    /// </summary>
    public class SCR_CounsellerBtn : MonoBehaviour
    {
        void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnClickCounsellorShow;

            if(CSCounsellor._sFigthNikename != null)
                CSPrefabMgr.CreateGameObject("ShowCounsellor");
        }

        void OnClickCounsellorShow(GameObject go)
        {
            I_Unity2Dll.PlaySound("点击界面正确响应");
            CSSceneMgr.ShowMainCity(false);
            CSPrefabMgr.CreateGameObject("ShowCounsellor");
        }
    }
}
