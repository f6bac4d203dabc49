/*
 * Tracks a fort's magic for one team as three pools (strategy, tech in m_ProsperousMp, and
 * upgrade), each taking a share of every gain set by its scale factor, and keeps the shown total
 * and cap in step with the team display. The constructor sets the cap and the opening amount from
 * field, tech, counsellor and PVP settings. StartRecoverMp then registers timed ticks that raise a
 * recovery gear and add magic each second. Gains go through RecoverMP: enemy forts add the capped
 * amount at once, while the player's gain is fed in by a short bounce tick. Spending and the
 * enough-check use only the strategy pool.
 */
using UnityEngine;
using System;
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using GameLogic.Entity;
using GameLogic.Item;
using GameLogic.Item.Counsellor;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.UI.Demo2Scene.Fort;

namespace GameLogic.ConcretEntity.Building.Fort
{
    class CSFortMp
    {
        CSFort m_fort;
        CSTeam m_team;

        /// <summary>
        /// Set by MagicValueBounce to the passed value minus the gain, with the gain limited to 50.
        /// </summary>
        int m_uPreMP = 0;

        //采集兵每次采集魔法值和基地产生魔法值
        private int m_GatherRecoverMp;
        private int m_FortRecoverMp;

        //魔法值上限
        float m_fMaxMP;

        //魔法值经济——出兵
        CSFortMPCategories m_StrategyMp;
        /// <summary>
        /// Share of each gain given to the strategy pool; at 1 it takes the whole amount.
        /// </summary>
        float m_fStrategyScale = 1f;

        //魔法值——科技
        CSFortMPCategories m_ProsperousMp;
        //魔法值——升级
        CSFortMPCategories m_UpFortMp;

        //升级消耗
        int m_uUpgradeConMP;

        //当前的关卡科技等级
        int m_uCurTechLevel;

        /// <summary>
        /// Shares for the tech and upgrade pools; they keep their default of 0 unless assigned, and
        /// at 0 those pools start empty and every split below adds nothing to them.
        /// </summary>
        float m_fProsperousScale;
        float m_fUpFortScal;

        //恢复魔法值
        int m_uRecoverMpTime;
        /// <summary>
        /// Amount added by OnTickRecoverMpTest every m_uRecoverMpTime milliseconds; the interval is
        /// stored already converted from seconds.
        /// </summary>
        float m_fRecoverMpValue;

        //刷新魔法值档位
        private int m_uCurGear = 1;

        //所有刷新魔法档位
        private int m_uAllGear;

        //每档间隔时间
        private int m_uInterValTime;
        //每档魔法值
        private int m_uRecoverValue;
        //每次恢复魔法值
        private int m_uMpNum;

        //是否设置最佳刷新状态
        bool m_bBestRefresh = false;

        /// <summary>
        /// Per-second tick that drives OnTickRecoverMp.
        /// </summary>
        CSTick m_RecoverMpTick;
        //档位tick
        CSTick m_GearTick;
        //跳动tick
        CSTick m_MpBounceTick;

        /// <summary>
        /// Registered only when the configured recover interval is positive.
        /// </summary>
        CSTick m_testRecoverMpTick;

        /// <summary>
        /// Static, so it applies to every fort: when set, SetFortMaxMp fills the pools up to the
        /// new cap.
        /// </summary>
        public static bool ms_bUpgradeAddMp = false;

        /// <summary>
        /// Written by MagicValueBounce with the latest feed rate and population step; all instances
        /// share them.
        /// </summary>
        public static int CurMagicRecover = 0;
        public static int CurDex = 0;
        /// <summary>
        /// Opening magic of the most recently built fort, truncated to int; player and enemy forts
        /// write the same field.
        /// </summary>
        public static int ms_CurMp = 0;

