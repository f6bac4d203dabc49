/*
 * Static tutorial helper that draws guide frames over soldier buttons in the battle's arms-button
 * grid. Init must run first, because every method uses the button manager and grid it caches. A
 * frame sits at the grid's local position plus button index times cell width. The immediate
 * variants create a frame at once and freeze time; the named variant freezes only when masked. The
 * waiting variant registers a battle tick that later frames a button whose icon is active, or else
 * hands over to CheckWaiting to find another active button.
 */
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.BattleAddSoldier;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameLogic.UI.Demo2Scene.Guide
{
    class CSSoldierClickGuide
    {
        /// <summary>
        /// 显示引导的按钮的Index
        /// </summary>
        public static int ms_uArmsBtnIndex=0;

        /// <summary>
        /// 是否可以顺序创建引导选中框
        /// </summary>
        public static bool ms_bCanCreateOneByOne = false;

        /// <summary>
        /// 倒计时多少秒显示选中框，停止倒计时则需要终止
        /// </summary>
        public static int ms_uWaitingIndex;

        /// <summary>
        /// Pending delay tick; null when none. InvokeWaiting treats null as cancelled, so a tick
        /// that fires after Stop does nothing.
        /// </summary>
        public static CSTick ms_tickWaiting;
        private static SCR_ArmsBtnMgr ms_ArmsBtnMgr;

        private static UIGrid ms_Grid;

        /// <summary>
        /// Caches the player's button manager and its grid and clears any pending wait; it must be
        /// called before any other method here.
        /// </summary>
        public static void Init()
        {
            ms_ArmsBtnMgr = SCR_ArmsBtnMgr.InstancePlayer;
            ms_Grid = ms_ArmsBtnMgr.GetComponent<UIGrid>();
            ms_uWaitingIndex = -1;
        }

        /// <summary>
        /// 依次创建选中框
        /// </summary>
        public static void ArmsBtnCreateWireFrameOneByOne()
        {
            if (!ms_bCanCreateOneByOne)
            {
                return;
            }
            // When the current index reaches the last child, further sequential frames are
            // switched off, but this last frame is still drawn below.
            if (ms_Grid.transform.childCount - 1 == ms_uArmsBtnIndex)//如果一共有7个按钮，那么最后的index只能是6
            {
                ms_bCanCreateOneByOne = false;
            }
            // The x offset is index × cellWidth; for example, index 2 with a cellWidth of 100 puts
            // the frame 200 units right of the grid position.
            CSWireFrame.CreateWireFrame(ms_ArmsBtnMgr.f_vecGridLocalPos + Vector3.right * ms_Grid.cellWidth * ms_uArmsBtnIndex, ms_Grid.cellWidth, ms_Grid.cellHeight, CSWireFrame.TipPos.Up, "点击开始建造", b3D: false, bShowMask: true, bShowWireFrame: true, bChangeSp: false);
            // Time scale 0 pauses the battle until something else restores it.
            SCR_GameMain.SetTimeScale(0f);
            ms_uArmsBtnIndex++;
        }

        /// <summary>
        /// 创造出生费用不足时的选中框
        /// </summary>
        /// <param name="uIndex">SCR_ArmsBtnList中的Index，不是Child的Index</param>
        public static void ArmsBtnCreateWireFrameClearCD(int uIndex)
        {
            CSWireFrame.CreateWireFrame(ms_ArmsBtnMgr.f_vecGridLocalPos + Vector3.right * ms_Grid.cellWidth * uIndex, ms_Grid.cellWidth, ms_Grid.cellHeight, CSWireFrame.TipPos.Up, "点击开始建造", b3D: false, bShowMask: true, bShowWireFrame: true, bChangeSp: true);
            SCR_GameMain.SetTimeScale(0f);
        }

        /// <summary>
        /// 创建引导战士按钮，
        /// </summary>
        /// <param name="sName">MyRes下的预设名</param>
        /// <param name="bShowMask">是否遮罩</param>
        /// <param name="bShowWireFrame">是否显示选中框</param>
        public static void ArmsBtnCreateWireFrameByName(string sName, bool bShowMask, bool bShowWireFrame)
        {
            List<SCR_ArmsBtn> lstArmsBtn = ms_ArmsBtnMgr.f_lstArmsBtn;
            int uIndex = 0;
            string sSoliderName;
            for (int i = 0; i < lstArmsBtn.Count; i++)
            {
                sSoliderName = lstArmsBtn[i].f_sSoldierName;
                if (sSoliderName == sName)
                {
                    // If several buttons match, the last one wins; with no match uIndex stays 0
                    // and the first slot is framed.
                    uIndex = lstArmsBtn[i].f_uIndex;
                }
            }
            CSWireFrame.CreateWireFrame(ms_ArmsBtnMgr.f_vecGridLocalPos + Vector3.right * ms_Grid.cellWidth * uIndex, ms_Grid.cellWidth, ms_Grid.cellHeight, CSWireFrame.TipPos.Up, "点击开始建造", b3D: false, bShowMask: bShowMask, bShowWireFrame: bShowWireFrame, bChangeSp: true);
            if (bShowMask)
            {
                SCR_GameMain.SetTimeScale(0f);
            }
        }

        /// <summary>
        /// 创建应该点击哪个按钮的引导
        /// </summary>
        /// <param name="uIndex">SoliderBtn的Index，不是Child的index</param>
        public static void ArmsBtnCreateWireFrameWaiting(int uIndex, float fTime)
        {
            // Only one wait can be pending; later requests are dropped until StopCreateWireFrame
            // clears the index to -1.
            if (ms_uWaitingIndex != -1)
            {
                return;//只允许该状态下Wait一个人
            }
            ms_uWaitingIndex = uIndex;
            // Seconds to milliseconds: an fTime of 1.5 registers a 1500 ms tick.
            ms_tickWaiting = CSBattleMgr.f_instance.RegisterTick(InvokeWaiting, (int)(fTime * 1000));
        }

        /// <summary>
        /// 停止该状态下对该兵的Wait
        /// </summary>
        public static void StopCreateWireFrame()
        {
            CSBattleMgr.f_instance.UnRegisterTick(ms_tickWaiting);
            ms_tickWaiting = null;
            ms_uWaitingIndex = -1;       
        }

        private static void InvokeWaiting() 
        {
            if (CSBattleMgr.f_instance.f_bGameOver)//很有可能延时到下一关
            {
                return;
            }
            if (ms_tickWaiting == null) //防止切换场景结束还继续执行
            {
                return;
            }
            List<SCR_ArmsBtn> lstArmsBtn = ms_ArmsBtnMgr.f_lstArmsBtn;
            // If the awaited button's icon is no longer active, the wait is cancelled and another
            // active button is sought instead.
            if (!lstArmsBtn[ms_uWaitingIndex]._goArmsIcon.activeSelf)
            {
                // Saved first because StopCreateWireFrame resets ms_uWaitingIndex to -1.
                int uPreIndex = ms_uWaitingIndex;
                StopCreateWireFrame();
                CheckWaiting(uPreIndex);
                return;
            }
            // Unregisters itself so the frame is drawn once; ms_uWaitingIndex stays set, so no new
            // wait starts until StopCreateWireFrame runs.
            CSBattleMgr.f_instance.UnRegisterTick(ms_tickWaiting);
            ms_tickWaiting = null;
            // Drawn with no mask or outline and without freezing time, so play continues.
            CSWireFrame.CreateWireFrame(ms_ArmsBtnMgr.f_vecGridLocalPos + Vector3.right * ms_Grid.cellWidth * ms_uWaitingIndex, ms_Grid.cellWidth, ms_Grid.cellHeight, CSWireFrame.TipPos.Up, "点击开始建造", b3D:false,bShowMask:false,bShowWireFrame:false,bChangeSp: true);
        }

        /// <summary>
        /// 判断剩余的兵所需费用是否可用，被清除的兵不计算在内
        /// </summary>
        public static void CheckWaiting(int uPreIndex)
        {
            List<SCR_ArmsBtn> lstArmsBtn = ms_ArmsBtnMgr.f_lstArmsBtn;
            int uIndex = -1;
            for (int i = 0; i < lstArmsBtn.Count; i++)
            {
                // Soldiers already in the battle add list are skipped, and so is the button just
                // abandoned, so the guide moves on to a different one.
                if (CSBattleAddSoldier.ms_lstSoldierName != null && CSBattleAddSoldier.ms_lstSoldierName.Contains(lstArmsBtn[i].f_sSoldierName)) continue; //如果列表中有相同兵则不显示出生条件已满足的
                int btnIndex = lstArmsBtn[i].f_uIndex;
                if (lstArmsBtn[i]._goArmsIcon.activeSelf && uPreIndex != btnIndex)
                {
                    // The last active, non-skipped button in list order wins; if none qualifies,
                    // uIndex stays -1 and no wait starts.
                    uIndex = btnIndex;
                }
            }
            if (uIndex == -1)
            {
                return;
            }
            // The delay comes from a battle value config entry in seconds and goes through the
            // same single-wait rule.
            float fTime = CSBattleValueCfg.GetData("指引出兵时间").f_fNum;
            ArmsBtnCreateWireFrameWaiting(uIndex, fTime);
        }
    }
}
