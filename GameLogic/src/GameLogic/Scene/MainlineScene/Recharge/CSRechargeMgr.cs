/*
 * Holds recharge state between server replies and the recharge and gift windows, inside a lazily
 * created singleton. RetRechargeInfo fills the purchased-amount list, the total diamonds and the
 * next VIP level that the windows read. CreatePaymentOrder and ReturnPaymentOrder start purchases,
 * and RechargeFinished, ShowRechargeAward and SaveRecharge handle results by showing reward
 * windows. Amounts queued by SaveRecharge are held until ShowResumeAwardWnd shows one reward
 * window per amount and clears the queue.
 */
using System;
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Rpc;
using GameLogic.Common;
using UnityEngine;
using GameLogic.Config.Recharge;
using GameLogic.Config;
using GameLogic.Scene.LoginScene;

namespace GameLogic.Scene.MainlineScene.Recharge
{
    class CSRechargeMgr
    {
        static CSRechargeMgr ms_instance;

        private int m_uTotalRechargeDiamond = 0;                        //充值的总钻石数
        private int m_uOnceDiamondNum = 0;                              //购买一次得到的钻石数
        private int m_uNextVIPLevel = 0;                                //下一个VIP等级
        /// <summary>
        /// Stays null until RetRechargeInfo runs, so CheckTypeIsHave needs that call first.
        /// </summary>
        private List<int> m_lstRechargeType = null;                     //充值获得的钻石数组
        private GameObject m_rechargeWnd = null;                        //充值界面
        private GameObject m_timelimitGiftWnd = null;                   //限时礼包界面

        /// <summary>
        /// Amounts from successful recharges, queued by SaveRecharge for ShowResumeAwardWnd.
        /// </summary>
        private List<int> m_awardlst = null;                            //补单充值完成后弹出界面的
        //充值完成后是否弹出弹框，因为这个值要两个地方控制
        private bool m_bIsOnce = true;

