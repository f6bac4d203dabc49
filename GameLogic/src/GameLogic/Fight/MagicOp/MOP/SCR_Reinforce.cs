/*
 * Animates a reinforcement model dropping to the floor under a parachute, then turns it into a
 * recruited soldier. Init sets the side and facing, and Start reads the landing height and fall
 * time and picks a random starting sway. Each Update lowers the model, swings two sway values back
 * and forth, and on touching down releases the parachute and recruits the soldier, either at once
 * or after a birth clip. After touchdown the component stops updating, and InvokePlayAni destroys
 * its own object.
 */
using GameEngine.TimeMgr;
using GameLogic.Scene.BattleScene;
using UnityEngine;

namespace GameLogic.Fight.MagicOp.MOP
{
    class SCR_Reinforce : MonoBehaviour
    {
        public GameObject m_Model;
        public GameObject m_Parachute;
        public string sHeroName;
        private CSTimeCheckPoint m_timeCheckPoint;
        private float m_fHeight;
        private float m_fParachuteTime;
        private float m_fDirX;
        private float m_fDirZ;
        private bool m_bDirXAdd;
        private bool m_bDirZAdd;
        private bool m_bBatteryII = false;
        private bool m_bSkillAddSolider = true;
        /// <summary>
        /// Defaults to the player side until Init is called.
        /// </summary>
        private bool m_bPlayer = true/*玩家一方*/;
        private bool m_bCanCreatSoldier = true;
        public bool bShowParachute = true;
        /// <summary>
        /// Static, so once cleared it stays cleared for every later reinforcement.
        /// </summary>
        public static bool ms_bCreateCommunication = true;

        void Start()
        {
            // Landing threshold: 0.5 above the floor height under the model's starting position.
            m_fHeight = CSBattleMgr.f_instance.GetFloorHeight(m_Model.transform.position).y + 0.5f;
            m_fParachuteTime = GameLogic.Config.CSBattleValueCfg.GetData("降落伞落地时间").f_fNum;
            m_timeCheckPoint = new CSTimeCheckPoint();
            // Int overload of Random.Range, so each sway value starts as a whole number from -9 to
            // 8.
            m_fDirX = Random.Range(-9, 9);
            m_fDirZ = Random.Range(-9, 9);
        }

        public void Init(bool bSkillAddSolider,bool bPlayer,bool bBatteryII)
        { 
            m_bSkillAddSolider = bSkillAddSolider;
            m_bPlayer = bPlayer;
            m_bBatteryII = bBatteryII;
            m_Model.transform.forward = m_bPlayer ? Vector3.right : Vector3.left;
        }

        void Update()
        {
            // Set once after touchdown, so the landing steps run only once.
            if (m_bCanCreatSoldier == false)
            {
                return;
            }
            // With a time scale of 0 a fixed step is used so the drop still moves; otherwise the
            // time since the last checkpoint is used.
            float fElapse = Time.timeScale == 0 ? Time.fixedDeltaTime : m_timeCheckPoint.GetElapse();
            if (bShowParachute == false)
            {
                // Without a visible parachute the drop runs eight times faster.
                fElapse *= 8;
            }
            // Falls 7 units per parachute time: a parachute time of 2 gives 3.5 units per second.
            m_Model.transform.Translate(Vector3.down * fElapse * 7.0f / m_fParachuteTime);

            // Each sway value moves at 20 per second and reverses direction at -9 and 9.
            if (m_bDirXAdd == false)
            {
                m_fDirX -= fElapse * 20;
                if (m_fDirX <= -9)
                {
                    m_bDirXAdd = true;
                }
            }
            else
            {
                m_fDirX += fElapse * 20;
                if (m_fDirX >= 9)
                {
                    m_bDirXAdd = false;
                }
            }
            if (m_bDirZAdd == false)
            {
                m_fDirZ -= fElapse * 20;
                if (m_fDirZ <= -9)
                {
                    m_bDirZAdd = true;
                }
            }
            else
            {
                m_fDirZ += fElapse * 20;
                if (m_fDirZ >= 9)
                {
                    m_bDirZAdd = false;
                }
            }
            Vector3.Lerp((m_Model.transform.eulerAngles), new Vector3(m_fDirX, 90, m_fDirZ), 5);

            // Touchdown: the parachute goes back to the pool and the soldier is created.
            if (m_Model.transform.position.y < m_fHeight)
            {
                GameEngine.Pool.CSPoolManager.Despawn(m_Parachute);
                // For this one hero name without the battery flag, the birth clip plays first and
                // recruitment is delayed by its length.
                if (sHeroName == "雷神" && !m_bBatteryII)
                {
                    Animation ani = m_Model.GetComponent<Animation>();
                    ani.enabled = true;
                    float aniTime = ani["Hero30@birth"].length;
                    ani.Play("Hero30@birth");
                    Invoke("InvokePlayAni", aniTime);
                }
                else
                {
                    InvokePlayAni();
                }
                m_bCanCreatSoldier = false;
            }
                
            m_timeCheckPoint.SetCheckPoint();
        }

        private void InvokePlayAni()
        { 
            // Recruits one soldier at the landing point, then despawns the model and destroys this
            // object.
            CSBattleMgr.f_instance.RecruitSoldiers(sHeroName, 1, m_Model.transform.position, m_bPlayer, false, true, m_bBatteryII);
            GameEngine.Pool.CSPoolManager.Despawn(m_Model);
            Object.Destroy(this.gameObject);
            // Normal time is restored first; in the matching guide step with the battery flag, a
            // dialog opens and time is paused again.
            SCR_GameMain.SetTimeScale(1f);
            if (SCR_GuideMgr.m_sCurGuide == "电池" && m_bBatteryII)
            {
                GameLogic.Framework.I_Unity2Dll.ShowCommunicationWnd("电池3");
                SCR_GameMain.SetTimeScale(0f);
            }
            if (ms_bCreateCommunication && m_bSkillAddSolider)
            {
                ms_bCreateCommunication = false;
            }
        }
    }
}
