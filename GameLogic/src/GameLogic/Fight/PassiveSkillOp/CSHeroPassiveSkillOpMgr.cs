/*
 * Maps passive skill names to one shared op instance each and dispatches calls to them. The table
 * is filled once in the static constructor, so every caller shares the same four op objects and
 * their state, such as f_bIsSkilling. DoPassiveSkillOp runs only for player battlers, while the
 * press and put-up calls have no such check. Unknown names log an error and do nothing.
 */
namespace GameLogic.Fight.PassiveSkillOp
{
    using GameLogic.Fight.PassiveSkillOp.PSOP;
    using GameLogic.Fight.Sufferer;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class CSHeroPassiveSkillOpMgr
    {
        private static Dictionary<string, CSFunctionPassiveSkillOp> ms_dictActiveSkillOpPlayer;

        static CSHeroPassiveSkillOpMgr()
        {
            ms_dictActiveSkillOpPlayer = new Dictionary<string, CSFunctionPassiveSkillOp>();
            ms_dictActiveSkillOpPlayer["英雄被动纵向冲击波"] = new CSPassiveVerticalWavePSOP();
            ms_dictActiveSkillOpPlayer["攻击翻倍"] = new CSStrengthenAtkPSOP();
            ms_dictActiveSkillOpPlayer["英雄被动回城"] = new CSPassiveGankPSOP();
            ms_dictActiveSkillOpPlayer["英雄被动扇形冲击波"] = new CSPassiveSectorWavePSOP();
        }

        public static bool DoPassiveSkillOp(string sPSOPName, CSBaseSufferer battler)
        {
            // Non-player battlers return false without logging, unlike an unknown name.
            if (battler.f_bIsPlayer)
            {
                if (!ms_dictActiveSkillOpPlayer.ContainsKey(sPSOPName))
                {
                    UnityEngine.Debug.LogError("没有该被动技能操作：" + sPSOPName);
                    return false;
                }
                // Returns true once the op has run; the op's own outcome is not reported.
                ms_dictActiveSkillOpPlayer[sPSOPName].Do(battler);
                return true;
            }
            return false;
        }

        public static void DoPassiveSkillPress(string sPSOPName, string sHeroName)
        {
            if (!ms_dictActiveSkillOpPlayer.ContainsKey(sPSOPName))
            {
                UnityEngine.Debug.LogError("没有该被动技能操作：" + sPSOPName);
            }
            else
            {
                ms_dictActiveSkillOpPlayer[sPSOPName].DoPress(sHeroName);
            }
        }

        public static void DoPassiveSkillPutup(string sPSOPName)
        {
            if (!ms_dictActiveSkillOpPlayer.ContainsKey(sPSOPName))
            {
                UnityEngine.Debug.LogError("没有该被动技能操作：" + sPSOPName);
            }
            else
            {
                ms_dictActiveSkillOpPlayer[sPSOPName].DoPutup();
            }
        }

        /// <summary>
        /// Returns true as soon as any registered op reports that it is mid-skill.
        /// </summary>
        public static bool IsReleaseSkill()
        {
            bool flag = false;
            if (ms_dictActiveSkillOpPlayer != null)
            {
                foreach (KeyValuePair<string, CSFunctionPassiveSkillOp> pair in ms_dictActiveSkillOpPlayer)
                {
                    bool f_bIsSkilling = pair.Value.f_bIsSkilling;
                    if (f_bIsSkilling)
                    {
                        flag = f_bIsSkilling;
                        break;
                    }
                }
            }
            return flag;
        }
    }
}