        private CSRechargeMgr()
        {

        }
        //重做充值订单
        public void ReturnPaymentOrder(string cpOrderId, string productCode, string productType)
        {
            // Only platform ID 1 takes this path. The order is resubmitted through the Android
            // Java bridge, with the current server ID as the zone, and then any open recharge
            // window is reset.
            if (CSGacConfig.f_Inst.f_uPlatformID == 1)
            {                
                string zoneId = CSLoginMgr.f_instance.f_sServerId;
                GameLogic.SDK.AndroidSDK.SCR_CommunicateWithJava.ms_Inst.Payment(cpOrderId, productCode, zoneId);
                if (SCR_RechargeWndMgr.f_instance != null)
                {
                    SCR_RechargeWndMgr.f_instance.ResetValue();
                }
            }
        }
        //创建购买订单
        public void CreatePaymentOrder(int amount, string sProductType, string sProductRealName, int uProductNum)
        {
            CSGac2GasShellCall.CreatePaymentOrder(amount, sProductType, sProductRealName, uProductNum);
        }
        //购买进入游戏完成
        public void RechargeFinished(bool bIsSuccess, string sMsg, int uOnceDiamondNum, int uMoney)
        {
            // The window state is updated with the amount before the success check, so it also
            // happens on failure.
            if (SCR_RechargeWndMgr.f_instance != null)
            {
                SCR_RechargeWndMgr.f_instance.UpDateState(uMoney);
            }
            
            if (bIsSuccess == false)
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero);
                return;
            }
            else
            {
                // Stored before ShowAwardWnd, because that method reads the count through
                // f_uOnceDiamondNum.
                m_uOnceDiamondNum = uOnceDiamondNum;

                ShowAwardWnd();
                if (SCR_RechargeWndMgr.f_instance != null)
                {
                    SCR_RechargeWndMgr.f_instance.RefrshItem(uMoney);
                }                
            }            
        }
        //弹出奖励界面
        private void ShowAwardWnd()
        {
            GameObject awardWnd = CSPrefabMgr.CreateGameObject("RewardWnd");
            // Parented under the main-line UI and reset to the local origin and unit scale.
            awardWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
            awardWnd.transform.localPosition = Vector3.zero;
            awardWnd.transform.localScale = Vector3.one;
            Dictionary<string, int> dictReward = new Dictionary<string, int>();
            dictReward["钻石"] = f_uOnceDiamondNum;
            SCR_RewardMgr awardMgr = awardWnd.GetComponent<SCR_RewardMgr>();
            awardMgr.ShowReward(dictReward);
        }
        //获得充值详情
        public void RetRechargeInfo(string sAllRechargeType, int uFirstRechargeFlag, int uIsReceived, int uTotalRechargeDiamond, int uVIPLevel)
        {
            // Keeps the current level and exp and updates only the VIP level.
            CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, uVIPLevel, false, false);
           
            m_lstRechargeType = new List<int>();
            // An empty string leaves the list empty. Otherwise each comma part is parsed, so
            // "6,30,98" gives 6, 30 and 98; a non-numeric part makes int.Parse throw.
            if (sAllRechargeType != "")
            {
                string[] strType = sAllRechargeType.Split(',');
                for (int i = 0; i < strType.Length; i++)
                {
                    m_lstRechargeType.Add(int.Parse(strType[i]));
                }
            }   
            
            m_uTotalRechargeDiamond = uTotalRechargeDiamond;

            // The next VIP level is clamped to the configured maximum: with a maximum of 15, VIP 3
            // gives 4 and VIP 15 stays 15.
            m_uNextVIPLevel = uVIPLevel + 1 > CSVIPLevelCfg.f_uMaxVIPLevel ? uVIPLevel :  uVIPLevel + 1;

            if (SCR_RechargeWndMgr.f_instance != null)
            {
                SCR_RechargeWndMgr.f_instance.RefrshData();
            }
        }
        //检查这次充值记录里包不包含刚刚充值的金额类型
        public bool CheckTypeIsHave(int uMoney)
        {
            bool bIsHave = false;
            for (int i = 0; i < m_lstRechargeType.Count; i++)
            {
                if (m_lstRechargeType[i] == uMoney)
                {
                    bIsHave = true;
                    break;
                }
            }
            return bIsHave;
        }
        //弹出限时礼包 整个界面的奖励
        public void ShowRechargeAward(bool bIsSuccess, string sMsg,string sTotalAwardStr)
        {
            if (bIsSuccess == false)
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero);
                return;
            }
            else
            {                            
                // Any open time-limited gift window is closed before the reward window is created.
                if (SCR_TimelimitGiftWnd.f_instance != null)
                {
                    SCR_TimelimitGiftWnd.f_instance.DoExit();
                }

                GameObject awardWnd = CSPrefabMgr.CreateGameObject("RewardWnd");
                awardWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
                awardWnd.transform.localPosition = Vector3.zero;
                awardWnd.transform.localScale = Vector3.one;
                Dictionary<string, int> dictReward = new Dictionary<string, int>();
                // Entries are name,count,type joined by &. Example: "A,5,兵种&B,2,x" gives
                // A&Solider=5 and B=2, and a repeated name keeps the last count. When the string
                // is null or empty, the window is still created but ShowReward is not called.
                if (sTotalAwardStr !="" && sTotalAwardStr != null)
                {
                    string[] sPerReward = sTotalAwardStr.Split('&');
                    foreach (string Reward in sPerReward)
                    {
                        string[] sEachReward = Reward.Split(',');
                        string sName = sEachReward[0];
                        int uNum = int.Parse(sEachReward[1]);
                        string sType = sEachReward[2];
                        if (sType == "兵种")
                        {
                            sName += "&" + "Solider";
                        }
                        dictReward[sName] = uNum;
                    }

                    SCR_RewardMgr awardMgr = awardWnd.GetComponent<SCR_RewardMgr>();
                    awardMgr.ShowReward(dictReward);
                }                
            }
        }

        public static CSRechargeMgr f_instance
        {
            get { 
                // Created on first access; the constructor is private, so this getter is the only
                // way to get an instance.
                if (ms_instance == null)
                {
                    ms_instance = new CSRechargeMgr();
                }
                return CSRechargeMgr.ms_instance; 
            }
        }

        //点击限时礼包图标
        public void OpenTimelimitWnd()
        {
            // The window object is created once and reused, and each open re-parents it under the
            // object tagged UIRoot.
            if (m_timelimitGiftWnd == null)
            {
                m_timelimitGiftWnd = CSPrefabMgr.CreateGameObject("TimelimitGiftWnd");
            }
            Transform selfTransform = m_timelimitGiftWnd.transform;
            selfTransform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            selfTransform.localPosition = Vector3.zero;
            selfTransform.localScale = Vector3.one;
            SCR_TimelimitGiftWnd timelinmitMgr = m_timelimitGiftWnd.GetComponent<SCR_TimelimitGiftWnd>();
            timelinmitMgr.OpenTimelimitGiftWnd();
        }

        public void OpenRechargeWnd()
        {
            if (SCR_MainLineRoot.f_instance != null)
            {
                // Hides the main-line menu before the recharge window is shown.
                SCR_MainLineRoot.f_instance.ShowMainlineMenu(false);
            }
            if (m_rechargeWnd == null)
            {
                m_rechargeWnd = CSPrefabMgr.CreateGameObject("RechargeWnd");
            }
            Transform selfTransform = m_rechargeWnd.transform;
            selfTransform.parent = SCR_MainLineRoot.GetTransformParent();
            selfTransform.localPosition = Vector3.zero;
            selfTransform.localScale = Vector3.one;
            SCR_RechargeWndMgr rechargeMgr = m_rechargeWnd.GetComponent<SCR_RechargeWndMgr>();
            rechargeMgr.OpenRechargeWnd();
        }


        public int f_uOnceDiamondNum
        {
            get { return m_uOnceDiamondNum; }
        }
        public int f_uTotalRechargeDiamond
        {
            get { return m_uTotalRechargeDiamond; }
        }
        public int f_uNextVIPLevel
        {
            get { return m_uNextVIPLevel; }
        }


        public GameObject f_rechargeWnd
        {
            get { return m_rechargeWnd; }
            set { m_rechargeWnd = value; }
        }

        //刷新下一级VIP
        public void RefreshNextVIPLevel(int uCurLevel)
        {
            // Same clamp as in RetRechargeInfo.
            m_uNextVIPLevel = uCurLevel + 1 > CSVIPLevelCfg.f_uMaxVIPLevel ? uCurLevel : uCurLevel + 1;
        }

        public bool f_bIsOnce
        {
            get { return m_bIsOnce; }
            set { m_bIsOnce = value; }
        }

        //补充完单余额充值成功后 保存金额预备记录
        public void SaveRecharge(bool bIsSuccess,int uMoney)
        {
            UnityEngine.Debug.Log("SaveRecharge: " + bIsSuccess);

            // The list is created even when the call reports failure; only successful amounts are
            // added.
            if (m_awardlst == null)
            {
                m_awardlst = new List<int>();
            }
            if (bIsSuccess == true)
            {
                m_awardlst.Add(uMoney);
            }
        }

        //显示补单后的奖励界面
        public void ShowResumeAwardWnd()
        {
            if (m_awardlst != null && m_awardlst.Count > 0)
            {
                UnityEngine.Debug.Log("ShowResumeAwardWnd count: " + m_awardlst.Count);
                for (int i = 0; i < m_awardlst.Count; i++)
                {
                    GameObject awardWnd = CSPrefabMgr.CreateGameObject("RewardWnd");
                    awardWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
                    awardWnd.transform.localPosition = Vector3.zero;
                    awardWnd.transform.localScale = Vector3.one;

                    Dictionary<string, int> dictReward = new Dictionary<string, int>();
                    // The diamond count comes from the recharge config row keyed by the saved
                    // amount.
                    dictReward["钻石"] = CSRechargeCfg.GetData(m_awardlst[i]).f_uBuyDiamondNum;

                    SCR_RewardMgr awardMgr = awardWnd.GetComponent<SCR_RewardMgr>();
                    awardMgr.ShowReward(dictReward);
                }
                // Cleared after showing, so the same amounts are not shown again on the next call.
                m_awardlst.Clear();
            }
        }
    }
}
