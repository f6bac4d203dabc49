using UnityEngine;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// Measures the frame rate over the start of each battle. A low rate sets f_SetLevel, so the
    /// next battle entry asks the player to lower the picture quality. Once the player picks a
    /// quality level by hand the measuring stops for good.
    /// </summary>
    class CSStatFPS : IUpdateObserver
    {
        //统计时长（秒）与最低帧率
        private const float STAT_TIME = 10f;
        private const float MIN_FPS = 20f;

        private static CSStatFPS ms_instance;
        private static bool ms_bAutoStat = true;
        private static bool ms_bSetLevel = false;

        private float m_fStartTime;
        private int m_uFrameCount;

        public static void Init()
        {
            if (!ms_bAutoStat)
            {
                return;
            }
            if (ms_instance != null)
            {
                CSUpdateMgr.UnRegisterUpdate(ms_instance);
            }
            ms_instance = new CSStatFPS();
            ms_instance.m_fStartTime = Time.realtimeSinceStartup;
            ms_instance.m_uFrameCount = 0;
            CSUpdateMgr.RegisterUpdate(ms_instance);
        }

        public static void CloseAutoStatFPS()
        {
            ms_bAutoStat = false;
            if (ms_instance != null)
            {
                CSUpdateMgr.UnRegisterUpdate(ms_instance);
                ms_instance = null;
            }
        }

        public void OnUpdate()
        {
            m_uFrameCount++;
            float fTime = Time.realtimeSinceStartup - m_fStartTime;
            if (fTime < STAT_TIME)
            {
                return;
            }
            if (m_uFrameCount / fTime < MIN_FPS)
            {
                ms_bSetLevel = true;
            }
            CSUpdateMgr.UnRegisterUpdate(this);
            ms_instance = null;
        }

        public static bool f_SetLevel
        {
            get { return ms_bSetLevel; }
            set { ms_bSetLevel = value; }
        }
    }
}
