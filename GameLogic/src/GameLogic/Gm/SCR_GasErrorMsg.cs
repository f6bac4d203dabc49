/*
 * Shows server error reports in an on-screen IMGUI overlay. SetGasErrorMsg parses each report and
 * stores it in a static dictionary under a numbered title. OnGUI then draws a small draggable
 * "Gas" window while there is a new report or the show-button flag is set. Clicking it opens a
 * scrolling list of titles, clicking a title shows the full text, and clicking that text goes back
 * to the list. The report store, the capacity and the new-message flag are static, so every
 * instance shares them. When the config switch is off, the component disables itself.
 */
using UnityEngine;

namespace GameLogic.Gm
{
    class SCR_GasErrorMsg : MonoBehaviour
    {
        /// <summary>
        /// Both scroll positions are static, so every instance of the overlay shares them.
        /// </summary>
        static Vector2 m_scrollTitle;

        static Vector2 m_scrollMsg;

        string m_sShowMsgKey = null;

        bool m_bIsShowRetMsg = false;

        /// <summary>
        /// Copied into the static cap in Awake. Until some instance has woken, the cap stays 0 and
        /// SetGasErrorMsg stores nothing.
        /// </summary>
        public int _ShowLogLineNumber = 100;

        bool m_bIsOpenGasErrorMsg = false;

        static int m_uShowLogLineNumber;

        static System.Collections.Generic.Dictionary<string, string> ms_dicErrorMsg = new System.Collections.Generic.Dictionary<string, string>();
        static System.Collections.Generic.Dictionary<string, bool> ms_dicButtonData = new System.Collections.Generic.Dictionary<string, bool>();

        /// <summary>
        /// Sized from the screen once, when the component is created, so a later resolution change
        /// does not resize these windows.
        /// </summary>
        Rect windowTitleRect = new Rect(Screen.width / 10, 0, Screen.width * 9/10, Screen.height);

        Rect windowMsgRect = new Rect(Screen.width / 10, Screen.height/10, Screen.width *4/5, Screen.height * 4/5);

        Rect rectGasMsgTool;

        void Awake()
        {
            rectGasMsgTool = new Rect(0, Screen.width / 16, Screen.width / 8, Screen.width / 20);
            m_uShowLogLineNumber = _ShowLogLineNumber;
        }
        //错误提示面板

        void DoMyWindow(int num)
        {
            // The skin settings below change GUI.skin globally for the rest of the frame, which is
            // why OnGUI restores the button alignment afterwards.
            m_scrollTitle = GUILayout.BeginScrollView(m_scrollTitle);
            // 按钮大小
            GUI.skin.button.fontSize = Screen.width / 20;
            GUI.skin.verticalScrollbar.fixedWidth = Screen.width /8;
            GUI.skin.verticalScrollbarThumb.fixedWidth = Screen.width / 8;
            GUI.skin.button.wordWrap = true;
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
            foreach (System.Collections.Generic.KeyValuePair<string, string> value in ms_dicErrorMsg)
            {
                // GUILayout.Button is true only in the frame the title is clicked; that frame
                // selects the report and switches OnGUI to the detail window.
                ms_dicButtonData[value.Key] = GUILayout.Button(value.Key);
                if (ms_dicButtonData[value.Key])
                {
                    m_bIsShowRetMsg = true;
                    m_sShowMsgKey = value.Key;
                }
            }
            GUILayout.EndScrollView();

        }

        void DoMyMsgWindow(int num)
        {
            m_scrollMsg = GUILayout.BeginScrollView(m_scrollMsg);
            //按钮大小
            GUI.skin.button.fontSize = Screen.width / 40;
            GUI.skin.verticalScrollbar.fixedWidth = Screen.width / 8;
            GUI.skin.verticalScrollbarThumb.fixedWidth = Screen.width / 8;
            GUI.skin.button.wordWrap = true;
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
            // The full report is drawn as a single button, so clicking anywhere on it returns to
            // the title list.
            if(GUILayout.Button(ms_dicErrorMsg[m_sShowMsgKey]))
            {
                m_bIsShowRetMsg = false;
            }
            GUILayout.EndScrollView();
        }

