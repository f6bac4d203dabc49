/*
 * Keeps the player's currency totals (gold, diamonds, physical, activity points, PVP points) and
 * the skill-point purchase counters in static fields, and passes server replies on to the UI.
 * Server results arrive through the Ret methods, which store a total and then fan it out to every
 * registered SCR_PlayerInfo through the matching Notify method. Each purchase is a pair of calls:
 * a RetPrepareBuy call looks up the price row for the next purchase in a config table and opens a
 * window on the first listener, then a RetBuy call shows the result message and refreshes or
 * closes the open panels. Listeners must be registered before any Notify or prepare call,
 * RetInitUserIntegral must come before InitUserIntegral, and ClearData resets the totals and drops
 * the listeners.
 */
using System.Collections.Generic;
using UnityEngine;

using GameLogic.Rpc;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Map;
using GameLogic.Framework;

namespace GameLogic.InitData
{
    public class CSInitIntegral
    {
        /// 记录角色的基本属性
        static int m_uGoldCoin = 0;                      //角色金币值 整数表示 小数点后2位
        static int m_uDiamond = 0;                       //角色钻石值 整数表示
        static int m_uPhysical = 0;                      //角色体力值 整数表示 没有小数点
        static int m_uActivityIntegral = 0;              //角色活动积分值 整数表示 没有小数点
        static int m_uPVPIntegral = 0;                   //角色pvp积分值 整数表示 没有小数点

        /// <summary>
        /// Number of skill point purchases made so far: it is set from the server by
        /// InitBuySkillPointMsg, goes up by one on each successful ResetBuySkillPointCount, and is
        /// zeroed by ClearData.
        /// </summary>
        static int ms_uBuySkillPointCount = 0;
        /// <summary>
        /// Starts at 0 and is overwritten only when InitBuySkillPointMsg receives a positive limit.
        /// </summary>
        static int ms_uBuySkillPointLimit = 0;
        /// <summary>
        /// Every registered listener receives each Notify call; the buy-window methods use only the
        /// first, so they need at least one registered.
        /// </summary>
        static List<SCR_PlayerInfo> ms_lstPlayerInfo = new List<SCR_PlayerInfo>();

        /// <summary>
        /// Returns the same list object the Notify methods walk, so any change made through this
        /// property changes who gets notified.
        /// </summary>
        public static List<SCR_PlayerInfo> f_lstPlayerInfo { get { return ms_lstPlayerInfo; } }
        /// <summary>
        /// 接口函数
        /// </summary>
        public static int f_uGoldCoin { get { return m_uGoldCoin; } }
        public static int f_uDiamond { get { return m_uDiamond; } }
        public static int f_uActivityIntegral { get { return m_uActivityIntegral; } }
        public static int f_uPVPIntegral { get { return m_uPVPIntegral; } }
        public static int f_uPhysical { get { return m_uPhysical; } }
        public static int f_uBuySkillPointCount { get { return ms_uBuySkillPointCount; } }
        public static int f_uBuySkillPointLimit { get { return ms_uBuySkillPointLimit; } }

        /// <summary>
        /// No duplicate check is made: an object registered twice gets every notification twice.
        /// Registration order decides which listener is first, and the buy-window methods use only
        /// that one.
        /// </summary>
        public static void RegisterPlayerInfo(SCR_PlayerInfo obj)
        {
            ms_lstPlayerInfo.Add(obj);
        }

        /// <summary>
        /// Stores the server totals without notifying the listeners; InitUserIntegral pushes them
        /// to the UI afterwards.
        /// </summary>
        public static void RetInitUserIntegral(int uGoldCoin, int uDiamond, int uPhysical, int uActivityIntegral, int uPVPIntegral)
        {
            m_uGoldCoin = uGoldCoin;
            m_uDiamond = uDiamond;
            m_uPhysical = uPhysical;
            m_uActivityIntegral = uActivityIntegral;
            m_uPVPIntegral = uPVPIntegral;
            SCR_PlayerHPReply.Init();
        }

