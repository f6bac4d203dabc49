using UnityEngine;

namespace GameEngine.Pool
{
    /// <summary>
    /// Called by CSPoolManager.DespawnAfterSeconds with the object it has just despawned.
    /// </summary>
    public delegate void DespawnCallBackDelegate(GameObject go);
}
