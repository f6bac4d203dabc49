using UnityEngine;

namespace GameLogic.Common.Icon
{
    /// <summary>
    /// Makes and fills the shared hero head icon (prefab "CommonBaseHero" with SCR_CommonBaseHero).
    /// </summary>
    class CSCommonBaseHero
    {
        private static CSCommonBaseHero ms_instance;

        public static CSCommonBaseHero f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSCommonBaseHero();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// Creates the head icon under the parent at the given scale.
        /// </summary>
        public GameObject CreateCommonBaseHero(Transform transParent, float fScale)
        {
            GameObject go = CSPrefabMgr.CreateGameObject("CommonBaseHero");
            go.transform.parent = transParent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one * fScale;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Fills an icon made by CreateCommonBaseHero; the arguments are those of
        /// SCR_CommonBaseHero.Init.
        /// </summary>
        public void InitCommonBaseHero(GameObject go, string sQuality, string sIcon, int uDepthGears = 1,
            bool bIsColorIcon = true, bool bChangeCurStage = false)
        {
            SCR_CommonBaseHero scrHero = go.GetComponent<SCR_CommonBaseHero>();
            scrHero.Init(sQuality, sIcon, uDepthGears, bIsColorIcon, bChangeCurStage);
        }
    }
}
