/*
 * Shows a picture-in-picture animation above a character's title object while the game is paused,
 * then resumes play and calls back. The constructor acts only when the battler is a CSCharacter:
 * it builds the panel under the UI root at four times scale, faces it to the main camera, pauses
 * time, and records the real start time. Because the time scale is 0, OnUpdate drives the clip by
 * hand with real time since the start, keeps the panel over the character and facing the camera,
 * and closes it when the run is over. Closing restores the time scale, unregisters, destroys the
 * panel and invokes the callback.
 */
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using UnityEngine;
using GameLogic.Fight.Sufferer;
using GameLogic.Framework;
using GameEngine.TimeMgr;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Scene.BattleScene;

namespace GameLogic.Fight.PassiveSkillOp
{
    class CSPassiveSkillPIP : IUpdateObserver
    {
        private GameObject m_skillPIP;
        private float m_fTimes;
        private CSBaseSufferer m_battler;
        private Camera m_mainCamera;
        private PlayPIPCallBack m_callBack;
        private float m_fPIPAniLength = 3f;
        private float m_fStaticTime;
        private GameObject m_pictureObj;
        private string m_sPIPAniName;
        private Animation m_aniPIP;
        private bool m_bIsFlag;

        public CSPassiveSkillPIP(CSBaseSufferer battler, string sPIPName, string sPIPAniName, PlayPIPCallBack callBack)
        {
            m_battler = battler;
            m_callBack = callBack;
            m_sPIPAniName = sPIPAniName;

            // For a battler that is not a CSCharacter nothing is built or registered, so the
            // callback is never called.
            if (m_battler as CSCharacter != null)
            {
                m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityEngine.Camera>();
                GameObject goUIRoot = GameObject.FindGameObjectWithTag("UIRoot");
                m_skillPIP = CSPrefabMgr.CreateGameObject("SkillPIP");
                var goPIPPanel = m_skillPIP.transform.FindChild("PIPPanel");
                m_pictureObj = CSPrefabMgr.CreateGameObject(sPIPName);
                m_pictureObj.transform.parent = goPIPPanel;
                m_pictureObj.transform.localPosition = new Vector3(0, 0, 0);
                m_pictureObj.transform.localScale = Vector3.one;

                m_skillPIP.transform.parent = goUIRoot.transform;
                m_skillPIP.transform.localScale = Vector3.one * 4.0f;
                // Placed 2 units above the character's title object.
                m_skillPIP.transform.position = new Vector3((((CSCharacter)m_battler).f_goTitle).transform.position.x, (((CSCharacter)m_battler).f_goTitle.transform.position.y) + 2, (((CSCharacter)m_battler).f_goTitle).transform.position.z);
                m_skillPIP.transform.rotation = m_mainCamera.transform.rotation;

                m_aniPIP = m_pictureObj.GetComponent<Animation>();

                m_fPIPAniLength = m_aniPIP.clip.length;

                CSUpdateMgr.RegisterUpdate(this);

                SCR_GameMain.SetTimeScale(0f);

                m_fStaticTime = Time.realtimeSinceStartup;

                // Clips longer than 1 second run to their own length; shorter ones close at a
                // fixed 1 second of real time. A 0.6-second clip closes at 1.0 s, a 2.5-second
                // clip after 2.5 s.
                m_bIsFlag = m_fPIPAniLength > 1 ? true : false;
            }
        }

        public void OnUpdate()
        {
            // Measured with real time, since the scaled game clock is stopped by the pause.
            m_fTimes = Time.realtimeSinceStartup - m_fStaticTime;
            if (m_fTimes >= 1f && !m_bIsFlag)
            {
                m_fTimes = 0;
                SCR_GameMain.SetTimeScale(1f);
                GameLogic.Scene.BattleScene.Update.CSUpdateMgr.UnRegisterUpdate(this);
                if (m_skillPIP != null)
                {
                    Object.Destroy(m_skillPIP);
                }
                m_callBack();
            }
            else
            {
                if (m_aniPIP)
                {
                    // Sets the named state to the elapsed time and samples it, so the pose
                    // advances even though the time scale is 0.
                    m_aniPIP[m_sPIPAniName].time = m_fTimes;
                    m_aniPIP.Sample();
                    if (m_fTimes >m_fPIPAniLength && m_bIsFlag)
                    {
                        SCR_GameMain.SetTimeScale(1f);
                        m_fTimes = 0;
                        GameLogic.Scene.BattleScene.Update.CSUpdateMgr.UnRegisterUpdate(this);
                        if (m_skillPIP != null)
                        {
                            Object.Destroy(m_skillPIP);
                        }
                        m_callBack();
                        return;
                    }
                }
                if (m_battler as CSCharacter != null)
                {
                    // Follows the character and faces the camera on every tick until the panel
                    // closes.
                    m_skillPIP.transform.position = new Vector3((((CSCharacter)m_battler).f_goTitle).transform.position.x, (((CSCharacter)m_battler).f_goTitle.transform.position.y) + 2, (((CSCharacter)m_battler).f_goTitle).transform.position.z);
                }
                m_skillPIP.transform.rotation = m_mainCamera.transform.rotation;
            }

        }
    }
}
