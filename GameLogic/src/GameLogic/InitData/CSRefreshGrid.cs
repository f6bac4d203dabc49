/*
 * Keeps item GameObjects keyed by index under one hidden parent object. AddItemGoObj registers
 * them and GetAllgoObj looks them up. RemoveParent parks and renames them all, and ClearData drops
 * the parent and the map.
 */
using System.Collections.Generic;
using GameLogic.Common.Icon;
using GameLogic.Config;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameLogic.InitData
{
    internal class CSRefreshGrid
    {
        public static GameObject _Parent = null;

        public static Dictionary<int, GameObject> dicItemGoObj = new Dictionary<int, GameObject>();

        public static Dictionary<int, GameObject> f_dictItemGoObj { get { return dicItemGoObj; } }

        static CSRefreshGrid()
        {
            CreateParent();
        }

        /// <summary>
        /// Rebuilds the parent if ClearData set it to null. The parent starts inactive, so objects
        /// placed under it are hidden.
        /// </summary>
        private static void CreateParent()
        {
            if (_Parent == null)
            {
                _Parent = new GameObject();
                _Parent.name = "CardParent";
                _Parent.SetActive(false);
            }
        }

        public static void AddItemGoObj(int uIndex, GameObject goObj)
        {
            CreateParent();
            goObj.transform.parent = _Parent.transform;
            goObj.transform.localScale = Vector3.one;

            float fItemScle = CSBaseScaleValueCfg.GetData("背包物品").f_fItemScale;
            var parent = goObj.transform.FindChild("CommonBaseItemParent");
            CSCommonBaseItem.f_instance.CreateCommonBaseItem(parent, fItemScle);
            // Only the first object for an index is stored. A later one is still reparented and
            // given a base item, but it is not kept in the map.
            if (!dicItemGoObj.ContainsKey(uIndex))
            {
                dicItemGoObj.Add(uIndex, goObj);
            }
        }

        public static GameObject GetAllgoObj(int uIndex)
        {
            if (dicItemGoObj.ContainsKey(uIndex))
            {
                return dicItemGoObj[uIndex];
            }
            // Unknown indexes give null rather than throwing.
            return null;
        }

        public static void RemoveParent()
        {
            CreateParent();

            int uIndex = 0;
            foreach (var Item in dicItemGoObj)
            {
                int nKey = Item.Key;
                if (dicItemGoObj[nKey] != null)
                {
                    dicItemGoObj[nKey].transform.parent = _Parent.transform;
                    dicItemGoObj[nKey].SetActive(false);
                    ///先将物品移出去，做打乱处理，为了之后直接设置位置及数据
                    dicItemGoObj[nKey].name = (uIndex + nKey) + "all";
                }
                // The counter advances for null entries too, so the name reflects position. The
                // third entry (counter 2) with key 5 becomes "7all".
                uIndex++;
            }

            uIndex = 0;
        }

        public static void ClearData()
        {
            // Only the reference is dropped; the next call that needs the parent creates a fresh
            // one.
            _Parent = null;
            if (dicItemGoObj != null)
            {
               dicItemGoObj.Clear();
            }
        }
    }
}
