/*
 * Decides the effect-complexity and material-quality levels, caching each in a static field. Each
 * property reads its saved value lazily on the first get. When nothing usable is saved, it calls
 * GetDefaultLevelOnFirstRun, which picks 1, 2 or 3 from the platform, GPU vendor, GPU name and
 * screen width, caches and saves that result, and sets ms_bFirstRun. The three vendor helpers
 * follow one pattern: a base of 1 for effects and 2 for materials, then substring matches on the
 * GPU name override it.
 */
using System;
using UnityEngine;
using GameEngine.SaveData;

namespace GameLogic.Config.MultiLevelMatEffect
{
    /// <summary>
    /// 存储特效与材质等级调整的数据
    /// </summary>
    public class CSMultiLevelMatEffect
    {
        /// <summary>
        /// 特效等级：分别对应 低中高
        /// </summary>
        private const int LOW_LEVEL = 1;
        private const int MIDDLE_LEVEL = 2;
        private const int HIGH_LEVEL = 3;

        private static EEffectComplexLevel ms_effectComplexLevel = EEffectComplexLevel.none;
        public static EEffectComplexLevel f_CurEffectComplexLevel
        {
            get
            {
                // The none value means the level is not yet resolved, so storage is read at most
                // once per run unless the setter writes none back.
                if (ms_effectComplexLevel == EEffectComplexLevel.none)
                {
                    string level = "";
                    // A missing sMsg entry and an empty value are handled alike: both lead to
                    // computing and saving a device default.
                    var data = CSSaveData.readData("特效等级");
                    if (data.ContainsKey("sMsg"))
                        level = data["sMsg"];

                    // A saved value such as "2" is parsed and cast straight to the enum; a
                    // non-numeric saved string makes int.Parse throw.
                    if (level != null && level != "")
                        ms_effectComplexLevel = (EEffectComplexLevel)int.Parse(level);
                    else
                        ms_effectComplexLevel = (EEffectComplexLevel)GetDefaultLevelOnFirstRun("特效等级");
                }
                return ms_effectComplexLevel;
            }
            // This setter only writes the cached field and does not call any save.
            set { ms_effectComplexLevel = value; }
        }
        private static EMaterialLevel ms_materialLevel = EMaterialLevel.none;
        public static EMaterialLevel f_CurMaterialLevel
        {
            get
            {
                // Same lazy pattern as the effect level, under its own save key.
                if (ms_materialLevel == EMaterialLevel.none)
                {
                    string level = "";
                    var data = CSSaveData.readData("材质等级");
                    if (data.ContainsKey("sMsg"))
                        level = data["sMsg"];

                    if (level != null && level != "")
                        ms_materialLevel = (EMaterialLevel)int.Parse(level);
                    else
                        ms_materialLevel = (EMaterialLevel)GetDefaultLevelOnFirstRun("材质等级");
                }
                return ms_materialLevel;
            }
            set { ms_materialLevel = value; }
        }

        /// <summary>
        /// 在第一次运行时，根据设备设定默认等级
        /// </summary>
        /// <param name="sTarget"></param>
        /// <returns>等级</returns>
        private static int GetDefaultLevelOnFirstRun(string sTarget)
        {
            Debug.Log("首次运行");
            // Set whenever a default is computed, once per property, so a run that finds neither
            // value saved enters here twice.
            ms_bFirstRun = true;
            int defaultLevel = (int)HIGH_LEVEL;
            // Windows编辑器与Windows平台使用固定等级
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.WindowsPlayer)
            {
                // On the Windows editor and player the GPU is not inspected: effects get 1 and
                // materials get 2.
                if (sTarget == "特效等级")
                    defaultLevel = (int)LOW_LEVEL;
                else if (sTarget == "材质等级")
                    defaultLevel = (int)MIDDLE_LEVEL;
            }
            else
            {
                Resolution resolution = Screen.currentResolution;
                string vendor = SystemInfo.graphicsDeviceVendor;    //GPU Vendor
                string GPU = SystemInfo.graphicsDeviceName;         // GPU名

                // An exact, case-sensitive match on the vendor string; any other vendor keeps the
                // starting value of 3 for both targets.
                switch (vendor)
                {
                    //如果是基于ARM芯片
                    case "ARM":
                        defaultLevel = Get_ARM_DefaultLevel(GPU, resolution, sTarget);
                        break;
                    //如果是基于Imagination Technologies芯片
                    case "Imagination Technologies":
                        defaultLevel = Get_Imagination_DefaultLevel(GPU, resolution, sTarget);
                        break;
                    //如果是基于Qualcomm芯片
                    case "Qualcomm":
                        defaultLevel = Get_Qualcomm_DefaultLevel(GPU, resolution, sTarget);
                        break;
                    default:
                        break;
                }
            }

