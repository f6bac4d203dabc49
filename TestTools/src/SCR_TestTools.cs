/*
 * Each frame, when the config singleton allows debug tools, enables the error-log and
 * texture-memory display components on the main game object if their own flags are set. It only
 * turns them on; clearing a flag later leaves them running.
 */
using UnityEngine;

namespace TestTools.TestTools
{
    /// <summary>
    /// 工具管理器
    /// </summary>
    class SCR_TestTools : MonoBehaviour
    {
        void Update()
        {
            if ( GameLogic.Config.CSGacConfig.f_Inst.f_bIsGasRetOpenDebugToolsMsg )
            {
                // Checking enabled first means the component is switched on once, not rewritten
                // every frame.
                if ( GameLogic.Config.CSGacConfig.f_Inst.f_bIsOpenGacErrorMsg &&
                     SCR_GameMain.f_instance.gameObject.GetComponent <SCR_ShowErrorLog>( ).enabled == false )
                {
                    SCR_GameMain.f_instance.gameObject.GetComponent <SCR_ShowErrorLog>( ).enabled = true;
                }
                if ( GameLogic.Config.CSGacConfig.f_Inst.f_bIsOpenMEMShow &&
                     SCR_GameMain.f_instance.gameObject.GetComponent <SCR_ShowTexMEM>( ).enabled == false )
                {
                    SCR_GameMain.f_instance.gameObject.GetComponent <SCR_ShowTexMEM>( ).enabled = true;
                }
            }
        }
    }
}
