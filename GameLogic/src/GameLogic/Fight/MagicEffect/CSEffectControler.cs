/*
 * Keeps a global budget for particle effects, limiting both the number of live effect units and
 * the total particle count. The static constructor reads both limits from config, and reads the
 * saved on/off switch. CreateParticleEffect spawns an effect from the pool and adds its counts to
 * the running totals. It then enforces the budget, first by despawning the oldest tracked effects
 * whole, then by stripping child emitters until the particle total is under the limit.
 * OnEffectDisable undoes the bookkeeping when an effect goes away.
 */
using GameEngine.Pool;
using GameEngine.SaveData;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Effect;
using GameLogic.Common;
using GameLogic.Rpc;
using GameLogic.Scene;
using UnityEngine;
using System.Collections.Generic;

namespace GameLogic.Fight.MagicEffect
{
    ///特效播放控制类
    class CSEffectControler
    {
        public static List<string> ms_lstEffect = new List<string>();
        public static List<GameObject> ms_lstParticleEffect = new List<GameObject>();
        public static bool ms_bShowEffectName = false;
        public static bool ms_bShowParticleNum = false;
        private static bool bShowEffect = false;
        /// <summary>
        /// Tracked live effects, oldest first; eviction always starts at index 0.
        /// </summary>
        static List<SCR_Effect> ms_lstEffectObjs = new List<SCR_Effect>();
        /// <summary>
        /// Running totals: the sum of f_uEffectCount and f_uParticleNum over the tracked effects,
        /// clamped at zero when subtracting.
        /// </summary>
        static int ms_uEffectCount = 0;
        static int ms_uParticleNum = 0;
        static int ms_uMaxEffectCount;
        static int ms_uMaxParticleNum;

        static CSEffectControler()
        {
            ms_uMaxEffectCount = CSMainLineValueCfg.GetData("特效最大数量").num;
            ms_uMaxParticleNum = CSMainLineValueCfg.GetData("特效粒子最大数量").num;

            // A missing or empty saved value means effects are on; any stored text other than
            // "true" means off.
            Dictionary<string, string> dicInfo = CSSaveData.readData("特效播放开关");
            if (dicInfo.ContainsKey("sMsg") && !string.IsNullOrEmpty(dicInfo["sMsg"]))
            {
                bShowEffect = dicInfo["sMsg"] == "true" ? true : false;
            }
            else
            {
                bShowEffect = true;
            }
        }
        /// <summary>
        /// 切换播放特效开关设置
        /// </summary>
        public static void SwitchShowEffect()
        {
            // Saves the opposite of the current state, then flips the flag in memory, so the
            // stored value and the flag stay equal.
            if (bShowEffect)
            {
                CSSaveData.saveData("特效播放开关", "false", "逻辑数据");
            }
            else
            {
                CSSaveData.saveData("特效播放开关", "true", "逻辑数据");
            }
            bShowEffect = !bShowEffect;
        }
        /// <summary>
        /// 解断特效是否播放
        /// </summary>
        public static bool f_ShowEffect
        {
            get { return bShowEffect; }
        }
        /// <summary>
        /// 测试代码部分答应出是否播放特效
        /// </summary>
        public static string TestShowEffect()
        {
            if (!bShowEffect)
            {
                return "关";
            }
            return "开";
        }

