using UnityEngine;

namespace GameLogic.Common.Icon
{
    /// <summary>
    /// Makes and fills the shared item icon (prefab "CommonBaseItem" with SCR_CommonBaseItem).
    /// </summary>
    class CSCommonBaseItem
    {
        private static CSCommonBaseItem ms_instance;

        public static CSCommonBaseItem f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSCommonBaseItem();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// Creates the icon under the parent at the given scale.
        /// </summary>
        public GameObject CreateCommonBaseItem(Transform transParent, float fScale)
        {
            GameObject go = CSPrefabMgr.CreateGameObject("CommonBaseItem");
            go.transform.parent = transParent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one * fScale;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Fills an icon made by CreateCommonBaseItem; the arguments are those of
        /// SCR_CommonBaseItem.Init.
        /// </summary>
        public void InitCommonBaseItem(GameObject go, string sItemName, bool bIsNeedShowTips = false, bool bIsColorIcon = true,
            float fQualityAlpha = 1.0f, float fItemAlpha = 1.0f, int uDepthGears = 1, bool bIsAddDragComponent = false)
        {
            SCR_CommonBaseItem scrItem = go.GetComponent<SCR_CommonBaseItem>();
            scrItem.Init(sItemName, bIsNeedShowTips, bIsColorIcon, fQualityAlpha, fItemAlpha, uDepthGears, bIsAddDragComponent);
        }
    }
}
