using UnityEngine;

namespace GameEngine.Pool
{
    /// <summary>
    /// Pool of soldier models, without a limit. Each new instance gets the SCR_Character view that
    /// CSPrefabMgr.CreateCharacter reads the character from.
    /// </summary>
    public class CSCharacterPrefabPool : CSPrefabPool
    {
        public CSCharacterPrefabPool(GameObject goPrefab, string sName, int uPreAlloc)
            : base(goPrefab, sName, 0, uPreAlloc, "")
        {
        }

        protected override GameObject CreateInstance()
        {
            GameObject go = base.CreateInstance();
            if (go.GetComponent<SCR_Character>() == null)
            {
                go.AddComponent<SCR_Character>();
            }
            return go;
        }
    }
}
