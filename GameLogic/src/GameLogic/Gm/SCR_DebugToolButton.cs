/*
 * Draws a draggable GUI window with a "GM" button while the static show flag is set. Pressing the
 * button flips the static open flag and passes the new value to the player's arms button manager
 * for the blood display. Both flags are static, so all instances share them, and other code reads
 * them through the properties. When the config marks this as a non-test client, the component
 * disables itself during OnGUI.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Config;
namespace GameLogic.Gm
{
    public class SCR_DebugToolButton : MonoBehaviour
    {
        private Rect rectDebugTool;
        private static bool bIsOpenDebugTool;
        private static bool bIsShowDebugButton;
        void Start()
        {
            // The window sits at x=0 and y equal to an eighth of the screen width, with a size of
            // width/8 by width/20; a screen 1280 wide gives y=160 and a 160×64 window.
            rectDebugTool = new Rect(0, Screen.width / 8, Screen.width / 8, Screen.width / 20);
        }

        void OnGUI()
        {
            if (bIsShowDebugButton)
            {
                // GUI.Window returns the rectangle after any drag, and storing it back keeps the
                // window where the user left it.
                rectDebugTool = GUI.Window(0, rectDebugTool, DoMyWindow, "");
            }
            if( CSGacConfig.f_Inst.f_bIsTestClient==false)
            {
                // The window may already have been drawn during the same OnGUI call before this
                // check disables the component.
                gameObject.GetComponent<SCR_DebugToolButton>().enabled = false;
            }
        }

        void DoMyWindow(int WindowId)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width / 20, Screen.width / 20), "GM"))
            {
                bIsOpenDebugTool = !bIsOpenDebugTool;
                if(SCR_ArmsBtnMgr.InstancePlayer != null)
                {
                    SCR_ArmsBtnMgr.InstancePlayer.SetBloodActive(bIsOpenDebugTool);
                }
            }
            // DragWindow comes after the button so the button gets the click first and the rest of
            // the window stays draggable.
            GUI.DragWindow();
        }

        public static bool f_bIsShowDebugButton
        {
            get
            {
                return bIsShowDebugButton;
            }
            set
            {
                bIsShowDebugButton = value;
            }
        }
        public static bool f_bIsOpenDebugTool
        {
            get { return bIsOpenDebugTool; }
        }

    }
}
