using System.Collections.Generic;
using UnityEngine;

namespace TestTools.TestTools
{
    /// <summary>
    /// Shows on screen the log lines that Application.RegisterLogCallback delivers. Lines are
    /// collected from Awake on, also while the component is disabled; only the last ones are kept.
    /// </summary>
    class SCR_ShowErrorLog : MonoBehaviour
    {
        //保留的最多行数
        private const int ms_uMaxLine = 50;

        private List<string> m_lstLog = new List<string>();
        private Vector2 m_vec2Scroll = Vector2.zero;

        void Awake()
        {
            Application.RegisterLogCallback(HandleLog);
        }

        void OnDestroy()
        {
            Application.RegisterLogCallback(null);
        }

        private void HandleLog(string sCondition, string sStackTrace, LogType type)
        {
            string sLine = "[" + type + "] " + sCondition;
            // Errors and exceptions keep their stack trace.
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            {
                sLine += "\n" + sStackTrace;
            }
            m_lstLog.Add(sLine);
            if (m_lstLog.Count > ms_uMaxLine)
            {
                m_lstLog.RemoveAt(0);
            }
        }

        void OnGUI()
        {
            GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height / 2));
            m_vec2Scroll = GUILayout.BeginScrollView(m_vec2Scroll);
            for (int i = 0; i < m_lstLog.Count; i++)
            {
                GUILayout.Label(m_lstLog[i]);
            }
            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
    }
}
