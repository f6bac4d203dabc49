/*
 * Applies the 1-vs-7 mode's full-merit bonus. Each fighting hero in a comma-separated name list
 * whose merit in CSOneVSSeven is 10 or more gets the configured HP and attack bonuses added to its
 * player property data. The class is a singleton created lazily by f_instace.
 */
using GameLogic.Config;
using GameLogic.ConcretEntity.Character.Property;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene.OneVSSeven;
using System;
using System.Linq;

namespace GameLogic.Scene.selectLevelScene
{
    class CSOneVSSevenFeatData
    {
        private CSOneVSSevenFeatData() { }
        private static CSOneVSSevenFeatData ms_instance;
        public static CSOneVSSevenFeatData f_instace
        {
            get 
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSOneVSSevenFeatData();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// A name without commas is treated as a one-element list. The inner loop checks every slot
        /// of ms_sHero and reads ms_uHeroFeat at the same index, so the two lists must stay
        /// aligned, and a hero that fills more than one qualifying slot gets the bonus once per
        /// slot.
        /// </summary>
        public void SetOneVSSevenFeatData(string sFightHeroName)
        {
            string[] heroData;
            if (!sFightHeroName.Contains(","))
            {
                heroData = new string[1];
                heroData[0] = sFightHeroName;
            }
            else
            {
                heroData = sFightHeroName.Split(',');
            }

            InitHeroProperty(heroData);

            int count = heroData.Length;
            for (int i = 0; i < count; ++i)
            {
                if (CSOneVSSeven.ms_sHero.Contains(heroData[i]))
                {
                    int countHero = CSOneVSSeven.ms_sHero.Count;
                    for (int j = 0; j < countHero; ++j)
                    {
                        if (CSOneVSSeven.ms_sHero[j] == heroData[i] && CSOneVSSeven.ms_uHeroFeat[j] >= 10)
                        {
                            CSHeroProperyData data = CSHeroProperyData.GetData(heroData[i], true);
                            int fHpAdd = CSActivitiesValueCfg.GetData("满功勋增加生命").f_uNum;
                            int fAtkAdd = CSActivitiesValueCfg.GetData("满功勋增加攻击").f_uNum;
                            data.UpdateOneVSSevenFeatProperty(EProperty.eP_MaxHp, fHpAdd);
                            data.UpdateOneVSSevenFeatProperty(EProperty.eP_ATK, fAtkAdd);
                        }
                    }
                }
            }
        }

        private void InitHeroProperty(string[] sFightHeroName)
        {
        }
    }
}