        /// <summary>
        /// 创建播放一个粒子特效
        /// </summary>
        /// <param name="sMainName">主粒子名</param>
        /// <param name="pos">坐标位置</param>
        /// <param name="fDestoryTime">销毁时间</param>
        /// <param name="fScale">缩放比例</param>
        public static GameObject CreateParticleEffect(
            string sMainName, Vector3 pos,
            float fDestoryTime = 1f, float fScale = 1f, bool bIsBind = false,
            GameObject goBone = null, Quaternion rotation = new Quaternion(),
            bool bIsLoop = false, bool bIsFollow = false, bool bFromCfg = true, bool bAutoDestroy = true)
        {
            // In pvp and Snatch fields, effects whose name contains "Base" are not created and the
            // caller gets null.
            if (CSSceneMgr.f_sCurFieldId.Contains(@"pvp") || CSSceneMgr.f_sCurFieldId.Contains(@"Snatch"))
            {
                if (sMainName.Contains("Base"))
                {
                    return null;
                }
            }

            SCR_Effect scrEffect = CSPrefabMgr.CreateParticleEffectPrefab(sMainName);
            if (scrEffect == null)
            {
                return null;
            }
            // Registered and counted before any limit check, so the new effect itself counts
            // toward the budget. It sits last in the list, so it is evicted last.
            ms_lstEffectObjs.Add(scrEffect);
            scrEffect.f_bRemove = false;
            scrEffect.f_bEffectControler = true;

            ms_uEffectCount += scrEffect.f_uEffectCount;
            ms_uParticleNum += scrEffect.f_uParticleNum;

            // Zero for either argument is treated as the default of 1.
            if (fDestoryTime == 0f)
            {
                fDestoryTime = 1f;
            }
            if (fScale == 0f)
            {
                fScale = 1f;
            }

            GameObject goMain = scrEffect.f_MainObj;
            GameObject go = scrEffect.gameObject;
            // The saved on/off flag is handed to the effect, which applies it itself; creation and
            // counting happen either way.
            scrEffect.ReSetEffect(sMainName, pos, fScale, rotation, bIsBind, goBone, bIsFollow, bFromCfg, bShowEffect);

            // A non-looping particle system uses the effect's own lifetime, overriding the
            // caller's destroy time.
            if (null != go.particleSystem)
            {
                go.particleSystem.loop = bIsLoop;

                if (!bIsLoop)
                {
                    fDestoryTime = scrEffect.f_fDestoryTime;
                }
            }

            // A negative destroy time means the caller owns the effect: no timed despawn, and the
            // budget is not enforced on this call.
            if (fDestoryTime < 0f)
            {
                return goMain;
            }

            if (bAutoDestroy)
            {
                CSPoolManager.DespawnAfterSeconds(goMain, fDestoryTime);
            }

            // Whole-effect eviction: with a limit of 10 and three effects of 4 units each, adding
            // the third gives 12, so the first is despawned, leaving 8.
            while (ms_uEffectCount > ms_uMaxEffectCount)
            {
                if (ms_lstEffectObjs.Count == 0)
                {
                    break;
                }

                SCR_Effect scrOld = ms_lstEffectObjs[0];
                ms_uEffectCount = Mathf.Max(ms_uEffectCount - scrOld.f_uEffectCount, 0);
                ms_uParticleNum = Mathf.Max(ms_uParticleNum - scrOld.f_uParticleNum, 0);
                // The effect's counts are cleared before despawning. If a later OnEffectDisable
                // runs for the same effect, it subtracts nothing.
                scrOld.ClearEffectCount();
                ms_lstEffectObjs.Remove(scrOld);
                if (scrOld != null)
                {
                    CSPoolManager.Despawn(scrOld.f_MainObj);
                }
            }

            // The check is strict, so a total exactly at the limit still goes on to trimming.
            if (ms_uParticleNum < ms_uMaxParticleNum)
            {
                return goMain;
            }

            for (int i = 0; i < ms_lstEffectObjs.Count; ++i)
            {
                SCR_Effect scrEff = ms_lstEffectObjs[i];
                // Each effect is asked to drop the current excess and returns how many it removed.
                // With 120 particles and a limit of 100, the first effect is asked for 20; if it
                // removes 15, the next is asked for 5.
                int uRemoveNum = scrEff.RemoveChildH(ms_uParticleNum - ms_uMaxParticleNum);
                ms_uParticleNum -= uRemoveNum;

                if (ms_uParticleNum < ms_uMaxParticleNum)
                {
                    return goMain;
                }
            }

            // Second pass using RemoveChildM, reached only if the RemoveChildH pass could not get
            // under the limit. The effect is returned even if the budget is still exceeded.
            for (int i = 0; i < ms_lstEffectObjs.Count; ++i)
            {
                SCR_Effect scrEff = ms_lstEffectObjs[i];
                int uRemoveNum = scrEff.RemoveChildM(ms_uParticleNum - ms_uMaxParticleNum);
                ms_uParticleNum -= uRemoveNum;

                if (ms_uParticleNum < ms_uMaxParticleNum)
                {
                    return goMain;
                }
            }

            return goMain;
        }

        public static void OnEffectDisable(SCR_Effect scr)
        {
            // Subtracts this effect's share and forgets it; clamping keeps the totals from going
            // negative.
            ms_uEffectCount = Mathf.Max(ms_uEffectCount - scr.f_uEffectCount, 0);
            ms_uParticleNum = Mathf.Max(ms_uParticleNum - scr.f_uParticleNum, 0);
            scr.ClearEffectCount();
            ms_lstEffectObjs.Remove(scr);
        }
    }
}
