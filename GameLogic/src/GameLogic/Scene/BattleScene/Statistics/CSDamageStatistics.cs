/*
 * Collects per-hero damage in static lists during a battle and turns it into a ranked display.
 * SetDamageStatistics sums the total and orders ms_HeroNameList by descending damage into
 * ms_HeroNameListNext, then appends heroes from the player's SCR_ArmsBtnMgr list that have no
 * recorded damage. ShowDamageStatistics then builds one grid row per entry and clears the
 * collected data, so it must follow SetDamageStatistics.
 */
using System.Collections.Generic;
using GameLogic.InitData;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Statistics
{
    class CSDamageStatistics
    {
        public static List<string> ms_HeroNameList { get; set; }
        public static Dictionary<string, float> ms_dicHeroDamage { get; set; }
        public static bool ms_CheckBeginStatistic { get; set; }
        public static List<string> ms_HeroNameListNext { get; set; }
        public static float ms_fAllDamage { get; set; }

        static CSDamageStatistics()
        { 
            ms_HeroNameListNext = new List<string>();
            ms_HeroNameList = new List<string>();
            ms_dicHeroDamage = new Dictionary<string, float>();
            ms_CheckBeginStatistic = false;
            ms_fAllDamage = 0.0f;
        }

        #region 将数据进行排序
        /// <summary>
        /// 将数据进行排序
        /// </summary>
        public static void SetDamageStatistics()
        {
            ms_HeroNameListNext.Clear();
            ms_fAllDamage = 0.0f;

            Dictionary<int, string> HeroNameList = new Dictionary<int, string>();

            int index = 0;
            // Every name in ms_HeroNameList must be a key in ms_dicHeroDamage, or the lookup
            // throws KeyNotFoundException.
            for (int i = 0; i < ms_HeroNameList.Count; i++)
            {
                // index counts the names with lower damage plus the equal-damage names earlier in
                // the list. This gives each entry a distinct rank from 0 to n-1, so the dictionary
                // Add never collides. For A=10, B=30, C=10: A gets 0, C gets 1, B gets 2.
                index = 0;
                ms_fAllDamage += ms_dicHeroDamage[ms_HeroNameList[i]];
                for (int j = 0; j < ms_HeroNameList.Count; j++)
                {
                    if (ms_dicHeroDamage[ms_HeroNameList[j]] < ms_dicHeroDamage[ms_HeroNameList[i]]
                        || (j < i && ms_dicHeroDamage[ms_HeroNameList[j]] == ms_dicHeroDamage[ms_HeroNameList[i]]))
                        index++;
                }
                HeroNameList.Add(index, ms_HeroNameList[i]);
            }

            // Reading ranks from the highest down yields descending damage, with later list
            // entries first among ties; the example above gives B, C, A.
            for (int i = HeroNameList.Count - 1; i >= 0; i--)
            {
                ms_HeroNameListNext.Add(HeroNameList[i]);
            }

            if (SCR_ArmsBtnMgr.InstancePlayer != null)
            {
                for (int i = 0; i < SCR_ArmsBtnMgr.InstancePlayer.f_ListBuildArmsHero.Count; i++)
                {
                    if (!ms_HeroNameListNext.Contains(SCR_ArmsBtnMgr.InstancePlayer.f_ListBuildArmsHero[i]))
                        ms_HeroNameListNext.Add(SCR_ArmsBtnMgr.InstancePlayer.f_ListBuildArmsHero[i]);
                }
            }

        }
        #endregion

        #region 显示出伤害排序
        /// <summary>
        /// 显示出伤害排序
        /// </summary>
        public static void ShowDamageStatistics(UIGrid _goDamageBgGrid)
        {
            int Length = ms_HeroNameListNext.Count;

            // At least five rows are always built, and rows past the ranked names are shown empty.
            int len = Length > 5 ? Length : 5;

            for (int i = 0; i < len; i++)
            {
                GameObject DamageStatistic = Common.CSPrefabMgr.CreateGameObject("DamageStatistic");
                DamageStatistic.transform.parent = _goDamageBgGrid.transform;
                DamageStatistic.transform.localScale = Vector3.one;
                DamageStatistic.transform.localPosition = Vector3.zero;
                SCR_GameDamageStatistics GameDamageStatistics = DamageStatistic.GetComponent<SCR_GameDamageStatistics>();
                if (i < Length)
                    GameDamageStatistics.SetDamageStatistics(ms_HeroNameListNext[i]);
                else
                    GameDamageStatistics.SetEmptyDamageStatistics();
            }
            _goDamageBgGrid.repositionNow = true;

            // ms_HeroNameListNext and ms_fAllDamage are left as they are here; only the next
            // SetDamageStatistics resets them.
            if (SCR_ArmsBtnMgr.InstancePlayer != null)
                SCR_ArmsBtnMgr.InstancePlayer.f_ListBuildArmsHero.Clear();
            ms_HeroNameList.Clear();
            ms_dicHeroDamage.Clear();
            ms_CheckBeginStatistic = false;

        }
        #endregion
    }
}