        /// <summary>
        /// Order matters: cap first, then opening amount, then pools. The display refresh runs
        /// before the upgrade cost is stored, so that first refresh sends a cost of 0.
        /// </summary>
        public CSFortMp(CSFort fort)
        {
            m_fort = fort;
            m_team = m_fort.f_ownTeam;

            string sFieldID = CSSceneMgr.f_sCurFieldId;

            m_sFieldType = CSSceneMgr.f_sCurFieldId;

            //基地魔法值上限
            if (m_fort.team.f_bIsPlayer)
            {
                // Player forts on a field whose id contains FightGoldHill take the level-8 cap;
                // other player fields take level 1.
                if (m_sFieldType.Contains("FightGoldHill"))
                    m_fMaxMP = CSFortLevelCfg.GetData(8).f_uLimitMP;
                else
                {
                    m_fMaxMP = CSFortLevelCfg.GetData(1).f_uLimitMP;
                }

                if (CSCounsellor._sOnBattleCounsellorName != null)
                {
                    CSCounsellorCfg t_CounsellorData = CSCounsellorCfg.GetData(CSCounsellor._sOnBattleCounsellorName);
                    for (int i = 0; i < t_CounsellorData.addInfoNum; ++i)
                    {
                        string skillName;
                        string skillAttribute;
                        float skillAddValue;
                        t_CounsellorData.GetASkillAddInfo(i, out skillName, out skillAttribute, out skillAddValue);
                        if (skillName.Contains("魔法") && skillAttribute.Contains("上限"))
                        {
                            // Each matching counsellor entry raises the cap by its fraction and
                            // truncates. A cap of 100 with 0.25 becomes 125, and two matches
                            // compound.
                            float skillAddMaxMP = this.m_fMaxMP + this.m_fMaxMP * skillAddValue;
                            this.m_fMaxMP = (int)skillAddMaxMP;
                        }
                    }
                }
            }
            else
            {
                // Enemy forts get the level-1 cap with no counsellor bonus.
                m_fMaxMP = CSFortLevelCfg.GetData(1).f_uLimitMP;
            }

            //初始魔法
            float fCurMp = CSBattleValueCfg.GetData("关卡初始魔法值").f_uNum;
            //科技中是否有初始魔法值
            if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("初始魔法值"))
            {
                // An owned tech entry replaces the configured opening amount, truncated to int.
                string t_TechID = SCR_AccountDataMgr.f_dicUserFinalOwn["初始魔法值"];
                fCurMp = (int)CSTechnologyCfg.GetData(t_TechID).f_fValue;
            }
            //1v7特殊增加初始魔法
            if (sFieldID == "OneVSSeven" && !m_team.f_bIsPlayer)
            {
                // Comes after the tech check, so for 1v7 enemy forts this value wins over it.
                fCurMp = CSActivitiesValueCfg.GetData("1vs7机器人初始魔法").f_uNum;
            }

            // Runs last, so these field ids override every earlier choice; every PVP-style id,
            // OneVSSeven included, passes "pvp" as the style.
            switch (sFieldID)
            {
                case "test": fCurMp = 5000000; break;
                case "autoTest": fCurMp = 500; break;
                case "pvp1":
                case "pvp2":
                case "pvp3":
                case "pvp0":
                case "Snatch":
                case "OneVSSeven":
                    GetPVPStyleMp(ref fCurMp, "pvp");
                    break;
                default: break;
            }

            // Tech level starts at 0, so recovery reads the level-0 tech row and the first upgrade
            // cost comes from level 1.
            m_uCurTechLevel = 0;
            CSBattlefieldSoliderCfg battlefieldSoliderCfg = CSBattlefieldSoliderCfg.GetData(CSSceneMgr.f_sCurFieldId);

            //魔法值经济——出兵
            m_StrategyMp = new CSFortMPCategories(m_fStrategyScale * fCurMp);
            //魔法值——升级
            m_UpFortMp = new CSFortMPCategories(m_fUpFortScal * fCurMp);
            //魔法值——科技
            m_ProsperousMp = new CSFortMPCategories(m_fProsperousScale * fCurMp);

            //刷新魔法值
            RefreshMP(fCurMp, m_fMaxMP);

            ms_CurMp = (int)fCurMp;

            //升级消耗魔法值
            RefreshUpConsumeMP(CSFortLevelRelationMagicCfg.GetData(m_uCurTechLevel + 1).f_uConsumeValue);
        }

