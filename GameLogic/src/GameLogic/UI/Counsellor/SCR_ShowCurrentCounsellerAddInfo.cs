/*
 * Shows the centred counsellor's attack bonuses. Each frame it reads the centred card's nickname
 * and, only when that changes, fills one addInfoTitles label per bonus from CSCounsellorCfg.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene;
using GameLogic.Config;
using GameLogic.InitData;

namespace GameLogic.UI.Counsellor
{
    class SCR_ShowCurrentCounsellerAddInfo : MonoBehaviour
    {
        public SCR_3DChange scr_3dchange;
        private string currentNikeName = "";
        public GameObject[] addInfoTitles;

        void Update()
        {
            string currentNikeName = scr_3dchange._lstObj[scr_3dchange.UCenterIndex].GetComponent<SCR_CounsellorProperty>().SNikeName;
            if (currentNikeName != this.currentNikeName)
            {
                ShowAddInfo(currentNikeName);
                this.currentNikeName= currentNikeName;
            }
        }

        private void ShowAddInfo(string currentCounsellerNikeName)
        {
            CSCounsellorCfg config = CSCounsellorCfg.GetData(currentCounsellerNikeName);
            string temp = "";
            // addInfoTitles needs at least addInfoNum entries; labels past addInfoNum keep
            // whatever text they had before.
            for(int i = 0; i < config.addInfoNum; i++)
            {
                string sAtkTalentName, sSkillAtkType;
                float fSkillAtkRate;
                config.GetASkillAddInfo(i, out sAtkTalentName, out sSkillAtkType, out fSkillAtkRate);
                temp = sAtkTalentName + sSkillAtkType;
                // The sign is written by hand and the magnitude taken with Abs: a rate of 0.15
                // gives "+15%" and -0.2 gives "-20%".
                if(fSkillAtkRate > 0) temp = temp + "+" + Mathf.Abs(fSkillAtkRate) * 100 + "%";
                else temp = temp + "-" + Mathf.Abs(fSkillAtkRate) * 100 + "%";
                addInfoTitles[i].GetComponent<UILabel>().text = temp;
            }
        }
    }
}