        void DoGasMsgWindow(int num)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width / 20, Screen.width / 20), "Gas"))
            {
                m_bIsOpenGasErrorMsg = true;
            }
            // The small tool window can be dragged anywhere on screen, and rectGasMsgTool keeps
            // the moved position.
            GUI.DragWindow();
        }

        void OnGUI()
		{
            if(GameLogic.Config.CSGacConfig.f_Inst.f_bIsOpenGasErrorMsg)
            {
                // The entry point stays visible while an unread report exists or while
                // f_bIsShowGasErrorMsgButton is set from outside.
                if(m_bIsHaveNewMsg|| m_bIsShowGasErrorMsgButton)
                {
                    if (!m_bIsOpenGasErrorMsg)
                    {
                        GUI.skin.button.fontSize = Screen.width / 40;
                        rectGasMsgTool = GUI.Window(2, rectGasMsgTool, DoGasMsgWindow, "");
                    }
                    else
                    {
                        GUI.skin.button.fontSize = Screen.width / 30;
                        // Closing clears the unread flag, so the small button then reappears only
                        // if f_bIsShowGasErrorMsgButton is set or a new report arrives.
                        if (GUI.Button(new Rect(0, 0, Screen.width / 10, Screen.height/2), "关\n闭"))
                        {
                            m_bIsOpenGasErrorMsg = false;
                            m_bIsShowRetMsg = false;
                            m_bIsHaveNewMsg = false;
                        }
                        // Clearing empties the list but leaves the panel open, and numbering of
                        // new titles restarts at 1.
                        if (GUI.Button(new Rect(0, Screen.height / 2, Screen.width / 10, Screen.height / 2), "清\n理\n信\n息"))
                        {
                            ms_dicErrorMsg.Clear();
                            m_bIsShowRetMsg = false;
                        }
                    }
                }
 
                // The list window and the detail window are never drawn in the same frame; window
                // ids 2, 3 and 4 keep the three windows apart.
                if (!m_bIsShowRetMsg  && m_bIsOpenGasErrorMsg)
                {
                    windowTitleRect = GUI.Window(3, windowTitleRect, DoMyWindow, "服务端报错");
                }
                if (m_bIsShowRetMsg)
                {
                    windowMsgRect = GUI.Window(4, windowMsgRect, DoMyMsgWindow, "报错堆栈");
                }
                GUI.skin.button.alignment = TextAnchor.MiddleCenter;

            }
            if (!GameLogic.Config.CSGacConfig.f_Inst.f_bIsOpenGasErrorMsg)
            {
                // Once the component is disabled, OnGUI stops running, so turning the config
                // switch back on later does not bring the overlay back by itself.
                gameObject.GetComponent<SCR_GasErrorMsg>().enabled = false;
            }
        }

        //设置服务端发回的错误信息
        public static void SetGasErrorMsg(string sMsg)
        {
            // When the stored count reaches the cap, further reports are dropped without any log.
            if (m_uShowLogLineNumber > ms_dicErrorMsg.Count)
            {
                string sTmp = sMsg;
                int index1 = sTmp.IndexOf("类型：");
                int index2 = sTmp.IndexOf("堆栈：");
                string sTypeTmp = "类型：";
                // The format check logs an error and drops the report when a marker is missing or
                // the markers are out of order.
                if (index1 < 0 || (index2 - index1 - sTypeTmp.Length - 1) < 0)
                {
                    Debug.LogError("---" + sMsg + "-----服务端发回报错信息格式不正确");
                    return;
                }
                // For "类型：Err\n堆栈：x", index1 is 0, index2 is 7 and the length is 7 - 0 - 3 - 1 =
                // 3, giving "Err"; the one character just before the stack marker is cut off.
                string sKeyTitle = sTmp.Substring(index1 + sTypeTmp.Length, index2 - index1 - sTypeTmp.Length - 1);
                int uNumber = ms_dicErrorMsg.Count;
                // Titles get the number count + 1, for example "1. Err", which keeps otherwise
                // identical titles distinct.
                ms_dicErrorMsg[(uNumber+1)+". "+ sKeyTitle] = sMsg;
                m_bIsHaveNewMsg = true;

            }

        }

        private static bool m_bIsShowGasErrorMsgButton = false;

        /// <summary>
        /// 是否显示开启错误小按钮
        /// </summary>
        public static bool f_bIsShowGasErrorMsgButton
        {
            get
            {
                return m_bIsShowGasErrorMsgButton;
            }
            set
            {
                m_bIsShowGasErrorMsgButton = value;
            }
        }
        //是否有新信息
        private static bool m_bIsHaveNewMsg = false;


    }
}
