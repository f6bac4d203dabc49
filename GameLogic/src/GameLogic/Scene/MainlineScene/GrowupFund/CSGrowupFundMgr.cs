/*
 * Holds the client-side state of the growup fund, meaning whether it is bought and which reward
 * levels have been claimed, and ties that state to the fund window and prompt dots. Requests go to
 * the server through CSGac2GasShellCall. BuyGrowupFundFinished and ReceiveGrowupFundFinished take
 * the results, update the state, refresh the open SCR_GrowupFundWndMgr if there is one, and then
 * refresh the prompt dots, whose visibility CheckIsShowPromptPoint decides. Access goes through
 * the lazily created f_instance singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Config.Recharge;
using GameLogic.InitData;
using GameLogic.Rpc;
using GameLogic.Scene.BattleScene;

namespace GameLogic.Scene.MainlineScene.GrowupFund
{
    class CSGrowupFundMgr
    {
        private GameObject m_growupFundWnd;
        /// <summary>
        /// 1 means the fund is bought; CheckIsShowPromptPoint treats any other value as not bought.
        /// </summary>
        private int m_uIsBought;
        private static CSGrowupFundMgr ms_instance;
        /// <summary>
        /// Claimed rewards are keyed by their config level, not by item index. The list is null
        /// until the first AddReceivedLevel, which readers treat as nothing claimed.
        /// </summary>
        private List<int> m_lstReceivedLevel;

        #region
        private CSGrowupFundMgr() 
        {
        }

        public static CSGrowupFundMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSGrowupFundMgr();
                }

                return ms_instance;
            }
        }

        public GameObject f_growupFundWnd
        {
            get { return m_growupFundWnd; }
            set { m_growupFundWnd = value; }
        }

        public int f_uIsBought
        {
            get { return m_uIsBought; }
            set { m_uIsBought = value; }
        }

        public List<int> f_lstReceivedLevel
        {
            get { return m_lstReceivedLevel; }
        }
        #endregion

        //构建 “ 成长基金 ” 窗口
        public void OpenGrowupFundWnd()
        {
            Transform _goFatherTransfrom = GameObject.FindGameObjectWithTag("UIRoot").transform;
            // The window object is created once and reused on later opens; each time it is
            // reattached under the UIRoot-tagged object and its local position and scale are
            // reset.
            if (m_growupFundWnd == null)
            {
                m_growupFundWnd = Common.CSPrefabMgr.CreateGameObject("GrowupFundWnd");
            }

            Transform _goTransfrom = m_growupFundWnd.transform;
            _goTransfrom.parent = _goFatherTransfrom;
            _goTransfrom.localPosition = Vector3.zero;
            _goTransfrom.localScale = Vector3.one;

            SCR_GrowupFundWndMgr _growupFundWndMgr = m_growupFundWnd.GetComponent<SCR_GrowupFundWndMgr>();
            _growupFundWndMgr.OpenGrowupFundWnd();
        }

        public void BuyGrowupFundFinished(bool bIsSuccess, string sMsg)
        {
            // The window's f_bIsClickBuyBtn flag is cleared on both success and failure, before
            // the message is shown.
            if (SCR_GrowupFundWndMgr.f_instance != null)
                SCR_GrowupFundWndMgr.f_instance.f_bIsClickBuyBtn = false;

            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1f);

            if (!bIsSuccess)
                return;
            // Only a successful purchase marks the fund bought, which enables reward prompts in
            // CheckIsShowPromptPoint.
            m_uIsBought = 1;

            if (SCR_GrowupFundWndMgr.f_instance != null)
                SCR_GrowupFundWndMgr.f_instance.RefreshAllState();

            RefreshPointState();
        }

        public void ReceiveGrowupFundFinished(bool bIsSuccess, string sMsg, int uIndex)
        {
            // The clicked item's state is refreshed even when the claim fails.
            if (SCR_GrowupFundWndMgr.f_instance != null)
                SCR_GrowupFundWndMgr.f_instance.RefreshClickState(uIndex);

            if (!bIsSuccess)
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1f);
                return;
            }

            int uLevel = CSGrowupFundCfg.GetData(uIndex).f_uLevel;
            // The level is recorded before RefreshOneState and RefreshPointState run, so both see
            // the item as claimed.
            AddReceivedLevel(uLevel);

            if (SCR_GrowupFundWndMgr.f_instance != null)
                SCR_GrowupFundWndMgr.f_instance.RefreshOneState(uIndex);
            RefreshPointState();

            ShowAwardWnd(uIndex);
        }

        //点击领取后，弹出奖励窗口
        private void ShowAwardWnd(int uIndex)
        {
            GameObject _goAwardWnd = Common.CSPrefabMgr.CreateGameObject("RewardWnd");
            _goAwardWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            _goAwardWnd.transform.localPosition = Vector3.zero;
            _goAwardWnd.transform.localScale = Vector3.one;

            Dictionary<string, int> _awardDic = new Dictionary<string, int>();
            // The reward window gets a single entry: the item's configured diamond count.
            _awardDic["钻石"] = (int)CSGrowupFundCfg.GetData(uIndex).f_uDiamondNum;

            SCR_RewardMgr _rewardMgr = _goAwardWnd.GetComponent<SCR_RewardMgr>();
            _rewardMgr.ShowReward(_awardDic);
        }

        public void AddReceivedLevel(int uReceivedLevel)
        {
            // The list is created on first use, and a level already present is not added twice.
            if (m_lstReceivedLevel == null)
            {
                m_lstReceivedLevel = new List<int>();
            }
            bool bIsContain = m_lstReceivedLevel.Contains(uReceivedLevel);
            if (!bIsContain)
            {
                m_lstReceivedLevel.Add(uReceivedLevel);
            }
        }

        // 刷新  “ 成长基金 ” 提示点的状态
        public void RefreshPointState()
        {
            if (SCR_OpenGrowupFund.f_instance != null)
            {
                SCR_OpenGrowupFund.f_instance.RefreshPointState();
            }

            if (SCR_MainRecharge.f_instance != null)
            {
                SCR_MainRecharge.f_instance.RefreshPointState();
            }
        }

        public bool CheckIsShowPromptPoint()
        {
            bool _bIsGetReward = false;
            // Nothing is claimable before the fund is bought.
            if ( f_instance.f_uIsBought == 1)
            {
                int uHeroLevel = CSUserData.f_uLevel;
                int uItemCount = CSGrowupFundCfg.GetItemCount();
                // Checks config ids 1 to count-1; with six items, ids 1 through 5 are read.
                for (int i=0; i < uItemCount-1; i++)
                {
                    int uReceivedLevel = CSGrowupFundCfg.GetData(i+1).f_uLevel;
                    // A null list means nothing is claimed, so the first level at or below the
                    // hero's level makes the prompt show. Example: hero level 20, levels 10, 20
                    // and 30, claimed {10}; level 20 is unclaimed, so the method returns true.
                    if (m_lstReceivedLevel == null)
                    {
                        if (uReceivedLevel <= uHeroLevel)
                        {
                            _bIsGetReward = true;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (uReceivedLevel <= uHeroLevel)
                        {
                            if (m_lstReceivedLevel.Contains(uReceivedLevel) == false)
                            {
                                _bIsGetReward = true;
                                break;
                            }
                        }
                    }
                }
            }
           
            return _bIsGetReward;
        }

        public void OpenWndInit()
        {
            CSGac2GasShellCall.OpenWndInit();
        }

        public void BuyGrowupFund()
        {
            CSGac2GasShellCall.BuyGrowupFund();
        }

        public void ReceiveGrowupFund(int uIndex)
        {
            CSGac2GasShellCall.ReceiveGrowupFund(uIndex);
        }

    }
}
