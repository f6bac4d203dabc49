/*
 * Collects chapter reward items between ReturnChapterAwardBegin, which clears the static table,
 * and RetChapterAward, which reads it.
 */
using System.Collections.Generic;
using GameEngine;
using GameEngine.Threading;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.AI;
using GameLogic.Fight.Magic;
using GameEngine.TimeMgr;
using GameEngine.Tick;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character.AttackRule;


namespace GameLogic.Fb
{
    public class CSChapterAward
    {
        /// <summary>
        /// Keyed by item name. A repeated name replaces the earlier count rather than adding to it,
        /// and the item type argument is not stored.
        /// </summary>
        static Dictionary<string, int> ms_dictItemAward = new Dictionary<string, int>();
        public static void ReturnChapterAwardBegin()
        {
            ms_dictItemAward.Clear();
        }

        public static void ReturnChapterAward(int uItemType, string sItemName, int uItemCount)
        {
            ms_dictItemAward[sItemName] = uItemCount;
        }

        public static void ReturnChapterAwardEnd(bool bSuc)
        {

        }

        /// <summary>
        /// Returns null when no item was reported since the last Begin. Otherwise it returns the
        /// live table, which the next Begin clears.
        /// </summary>
        public static Dictionary<string, int> RetChapterAward()
        {
            if (ms_dictItemAward.Count == 0)
            {
                return null;
            }
            return ms_dictItemAward;
        }
    }
}
