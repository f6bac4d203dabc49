/*
 * A debug overlay. About once per real second it adds up the runtime memory of every loaded
 * texture, and each GUI pass draws the last totals at the top right of the screen.
 */
using UnityEngine;

namespace TestTools.TestTools
{
    /// <summary>
    /// Shows on screen how many textures are loaded and the memory they take, counted once a
    /// second.
    /// </summary>
    class SCR_ShowTexMEM : MonoBehaviour
    {
        private const float ms_fInterval = 1.0f;

        /// <summary>
        /// Starting one interval back makes the first Update take a sample at once.
        /// </summary>
        private float m_fLastTime = -ms_fInterval;
        private int m_uTexCount = 0;
        private float m_fTexMB = 0;

        void Update()
        {
            // Real time is used, so a paused or slowed game still refreshes the figures.
            if (Time.realtimeSinceStartup - m_fLastTime < ms_fInterval)
            {
                return;
            }
            m_fLastTime = Time.realtimeSinceStartup;

            // FindObjectsOfTypeAll also returns textures that no object in the scene uses.
            Object[] arrTex = Resources.FindObjectsOfTypeAll(typeof(Texture));
            long lBytes = 0;
            for (int i = 0; i < arrTex.Length; i++)
            {
                lBytes += Profiler.GetRuntimeMemorySize(arrTex[i]);
            }
            m_uTexCount = arrTex.Length;
            // Example: 3145728 bytes divide to 3.00 MB.
            m_fTexMB = lBytes / (1024f * 1024f);
        }

        void OnGUI()
        {
            GUI.Label(new Rect(Screen.width - 220, 0, 220, 24), "Texture: " + m_uTexCount + "  " + m_fTexMB.ToString("F2") + " MB");
        }
    }
}
