/*
 * Drives the counsellor browsing panel by watching which card sits at the centre of the
 * SCR_3DChange carousel and redrawing that card, the info panels and the fight button whenever the
 * centre changes. Awake asks the server for fight times and records the owned-counsellor count.
 * Start and Update show "owned/total", and Update rewrites that label only when the owned count
 * grows. On each centre change, the previous card goes back to its unselected sprite with both
 * child markers hidden. ControlCounsellorInfo then picks the locked, unlocking or obtained state
 * from the counsellor's friendly index.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Item.Counsellor;

namespace GameLogic.UI.Counsellor
{
    class SCR_CounsellorController : MonoBehaviour
    {
        
        public GameObject addInfo;
        public GameObject unlockInfo;
        public GameObject btnFightCounsellor;
        public SCR_3DChange scr_3dchange;
        /// <summary>
        /// Card last drawn as selected, kept so it can be reset to its unselected look once the
        /// centre moves on; null until the first Update sets it.
        /// </summary>
        private GameObject currentShowCounsellorCard;
        public GameObject showUnlockNum;
        public GameObject showImg;
        /// <summary>
        /// Owned count last written to showUnlockNum; Update rewrites the label only when the owned
        /// list grows past this value.
        /// </summary>
        private int currentUnlockNum = 0;

        public GameObject closeBtn;
        /// <summary>
        /// Nickname currently displayed; the empty string marks the first pass, when there is no
        /// previous card to reset.
        /// </summary>
        private string currentNikeName = "";

        void Awake()
        {
            // The remaining fight count is read later from CSCounsellor._uFightTimes when the
            // unlocking state decides whether the fight button is clickable.
            Rpc.CSGac2GasShellCall.GetCounsellorFightTimes("");
            //得到军师切磋次数
            currentUnlockNum = CSCounsellor.OwneredCounsellorList.Count;
            
        }

        void Start()
        {//显示解锁情况
            int currentNum = CSCounsellor.OwneredCounsellorList.Count;
            int totalNum = CSCounsellorCfg.DictNameData.Count;
            showUnlockNum.GetComponent<UILabel>().text = currentNum + "/" + totalNum;
        }

        void Update()
        {
            // Local that shadows the field; comparing the two detects that the carousel centre has
            // changed.
            string currentNikeName = scr_3dchange._lstObj[scr_3dchange.UCenterIndex].GetComponent<SCR_CounsellorProperty>().SNikeName;
            if(CSCounsellor.OwneredCounsellorList.Count > currentUnlockNum)
            {
                int currentNum = CSCounsellor.OwneredCounsellorList.Count;
                int totalNum = CSCounsellorCfg.DictNameData.Count;
                showUnlockNum.GetComponent<UILabel>().text = currentNum + "/" + totalNum;
                currentUnlockNum = CSCounsellor.OwneredCounsellorList.Count;
            }
            if (currentNikeName != this.currentNikeName)
            {
                // First pass: only the new card is drawn, because currentShowCounsellorCard is
                // still null and cannot be reset.
                if (this.currentNikeName == "")
                {
                    this.currentNikeName = currentNikeName;
                    int friendlyIndex = 0;
                    // Counsellors not owned keep friendly index 0, which ControlCounsellorInfo
                    // maps to the locked state.
                    if (CSCounsellor.OwneredCounsellorList.ContainsKey(this.currentNikeName))
                    {
                        CSCounsellor counsellor = CSCounsellor.OwneredCounsellorList[this.currentNikeName];
                        friendlyIndex = counsellor.UFriendlyIndex;
                    }
                    // The state methods look sprites up by this.currentNikeName, so the field must
                    // already hold the new name, as assigned above.
                    ControlCounsellorInfo(friendlyIndex);
                    currentShowCounsellorCard =  scr_3dchange._lstObj[scr_3dchange.UCenterIndex];
                    CSCardSpriteCfg firstCfg = CSCardSpriteCfg.GetData(this.currentNikeName);
                    showImg.GetComponent<UISprite>().spriteName = firstCfg.f_sSelectSprite;
                    return;
                }


                int index = 0;
                if (CSCounsellor.OwneredCounsellorList.ContainsKey(currentNikeName))
                {
                    
                    CSCounsellor counsellor = CSCounsellor.OwneredCounsellorList[currentNikeName];
                    index = counsellor.UFriendlyIndex;
                }
                // Hides the old card's children: child 0 is the friendly progress label and child
                // 1 the obtained marker, per the state methods below.
                currentShowCounsellorCard.transform.GetChild(0).gameObject.SetActive(false);
                currentShowCounsellorCard.transform.GetChild(1).gameObject.SetActive(false);
                // Still the previous name at this point, so the old card gets its own unselected
                // sprite.
                CSCardSpriteCfg temp = CSCardSpriteCfg.GetData(this.currentNikeName);
                currentShowCounsellorCard.GetComponent<UISprite>().spriteName = temp.f_sSelectUnSprite;
                // Must be assigned before ControlCounsellorInfo, whose state methods read the
                // field rather than taking the name as an argument.
                this.currentNikeName = currentNikeName;
                currentShowCounsellorCard = scr_3dchange._lstObj[scr_3dchange.UCenterIndex];
                temp = CSCardSpriteCfg.GetData(this.currentNikeName);
                showImg.GetComponent<UISprite>().spriteName = temp.f_sSelectSprite;
                ControlCounsellorInfo(index);
            }
            
        }

        /// <summary>
        /// 根据军师friendly值显示对应状态
        /// </summary>
        private void ControlCounsellorInfo(int friendlyIndex)
        {
            // Example: 3 gives the unlocking state with "3/10", 10 gives the obtained state, and
            // 0, negatives or values above 10 fall through to locked.
            if (friendlyIndex > 0 && friendlyIndex < 10) UnlockCounsellorState(friendlyIndex);
            else if (friendlyIndex == 10) GetCounsellorState();
            else LockCounsellorState();
        }

        /// <summary>
        /// Locked state: unselected sprite, no child markers, unlock hints shown, and a visible
        /// fight button whose collider is disabled so it cannot be clicked.
        /// </summary>
        private void LockCounsellorState()
        {//未拥有该军师时的显示状态
            CSCardSpriteCfg temp = CSCardSpriteCfg.GetData(this.currentNikeName);
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].GetComponent<UISprite>().spriteName = temp.f_sSelectUnSprite;
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].transform.GetChild(0).gameObject.SetActive(false);
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].transform.GetChild(1).gameObject.SetActive(false);
            unlockInfo.SetActive(true);
            addInfo.SetActive(false);
            btnFightCounsellor.SetActive(true);
            btnFightCounsellor.GetComponent<UISprite>().spriteName = "通用按钮01_不可用";
            btnFightCounsellor.GetComponent<BoxCollider>().enabled = false;
            btnFightCounsellor.GetComponentInChildren<UILabel>().text = "未解锁";
        }

        /// <summary>
        /// Unlocking state: child 0 shows the progress as friendlyIndex/10, and bonus info replaces
        /// the unlock hints.
        /// </summary>
        private void UnlockCounsellorState(int friendlyIndex)
        {
            CSCardSpriteCfg temp = CSCardSpriteCfg.GetData(this.currentNikeName);
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].GetComponent<UISprite>().spriteName = temp.f_sSelectSprite;
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].transform.GetChild(0).gameObject.SetActive(true);
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].transform.GetChild(0).GetComponent<UILabel>().text = (friendlyIndex.ToString() + "/10");
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].transform.GetChild(1).gameObject.SetActive(false);
            
            //切磋按钮
            btnFightCounsellor.SetActive(true);
            btnFightCounsellor.GetComponent<UISprite>().spriteName = "通用按钮01_正常";

            // The button takes clicks only while remaining fight times are positive; at zero its
            // collider is off and its label changes.
            if (CSCounsellor._uFightTimes > 0)
            {
                btnFightCounsellor.GetComponent<BoxCollider>().enabled = true;
                btnFightCounsellor.GetComponentInChildren<UILabel>().text = "切磋";
            }
            else
            {
                btnFightCounsellor.GetComponent<BoxCollider>().enabled = false;
                btnFightCounsellor.GetComponentInChildren<UILabel>().text = "今日切磋次数已用完";
            }
            
            
            unlockInfo.SetActive(false);
            addInfo.SetActive(true);
        }

        /// <summary>
        /// Obtained state (index 10): the obtained marker is shown and the fight button is hidden
        /// entirely rather than disabled.
        /// </summary>
        private void GetCounsellorState()
        {
            CSCardSpriteCfg temp = CSCardSpriteCfg.GetData(this.currentNikeName);
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].GetComponent<UISprite>().spriteName = temp.f_sSelectSprite;
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].transform.GetChild(0).gameObject.SetActive(false);
            scr_3dchange._lstObj[scr_3dchange.UCenterIndex].transform.GetChild(1).gameObject.SetActive(true);
            unlockInfo.SetActive(false);
            btnFightCounsellor.SetActive(false);
            addInfo.SetActive(true);
        }
    }
}
