/*
 * Fills a PVP daily-award panel. It writes the current and best rank into two labels, then builds
 * one "PVPAwardItem" row under the grid for each rank threshold the config holds for the group.
 * Each row shows the group, the rank range that ends at that threshold, and the first award for
 * it. The close button only hides the panel.
 */
using UnityEngine;
using GameLogic.Config;
using System.Collections.Generic;


namespace GameLogic.UI.MainlineScene.PVP
{
    public class SCR_PVPAwardPanel : MonoBehaviour
    {
        
        public UILabel _HistoryTop;
        public UILabel _CurrentPos;
        public GameObject _btnClose;
        public GameObject _grid;

        void Start()
        {
            UIEventListener.Get(_btnClose).onClick = ClosePanel;
        }
        

        /// <summary>
        /// Inits the PVP award panel.
        /// </summary>
        public void InitPVPAwardPanel(string sGroup, int uCurPos = 1000, int uHistroyTop = 1000)
        {
            _HistoryTop.text = uHistroyTop.ToString();
            _CurrentPos.text = uCurPos.ToString();

            List<int> _lstAllPos = CSPVPDayAwardCfg.GetAllPos(sGroup);
            List<CSPVPDayAwardCfg> _lstData = null;
            // Holds the previous threshold, so each row covers the ranks from just after the
            // previous threshold up to the current one; it starts at 0 so the first row begins at
            // rank 1.
            int _curPos = 0;

            for (int i = 0; i < _lstAllPos.Count; i++)
            {
                GameObject _Item = GameLogic.Common.CSPrefabMgr.CreateGameObject("PVPAwardItem");
                _Item.transform.parent = _grid.transform;
                _Item.transform.localPosition = Vector3.zero;
                _Item.transform.localScale = Vector3.one;

                _lstData = CSPVPDayAwardCfg.GetLstData(sGroup, _lstAllPos[i]);

                // With thresholds 1, 3 and 10 this gives a single rank 1, then the range 2-3, then
                // the range 4-10. A single rank is shown whenever a threshold is exactly one above
                // the previous one.
                string _Pos = _lstAllPos[i] == _curPos + 1 ? "排名第" + _lstAllPos[i] : "排名第" + (_curPos + 1) + "-" + _lstAllPos[i];
                // Only the first config entry for the threshold is shown, as name*count; the text
                // is empty when the lookup returns null.
                string _Award = _lstData != null ? _lstData[0].f_sAwardName + "*" + _lstData[0].f_uAwardNum : "";

                // The prefab's first three children must be labels in this order: group, rank
                // text, award.
                _Item.transform.GetChild(0).GetComponent<UILabel>().text = sGroup;
                _Item.transform.GetChild(1).GetComponent<UILabel>().text = _Pos;
                _Item.transform.GetChild(2).GetComponent<UILabel>().text = _Award;

                _curPos = _lstAllPos[i];
            }
        }

        private void ClosePanel(GameObject go)
        {
            GameLogic.Framework.I_Unity2Dll.PlaySound("关闭界面");
            gameObject.SetActive(false);
        }
    }
}
