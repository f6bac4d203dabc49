/*
 * Shows a speech bubble over one main-city hero, picked at random among the heroes who have an
 * equipment slot ready to wear something. Heroes and their transforms are registered through
 * AddHero and RemoveHero. Update re-evaluates every m_fPreShowBubbleTime seconds: it moves this
 * object under the chosen hero and sets the icon and text, or hides the bubble when no hero
 * qualifies. Setting m_fLastSetBubbleTime to −999 forces a re-evaluation on the next frame. The
 * go-to button makes sure a model viewer exists, then opens that hero's window.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Common;

namespace GameLogic.Scene.Mainline
{
    class SCR_MainCityBubble: MonoBehaviour
    {
		public UISprite  _spriteImg;
		
		public GameObject _goBubble;
        public UILabel _labelBubble;
        public GameObject _goGotoBtn;
        Dictionary<string, List<string>> m_dictHeroBuble;
        List<string> m_lstHeroName;
        Dictionary<string, Transform> m_dictHeroPos;
        Transform m_tr;
        string m_sBubbleSolider;
        string m_sBubbleDes = "";
        float m_fPreShowBubbleTime = 10;//气泡播时间
        /// <summary>
        /// −999 sits far enough in the past that Time.time − (−999) always exceeds the 10-second
        /// interval, so Update refreshes at once.
        /// </summary>
        float m_fLastSetBubbleTime = -999;

        void Awake()
        {
            m_dictHeroBuble = new Dictionary<string, List<string>>();
            m_dictHeroPos = new Dictionary<string, Transform>();
            m_lstHeroName = new List<string>();
            m_tr = _goBubble.transform;
            _goBubble.SetActive(false);
            UIEventListener.Get(_goGotoBtn).onClick = OnClickGoToBtn;
        }


        /// <summary>
        /// Names must be unique, because Dictionary.Add throws on a duplicate key. An immediate
        /// refresh is forced only when no bubble text is showing.
        /// </summary>
        public void AddHero(string sHeroName,Transform transHero)
        {
            m_lstHeroName.Add(sHeroName);
            m_dictHeroPos.Add(sHeroName, transHero);
            if (m_sBubbleDes.Length == 0)
            {
                m_fLastSetBubbleTime = -999;
            }
        }

        public void RemoveHero(string sHeroName)
        {
            // If the removed hero carries the bubble, this object is detached from that hero's
            // transform and hidden before the hero is dropped from both collections.
            if (m_sBubbleSolider == sHeroName)
            {
                this.transform.parent = null;
                _goBubble.SetActive(false);
                m_fLastSetBubbleTime = -999;
            }
            m_lstHeroName.Remove(sHeroName);
            m_dictHeroPos.Remove(sHeroName);
        }

        void OnClickGoToBtn(GameObject go)
        {
            InitCreateModel();
            SCR_HeroMainMgr.ShowHeroMainWnd(m_sBubbleSolider);
            
        }
        /// <summary>
        /// 创建旋转武将模型
        /// </summary>
        public void InitCreateModel()
        {
            // Creates the model viewer only if SCR_CreateModel.f_instance is null; otherwise the
            // existing one is reused.
            if (SCR_CreateModel.f_instance == null)
            {
                GameObject modelShowObj = new GameObject("ModelShowObj");
                modelShowObj.transform.localPosition = Vector3.zero;
                modelShowObj.transform.localScale = new Vector3(1, 1, 1);
                modelShowObj.transform.localEulerAngles = Vector3.zero;

                SCR_CreateModel heroCreateModel1 = modelShowObj.AddComponent<SCR_CreateModel>();
                heroCreateModel1.Init();
            }
        }

        

        void Update()
        {
            if (Time.time - m_fLastSetBubbleTime > m_fPreShowBubbleTime)
            {
                SetBubbleInfo();
                if (m_sBubbleDes != null && m_sBubbleDes.Length > 0)
                {
                    // The chosen name comes from m_lstHeroName, so it is also a key in
                    // m_dictHeroPos as long as AddHero and RemoveHero keep the two in step.
                    this.transform.parent = m_dictHeroPos[m_sBubbleSolider];
                    transform.localPosition = Vector3.zero;
					transform.localScale = Vector3.one;
					_goBubble.SetActive(true);
                    _spriteImg.spriteName =CSCardSpriteCfg.GetData(m_sBubbleSolider).f_sSelectSprite;
                    _labelBubble.text = m_sBubbleDes;
                    
                }
                else
                {
                    _goBubble.SetActive(false);
                }
                m_fLastSetBubbleTime = Time.time;
            }
        }

        

        void SetBubbleInfo()
        {
            // Clearing first means that with no heroes, or no qualifying hero, Update sees empty
            // text and hides the bubble.
            m_sBubbleDes = "";
            if (m_lstHeroName == null || m_lstHeroName.Count == 0)
            {
                return;
            }

            for (int i = 0; i < m_lstHeroName.Count; i++)//遍历当前武将
            {
                string sSoldierName = m_lstHeroName[i];
                List<string> lstDes = new List<string>();
                for (int iEquitType = 1; iEquitType <= 4; iEquitType++)//遍历穿戴状态，只有可以穿戴的装备位才满足条件
                {
                    int iEquitState = CSInitEquipMsgGuide.RetEquipState(sSoldierName, iEquitType);
                    if (iEquitState == 2)//当前部位可穿戴
                    {
                        lstDes.Add(CSMainLineStrValueCfg.GetData("装备气泡").SContent);
                        // Stops at the first wearable slot, so each hero gets at most one line.
                        break;
                    }
                }
                if (lstDes.Count > 0)
                {
                    m_dictHeroBuble[sSoldierName] = lstDes;
                }
            }
            if (m_dictHeroBuble.Count > 0)//有满足说话条件的武将
            {
                // Walks the keys, counting num down to the pick. Example: with three qualifying
                // heroes and num = 2, the third key is chosen.
                int num = Random.Range(0, m_dictHeroBuble.Count);
                List<string> lstSpeck = null;
                foreach (string sName in m_dictHeroBuble.Keys)
                {
                    if (num <= 0)
                    {
                        m_sBubbleSolider = sName;
                        lstSpeck = m_dictHeroBuble[sName];
                        break;
                    }
                    num--;
                }
                if (lstSpeck != null && lstSpeck.Count > 0)
                {
                    int numSpeck = Random.Range(0, lstSpeck.Count);
                    m_sBubbleDes = lstSpeck[numSpeck];
                }
                foreach (string sName in m_dictHeroBuble.Keys)
                {
                        lstSpeck.Clear();
                }
                // Emptied after each pick, so the next evaluation starts from the current
                // equipment states only.
                m_dictHeroBuble.Clear();
            }
        }
        /// <summary>
        /// Forces the bubble to be re-evaluated on the next Update.
        /// </summary>
        public void RefreshBubble()
        {
            m_fLastSetBubbleTime = -999;
        }
    }
}