        /// <summary>
        /// Adds the magic earned during the pre-battle wait to CurMp: wait time times the fort
        /// level's per-second recovery times 10, plus CSPVPMgr.ms_uStartMp. With a wait of 3, a
        /// rate of 2 and a start of 20, CurMp grows by 3*2*10+20 = 80.
        /// </summary>
        void GetPVPStyleMp(ref float CurMp, string sFieldID)
        {
            float WaitTime = 0;
            switch (sFieldID)
            {
                case "pvp":
                    WaitTime = CSPVPValueCfg.GetData("准备时间").f_fPVPValue; break;
                case "OneVSSeven":
                    WaitTime = CSActivitiesValueCfg.GetData("1vs7准备时间").f_uNum / 10f;
                    break;
                // An unmatched style leaves WaitTime at 0, so only the start bonus is added.
                default: break;
            }

            int Level;
            //pvp玩家基地等级值
            if (m_team.f_bIsPlayer)
            {
                // Player level defaults to 1 and is replaced by the owned economy tech value.
                Level = 1;
                if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("开启经济"))
                {
                    string t_TechID = SCR_AccountDataMgr.f_dicUserFinalOwn["开启经济"];
                    Level = (int)CSTechnologyCfg.GetData(t_TechID).f_fValue;
                }
            }
            //pvp电脑玩家
            else
            {
                // Enemy level is held at 1 or more.
                Level = CSPVPMgr.ms_uEnemyFortLevel > 1 ? CSPVPMgr.ms_uEnemyFortLevel : 1;
            }

            int fSecondMP = CSFortLevelCfg.GetData(Level).f_uSecondRecovery;

