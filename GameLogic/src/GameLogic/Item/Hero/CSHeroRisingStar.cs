/*
 * Handles the server's answer to a hero star rise. The upgrade flag on the hero window is cleared
 * before anything else, so a failed answer still releases the button. On success, the old star is
 * read before CSHeroData.UpDateHeroStar stores the new one and returns the changed properties, and
 * then the Unity side refreshes the hero. Nothing is shown unless the hero main window is open.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;

namespace GameLogic.Item.Hero
{
    /// <summary>
    /// 英雄升星的返回
    /// </summary>
    public class CSHeroRisingStar
    {
        /// <summary>
        /// uStarLevel is the star level after the rise. The hero window's rise button is released
        /// either way; on success the star data is stored and the rising star window shows the
        /// change.
        /// </summary>
        public static void ReturnCSHeroRisingStar(bool bIsSuc, string sHeroName, string sEatedName, int uStarLevel, int uCount)
        {
            if (SCR_HeroMainMgr.f_instance != null)
            {
                SCR_HeroMainMgr.f_instance.f_bHeroUpgrade = false;
            }
            if (!bIsSuc)
            {
                return;
            }

            CSHeroData heroData = CSHeroData.GetHeroData(sHeroName);
            // This is read before UpDateHeroStar runs, so it holds the star from before the rise.
            // A hero with no data is shown as rising from star 1.
            int uPreStar = heroData != null ? heroData.f_uStarLevel : 1;
            Dictionary<string, string> dicChangePro = CSHeroData.UpDateHeroStar(sHeroName, uStarLevel);
            CSDll2Unity.UpdateHeroData(sHeroName);

            // Without the hero main window, the new star is still stored and the Unity side is
            // still told, but no window is shown.
            if (SCR_HeroMainMgr.f_instance == null)
            {
                return;
            }
            CSHeroMain.GetHeroMainData(sHeroName);

            if (SCR_HeroRisingStar.f_instance == null)
            {
                GameObject go = CSPrefabMgr.CreateGameObject("HeroRisingStarWnd");
                // The new window is placed next to the hero main window under the same parent,
                // with its local position reset and unit scale.
                go.transform.parent = SCR_HeroMainMgr.f_instance.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
            SCR_HeroRisingStar.f_instance.gameObject.SetActive(true);

            // With no hero data the stage is 1, and with no card sprite the icon name is empty.
            // The stage selects the quality shown.
            int uHeroStage = heroData != null ? heroData.f_uHeroStage : 1;
            CSCardSpriteCfg cardSprite = CSCardSpriteCfg.GetData(sHeroName);
            string sIcon = cardSprite != null ? cardSprite.f_sSelectSprite : "";
            string sQuality = CSStageCfg.GetData(uHeroStage).f_sOutBattleQuality;
            SCR_HeroRisingStar.f_instance.SetHeroRisingStarData(sHeroName, sIcon, uPreStar, uStarLevel, sQuality, dicChangePro);
        }
    }
}
