/*
 * Lazily created singleton that pre-spawns pooled objects. For each prefab name and count in the
 * prefab manager's table, it calls the pool's InitSpawn.
 */
using System.Collections.Generic;
using GameEngine.Pool;
using GameLogic.Common;

namespace GameLogic.Scene
{
    class CSInitPrefabs
    {
        private static CSInitPrefabs ms_instance;
        public static CSInitPrefabs f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSInitPrefabs();
                }
                return ms_instance;
            }
        }

        public void InitPrefabs()
        {
            Dictionary<string, int> lstInitPrefabsCount = CSPrefabMgr.f_instance.f_dicInitPrefabsCount;
            // Each entry's name and count go straight to InitSpawn; an empty table spawns nothing.
            foreach (var Item in lstInitPrefabsCount)
            {
               
                CSPoolManager.f_instance.InitSpawn(Item.Key, Item.Value);
            }
        }
    }
}