        /// <summary>
        /// Passes fTime unchanged to each listener in registration order, and does nothing when the
        /// list is empty.
        /// </summary>
        public static void GoldBreath(float fTime)
        {
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].GoldBreath(fTime);
            }
        }

        /// <summary>
        /// Same fan-out as GoldBreath, calling PowerBreath on each listener.
        /// </summary>
        public static void PowerBreath(float fTime)
        {
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].PowerBreath(fTime);
            }
        }

        /// <summary>
        /// Same fan-out as GoldBreath, calling StaminaBreath on each listener.
        /// </summary>
        public static void StaminaBreath(float fTime)
        {
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].StaminaBreath(fTime);
            }
        }

        /// <summary>
        /// uTotalIntegral is the new total, not a delta. Type 4 overwrites diamonds just as type 2
        /// does. Types 5 and 6 update the value with no UI notification, and unknown types are
        /// ignored.
        /// </summary>
        public static void RetAddIntegral(int uIntegralType, int uTotalIntegral)
        {
            // For example, RetAddIntegral(1, 500) sets gold to 500 and calls ShowGold(500) on
            // every listener.
            switch (uIntegralType)
            {
                case 1: //金币
                    m_uGoldCoin = uTotalIntegral;
                    NotifyGold(m_uGoldCoin);
                    break;
                case 2: //钻石
                    m_uDiamond = uTotalIntegral;
                    NotifyDiamond(m_uDiamond);
                    break;
                case 3: //体力
                    // Physical is shown through NotifyPalyerHP, which calls SetPalyerHP on the
                    // listeners.
                    m_uPhysical = uTotalIntegral;
                    NotifyPalyerHP(m_uPhysical);
                    break;
                case 4: //充值
                    m_uDiamond = uTotalIntegral;
                    NotifyDiamond(m_uDiamond);
                    break;
                case 5: //活动积分
                    m_uActivityIntegral = uTotalIntegral;
                    break;
                case 6: //PVP积分
                    m_uPVPIntegral = uTotalIntegral;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pushes only the stored gold, diamonds and physical; activity and PVP points are not
        /// shown here. With no listeners registered it shows nothing.
        /// </summary>
        public static void InitUserIntegral()
        {
            NotifyGold(m_uGoldCoin);
            NotifyDiamond(m_uDiamond);
            NotifyPalyerHP(m_uPhysical);
        }


        ///-------------------------- 耐力 --------------------------///
        public static void NotifyStamina(int uStamina, int uCDTime)
        {
            // Stamina is not stored in this class; the values go straight to the listeners.
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].ShowStamina(uStamina, uCDTime);
            }
        }

        ///------------------------- 金币数量 -------------------------///
        public static void NotifyGold(int uGoldCoin)
        {
            // Shows the value passed in without storing it, so m_uGoldCoin changes only through
            // the Ret methods and ClearData.
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].ShowGold(uGoldCoin);
            }
        }

        ///------------------------- 钻石数量 ------------------------------///
        public static void NotifyDiamond(int uDiamond)
        {
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].ShowDiamond(uDiamond);
            }
        }

        ///------------------------- 体力阀值 ---------------------------///
        public static void NotifyPalyerHP(int uPhysical)
        {
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].SetPalyerHP(uPhysical);
            }
        }

        ///-------------------------- 显示 角色等级 附带 必要信息 --------------------------///
        public static void NotifyPlayerLevelInfo(int uLevel, int uExp, int uVIPLevel, bool SendToCreatObj, bool CheckWhetherNeed)
        {
            // All five arguments reach each listener unchanged, including both flags.
            for (int i = 0; i < ms_lstPlayerInfo.Count; i++)
            {
                ms_lstPlayerInfo[i].SetPlayerLevelInfo(uLevel, uExp, uVIPLevel, SendToCreatObj, CheckWhetherNeed);
            }
        }

        // 兑换金币 ------------------------------------------------------------------ 
        public static void RetPrepareBuyGold(int uCount, int uLimitCount)
        {
            // The uses-per-price-row limit comes from config, and it caps the row index below.
            int nMaxCount = CSUserValueCfg.GetData("兑换金币次数变化上限").f_uNum;          //ini中配置的购买次数上限
            // uCount is the number already bought, so the next purchase uses row uCount + 1,
            // capped at the limit. With a limit of 10, uCount 3 gives row 4 and uCount 12 gives
            // row 10.
            int uMaxIndex = uCount + 1 > nMaxCount ?  nMaxCount : uCount + 1; //当前购买次数达到上限
            int uTicket = CSUserBuyGoldCfg.GetData(uMaxIndex).f_uTicket;
            int uLevel = CSUserData.f_uLevel;
            float fCoefficient = CSMainLineValueCfg.GetData("钻石兑换金币的种子系数").f_fNum;
            float fAttack = CSHeroLevelBasePropertyCfg.GetData(uLevel).GetProperty(GameLogic.ConcretEntity.Character.Property.EProperty.eP_ATK);
            // The gold granted scales with the attack value at the player's level. With a
            // coefficient of 2.5 and attack 120 this gives 300. The cast truncates toward zero.
            int uGold = (int)(fCoefficient * fAttack);
            // Throws if no player info is registered.
            ms_lstPlayerInfo[0].ShowBuyGoldWnd(uTicket, uGold, uCount, uLimitCount);
        }

        /// <summary>
        /// uNextCount, capped at the configured maximum, is used as the row index, and the panel is given
        /// uNextCount - 1 as the count already bought.
        /// </summary>
        public static void RetBuyGold(bool bSuc, string sMsg, int uNextCount)
        {
            // The message is shown for both success and failure; bSuc is passed along so the label
            // can tell them apart.
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            if (bSuc)
            {
                 int nMaxCount = CSUserValueCfg.GetData("兑换金币次数变化上限").f_uNum;          //ini中配置的购买次数上限
                 // With a limit of 10, uNextCount 4 uses row 4 and uNextCount 15 uses row 10.
                 int uMaxIndex = uNextCount > nMaxCount ? nMaxCount : uNextCount;
                 int uTicket = CSUserBuyGoldCfg.GetData(uMaxIndex).f_uTicket;
                 int uLevel = CSUserData.f_uLevel;
                 float fCoefficient = CSMainLineValueCfg.GetData("钻石兑换金币的种子系数").f_fNum;
                 float fAttack = CSHeroLevelBasePropertyCfg.GetData(uLevel).GetProperty(GameLogic.ConcretEntity.Character.Property.EProperty.eP_ATK);
                 int uGold = (int)(fCoefficient * fAttack);
                 // If the token panel is not open, the values worked out above are dropped.
                 if (SCR_BuyToken.f_instance != null)
                 {
                     SCR_BuyToken.f_instance.RefreshTicketCount(uTicket, uGold, uNextCount - 1);
                 }
            }
        }

        // 兑换体力 ------------------------------------------------------------------ 
        public static void RetPrepareBuyPower(int uCount, int uLimitCount)
        {
            int nMaxCount = CSUserValueCfg.GetData("兑换体力次数变化上限").f_uNum;          //ini中配置的购买次数上限
            // Same capping as the gold window. The ticket price and the amount of physical granted
            // both come from the same row.
            int uMaxIndex = uCount + 1 > nMaxCount ?  nMaxCount : uCount + 1; //当前购买次数达到上限
            int uTicket = CSUserBuyPowerCfg.GetData(uMaxIndex).f_uTicket;
            int uPower = CSUserBuyPowerCfg.GetData(uMaxIndex).f_uPower;
            ms_lstPlayerInfo[0].ShowBuyPowerWnd(uTicket, uPower, uCount, uLimitCount);
        }

        public static void RetBuyPower(bool bSuc, string sMsg, int uCount)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            // On failure only the message is shown. On success the token panel closes, the hero
            // model is shown again if it is flagged, and the fight button animation is refreshed
            // on each chapter screen that is open.
            if (bSuc)
            {
                if (SCR_BuyToken.f_instance != null)
                {
                    SCR_BuyToken.f_instance.DestroyTokenPanel();
                }
                // The Unity object's bool conversion also treats a destroyed instance as absent.
                if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
                {
                    SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
                }
                if (SCR_TournamentChapMgr.f_instance != null)
                {
                    SCR_TournamentChapMgr.f_instance.SetFightBtnAni();
                }
                if (SCR_TournamentEliteChapMgr.f_instance != null)
                {
                    SCR_TournamentEliteChapMgr.f_instance.SetFightBtnAni();
                }
            }
        }
        // 兑换精英章次数 ------------------------------------------------------------------ 
        public static void RetPrepareBuyEliteCount(int uCount, int uLimitCount)
        {
            int nMaxCount = CSUserValueCfg.GetData("购买精英本次数变化上限").f_uNum;          //ini中配置的购买次数上限
            // Same capping as the gold window, using the elite-count table for both the price and
            // the number of attempts.
            int uMaxIndex = uCount + 1 > nMaxCount ? nMaxCount : uCount + 1; //当前购买次数达到上限
            int uTicket = CSUserBuyEliteCountCfg.GetData(uMaxIndex).f_uTicket;
            int uElite = CSUserBuyEliteCountCfg.GetData(uMaxIndex).f_uElite;
            ms_lstPlayerInfo[0].ShowBuyEliteCountWnd(uTicket, uElite, uCount, uLimitCount);
        }

        /// <summary>
        /// uElite is the server's new total of elite attempts and is stored as given.
        /// </summary>
        public static void RetBuyEliteCount(bool bSuc, string sMsg, int uElite)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            if (bSuc)
            {
                // The total is stored before the panels refresh, so by the time SetFightBtnAni
                // runs, CSMapInfo already holds the new count.
                CSMapInfo.f_uEliteCount = uElite;
                if (SCR_BuyToken.f_instance != null)
                {
                    SCR_BuyToken.f_instance.DestroyTokenPanel();
                }
                if (SCR_TournamentEliteChapMgr.f_instance != null)
                {
                    SCR_TournamentEliteChapMgr.f_instance.SetFightBtnAni();
                }
            }
        }

        // 兑换耐力 ------------------------------------------------------------------ 
        public static void RetPrepareBuyStamina(int uCount, int uLimitCount)
        {
            int nMaxCount = CSUserValueCfg.GetData("兑换耐力次数变化上限").f_uNum;          //ini中配置的购买次数上限
            // Same capping as the gold window, using the stamina table for both the price and the
            // stamina granted.
            int uMaxIndex = uCount + 1 > nMaxCount ? nMaxCount : uCount + 1; //当前购买次数达到上限
            int uTicket = CSUserBuyStaminaCfg.GetData(uMaxIndex).f_uTicket;
            int uStamina = CSUserBuyStaminaCfg.GetData(uMaxIndex).f_uStamina;
            ms_lstPlayerInfo[0].ShowBuyStamina(uTicket, uStamina, uCount, uLimitCount);
        }

        public static void RetBuyStamina(bool bSuc, string sMsg, int uCount)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            // A success closes the token panel and shows the hero model again when flagged. Unlike
            // RetBuyPower, it does not refresh any fight button.
            if (bSuc)
            {
                if (SCR_BuyToken.f_instance != null)
                {
                    SCR_BuyToken.f_instance.DestroyTokenPanel();
                }
                if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
                {
                    SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
                }
            }
        }

        // 购买技能点 ------------------------------------------------------------------ 
        public static void InitBuySkillPointMsg(int uCount, int uLimitCount)
        {
            // The count is always overwritten, but a zero or negative limit leaves the previous
            // limit in place.
            ms_uBuySkillPointCount = uCount;
            if (uLimitCount > 0)
            {
                ms_uBuySkillPointLimit = uLimitCount; 
            }
        }

        /// <summary>
        /// Each successful purchase adds one to the local count, and the skill point total is
        /// replaced by the server value.
        /// </summary>
        public static void ResetBuySkillPointCount(bool bSuc, string sMsg, int uSkillPointNum, int uNextPointTime)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, bSuc, 1);
            if (bSuc)
            {
                // For example, a count of 2 becomes 3 here, no matter what the server reports.
                ms_uBuySkillPointCount++;
                CSHeroMainSkillData.m_uSkillPointNum = uSkillPointNum;
                if (SCR_HeroMainSkill.f_instance != null)
                {
                    // The flag is cleared before the skill panel is given the new point total and
                    // next-point time.
                    SCR_HeroMainSkill.f_instance.f_bCreatBuySkillPointWnd = false;
                    SCR_HeroMainSkill.f_instance.InitSkillPointNum(uSkillPointNum, uNextPointTime);
                }
                if (SCR_BuyToken.f_instance != null)
                {
                    SCR_BuyToken.f_instance.DestroyTokenPanel();
                }
            }
        }

        /// <summary>
        /// The skill point limit is not reset here. The listener list is emptied, so listeners must
        /// register again before any Notify or buy-window call.
        /// </summary>
        public static void ClearData()
        {
            // The five totals go back to 0, so any getter read before the next RetInitUserIntegral
            // returns 0.
            m_uGoldCoin = 0;                      
            m_uDiamond = 0;                       
            m_uPhysical = 0;                      
            m_uActivityIntegral = 0;            
            m_uPVPIntegral = 0;                  

            ms_uBuySkillPointCount = 0;
            // After this, the buy-window methods cannot open a window until a listener registers
            // again.
            ms_lstPlayerInfo.Clear();
        }

    }
}
