/*
 * Drives the woodcutting button shown in either the mainline menu or the level-select screen. A
 * host calls UIRootOnEnable, which picks the mode from the parent's name and reparents this
 * object. Each enable requests the cooldown, and SetCDTime then shows either the ready button or
 * the cooldown, which Update counts down before asking again. DoWoodCutting fires the configured
 * action event and queues the heroes it adds for AddEventShowHero. SetCanShowHero and
 * CloseSelectHero open and close the hero picker, and hide or restore the host menu through
 * InvokeShow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Item.Hero;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Guide;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Scene.Woodcutting;
using GameLogic.Scene.selectLevelScene;

namespace GameLogic.Scene
{
	public class SCR_Woodcutting : MonoBehaviour
	{
		/// <summary>
		/// Must run before SetCanShowHero, which parents the hero picker under transUIRoot. The
		/// mode flag is also copied into CSWoodcutting.ms_bFromMainline. In mainline mode the
		/// reparenting is deferred through Invoke with zero delay instead of happening inside this
		/// call.
		/// </summary>
		public void UIRootOnEnable(Transform parent,Transform transUIRoot)
		{
			m_parent = parent;
			m_transUIRoot = transUIRoot;
            m_bTypeMainline = m_parent.name == "MainLineMenu";
			
			CSWoodcutting.ms_bFromMainline = m_bTypeMainline;
			
			if(m_bTypeMainline)
				Invoke("InvokeSetEnable",0);
			else
				InvokeSetEnable();
		}
		
		void InvokeSetEnable()
		{
			// Cancels any pending invoke, so a direct call is not followed by a second run of the
			// same setup.
			CancelInvoke("InvokeSetEnable");
			transform.parent = m_parent;
            transform.localPosition = m_vecPos;
			transform.localScale = Vector3.one;
			
			// The cooldown clip plays only when the static flag is raised, and the flag is lowered
			// at once. The clip is rewound to time 0 so it always starts from the beginning.
			if(CSWoodcutting.ms_bPlayAni)
			{
				CSWoodcutting.ms_bPlayAni = false;
				m_ani["Wood_ColdDown"].time = 0;
				m_ani.Play("Wood_ColdDown");
			}
		}
		
		void OnEnable()
		{
			// Each enable requests the wood cooldown time, as does each cooldown that runs out in
			// Update.
			CSGac2GasShellCall.GetWoodCDTime();
		}
		
		void OnDestroy()
		{
			// Clearing the static instance keeps f_instance from handing out this destroyed
			// component.
			ms_instance = null;
			CancelInvoke("InvokeSetEnable");
		}
		
		/// <summary>
		/// Shows or hides the host screen's player info and menu. The host is the mainline root in
		/// mainline mode and the level-select root otherwise; nothing happens when that root does
		/// not exist.
		/// </summary>
		void InvokeShow(bool bShow)
		{
			if(m_bTypeMainline)
			{
				if(SCR_MainLineRoot.f_instance)
				{
					SCR_MainLineRoot.f_instance._goPlayerInfo.SetActive(bShow);
					SCR_MainLineRoot.f_instance.ShowMainlineMenu(bShow);
				}
			}
			else
			{
				if(SCR_SelectLevelRoot.f_instance)
				{
					SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(bShow);
					SCR_SelectLevelRoot.f_instance._SelectLevelWnd.SetActive(bShow);
				}
			}
		}

        public int f_uWoodLevel { get { return m_uWoodLevel; } }
		public static SCR_Woodcutting f_instance { get { return ms_instance; } }
		public GameObject f_goSelectHero { get { return m_goSelectHero; } }
		public bool f_bAddHero { get { return m_bAddHero; } }
		
		public void CloseSelectHero()
		{
			Destroy(m_goSelectHero);
			m_goSelectHero = null;
			InvokeShow(true);
		}
		
		public void SetCanShowHero(bool bSuc)
		{
            //有可能是跳转到这里，是指引状态来到这里
            string sInGuide = SCR_GuideMgr.m_sCurGuide;
            switch (sInGuide)
            {
                case "指引Woodcutting":
                    SCR_GuideMgr.DestroyGuideMark();
                    break;
            }
            
            
			// A false result drops every hero queued by DoWoodCutting, so AddEventShowHero then
			// has nothing to show.
			if( !bSuc )
				m_lstEventAddHero.Clear();
			
			// The picker is created once and reused until CloseSelectHero destroys it. Each call
			// reparents it under the UI root from UIRootOnEnable and resets its position and
			// scale.
			if( m_goSelectHero == null )
				m_goSelectHero = I_Unity2Dll.CreateGameObject("SelectHero");
			
	        m_goSelectHero.transform.parent = m_transUIRoot;
	        m_goSelectHero.transform.localPosition = Vector3.zero;
	        m_goSelectHero.transform.localScale = Vector3.one;
			
			m_goSelectHero.SetActive(true);
			
			SCR_SelectHeroMgr script = m_goSelectHero.GetComponent<SCR_SelectHeroMgr>();
			script.m_sSelectType = "Woodcutting";
	       	script.Init(1);
			
			InvokeShow(false);
		}

        /// <summary>
        /// Shows the queue only when it is non-empty and DoWoodCutting has set m_bAddHero. Clearing
        /// the flag makes later calls do nothing until the next DoWoodCutting.
        /// </summary>
        public void AddEventShowHero()
		{
            if (m_lstEventAddHero.Count > 0 && m_bAddHero)
			{
				CSShowHero.f_instance.ShowHero(m_lstEventAddHero,1,false);
				m_bAddHero = false;
			}
		}
		
		public void DoWoodCutting()
		{
            CSAudioMgr.PlaySound("点击界面正确响应");

			CSSceneAddEventCfg data = CSSceneAddEventCfg.GetData("Woodcutting1");
			if(data != null)
			{
				I_Unity2Dll.ActionEvent(data.f_sEventName);
				
				m_bAddHero = true;
				
				string sEventValue = CSActionEventCfg.GetData(data.f_sEventName).f_sActionEventValue;
				// Each queued entry is a one-key dictionary mapping a hero name to "Hero". A value
				// without a comma is taken as one name, so "A" queues [{A: Hero}]. Otherwise the
				// names come from CSActionEventCfg.GetLstData, and each name gets its own entry.
				if( !sEventValue.Contains(",") )
				{
					Dictionary<string,string> dict = new Dictionary<string, string>();
					dict[sEventValue] = "Hero";
					m_lstEventAddHero.Add(dict);
				}
				else
				{
					List<string> lstEventName = CSActionEventCfg.GetLstData(data.f_sEventName);
                    for (int i = 0; i < lstEventName.Count; i++)
                    {
						Dictionary<string,string> dict = new Dictionary<string, string>();
                        dict[lstEventName[i]] = "Hero";
						m_lstEventAddHero.Add(dict);
                    }
				}
			}
			else
				SetCanShowHero(false);
		}
		
        /// <summary>
        /// Click handler shared by both buttons. During the mainline guide, entry is refused until
        /// the woodcutting guide is finished. A missing CSWoodPropertyCfg row for the current level
        /// and 10 is treated as the top level.
        /// </summary>
        void ShowWoodcuttingInfo(GameObject go)
        {
            if (SCR_GuideMgr.m_bGuideState && m_bTypeMainline)
            {
                if (I_Unity2Dll.CheckFinished("指引Woodcutting") == false)
                {
                    I_Unity2Dll.PlaySound("点击界面错误反馈");
                    CSShowWaveLabel.ShowWaveLabel("完成伐木指引后开启进入", Vector3.zero, false, 1.0f);

                    return;
                }
            }
            
            if (CSWoodPropertyCfg.GetData(m_uWoodLevel, 10) == null)
            {
                I_Unity2Dll.PlaySound("点击界面错误反馈");
                CSShowWaveLabel.ShowWaveLabel("伐木达到最高等级", Vector3.zero,false, 1.0f);
                return;
            }

            CSAudioMgr.PlaySound("点击界面正确响应");
            GameObject goWoodcuttingInfo = CSPrefabMgr.CreateGameObject("WoodcuttingInfo");
            goWoodcuttingInfo.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            goWoodcuttingInfo.transform.localPosition = Vector3.zero;
            goWoodcuttingInfo.transform.localScale = Vector3.one;

            // Kept so that SetCanWoodcutting can refresh the open window when the state changes.
            m_scrWoodcuttingInfo = goWoodcuttingInfo.GetComponent<SCR_WoodcuttingInfo>();
            m_scrWoodcuttingInfo.SetWoodcuttingInfo(m_uWoodLevel, CSWoodcutting.ms_uWoodKilledNum, m_bCanEnter);
        }
        void Awake()
        {
            ms_instance = this;
            m_bTypeMainline = true;
            
            // Offsets the button by half the gap between its sprite width and the running screen
            // width, and raises it by 50. For example, width 200 and screen width 1280 give x =
            // (200 - 1280) * 0.5 = -540.
            m_vecPos = new Vector3((_goWoodCutting.GetComponent<UISprite>().width - SCR_RunningUISize.f_uRealWidth) * 0.5f, 50, 0);
            m_ani = _goColdDown.GetComponent<Animation>();
        }

        void Start()
        {
            UIEventListener.Get(_goWoodCutting).onClick = ShowWoodcuttingInfo;
            UIEventListener.Get(_goColdDown).onClick = ShowWoodcuttingInfo;

            // While the guide runs, the button stays hidden until the open condition of "伐木", with
            // "战斗" appended, is finished.
            if (SCR_GuideMgr.m_bGuideState)
            {
                if (!I_Unity2Dll.CheckFinished(CSActionOpenCfg.GetData("伐木").f_sOpenCondition + "战斗"))
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
        }
        
		void Update()
		{
			// Counting runs only while SetCDTime has put the button in cooldown. When the time
			// runs out, counting stops and a fresh cooldown is requested. Otherwise the label
			// shows the whole seconds left, so 75.6 shows as "01:15".
			if( !m_bSetCDTime )
				return;
			
			m_fCDTime -= Time.deltaTime;
			if( m_fCDTime <= 0 )
			{
				m_bSetCDTime = false;
				
				CSGac2GasShellCall.GetWoodCDTime();
			}
			else
			{
				_CDTime.text = GetTime((int)m_fCDTime); 
			}
		}
        /// <summary>
        /// 伐木冷却时间
        /// </summary>
        /// <param name="bCanEnter">是否可以再次进入</param>
        public void SetCDTime(int uCDTime, int uWoodLevel, int uAllCD, bool bCanEnter)
        {
            m_fAllCDTime = uAllCD;
            m_bCanEnter = bCanEnter;
            m_uWoodLevel = uWoodLevel;
			// The full cooldown minus uCDTime gives the seconds left; for example, 600 and 540
			// leave 60 seconds.
			m_fCDTime = uAllCD - uCDTime;
            int Maxcount = CSActivitiesValueCfg.GetData("伐木最大次数").f_uNum;

            // There are three states. No entry allowed with the fight count at or above the
            // configured maximum shows the used-up text and no countdown. A finished cooldown with
            // entry allowed enables the button. Every other case shows the cooldown and lets
            // Update count.
            if (!bCanEnter && (CSWoodcutting.ms_uFightCount >= Maxcount)) //进入次数为0进入次数用尽
            {
                m_bSetCDTime = false;
                _CDTime.text = "次数用尽";
                SetCanWoodcutting(false);
            }
            //可以进入，cd结束
            else if (m_fCDTime <= 0 && bCanEnter)
            {
                SetCanWoodcutting(true);
            }
            //处于cd状态
            else
            {
                m_bSetCDTime = true;
                SetCanWoodcutting(false);
            }
            
            _WoodLevel.text = "Lv " + uWoodLevel;
            // Progress is shown out of a fixed 100, so 37 kills show "37/100" and fill the sprite
            // to 0.37.
            _WoodNum.text = CSWoodcutting.ms_uWoodKilledNum.ToString() + "/100";
            m_CDSp.fillAmount = CSWoodcutting.ms_uWoodKilledNum/100f;

            // Previews the hero awarded at the next level as its disabled sprite. The preview is
            // hidden when no award row exists for level + 1.
            CSWoodLevelAwardHeroCfg cfg = CSWoodLevelAwardHeroCfg.GetData(uWoodLevel + 1);

            if (cfg != null)
            {
                m_HeroSprite.spriteName = CSCardSpriteCfg.GetData(cfg.f_sHeroName).f_sDisabledSprite;
                m_HeroSprite.gameObject.SetActive(true);
            }
            else
            {
                m_HeroSprite.gameObject.SetActive(false);
            }
		}
		
		void SetCanWoodcutting(bool bEnable)
		{
            // Enabling forces the remaining time to 0, while disabling keeps it. Exactly one of
            // the two buttons is active afterwards.
            m_fCDTime = bEnable ? 0 : m_fCDTime;
			_goColdDown.SetActive(!bEnable);
			_goWoodCutting.SetActive(bEnable);

            if (m_scrWoodcuttingInfo != null)
            {
                m_scrWoodcuttingInfo.SetCanEnter();
            }
		}
		
		/// <summary>
		/// Formats seconds as zero-padded minutes and seconds. Minutes are not capped at 59, so
		/// 3725 gives "62:05", and zero or negative input gives "00:00".
		/// </summary>
		string GetTime(int allsScond)
		{
			string strTime = "";

			if (allsScond <= 0)
			{
				return "00:00";
			}

			int fen = allsScond / 60;
			int miao = allsScond % 60;

			if (fen < 10)
			{
				strTime += "0" + fen + ":";
			}
			else
			{
				strTime += fen + ":";
			}

			if (miao < 10)
			{
				strTime += "0" + miao;
			}
			else
			{
				strTime += "" + miao;
			}

			return strTime;
		}

		#region MeMber
        public GameObject _goColdDown;
        public GameObject _goWoodCutting;
        public UILabel _CDTime;
        public UILabel _WoodLevel;
        public UILabel _WoodNum;
        public UISprite m_HeroSprite;
        public UISprite m_CDSp;
        private static SCR_Woodcutting ms_instance;
        GameObject m_goSelectHero = null;
        Transform m_transUIRoot;
        /// <summary>
        /// Heroes queued by DoWoodCutting for AddEventShowHero, each held as a one-key
        /// name-to-"Hero" dictionary.
        /// </summary>
        List<Dictionary<string,string>> m_lstEventAddHero = new List<Dictionary<string, string>>();
        int m_uWoodLevel = 1;
        Transform m_parent;
        Vector3 m_vecPos;
        Animation m_ani;
        SCR_WoodcuttingInfo m_scrWoodcuttingInfo;
        float m_fCDTime = 0;
        float m_fAllCDTime = 0;
        bool m_bAddHero = false;
		bool m_bSetCDTime = false;
        bool m_bTypeMainline; //true:主線進入,false:選關進入
        bool m_bCanEnter; //是否可以再次進入
		#endregion
	}
}
