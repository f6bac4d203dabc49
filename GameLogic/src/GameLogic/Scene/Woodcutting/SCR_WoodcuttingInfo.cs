/*
 * Fills and runs the woodcutting entry panel. SetWoodcuttingInfo shows the level, today's best
 * score, remaining attempts, the item cost and the hero awarded at the next level, and it enables
 * or disables the fight button. Clicking the portrait opens a hero preview. The fight button
 * starts woodcutting and the close button dismisses the panel, and both destroy it. While the
 * woodcutting guide is active, the panel marks the fight button, and clicking it completes that
 * guide.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Rpc;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Config;

namespace GameLogic.Scene.Woodcutting
{
    public class SCR_WoodcuttingInfo : MonoBehaviour
    {
        public UISprite _WinHeroSp;
        public UILabel _WoodcuttingLevel;
        public UILabel _WoodcuttingScore;
        public UILabel _WoodcuttingNum;
        public UILabel _NeedItem;
        public GameObject _goClose;
        public GameObject _Fight;
        public GameObject[] _Star;

        /// <summary>
        /// Stays empty until SetWoodcuttingInfo finds an award hero. ShowHero does nothing while it
        /// is empty.
        /// </summary>
        string m_sHeroName = "";
        int m_uHeroStarLevel = 1;

        void Start()
        {
            UIEventListener.Get(_goClose).onClick = CloseWoodcuttingInfo;
            UIEventListener.Get(_Fight).onClick = WoodcuttingFight;
            // The click area is the parent object of the portrait sprite.
            UIEventListener.Get(_WinHeroSp.transform.parent.gameObject).onClick = ShowHero;
        }

        void ShowHero(GameObject go)
        {
            if (m_sHeroName == "")
            {
                return;
            }

            List<string> lstJuqings = new List<string>();
            //分享侠客
            lstJuqings.Add(m_sHeroName);

            // Each entry maps one hero name to the type "Hero". Here the list holds exactly one
            // entry.
            List<Dictionary<string, string>> lstDicShare = new List<Dictionary<string, string>>();
            for (int i = 0; i < lstJuqings.Count; i++)
            {
                Dictionary<string, string> dicShare = new Dictionary<string, string>();
                dicShare[lstJuqings[i]] = "Hero";
                lstDicShare.Add(dicShare);
            }
            //调用展示界面
            Item.Hero.CSShowHero.f_instance.ShowHero(lstDicShare, 1, false, false, m_uHeroStarLevel, new Vector3(),false);
        }

        void WoodcuttingFight(GameObject go)
        {
            //记录可以当做指引存储状态
            if ("指引Woodcutting" == SCR_GuideMgr.m_sCurGuide)
            {
                // The guide steps run in this order: remove the mark, allow completion, complete
                // it, then let the level scene trigger guides again.
                SCR_GuideMgr.DestroyGuideMark();
                //指引打完，可以存储状态
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
                SCR_GuideMgr.m_bCanTriggerLevelScene = true;
            }

            if ((SCR_Woodcutting.f_instance != null))
            {
                SCR_Woodcutting.f_instance.DoWoodCutting();
            }

            // The panel destroys itself after the click, even if no woodcutting scene instance
            // exists.
            Destroy(gameObject);
        }

        void CloseWoodcuttingInfo(GameObject go)
        {
            //播放返回音效
            CSAudioMgr.PlaySound("返回关闭按钮");
            Destroy(gameObject);
            // Closing also asks the guide manager whether a pending guide can now start.
            SCR_GuideMgr.CheckCanTrigger();
        }

        void GuideEnterWoodcutting()
        {
            //new指引
            Vector3 guideWndPos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(_Fight.transform.position);
            // The fight button's world position is turned into UIRoot-local coordinates, and the
            // wire frame is sized to the button sprite.
            UISprite yesBtnSprite = _Fight.transform.GetComponent<UISprite>();
            CSWireFrame.CreateWireFrame(guideWndPos, (float)yesBtnSprite.width, (float)yesBtnSprite.height, CSWireFrame.TipPos.Right, "进入伐木", false, true, true);
        }

        public void SetWoodcuttingInfo(int uWoodLevel, int uBestScore, bool bCanEnter)
        {
            if ("指引Woodcutting" == SCR_GuideMgr.m_sCurGuide)
            {
                SCR_GuideMgr.DestroyGuideMark();
                GuideEnterWoodcutting();
            }

            //赢的侠客形象
            CSWoodLevelAwardHeroCfg woodAwardHero = CSWoodLevelAwardHeroCfg.GetData(uWoodLevel + 1);
            // The award shown is for the next level, uWoodLevel + 1. Its star level is also copied
            // to CSWoodcutting.ms_uHeroStarLevel.
            if (woodAwardHero != null)
            {
                m_sHeroName = woodAwardHero.f_sHeroName;
                m_uHeroStarLevel = woodAwardHero.f_uHeroStar;
                CSWoodcutting.ms_uHeroStarLevel = m_uHeroStarLevel;
                // Turns on one star per star level, so _Star needs at least that many entries.
                // Stars are only switched on here.
                for (int i = 0; i < m_uHeroStarLevel; i++)
                {
                    _Star[i].gameObject.SetActive(true);
                }
            }

            if (m_sHeroName != "")
            {
                _WinHeroSp.spriteName = CSCardSpriteCfg.GetData(m_sHeroName).f_sNormalSprite;
            }
            else
            {
                _WinHeroSp.spriteName = "";
            }

            //伐木等级
            _WoodcuttingLevel.text = "Lv " + uWoodLevel;
            //今日最高分数
            _WoodcuttingScore.text = uBestScore.ToString() + "/100";
            //今日可伐木次数
            int uMaxFightCount = CSActivitiesValueCfg.GetData("伐木最大次数").f_uNum;
            // Remaining attempts are the maximum minus fights so far. A maximum of 5 after 2
            // fights shows 3/5.
            _WoodcuttingNum.text = (uMaxFightCount - CSWoodcutting.ms_uFightCount).ToString() + "/" + uMaxFightCount;
            //伐木消耗
            int uNeedItem = CSWoodcuttingCDCfg.GetData(CSWoodcutting.ms_uFightCount).f_uNeedItemNum;
            // The cost comes from the CD config keyed by the current fight count. After two
            // fights, the entry for 2 is used.
            _NeedItem.text = "- " + uNeedItem;

            //按钮状态
            _Fight.GetComponent<UIButton>().isEnabled = bCanEnter;
        }

        /// <summary>
        /// Enables the fight button regardless of the state passed to SetWoodcuttingInfo.
        /// </summary>
        public void SetCanEnter()
        {

            _Fight.GetComponent<UIButton>().isEnabled = true;
        }
    };
}
