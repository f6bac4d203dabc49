/*
 * Runs a demonstration battle from config. BattleShow spawns one configured group per call and
 * cycles through the show names. A registered tick keeps each side topped up to a configured
 * minimum with random heroes, while the static list and counters track spawned characters.
 * ClearBattleShow kills the current characters and starts the next group. StopBattleShowCheck
 * unregisters the tick, kills everything and closes the show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;
using GameEngine.Tick;
using GameLogic.Scene.BattleScene;
using GameLogic.ConcretEntity.Character;

namespace GameLogic.Scene
{
    class CSBattleShowMgr
    {
        public static List<string> _lstBattleShowName = new List<string>();
        public static List<CSCharacter> _lstCharacter = new List<CSCharacter>();
        public static bool bCloseBattleShow = false;
        private static CSTick _Tick = null;
        /// <summary>
        /// Index into _lstBattleShowName of the group that the next BattleShow call spawns.
        /// </summary>
        private static int uBattleShowIndex = 0;
        private static int uPlayerNum = 0;
        private static int uEnemyNum = 0;
        private static int uMinSoldierNum = 0;     //要展示的最小士兵数量
        /// <summary>
        /// CheckHeroNum draws from these names at random; while the array is null or empty, no
        /// top-up happens.
        /// </summary>
        public static string[] _HeroNames;

        public static List<string> f_lstBattleShowName
        {
            get
            {
                CSBattleShowCfg.Init();
                return _lstBattleShowName;
            }
        }

        public static void BattleShow()
        {
            if (bCloseBattleShow)
            {
                return;
            }
            uMinSoldierNum = CSBattleValueCfg.GetData("展示补兵底线").f_uNum;
            int m_Switch = CSBattleValueCfg.GetData("是否开启战斗演示").f_uNum;
            // The tick is registered only once. Later calls skip it while _Tick is set, and
            // StopBattleShowCheck clears it.
            if (m_Switch == 1 && _Tick == null)
            {
                _Tick = CSBattleMgr.f_instance.RegisterTick(CheckHeroNum, 500);
            }

            if (_lstBattleShowName.Count == 0)
            {
                CSBattleShowCfg.Init();
            }

            // Checked again after Init, so an empty config ends the call before anything spawns.
            if (_lstBattleShowName.Count == 0)
            {
                return;
            }

            GameLogic.Framework.CSDll2Unity.SetBlackShow(false);
           
            List<CSBattleShowCfg> lst = CSBattleShowCfg.GetBattleShowData(_lstBattleShowName[uBattleShowIndex]);
            for (int i = 0; i < lst.Count; i++)
            {
                // One soldier is spawned per config row, at that row's position and side, and the
                // first returned character is tracked.
                List<GameLogic.ConcretEntity.Character.CSCharacter> character = CSBattleMgr.f_instance.RecruitSoldiers(lst[i].f_sSoldierName, 1, lst[i].f_vecSoldierPos, lst[i].f_bIsPlayer, false, false, false, false, 0, 1, true, false, false);
                AddCharacter(character[0]);
            }

            // Every tracked character gets its target reset, not only the new ones.
            for (int i = 0; i < _lstCharacter.Count;i++ )
            {
                _lstCharacter[i].ResetTarget();
            }

            uBattleShowIndex++;
            // Wraps the rotation: with three show names, the index goes 0, 1, 2, 0.
            if (uBattleShowIndex == _lstBattleShowName.Count)
            {
                uBattleShowIndex = 0;
            }
        }

        public static void CheckHeroNum()
        {
            if (_HeroNames == null || _HeroNames.Length == 0)
            {
                return; 
            }
            // Each tick adds at most one character per side. A side at 0 with a minimum of 3 needs
            // three ticks to refill.
            if (uPlayerNum < uMinSoldierNum)
            {
                // Range with int bounds excludes the upper bound, so num is always a valid index.
                int  num = UnityEngine.Random.Range(0, _HeroNames.Length);

                List<GameLogic.ConcretEntity.Character.CSCharacter> character = CSBattleMgr.f_instance.RecruitSoldiers(_HeroNames[num], 1, CSBattleMgr.f_instance.f_vec3PlayerFortPos, true, false, false, false, false, 0, 1, true, false, false);
                AddCharacter(character[0]);
            }

            if (uEnemyNum < uMinSoldierNum)
            {
                int num = UnityEngine.Random.Range(0, _HeroNames.Length);
                List<GameLogic.ConcretEntity.Character.CSCharacter> character = CSBattleMgr.f_instance.RecruitSoldiers(_HeroNames[num], 1, CSBattleMgr.f_instance.f_vec3EnemyFortPos, false, false, false, false, false, 0, 1, true, false, false);
                AddCharacter(character[0]);
            }
        }

        public static void ClearBattleShow()
        {
            for (int i = 0; i < _lstCharacter.Count; i++)
            {
                if (!_lstCharacter[i].f_bIsDie)
                {
                    _lstCharacter[i].f_bIsImmediately = true;
                    // Only living characters are killed, and the immediate flag is set before each
                    // Death call.
                    _lstCharacter[i].Death(Vector3.zero, Vector3.zero, true, true, true);
                }
            }
            _lstCharacter.Clear();
            uPlayerNum = 0;
            uEnemyNum = 0;
            // Starts the next group in the rotation. After StopBattleShowCheck, this call returns
            // at once.
            BattleShow();
        }

        public static  void AddCharacter(CSCharacter character)
        {
            _lstCharacter.Add(character);
            if (character.f_bIsPlayer)
            {
                uPlayerNum++;
            }
            else
            {
                uEnemyNum++;
            }
        }

		public static void StopBattleShowCheck()
		{
			CSBattleMgr.f_instance.UnRegisterTick(_Tick);
			_Tick = null;
			for (int i = 0; i < _lstCharacter.Count; i++)
			{
				if (!_lstCharacter[i].f_bIsDie)
				{
					_lstCharacter[i].f_bIsImmediately = true;
					_lstCharacter[i].Death(Vector3.zero, Vector3.zero, true, true, true);
				}
			}
			_lstCharacter.Clear();
			uPlayerNum = 0;
			uEnemyNum = 0;
			// Nothing in this class sets the flag back to false, so later BattleShow calls return
			// immediately.
			bCloseBattleShow = true;
		}

        public static void RemoveCharacter(bool bIsPlayer)
        {
            if (bIsPlayer)
            {
                // Only the counts change; the character stays in _lstCharacter until the clear or
                // stop method empties it.
                uPlayerNum--;
            }
            else
            {
                uEnemyNum--;
            }
        }
    }
}
