/*
 * Queues cards and shows them one at a time on a display panel. ShowHero adds card dictionaries to
 * m_lstShowCardName, and when the queue was empty it calls SetShowHero, which creates the HeroShow
 * prefab and fills it from the head entry. DestroyShowHero removes the head entry, runs tutorial
 * steps, restores the time scale once the queue is empty, and asks SetShowHero(1) for the next
 * entry. The static ms_bControlShowHero flag controls panel creation: SetShowHero does nothing
 * while it is true. All callers share one queue and one panel reference through the f_instance
 * singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameEngine;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Scene;
using GameEngine.Loader;
using GameLogic;
using GameLogic.Config;
using GameLogic.Guide;
using GameLogic.Scene.SoldierGroup;

namespace GameLogic.Item.Hero
{
    public class CSShowHero
    {
        /// <summary>
        /// Shared by all instances. SetShowHero sets it to true when it creates a panel, and while
        /// it stays true every later SetShowHero call returns at once.
        /// </summary>
        public static bool ms_bControlShowHero { get; set; }
        /// <summary>
        /// Each dictionary in lstShowCard maps a card name to its type. If the queue is empty, the
        /// cards are queued and the first one is shown at once. If the queue is not empty, the
        /// cards are only queued, or dropped when bJustShowOne is set.
        /// </summary>
        public void ShowHero(List<Dictionary<string, string>> lstShowCard, 
                             int uCount = 1, 
                             bool IsSalvage = false, 
                             bool bShowParticle = true, 
                             int uStarLevel = 1, 
                             Vector3 vecPos = new Vector3(),
                             bool bJustShowOne = false)
        {

            if (m_lstShowCardName.Count == 0)
            {
                for (int i = 0; i < lstShowCard.Count; i++)
                {
                    m_lstShowCardName.Add(lstShowCard[i]);
                }

                // Passes a null hero name and false for both the hero-list and battle flags, so
                // SetShowHero takes its default path and reads the name and type from
                // m_lstShowCardName[0].
                SetShowHero(uCount, IsSalvage, null, uStarLevel, false, null, false, bShowParticle, false, false, vecPos);
            }
            else
            {
                // While a card is already being shown, bJustShowOne throws away the new cards
                // instead of queueing them behind it.
                if (!bJustShowOne)
                {
                    for (int i = 0; i < lstShowCard.Count; i++)
                    {
                        m_lstShowCardName.Add(lstShowCard[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the panel and hands it to CSDll2Unity.SetShowHero in one of three modes.
        /// Hero-list and battle-scene callers supply HeroName and NewType themselves. The default
        /// mode takes them from the head of the queue, optionally adds a particle effect, and plays
        /// a sound.
        /// </summary>
        public void SetShowHero(int uCount, 
                                bool IsSalvage = false,
                                string HeroName = null,
                                int StarLevel = 1,
                                bool bFromHeroList = false,
                                string NewType = null,
                                bool FromBattleScene = false,
                                bool bShowParticle = true,
                                bool ShowTextExplain = false,
                                bool ShowStar = false,
                                Vector3 vecPos = new Vector3())
        {
            if (ms_bControlShowHero == false)
            {
                m_goHeroShow = CSPrefabMgr.CreateGameObject("HeroShow");
                ms_bControlShowHero = true;
            }
            else
            {
                return;
            }

            // Hero-list mode ignores the queue entirely and passes the caller's name, type and
            // star level unchanged.
            if (bFromHeroList)
            {
                CSDll2Unity.SetShowHero(m_goHeroShow, HeroName, NewType, uCount, StarLevel, IsSalvage, true, false, bShowParticle, false, false, vecPos);
                return;
            }

            if (FromBattleScene)
            {
                // Battle-scene mode is the only one that forwards ShowTextExplain and ShowStar;
                // the other modes pass false for both.
                CSDll2Unity.SetShowHero(m_goHeroShow, HeroName, NewType, uCount, StarLevel, IsSalvage, false,true,bShowParticle,ShowTextExplain,ShowStar,vecPos);
                return;
            }

            // The effect is parented to the panel with zero local position and unit scale, so it
            // sits at the panel origin and is destroyed together with the panel.
            if (bShowParticle)
            {
                GameObject susseedAni = CSPrefabMgr.CreateGameObject("SusseedAni");
                susseedAni.transform.parent = m_goHeroShow.transform;
                susseedAni.transform.localPosition = Vector3.zero;
                susseedAni.transform.localScale = Vector3.one;
            }

            // This path needs at least one queued card, so ShowHero must have added one first; an
            // empty queue throws here.
            Dictionary<string, string> dicShow = m_lstShowCardName[0];

            int starLevel = 0;
            string name = "";
            string type = "";
            // Each entry normally holds one pair; if a dictionary held several pairs, the last one
            // enumerated wins.
            foreach (var card in dicShow)
            {
                name = card.Key;
                type = card.Value;
            }
            // Star level rules: a value other than 1 is used as given. For type "Hero" the value
            // comes from CSHeroData, falling back to 1 when there is no data. Every other type
            // gets 0. Example: StarLevel 1, type Hero, stored star 4 gives 4; StarLevel 3 gives 3
            // whatever the type.
            if(StarLevel != 1)
               starLevel = StarLevel;
            else if (type == "Hero")
            {
                CSHeroData data = CSHeroData.GetHeroData(name);
                starLevel = null != data ? data.f_uStarLevel : StarLevel;
            }
            else
                starLevel = 0;
            CSDll2Unity.SetShowHero(m_goHeroShow, name, type, uCount, starLevel, IsSalvage, false, false, bShowParticle, false, false, vecPos);

            I_Unity2Dll.PlaySound("获得新的兵种");
        }
        /// <summary>
        /// 销毁场景上展示英雄面板
        /// </summary>
        /// <param name="vecPos">特殊位置展示</param>
        /// <param name="goHeroShow">展示面板</param>
        public void DestroyShowHero(Vector3 vecPos,GameObject goHeroShow)
        {
            // Holds the name of the shown card for the star-shop check below.
            string tmpGuideStr = "";
            // Tutorial hooks keyed on the current guide. Both cases read m_lstShowCardName[0], so
            // they must run before the head entry is removed below.
            switch (SCR_GuideMgr.m_sCurGuide)
            {
                case "普通1_1士兵展示":
                    AddHeroGuide("增加英雄1");
                    break;
                case "星星商店1":
                    List<string> lstName = CSActionEventCfg.GetLstData("主线1加英雄");
                    foreach (var card in m_lstShowCardName[0])
                    {
                        tmpGuideStr = card.Key;
                    }
                    // lstName must have at least three entries. The window opens only when the
                    // card being closed matches the third one.
                    if (tmpGuideStr == lstName[2])
                    {
                        I_Unity2Dll.ShowCommunicationWnd("星星商店2");
                    }
                    break;
                default:
                    break;
            }

            if (m_lstShowCardName.Count > 0)
            {
                m_lstShowCardName.RemoveAt(0);
            }
            // The time scale is restored only when the last queued card closes and vecPos is zero;
            // any other position leaves it unchanged.
            if (m_lstShowCardName.Count == 0 && vecPos == Vector3.zero)
            {
                //恢复时间流逝速度
                SCR_GameMain.SetTimeScale(1);
            }
            // More cards are waiting, so the next one is requested. SetShowHero still returns at
            // once while ms_bControlShowHero is true.
            if (m_lstShowCardName.Count > 0 )
            {
                SetShowHero(1);
            }

            // When an arms button name is set, the card's position and scale tweens play backwards
            // instead of destroying the panel now. InvokeShowSoldier then destroys it when the
            // position tween finishes.
            if (CSCommunication.m_sArmsBtnName != null && CSCommunication.m_sArmsBtnName != "")
            {
                SCR_ShowHero show = goHeroShow.GetComponent<SCR_ShowHero>();

                TweenPosition tween = show._goHeroCard.GetComponent<TweenPosition>(); ;
                TweenScale tweenScale = show._goHeroCard.GetComponent<TweenScale>();
                tween.PlayReverse();
                tweenScale.PlayReverse();
                tween.SetOnFinished(InvokeShowSoldier);

                return;
            }
            //摧毁展示面板
            UnityEngine.Object.Destroy(goHeroShow); 
        }

        /// <summary>
        /// Runs as the reverse tween's finish callback. It clears onFinished first so the callback
        /// cannot fire again. It then destroys m_goHeroShow, the panel last created by SetShowHero,
        /// and hands control to CSCommunication.
        /// </summary>
        void InvokeShowSoldier()
        {
            SCR_ShowHero show = m_goHeroShow.GetComponent<SCR_ShowHero>();

            TweenPosition tween = show._goHeroCard.GetComponent<TweenPosition>(); 

            tween.onFinished = null;
            GameObject.Destroy(m_goHeroShow);
            CSCommunication.InvokeShowSoldier();
        }

        /// <summary>
        /// Rebuilds lstGuideName from the configured list for actionEventName. It drops names
        /// already in the soldier group, and drops two fixed entries when the PlayerHero object has
        /// children. If the shown card matches the last remaining name, it re-enables the
        /// highlighted objects and starts the select guide on the first remaining name.
        /// </summary>
        void AddHeroGuide(string actionEventName)
        {
            //增加英雄的guide，根据展示上来的英雄，从lstGuideName里面删除
            lstGuideName.Clear();

            string strSoldierGroup = CSSoldierGroup.GetSoldierGroup("");
            string[] arrSoldierGroup = strSoldierGroup.Split(',');
            List<string> lstActionEvent = CSActionEventCfg.GetLstData(actionEventName);

            // The Clear above acted on the previous list; from here on, lstGuideName is the list
            // returned by the config lookup.
            lstGuideName = lstActionEvent;

            // Each soldier-group entry removes at most one matching guide name, because of the
            // break. Example: group "A,B" and guide list [A, C, B] leave [C].
            if (strSoldierGroup != "" && strSoldierGroup != null )
            {
                for (int i = 0; i < arrSoldierGroup.Length; i++)
                {
                    for (int j = 0; j < lstGuideName.Count; j++)
                    {
                        if (arrSoldierGroup[i] == lstGuideName[j]) //  英雄兵  ==  引导    然后从引导list移除
                        {
                            lstGuideName.Remove(lstGuideName[j]);
                            break;
                        }
                    }
                }
            }

            // An object tagged PlayerHero must exist, since its transform is read without a check.
            if (GameObject.FindGameObjectWithTag("PlayerHero").transform.childCount != 0)
            {
                lstGuideName.Remove("英雄");
                lstGuideName.Remove("铁弹");
            }
            Dictionary<string, string> dicShow = m_lstShowCardName[0];
            string name = "";
            foreach (var card in dicShow)
            {
                name = card.Key;
            }

            // For an empty list the index becomes 0 instead of -1, and the Count > 0 test still
            // guards the read.
            int nLastIndex = lstGuideName.Count - 1 >= 0 ? lstGuideName.Count - 1 : 0;   //安全处理，避免下标为-1
            if (lstGuideName.Count > 0 && name == lstGuideName[nLastIndex])
            {
                for (int i = 0; i < m_SelectHero.Count; i++)
                {
                    m_SelectHero[i].SetActive(true);
                    m_SelectHero[i].GetComponent<BoxCollider>().enabled = true;
                }
                SCR_SelectHeroMgr.f_instance.DoGuide(lstGuideName[0], CSWireFrame.TipPos.Right, "选择兵种上阵");

                // Replacing the list after reactivation means the same objects are not touched
                // again by ResetSelectHero.
                m_SelectHero = new List<GameObject>();
            }

        }
        
        /// <summary>
        /// Does the same reactivation as AddHeroGuide, but clears the existing list instead of
        /// replacing it.
        /// </summary>
        public void ResetSelectHero()
        {
           for (int i = 0; i < m_SelectHero.Count; i++)
            {
                m_SelectHero[i].SetActive(true);
                m_SelectHero[i].GetComponent<BoxCollider>().enabled = true;
            }

            m_SelectHero.Clear();
        }

        //成员变量
        public GameObject m_goHeroShow;
        //保存每次抽到的onCardName和对应的type，以字典形式存储，第一个string 为Card，第二个string 为类型（英雄、士兵、道具、符文）
        public List<Dictionary<string, string>> m_lstShowCardName = new List<Dictionary<string, string>>();
        //星星商店小手提示的兵
        public List<GameObject> m_SelectHero = new List<GameObject>();

        /// <summary>
        /// The guide names still left after AddHeroGuide has filtered them; the first entry drives
        /// the select guide.
        /// </summary>
        public List<string> lstGuideName = new List<string>();

        //单例的部分:
        static CSShowHero ms_instance = null;

        /// <summary>
        /// Created on first access and shared by every caller.
        /// </summary>
        public static CSShowHero f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSShowHero();
                }
                return ms_instance;
            }
        }
    }
}
