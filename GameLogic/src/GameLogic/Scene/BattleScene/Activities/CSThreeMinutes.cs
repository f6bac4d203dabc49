/*
 * Reads two config entries, one for floor units and one for air units, into static arrays when the
 * class is first used. ParabolicRecruitSoldiers then recruits one random unit from them on each
 * call. The value "空" marks a side as empty, and _sHeroNames collects the names listed on both
 * sides.
 */
using GameLogic.Config;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Activities
{
    class CSThreeMinutes
    {
        public static string[] _FloorHero;
        public static string[] _AirHero;
        public static List<string> _sHeroNames = new List<string>();

        static CSThreeMinutes()
        {
            _sHeroNames = new List<string>();
            string floor_hero = CSBattleStrValueCfg.GetData("限时杀敌陆军").Value;
            string air_hero = CSBattleStrValueCfg.GetData("限时杀敌空军").Value;
            // A value with a comma is split through StrToArr, and its entries are added to
            // _sHeroNames without the "空" check. A single value becomes a one-element array and is
            // added only when it is not "空".
            if (floor_hero.Contains(","))
            {
                _FloorHero = CSBattleMgr.f_instance.StrToArr(CSBattleStrValueCfg.GetData("限时杀敌陆军").Value);
                for (int i = 0; i < _FloorHero.Length; i++)
                {
                    _sHeroNames.Add(_FloorHero[i]);
                }
            }
            else
            {
                _FloorHero = new string[1];
                _FloorHero[0] = floor_hero;
                if (_FloorHero[0] != "空")
                {
                    _sHeroNames.Add(_FloorHero[0]);
                }
            }
            if (air_hero.Contains(","))
            {
                _AirHero = CSBattleMgr.f_instance.StrToArr(CSBattleStrValueCfg.GetData("限时杀敌空军").Value);
                for (int i = 0; i < _AirHero.Length; i++)
                {
                    _sHeroNames.Add(_AirHero[i]);
                }
            }
            else
            {
                _AirHero = new string[1];
                _AirHero[0] = air_hero;
                if (_AirHero[0] != "空")
                {
                    _sHeroNames.Add(_AirHero[0]);
                }
            }
        }

        public static void ParabolicRecruitSoldiers()
        {
            // When both sides are "空", nothing is recruited.
            if (_AirHero[0] == "空" && _FloorHero[0] == "空")
            {
                return;
            }
            string[] Soldier;
            if (_AirHero[0] == "空")
            {
                Soldier = _FloorHero;
            }
            else if (_FloorHero[0] == "空")
            {
                Soldier = _AirHero;
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so this gives 1 or 2
                // with equal chance. In the same way, the index below covers every entry of the
                // chosen array.
                int uNum = Random.Range(1, 3);
                if (uNum == 1)
                {
                    Soldier = _FloorHero;
                }
                else
                {
                    Soldier = _AirHero;
                }
            }
            int uIndex = Random.Range(0, Soldier.Length);
            // The chosen unit lands 7 units above the enemy fort.
            CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP(Soldier[uIndex], CSBattleMgr.f_instance.f_vec3EnemyFortPos + Vector3.up * 7f);
        }
    }
}
