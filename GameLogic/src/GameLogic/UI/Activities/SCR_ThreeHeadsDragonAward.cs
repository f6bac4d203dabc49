/*
 * Builds the reward popup for the three-headed dragon fight and reveals its rewards one at a time.
 * InitAwardItem creates an AwardItem in the grid for each positive reward: money first, then
 * experience, then each entry of the static itemTypes and itemNums arrays. After building the
 * items it clears those arrays and starts a timed reveal. The OK button either closes the popup
 * and starts the countdown to the next wave, or leaves for the main-line scene once more than four
 * waves have passed.
 */
namespace GameLogic.UI.Activities
{
    using Config;
    using System.Collections.Generic;
    using UnityEngine;
    using GameLogic.Scene.BattleScene.Activities;

    class SCR_ThreeHeadsDragonAward : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake with no check, so it points to the most recently awakened popup.
        /// </summary>
        public static SCR_ThreeHeadsDragonAward _instance;
        public GameObject btn_OK;

        public UIGrid _grid;
        private List<GameObject> m_lstRewardItem;
        /// <summary>
        /// Position of the next reward to reveal. InitAwardItem resets it to zero and
        /// PlayNextAnimation advances it.
        /// </summary>
        private int m_uAwardIndex;

        void Awake()
        {
            _instance = this;
        }
        void Start()
        {
  
                UIEventListener.Get(btn_OK).onClick = OnClickBg;
        }

        public void InitAwardItem(string fbItemAwardId)
        {
            m_uAwardIndex = 0;
 
            m_lstRewardItem = new List<GameObject>();
            // Money and experience come from this entry. The item list comes from the static
            // arrays on the config class, not from the entry.
            CSFightThreeHeadsDragonAwardCfg cfg_HeadsDragon = CSFightThreeHeadsDragonAwardCfg.DictTextData[fbItemAwardId];
            // Centres the slots by shifting left half of (slot count − 1) cells. For example, with
            // 3 item types and a cellWidth of 100, the shift is (5 − 1) × 100 / 2 = 200. Slots
            // skipped for zero amounts still count here.
            _grid.transform.localPosition = Vector3.left * (CSFightThreeHeadsDragonAwardCfg.itemTypes.Length + 2 - 1) * _grid.cellWidth / 2;
            // Slot 0 is money, slot 1 is experience, and slot i ≥ 2 is item i − 2, so itemNums
            // must be at least as long as itemTypes. int.Parse throws on text that is not a
            // number.
            for (int i = 0; i < CSFightThreeHeadsDragonAwardCfg.itemTypes.Length + 2; i++)
            {
                if (i == 0)
                {
                    int iMoney = int.Parse(cfg_HeadsDragon.SMoney);//第一个为金钱
                    // Zero or negative amounts create no item, so m_lstRewardItem can hold fewer
                    // entries than there are slots.
                    if (iMoney > 0)
                    {
                        GameObject item = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardItem");
                        item.transform.parent = _grid.transform;
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        m_lstRewardItem.Add(item);
                        SCR_AwardItem awardItem = item.GetComponent<SCR_AwardItem>();
                        awardItem.Init("金钱", iMoney, false);
                    }

                }
                else if (i == 1)
                {
                    int iHeroExp = int.Parse(cfg_HeadsDragon.SEXP);//第二个为经验
                    if (iHeroExp > 0)
                    {
                        GameObject item = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardItem");
                        item.transform.parent = _grid.transform;
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        m_lstRewardItem.Add(item);
                        SCR_AwardItem awardItem = item.GetComponent<SCR_AwardItem>();
                        awardItem.Init("经验", iHeroExp, false);
                    }
                }
                else
                {
                    string itemType = CSFightThreeHeadsDragonAwardCfg.itemTypes[i - 2];
                    int itemNums = int.Parse(CSFightThreeHeadsDragonAwardCfg.itemNums[i - 2]);
                    if (itemNums > 0)
                    {
                        GameObject item = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardItem");
                        item.transform.parent = _grid.transform;
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        m_lstRewardItem.Add(item);
                        SCR_AwardItem awardItem = item.GetComponent<SCR_AwardItem>();
                        awardItem.Init(itemType, itemNums, false);
                    }
                   
                }
            }

            // The arrays must be assigned again before the next InitAwardItem call.
            CSFightThreeHeadsDragonAwardCfg.itemTypes = null;
            CSFightThreeHeadsDragonAwardCfg.itemNums = null;
            // Asks NGUI's UIGrid to lay out the new children on its next update.
            _grid.GetComponent<UIGrid>().repositionNow = true;
            PlayAnimation();
        }
        public void OnClickBg(GameObject go)
        {

            if (CSFightThreeDragon._instace.waveCount <= 4)
            {
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so this call still runs.
                SCR_BattleDuration.f_instance.StartShowSecondForNextWave();
            }

            else
            {
                Framework.I_Unity2Dll.RetMainLineScene();
            }
        }
    
        void PlayAnimation()
        {
            // At least one reward must have a positive amount; with an empty list this index
            // throws. The first item appears at once and the rest follow every 0.3 s.
            m_lstRewardItem[m_uAwardIndex].GetComponent<SCR_AwardItem>()._goItem.SetActive(true);//第一个特殊处理
            InvokeRepeating("PlayNextAnimation", 0.3f, 0.3f);
        }
        void PlayNextAnimation()
        {

            m_uAwardIndex++;
            // Reveals stop once the index reaches Count. With three rewards, they appear at 0 s,
            // 0.3 s and 0.6 s, and the repeat is cancelled at 0.9 s.
            if (m_uAwardIndex == m_lstRewardItem.Count)
            {
                CancelInvoke("PlayNextAnimation");
                return;
            }
            
            m_lstRewardItem[m_uAwardIndex].GetComponent<SCR_AwardItem>()._goItem.SetActive(true);
        }

    }
}
