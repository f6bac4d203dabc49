using UnityEngine;

namespace GameEngine.Pool
{
    /// <summary>
    /// Pool of sound objects (a prefab with an AudioSource); deactivating a despawned one stops
    /// its sound.
    /// </summary>
    public class CSAudioPool : CSPrefabPool
    {
        public CSAudioPool(GameObject goPrefab, string sName, int iLimit, int uPreAlloc)
            : base(goPrefab, sName, iLimit, uPreAlloc, "")
        {
        }
    }
}
