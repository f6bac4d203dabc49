/*
 * Shows how the centred counsellor is unlocked. When the centred card's nickname differs from the
 * last one seen, it writes that counsellor's configured SUnlockPos text into the first UILabel
 * under this object.
 */
using GameLogic.Config;
using UnityEngine;

namespace GameLogic.UI.Counsellor
{
    class SCR_ShowCurrentCounsellorUnlockInfo : MonoBehaviour
    {
        public SCR_3DChange scr_3dchange;
        private string currentNikeName = "";

        void Update()
        {
            string currentNikeName = scr_3dchange._lstObj[scr_3dchange.UCenterIndex].GetComponent<SCR_CounsellorProperty>().SNikeName;
            if (currentNikeName != this.currentNikeName)
            {
                this.currentNikeName = currentNikeName;
                ShowUnlockInfo(currentNikeName);
            }
        }

        private void ShowUnlockInfo(string currentCounsellerNikeName)
        {
            CSCounsellorCfg config = CSCounsellorCfg.GetData(currentCounsellerNikeName);
            string temp = config.SUnlockPos;
            gameObject.GetComponentInChildren<UILabel>().text = temp;
        }
    }
}
