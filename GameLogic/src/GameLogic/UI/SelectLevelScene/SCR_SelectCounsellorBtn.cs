/*
 * Toggles between the hero views and a counsellor list window on each click, and fills that list
 * the first time it opens. The list holds one entry for each owned counsellor whose UFriendlyIndex
 * is 10. Each entry is a pooled "CounsellorSelect" object that gets its sprite from
 * CSCardSpriteCfg and its name on SCR_CounsellorProperty, and is placed under the grid.
 * m_bIsShowCounsellorWind records which view is showing. m_bIsInitCounsellorList makes sure the
 * list is built at most once for each instance of this component.
 */
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Item.Counsellor;
using GameLogic.UI.Counsellor;
using UnityEngine;

namespace GameLogic.UI.SelectLevelScene 
{ 
    class SCR_SelectCounsellorBtn : MonoBehaviour // 选择智囊按钮
    {
        public GameObject _unlockHeroWind;     // 解锁英雄窗口
        public GameObject _counsellorWind;     // 智囊列表窗口
        public UIGrid     _counsellorGrid;     // 智囊列表
        public GameObject _chooseHeroGrid;     // 选择的5个英雄列表

        private bool m_bIsShowCounsellorWind;   // 是否显示选择智囊窗口
        private bool m_bIsInitCounsellorList;   // 是否初始化智囊列表

        /// <summary>
        /// Only the flag decides which branch runs, so it must stay in step with the windows'
        /// active states. If something else hides the windows, the next click takes the wrong
        /// branch.
        /// </summary>
        void OnClick()
        {
            if (false == m_bIsShowCounsellorWind)
            {
                _unlockHeroWind.SetActive(false);
                _chooseHeroGrid.SetActive(false);
                _counsellorWind.SetActive(true);
                m_bIsShowCounsellorWind = true;

                // 仅本次游戏启动后，第一次加载智囊列表
                if (false == m_bIsInitCounsellorList)
                {
                    // Entries are added without clearing the grid first, so building only once
                    // keeps repeated opens from duplicating every counsellor.
                    InitOwneredCounsellorList();
                    m_bIsInitCounsellorList = true;
                }
            }
            else
            {
                m_bIsShowCounsellorWind = false;
                _unlockHeroWind.SetActive(true);
                _chooseHeroGrid.SetActive(true);
                _counsellorWind.SetActive(false);
            }
        }

        // 初始化已拥有的智囊列表
        void InitOwneredCounsellorList()
        {
            foreach(CSCounsellor counsellorItem  in CSCounsellor.OwneredCounsellorList.Values)
            {
                // Counsellors whose UFriendlyIndex is anything other than exactly 10 get no entry.
                if (counsellorItem.UFriendlyIndex == 10)
                {
                    GameObject objCounsellorSelect = CSPrefabMgr.CreateGameObject("CounsellorSelect");
                    CSCardSpriteCfg cfgSprite = CSCardSpriteCfg.GetData(counsellorItem.SNikeName);
                    objCounsellorSelect.GetComponent<UISprite>().spriteName = cfgSprite.f_sSelectSprite;
                    objCounsellorSelect.GetComponent<SCR_CounsellorProperty>().SNikeName = counsellorItem.SNikeName;
                    // Assigning transform.parent keeps the world scale, so the local scale is
                    // reset to 1 afterwards to match the grid.
                    objCounsellorSelect.transform.parent = _counsellorGrid.gameObject.transform;
                    objCounsellorSelect.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            // Lays out the children added above in one pass once the loop is done.
            _counsellorGrid.repositionNow = true;
            _counsellorGrid.Reposition();
        }        
    }
}
