/*
 * A debug MonoBehaviour for particle statistics. When the GM config and debug tool are on, OnGUI
 * shows a button that toggles counting. While counting is on, Update recounts at most every _fTime
 * seconds over CSEffectControler.ms_lstParticleEffect. OnGUI then draws the two totals as labels.
 * Start copies both display flags to CSEffectControler.
 */
using UnityEngine;
using GameEngine;
using GameLogic.Fight.MagicEffect;

namespace GameLogic.Fight.MagicEffect
{
	//特效管理器
	//运行时可以显示或隐藏粒子数量统计
	class SCR_EffectControler : MonoBehaviour
	{
		public bool _isOpenShowEffect = false;
		
		int m_uParticleSystemNum = 0;
		
		int m_uParticleNum = 0;
		
		/// <summary>
		/// The recount period in seconds, 0.5 by default.
		/// </summary>
		public float _fTime = 0.5f;

		float m_fTime = 0.0f;
		
		/// <summary>
		/// Integer division runs before the float conversion, so a 1920-pixel-wide screen gives 38
		/// rather than 38.4. The GUI is laid out in these units.
		/// </summary>
		float m_fWidth = Screen.width / 50;
		float m_fHeigh = Screen.height / 50;
				
		/// <summary>
		/// Private and false at start, so only the OnGUI button can turn counting on.
		/// </summary>
		bool _isOpenShowParticleNum = false;
		
		void Start ()
		{
			CSEffectControler.ms_bShowEffectName = _isOpenShowEffect;
			CSEffectControler.ms_bShowParticleNum = _isOpenShowParticleNum;
			m_fTime = 0.0f;
		}

		void Update()
		{
			if(!_isOpenShowParticleNum)
			{
				return;
			}
			
			// m_fTime starts at 0, so the first recount happens on the first Update after enabling
			// and then every _fTime seconds.
			m_fTime -= Time.deltaTime;
			if(m_fTime > 0.0f)
			{
				return;
			}
			
			m_fTime = _fTime;
			
			m_uParticleSystemNum = 0;
			m_uParticleNum = 0 ;
			
			for(int i=0;i<CSEffectControler.ms_lstParticleEffect.Count;++i)
            {
                if(CSEffectControler.ms_lstParticleEffect[i] != null)
                {
                    if(CSEffectControler.ms_lstParticleEffect[i].activeSelf == true)
                    {
                        ParticleSystem [] particles = CSEffectControler.ms_lstParticleEffect[i].GetComponentsInChildren<ParticleSystem>();
						for(int j=0;j<particles.Length;++j)
						{
							// The emitter count includes only systems with emission enabled, but
							// particles are summed from every system found, whether emitting or
							// not.
							if(particles[j].enableEmission)
							{
								m_uParticleSystemNum ++;
							}
							m_uParticleNum += particles[j].particleCount;
						}
                    }
                }
            }
		}

        void OnGUI()
        {
            if (GameLogic.Config.CSGacConfig.f_Inst.f_bIsOpenGM && Gm.SCR_DebugToolButton.f_bIsOpenDebugTool)
            {
                if (GUI.Button(new Rect(m_fWidth * 32, 0, m_fWidth * 8, m_fHeigh * 8), "显示粒子数量"))
                {
                    _isOpenShowParticleNum = !_isOpenShowParticleNum;
                    CSEffectControler.ms_bShowParticleNum = _isOpenShowParticleNum;
                }
            }

            if (!_isOpenShowParticleNum)
            {
                return;
            }

            // These settings change the shared GUI.skin label style, so they also affect other
            // labels drawn later with that skin.
            GUI.skin.label.normal.textColor = Color.black;
            GUI.skin.label.fontSize = 20;
            GUI.Label(new Rect(0, m_fHeigh * 25, m_fWidth * 15, m_fHeigh * 5), "粒子发射器:   " + m_uParticleSystemNum);
            GUI.Label(new Rect(0, m_fHeigh * 30, m_fWidth * 15, m_fHeigh * 5), "粒子个数:   " + m_uParticleNum);
            
        }

		
		
		
	} //end of class
}
