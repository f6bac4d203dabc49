/*
 * Plays chains of interstitial comic pages and their speech bubbles through a lazily created
 * singleton. It pushes each page or bubble to SCR_Cartoon when that view exists. CreateCartoon
 * starts a chain, and ShowNextCartoon follows each page's next-page link until the "结束" marker. At
 * that point the comic object is destroyed and the chain is recorded as finished, locally and on
 * the server. Bubbles follow the same next-link pattern inside the current page. The other static
 * entry points read ms_instance without creating it, so CreateCartoon must run first.
 */
using GameLogic.Config;
using GameLogic.Common;
using UnityEngine;
using GameLogic.Rpc;  

namespace GameLogic.Guide
{
    class CSCartoon
    {
        /// <summary>
        /// Created on the first CreateCartoon call and kept afterwards; later chains reuse it.
        /// </summary>
        public static CSCartoon ms_instance;

        /// <summary>
        /// Non-null while a chain is on screen; CreateCartoon ignores new requests until the end of
        /// the chain destroys it.
        /// </summary>
        private GameObject m_goCartoon;

        //当前漫画图片ID
        private string m_sCartoonID;

        //当前漫画图片相应的引导ID
        private string m_sGuideCartoonID;

        //当前对话气泡ID
        private string m_sBubbleID;


        //单例构造只初始化一次
        private CSCartoon()
        {
        }

        /*
         * 执行引导中的漫画
         * 用以首次进入游戏，或不同模块首次进入
         */
        public static void GameBeginFirst()
        {
            string sCartoonIndex = "串场漫画世界观";
            // Either branch ends in MainlineLoaded: directly when the world-view comic is absent
            // or already seen, or from ShowNextCartoon when that comic's chain ends.
            if (CSCartoonCfg.HasCartoon(sCartoonIndex) && !CSGuide.CheckFinished(sCartoonIndex))
            {
                CreateCartoon(sCartoonIndex);
            }
            else
            {
                GameLogic.Framework.CSDll2Unity.MainlineLoaded();
            }
        }

        /**
         * 初始化一张串场图
         */
        public static void CreateCartoon(string sCartoonID)
        {
            if (ms_instance == null)
            {
                ms_instance = new CSCartoon();
            }
            if (ms_instance.m_goCartoon == null)
            {
                // The guide ID keeps the first page of the chain while m_sCartoonID moves forward,
                // so the finish record names the chain, not its last page.
                ms_instance.m_sGuideCartoonID = sCartoonID;
                ms_instance.m_sCartoonID = sCartoonID;
                ms_instance.m_goCartoon = CSPrefabMgr.CreateGameObject("Cartoon");
                ms_instance.DoInitCartoon(sCartoonID, false);
            }
        }

        //显示下一张串场图
        public static void ShowNextCartoon()
        {
            // A missing config entry for the current page would fail here, since GetData's result
            // is used without a check.
            ms_instance.m_sCartoonID = CSCartoonCfg.GetData(ms_instance.m_sCartoonID).f_sNextCartoon;
            if (ms_instance.m_sCartoonID != "结束")
            {
                ms_instance.DoInitCartoon(ms_instance.m_sCartoonID, true);
                if (SCR_Cartoon.f_instance != null)
                {
                    SCR_Cartoon.f_instance.RetChangeCartoon();
                }
            }
            else
            {
                // After DestroyImmediate, Unity's null check treats m_goCartoon as null, which
                // lets CreateCartoon start another chain.
                GameObject.DestroyImmediate(ms_instance.m_goCartoon);

                // Marking the chain finished both locally and on the server keeps GameBeginFirst
                // from showing it again.
                CSGuide.AddFirstFinish(ms_instance.m_sGuideCartoonID);
                CSGac2GasShellCall.SaveFirstFinish(ms_instance.m_sGuideCartoonID);
                if (ms_instance.m_sGuideCartoonID == "串场漫画世界观")
                {
                    GameLogic.Framework.CSDll2Unity.MainlineLoaded();
                }

                //触发后续事件
                if (SCR_SelectLevelRoot.f_instance != null && SCR_SelectLevelRoot.f_instance.gameObject.activeSelf == true)
                {
                    SCR_GuideMgr.TriggerEvent("选关界面");
                }


            }
        }


        private void DoInitBubble(string sBubbleID)
        {
            CSCartoonBubbleCfg cartoonBubbleCfg = CSCartoonBubbleCfg.GetData(sBubbleID);
            if (cartoonBubbleCfg == null)
            {
                return;
            }

            Vector2 vec2BubbleSize = cartoonBubbleCfg.f_vec2BubbleSize;
            Vector3 vec3BubblePos = cartoonBubbleCfg.f_vec3BubblePos;
            Vector3 vec3BubblePrePos = cartoonBubbleCfg.f_vec3BubblePrePos;
             string sBubbleSprite = cartoonBubbleCfg.f_sBubbleSprite;
             string sDialogContent = cartoonBubbleCfg.f_sDialogContent;



            if (SCR_Cartoon.f_instance != null)
            {
                SCR_Cartoon.f_instance.RetCartoonBubbleInfo(vec2BubbleSize, vec3BubblePrePos, vec3BubblePos, sBubbleSprite, sDialogContent);
            }
            
        }


        public static void CreateCartoonBubble()
        {
            // Starts the bubble chain named by the current page, so bubbles always belong to
            // whatever page m_sCartoonID points at.
            ms_instance.m_sBubbleID = CSCartoonCfg.GetData(ms_instance.m_sCartoonID).f_sBubblegID;
            ms_instance.DoInitBubble(ms_instance.m_sBubbleID);
        }

        public static void ShowNextCartoonBubble()
        {
            ms_instance.m_sBubbleID = CSCartoonBubbleCfg.GetData(ms_instance.m_sBubbleID).f_sNextBubble;
            // At the end marker, no bubble is loaded; the view is only told the bubble sequence is
            // over.
            if (ms_instance.m_sBubbleID != "结束")
            {
                ms_instance.DoInitBubble(ms_instance.m_sBubbleID);
            }
            else
            {
                if (SCR_Cartoon.f_instance != null)
                {
                    SCR_Cartoon.f_instance.RetShowCartoonBubbleEnd();
                }

            }
        }

        /**
         * 执行当前图片的相关逻辑
         */
        private void DoInitCartoon(string sCartoonID, bool bIsNext)
        {
            CSCartoonCfg cartoonCfg = CSCartoonCfg.GetData(sCartoonID);
            if (cartoonCfg == null)
            {
                return;
            }
            string sCartoonType = cartoonCfg.f_sCartoonType;
            string sCartoonBg = cartoonCfg.f_sCartoonBg;
            // Pages of type "文" carry a world description text; for other types a null description
            // is passed.
            bool bIsFamiliarInstr = sCartoonType == "文";
            string sWorldDesc = bIsFamiliarInstr ? cartoonCfg.f_sWorldDesc : null;

            if (SCR_Cartoon.f_instance != null)
            {
                SCR_Cartoon.f_instance.RetCartoonInfo(sCartoonID, sWorldDesc, bIsFamiliarInstr, bIsNext);
            }
        }
    }
}