            CurMp += WaitTime * fSecondMP * 10 + CSPVPMgr.ms_uStartMp;
        }

        /// <summary>
        /// Does nothing in PVP refresh style, so no gear, per-second or interval ticks run there.
        /// The null checks keep a second call from registering the gear and per-second ticks twice;
        /// config values are reread on each call.
        /// </summary>
        public void StartRecoverMp()
        {
            if (CSSceneMgr.f_bPVPRefreshStyle)
                return;

            //魔法值恢复总档次
            m_uAllGear = I_Unity2Dll.RetBattleValueCfgNum("基地魔法值恢复总档");
            //每个档次间隔时间
            m_uInterValTime = I_Unity2Dll.RetBattleValueCfgNum("基地魔法值每档提升时间");
            //每个档次提升魔法
            m_uRecoverValue = I_Unity2Dll.RetBattleValueCfgNum("基地魔法值每档提升数值");

            if (m_GearTick == null)
            {
                // The interval is configured in seconds, and ticks take milliseconds.
                m_GearTick = CSBattleMgr.f_instance.RegisterTick(OnTickRecoverGear, 1000 * m_uInterValTime);
            }

            if (m_RecoverMpTick == null)
            {
                m_RecoverMpTick = CSBattleMgr.f_instance.RegisterTick(OnTickRecoverMp, 1000);
            }
            m_FortRecoverMp = I_Unity2Dll.RetBattleValueCfgNum("基地产生魔法");
            // Per-gatherer amount, read by OnTickRecoverMp when it fires.
            m_GatherRecoverMp = I_Unity2Dll.RetBattleValueCfgNum("采集兵每次采集魔法值");

            m_uRecoverMpTime = I_Unity2Dll.RetBattleValueCfgNum("恢复魔法值间隔") * 1000;
            m_fRecoverMpValue = I_Unity2Dll.RetBattleValueCfgNum("恢复魔法值");
            // A zero or negative interval leaves the interval recovery off.
            if (m_uRecoverMpTime > 0)
            {
                m_testRecoverMpTick = CSBattleMgr.f_instance.RegisterTick(OnTickRecoverMpTest, m_uRecoverMpTime);
            }
        }

        /// <summary>个人的恢复魔法值方法
        /// </summary>
        void OnTickRecoverMpTest()
        {
            //计算新的魔法值，不大于魔法值上限
            float curMp = Mathf.Min(m_fMaxMP - this.GetCurMP(0), m_fRecoverMpValue);

            //恢复战略值
            m_StrategyMp.AddMp((int)(m_fStrategyScale * curMp));
            //恢复科技值
            m_ProsperousMp.AddMp(m_fProsperousScale * curMp);
            //恢复升级值
            m_UpFortMp.AddMp(m_fUpFortScal * curMp);
            //当前魔法值
            curMp = (int)m_StrategyMp.f_fMp + m_ProsperousMp.f_fMp + m_UpFortMp.f_fMp;
            //刷新界面显示
            RefreshMP(curMp, m_fMaxMP);
        }

        /// <summary>
        /// Runs each second. The amount is gear times per-gear value, plus the per-gatherer amount
        /// for each gatherer, plus tech and fort-level recovery. With gear 2, per-gear 3, 4
        /// gatherers at 1, tech 5 and fort 2, this gives 6+4+5+2 = 17, which is stored in m_uMpNum
        /// and passed on as a gather gain.
        /// </summary>
        void OnTickRecoverMp()
        {
            int gatherCount = m_team.f_lstGatherMembers.Count;
            // Tech recovery is the level's base plus the level times its extra value, both from
            // the current level's row; at level 0 the extra term is 0.
            int techRecover = CSFortLevelRelationMagicCfg.GetData(m_uCurTechLevel).f_uSecondRecover
                + m_uCurTechLevel * CSFortLevelRelationMagicCfg.GetData(m_uCurTechLevel).f_uExtraValue;
            // Read on every tick, so a fort level change applies from the next second.
            int fortRecover = CSFortLevelCfg.GetData(m_fort.f_fFortLevel).f_uSecondRecovery;
            m_uMpNum = m_uCurGear * m_uRecoverValue + m_GatherRecoverMp * gatherCount + techRecover + fortRecover;
            RecoverMP(m_uMpNum, true, false, false);
        }

        /// <summary>
        /// Raises the gear by one each interval until it reaches the configured total, then
        /// unregisters its own tick. Gear starts at 1, so with a total of 5 it rises four times and
        /// the tick is dropped on the fifth run.
        /// </summary>
        void OnTickRecoverGear()
        {
            if (m_uCurGear < m_uAllGear)
            {
                m_uCurGear++;
            }
            else
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_GearTick);
            }
        }

        /// <summary>刷新当前魔法值和上限值
        /// </summary>
        public void RefreshMP(float fCurMP, float fMaxMP)
        {
            // Values are truncated to int before the team sees them, and the stored upgrade cost
            // is sent with them.
            m_team.RefreshMP((int)fCurMP, (int)fMaxMP, m_uUpgradeConMP);

            //刷新敌方基地魔法提示信息
            if (!m_team.f_bIsPlayer && SCR_EnemyMP.f_instance != null && CSBattleMgr.ms_bShowEnemyInfo)
            {
                // Label for the enemy fort, shown only when the enemy info flag is on and the
                // widget exists.
                SCR_EnemyMP.f_instance.SetLable("出兵：" + m_StrategyMp.f_fMp + " 科技：" + m_ProsperousMp.f_fMp + " 基地：" + m_UpFortMp.f_fMp);
            }
        }

        /// <summary>刷新升级消耗
        /// </summary>
        public void RefreshUpConsumeMP(int uConsumeMP)
        {
            // Stored so that every later RefreshMP sends the same cost.
            m_uUpgradeConMP = uConsumeMP;
            m_team.RefreshUpConsumeMP(uConsumeMP);
        }

        /// <summary>获取魔法值
        /// </summary>
        public void RecoverMP(int uDmg, bool bIsGather = false, bool bIsGuide = false, bool bImmediate = false)
        {
            //战场恢复魔法值（包含多种恢复）
            if (bIsGather)
            {
                // Gather gains are reported with both this amount and the last per-second total
                // m_uMpNum.
                CSDll2Unity.SetRecoverMP(m_fort.f_uEntityId, uDmg, m_team.f_bIsPlayer, m_uMpNum, bIsGuide);
            }

            if (bImmediate)
            {
                RecoverMPImmiediately(uDmg);
            }
            else
            {
                // Overload resolution picks the single-parameter RecoverMP here, because it needs
                // no default arguments. So this goes to the capped logic path and is not a
                // recursive call.
                RecoverMP(uDmg);
            }
        }

        /// <summary>GM恢复魔法值
        /// </summary>
        public void GM_RecoverMP(int uDmg, bool bIsGather = false, bool bIsGuide = false)
        {
            //战场恢复魔法值（包含多种恢复）
            if (bIsGather)
            {
                CSDll2Unity.SetRecoverMP(m_fort.f_uEntityId, uDmg, m_team.f_bIsPlayer, m_uMpNum, bIsGuide);
            }
            // GM gains always take the immediate path, so they skip the cap and the player bounce.
            RecoverMPImmiediately(uDmg);
        }

        //渲染魔法恢复
        public void RecoverMPImmiediately(int uDmg)
        {
            // Adds the full amount with no cap check, split by the pool shares, then shows the new
            // total.
            float curMp = uDmg;
            //经济值
            {
                m_StrategyMp.AddMp((int)(m_fStrategyScale * curMp));
            }

            {
                m_ProsperousMp.AddMp(m_fProsperousScale * curMp);
            }

            {
                m_UpFortMp.AddMp(m_fUpFortScal * curMp);
            }

            // The int cast binds to the strategy value alone, so only that pool is truncated in
            // the sum.
            curMp = (int)m_StrategyMp.f_fMp + m_ProsperousMp.f_fMp + m_UpFortMp.f_fMp;
            RefreshMP(curMp, m_fMaxMP);
        }

        /// <summary>逻辑恢复魔法
        /// </summary>
        public void RecoverMP(int uDmg)
        {
            // curMp is the capped amount and uDmg the raw one. With a cap of 100, a total of 95
            // and a gain of 10, curMp becomes 5 while uDmg stays 10. At or above the cap, both
            // become 0.
            float curMp = uDmg;

            float uCurMP = m_StrategyMp.f_fMp + m_ProsperousMp.f_fMp + m_UpFortMp.f_fMp;
            if (uCurMP >= m_fMaxMP)
            {
                uDmg = 0;
                curMp = 0;
                uCurMP = m_fMaxMP;
            }
            else if (uCurMP + curMp > m_fMaxMP)
            {
                curMp = m_fMaxMP - uCurMP;
            }

            //玩家数据
            if (m_team.f_bIsPlayer)
            {
                //军师技能恢复魔法是否增加
                if (CSCounsellor._sOnBattleCounsellorName != null)
                {
                    CSCounsellorCfg t_CounsellorData = CSCounsellorCfg.GetData(CSCounsellor._sOnBattleCounsellorName);
                    for (int i = 0; i < t_CounsellorData.addInfoNum; ++i)
                    {
                        string skillName;
                        string skillAttribute;
                        float skillAddValue;
                        t_CounsellorData.GetASkillAddInfo(i, out skillName, out skillAttribute, out skillAddValue);
                        if (skillName.Contains("魔法") && skillAttribute.Contains("恢复速度"))
                        {
                            // Each counsellor entry on recovery speed scales the raw gain: 10 with
                            // 0.5 becomes 15.
                            float skillAddMaxMP = uDmg + uDmg * skillAddValue;
                            uDmg = (int)skillAddMaxMP;
                        }
                    }
                }
                // On a FightThreeHeadsDragon field the raw gain is cleared, so the bounce starts
                // no tick. Player pools are not added to in this method; the bounce tick feeds
                // them.
                if (m_sFieldType.Contains("FightThreeHeadsDragon"))
                {
                    uDmg = 0;
                }
                //魔法值控制在一个范围内曲线增长
                MagicValueBounce((int)curMp, (int)uDmg);
            }
            //电脑玩家
            else
            {
                //常态增加魔法值
                m_StrategyMp.AddMp((int)(m_fStrategyScale * curMp));
                m_ProsperousMp.AddMp(m_fProsperousScale * curMp);
                m_UpFortMp.AddMp(m_fUpFortScal * curMp);

                // Enemy forts get the capped amount at once; the int cast truncates only the
                // strategy value in this sum.
                curMp = (int)m_StrategyMp.f_fMp + m_ProsperousMp.f_fMp + m_UpFortMp.f_fMp;
                RefreshMP(curMp, m_fMaxMP);
            }
        }

        #region 魔法值美化
        /// <summary>
        /// Starts a tick that adds one point per run. Its rate is the gain, limited to 50, minus
        /// the population step times the configured per-step reduction. With a gain of 20, a step
        /// of 2 and a reduction of 3, the rate is 14 and the tick fires every 1000/14 = 71 ms. A
        /// rate of 0 or less starts no tick.
        /// </summary>
        void MagicValueBounce(int uCurMP, int uAddMP)
        {
            // Any running bounce tick is dropped first, so each new gain restarts the feed at its
            // own rate.
            UnRegisterBounceTick();
            if (uAddMP > 50)
            {
                m_uPreMP = uCurMP - 50;
                uAddMP = 50;
            }
            else
            {
                m_uPreMP = uCurMP - uAddMP;
            }

            // In PVP refresh style the add is forced to 0, so no tick starts.
            if (CSSceneMgr.f_bPVPRefreshStyle) uAddMP = 0;

            if (m_MpBounceTick == null && uAddMP != 0)
            {
                float PerLower = CSBattleValueCfg.GetData("每阶降低数目").f_fNum;
                // Population rate minus 1 gives the step; the int cast truncates it, so a rate of
                // 2.7 gives a step of 1.
                float Dex = SCR_SetPopulationText.f_instance.f_fRate - 1;
                int uMagicRecover = uAddMP - (int)(Dex) * (int)PerLower;
                if (uMagicRecover <= 0) uMagicRecover = 0;
                CurMagicRecover = uMagicRecover;
                CurDex = (int)Dex;
                if (uMagicRecover > 0)
                {
                    // The interval uses integer division of 1000 by the rate, so it fires about
                    // rate times per second.
                    m_MpBounceTick = CSBattleMgr.f_instance.RegisterTick(OnTickMpBounce, 1000 / uMagicRecover);
                }
            }
        }

        /// <summary>
        /// Adds up to one point across the pools each tick and stops at the cap, and shows the
        /// total from before the add; the total shown stops at the cap.
        /// </summary>
        void OnTickMpBounce()
        {
            // For the player, the pools grow only here, by at most one point per run. The tick
            // removes itself once the total reaches the cap.
            float curMp = m_StrategyMp.f_fMp + m_ProsperousMp.f_fMp + m_UpFortMp.f_fMp;
            if (curMp >= m_fMaxMP)
            {
                UnRegisterBounceTick();
                return;
            }
            // The last step is partial: with a cap of 100 and a total of 99.5, only 0.5 is added.
            float fAdd = Mathf.Min(1f, m_fMaxMP - curMp);
            //常态增加魔法值
            m_StrategyMp.AddMp(m_fStrategyScale * fAdd);
            m_ProsperousMp.AddMp(m_fProsperousScale * fAdd);
            m_UpFortMp.AddMp(m_fUpFortScal * fAdd);

            if (m_fMaxMP - curMp > 1)
            {
                //渲染魔法恢复
                SCR_SetCurMagicValue.f_instance.MagicValueBounce((int)curMp, (int)m_fMaxMP);
            }

            // When the gap is one or less, the shown value moves up by one and the check below
            // then clamps it. So a total of 99.5 under a cap of 100 shows 100 twice.
            if (m_fMaxMP - curMp <= 1 && m_fMaxMP - curMp > 0)
            {
                curMp++;
                //渲染魔法恢复
                SCR_SetCurMagicValue.f_instance.MagicValueBounce((int)curMp, (int)m_fMaxMP);
            }

            if (curMp >= m_fMaxMP)
            {
                curMp = m_fMaxMP;
                //渲染魔法恢复
                SCR_SetCurMagicValue.f_instance.MagicValueBounce((int)curMp, (int)m_fMaxMP);
            }
        }

        /// <summary>
        /// Does nothing when no bounce tick is registered, and nulls the field so that a new one
        /// can be registered.
        /// </summary>
        void UnRegisterBounceTick()
        {
            if (m_MpBounceTick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_MpBounceTick);
                m_MpBounceTick = null;
            }
        }
        #endregion


        /// <summary>科技升级
        /// </summary>
        public void TechUpgrade(int uLevel)
        {
            // Read by OnTickRecoverMp on its next run; the upgrade cost is not refreshed here.
            m_uCurTechLevel = uLevel;
        }

        /// <summary>停止恢复魔法值
        /// </summary>
        public void StopRecoverMP()
        {
            // Stops the per-second and gear ticks and any running bounce feed.
            if (m_RecoverMpTick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_RecoverMpTick);
            }

            if (m_GearTick != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_GearTick);
            }
            UnRegisterBounceTick();
        }

        /// <summary>逻辑检测是否拥有足够魔法值
        /// </summary>
        public bool IsHaveEnoughMP(float fMP, int uType = 1)
        {
            // Only the strategy pool is checked, and uType is not read.
            return m_StrategyMp.CheckEnough(fMP);
        }

        /// <summary>逻辑消耗魔法值
        /// </summary>
        public void UseMP(float fMP, int uType = 1)
        {
            // Spends from the strategy pool only, then shows the total of all three pools.
            m_StrategyMp.UseMp(fMP);

            float curMp = m_StrategyMp.f_fMp + m_ProsperousMp.f_fMp + m_UpFortMp.f_fMp;

            RefreshMP(curMp, m_fMaxMP);
        }

        /// <summary>获取当前魔法值
        /// </summary>
        /// <param name="uType">
        /// 0,总魔法
        /// 1，策略魔法
        /// 2，升级魔法
        /// 3，科技魔法
        /// </param>
        public float GetCurMP(int uType = 0)
        {
            if (uType == 0) return m_StrategyMp.f_fMp + m_UpFortMp.f_fMp + m_ProsperousMp.f_fMp;
            else if (uType == 1) return m_StrategyMp.f_fMp;
            else if (uType == 2) return m_UpFortMp.f_fMp;
            else if (uType == 3) return m_ProsperousMp.f_fMp;
            // Any other type returns 0.
            return 0;
        }

        /// <summary>设置最佳刷新状态
        /// </summary>
        public void SetBestRefreshState(bool bState)
        {
            // A repeated call with the same state returns early, so the other pools are not
            // attached twice.
            if (bState == m_bBestRefresh) return;
            else
            {
                //激活最佳刷新
                if (bState)
                {
                    m_bBestRefresh = true;
                    //把升级类型跟科技类型添加会策略类型里面
                    m_StrategyMp.AddEnjoyCategories(m_ProsperousMp);
                    m_StrategyMp.AddEnjoyCategories(m_UpFortMp);
                }
                else
                {
                    m_bBestRefresh = false;
                    m_StrategyMp.DelEnjoyCategories(m_ProsperousMp);
                    m_StrategyMp.DelEnjoyCategories(m_UpFortMp);
                }
            }
        }


        /// <summary>修改魔法值上限
        /// </summary>
        public void SetFortMaxMp(float uFortLevel)
        {
            // Recomputed from the fort level config, and then the counsellor bonus compounds per
            // match as in the constructor. There is no team check, so enemy forts get the bonus
            // here too.
            m_fMaxMP = CSFortLevelCfg.GetData(uFortLevel).f_uLimitMP;
            if (CSCounsellor._sOnBattleCounsellorName != null)
            {
                CSCounsellorCfg t_CounsellorData = CSCounsellorCfg.GetData(CSCounsellor._sOnBattleCounsellorName);
                for (int i = 0; i < t_CounsellorData.addInfoNum; ++i)
                {
                    string skillName;
                    string skillAttribute;
                    float skillAddValue;
                    t_CounsellorData.GetASkillAddInfo(i, out skillName, out skillAttribute, out skillAddValue);
                    if (skillName.Contains("魔法") && skillAttribute.Contains("上限"))
                    {
                        float skillAddMaxMP = this.m_fMaxMP + this.m_fMaxMP * skillAddValue;
                        this.m_fMaxMP = (int)skillAddMaxMP;
                    }
                }
            }

            // With the static flag set, the gap to the new cap is added: a cap of 200 and a total
            // of 150 add 50.
            if (ms_bUpgradeAddMp)
            {
                //升级时补满魔法值
                float CurMP = m_fMaxMP - GetCurMP(0);
                m_StrategyMp.AddMp((int)(m_fStrategyScale * CurMP));
                m_ProsperousMp.AddMp(m_fProsperousScale * CurMP);
                m_UpFortMp.AddMp(m_fUpFortScal * CurMP);

                CurMP = (int)m_StrategyMp.f_fMp + m_ProsperousMp.f_fMp + m_UpFortMp.f_fMp;

                //刷新魔法值
                RefreshMP(CurMP, m_fMaxMP);
            }
        }

        /// <summary>获取每次应该恢复的魔法值
        /// </summary>
        public int f_uMpNum
        {
            // Last per-second total computed by OnTickRecoverMp; 0 before its first run.
            get { return m_uMpNum; }
        }


        /// <summary>基地最大魔法
        /// </summary>
        public float f_fMaxMP
        {
            get { return m_fMaxMP; }
            // Sets the cap directly, with no counsellor bonus and no display refresh.
            set { this.m_fMaxMP = value; }
        }

        /// <summary>
        /// Field id captured in the constructor and matched by substring there and in RecoverMP.
        /// </summary>
        string m_sFieldType;
    }
}
