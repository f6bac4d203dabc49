/*
 * On Awake, makes sure the host GameObject has the log uploader, account data manager, GM tools,
 * game main and Java communication components. Each one is added only when a lookup finds it
 * missing, so the object never gets a second copy of any of them. They are added in the order
 * listed.
 */
using UnityEngine;
using GameLogic;
using GameLogic.ConcretEntity.Character;
using GameLogic.Gm;
using GameLogic.SDK.AndroidSDK;
using GameLogic.Scene;
using GameEngine.UploadingLog;
using GameLogic.SuperMan;
using GameLogic.Common;

namespace GameLogic.Framework
{
    public class SCR_AddDllScript : MonoBehaviour
    {

        void Awake()
        {
            if (gameObject.GetComponent<SCR_UploadingLog>() == null)
            {
                gameObject.AddComponent<SCR_UploadingLog>();
            }
            
            //添加账号管理器
            if (gameObject.GetComponent<SCR_AccountDataMgr>() == null)
            {
                gameObject.AddComponent<SCR_AccountDataMgr>();
            }

            if (gameObject.GetComponent<SCR_GMTools>() == null)
            {
                gameObject.AddComponent<SCR_GMTools>();
            }

            // The lookup result is used only for the null check.
            SCR_GameMain script = gameObject .GetComponent<SCR_GameMain>();
            if ( script == null)
            {
                gameObject.AddComponent<SCR_GameMain>();
            }

            if (gameObject.GetComponent<SCR_CommunicateWithJava>() == null)
            {
                gameObject.AddComponent<SCR_CommunicateWithJava>();
            }   
        }	
	}
}
