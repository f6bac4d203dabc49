/*
 * Builds parallel per-hero lists (name, sprite, quality, level, star, current and max exp, stage)
 * for every unlocked hero and passes them to Unity. With no unlocked heroes, it shows a notice and
 * sends an empty name list instead.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.InitData;
using GameLogic.Framework;

namespace GameLogic.Item
{
    class CSShowAddExpHeroList
    {
        public static void ShowAddExpHeroList()
        {
            string sHeroOwned = CSInitHeroData.GetAllUnlockedHeroName();
            
            string[] m_sHeroName = sHeroOwned.Split(',');

            List<string> lstHeroName   = new List<string>();
            List<string> lstSpriteName = new List<string>();
            List<string> lstQualityName = new List<string>();
            List<int>    lstHeroLevel  = new List<int>();
            List<int>    lstStarLevel = new List<int>();
            List<int> heroStageList = new List<int>();
            List<float> lstCurHeroExp = new List<float>();
            List<float> lstMaxHeroExp = new List<float>();

            // The check uses the raw string because "".Split(',') yields one empty element.
            // Without this check, the loop would look that element up as a hero name.
            if (sHeroOwned.Length == 0)         // 未解锁英雄
            {
                GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("暂无解锁英雄", UnityEngine.Vector3.zero, false, 1);
                CSDll2Unity.ShowHeroListCurState(lstHeroName);
                return;
            }

            for (int i = 0; i < m_sHeroName.Length; i++)
            {
                CSHeroData heroData = CSHeroData.GetHeroData(m_sHeroName[i]);
                CSCardSpriteCfg cardSpriteCfg = CSCardSpriteCfg.GetData(m_sHeroName[i]);
                // Quality comes from the stage config entry for the hero's current stage.
                string quality = CSStageCfg.GetData(heroData.f_uHeroStage).f_sOutBattleQuality;

                // All eight lists are appended together, so index i in each list describes the
                // same hero; "A,B" gives two entries in each.
                lstHeroName.Add(m_sHeroName[i]);
                lstSpriteName.Add(cardSpriteCfg.f_sDeathSprite);
                lstQualityName.Add(quality);
                lstHeroLevel.Add(heroData.f_uCurHeroLevel);
                lstStarLevel.Add(heroData.f_uStarLevel);
                lstCurHeroExp.Add(heroData.f_uCurHeroLevelExp);
                lstMaxHeroExp.Add(heroData.f_uMaxHeroLevelExp);
                heroStageList.Add(heroData.f_uHeroStage);

            }
            // The name list is sent on both paths; in the early return above it is empty.
            CSDll2Unity.ShowHeroListCurState(lstHeroName);
            CSDll2Unity.ShowAddExpHeroList(lstHeroName, lstSpriteName,lstQualityName,lstHeroLevel,lstStarLevel,lstCurHeroExp,lstMaxHeroExp,heroStageList);
        }
    }
}