            // Also writes the cache directly, so the level is set before the caller assigns the
            // returned value again.
            if (sTarget == "特效等级")
                ms_effectComplexLevel = (EEffectComplexLevel)defaultLevel;
            else if (sTarget == "材质等级")
                ms_materialLevel = (EMaterialLevel)defaultLevel;

            // Once the default is saved, the next run reads it back and does not compute a default
            // again.
            CSSaveData.saveData(sTarget, defaultLevel, "登录前数据");
            Debug.Log("默认特效与材质等级 " + defaultLevel);
            return defaultLevel;
        }

        /// <summary>
        /// ARM_GPU默认等级设置
        /// </summary>
        private static int Get_ARM_DefaultLevel(string GPU, Resolution resolution, string sTarget)
        {
            int defaultLevel = (int)LOW_LEVEL;
            if (sTarget == "材质等级")
                defaultLevel = (int)MIDDLE_LEVEL;

            // Branches are tested in order and the first matching substring wins; names that match
            // none keep the base of 1 for effects and 2 for materials.
            if (GPU.Contains("Mali-T6"))
            {
                // For effects, a first-branch GPU on a 2560-pixel-wide screen gets 1 and on a
                // 1920-wide screen gets 2; materials get 2 at any width.
                if (sTarget == "特效等级" && resolution.width > 1920)
                    defaultLevel = (int)LOW_LEVEL;
                else
                    defaultLevel = (int)MIDDLE_LEVEL;
            }
            else if (GPU.Contains("Mali-T7"))
            {
                defaultLevel = (int)MIDDLE_LEVEL;
            }
            else if (GPU.Contains("Mali-T8"))
            {
                defaultLevel = (int)HIGH_LEVEL;
            }

            return defaultLevel;
        }

        /// <summary>
        /// Imagination_GPU默认等级设置
        /// </summary>
        private static int Get_Imagination_DefaultLevel(string GPU, Resolution resolution, string sTarget)
        {
            int defaultLevel = (int)LOW_LEVEL;
            if (sTarget == "材质等级")
                defaultLevel = (int)MIDDLE_LEVEL;

            if (GPU.Contains("PowerVR G 6"))
            {
                if (sTarget == "特效等级" && resolution.width > 1920)
                    defaultLevel = (int)LOW_LEVEL;
                else
                    defaultLevel = (int)MIDDLE_LEVEL;
            }
            else if (GPU.Contains("PowerVR GX 6") || GPU.Contains("PowerVR GE 7") || GPU.Contains("PowerVR GT 7"))
            {
                defaultLevel = (int)HIGH_LEVEL;
            }

            return defaultLevel;
        }

        /// <summary>
        /// Qualcomm_GPU默认等级设置
        /// </summary>
        private static int Get_Qualcomm_DefaultLevel(string GPU, Resolution resolution, string sTarget)
        {
            int defaultLevel = (int)LOW_LEVEL;
            if (sTarget == "材质等级")
                defaultLevel = (int)MIDDLE_LEVEL;

            // In this branch effects are set to 1 and materials keep their base of 2, with no
            // width check.
            if (GPU.Contains("Adreno(TM) 32"))
            {
                if (sTarget == "特效等级")
                    defaultLevel = (int)LOW_LEVEL;
            }
            else if (GPU.Contains("Adreno(TM) 33"))
            {
                if (sTarget == "特效等级" && resolution.width > 1920)
                    defaultLevel = (int)LOW_LEVEL;
                else
                    defaultLevel = (int)MIDDLE_LEVEL;
            }
            else if (GPU.Contains("Adreno(TM) 4") || GPU.Contains("Adreno(TM) 5"))
            {
                // Both later families get 3, for effects and materials alike.
                defaultLevel = (int)HIGH_LEVEL;
            }

            return defaultLevel;
        }

        /// <summary>
        /// 是否是初次运行游戏(用于效果调整)
        /// </summary>
        public static bool ms_bFirstRun = false;
    }
}
