/*
 * Decides whether a hero skill may be cast and resets its cooldown, keeping one lazily built
 * CSHeroSkill per skill name in a static cache for the player side and another for the enemy side.
 * CheckPlaySkill is the only place where cache entries are created. ResetSkillCD therefore depends
 * on an earlier cast check for the same skill and side. CheckCanAddDebuff works separately: it
 * turns skill level against target resistance level into a clamped percentage and rolls against
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;

namespace GameLogic.ConcretEntity.Character
{
    class CSHeroSkillMgr
    {
        /// <summary>
        /// Keys are skill names alone, so all characters on one side share a single CSHeroSkill per
        /// skill, built with the model name of whichever character was checked first.
        /// </summary>
        static Dictionary<string, CSHeroSkill> ms_dictPlayerHeroSkill = new Dictionary<string, CSHeroSkill>();
        static Dictionary<string, CSHeroSkill> ms_dictEnemyHeroSkill = new Dictionary<string, CSHeroSkill>();



        public static bool CheckPlaySkill(string skillName, CSCharacter character, GameLogic.Fight.Sufferer.CSBaseSufferer enemy,string sSkillType = "")
        {
            if (character == null)
            {
                return false;
            }

            bool bIsPlayer = character.f_bIsPlayer;
            // A skill missing from the hero skill data for this side is refused before any cache
            // entry is made.
            if (!GameLogic.InitData.CSHeroSkillData.CheckIsHaveSkill(skillName, bIsPlayer))
            {
                return false;
            }
    
            Dictionary<string, CSHeroSkill> dictHeroSkill = bIsPlayer ? ms_dictPlayerHeroSkill : ms_dictEnemyHeroSkill;
            if (!dictHeroSkill.ContainsKey(skillName))
            {
                dictHeroSkill[skillName] = new CSHeroSkill(character.GetModelName(), skillName, bIsPlayer);
            }

            bool bIsSucc = dictHeroSkill[skillName].CheckPlaySkill(character, enemy, sSkillType);
            return bIsSucc;
        }

        //重置技能释放冷却时间
        public static void ResetSkillCD(string skillName, CSCharacter character)
        {
            if(character == null)
            {
                return;
            }
            bool bIsPlayer = character.f_bIsPlayer;
            if(!GameLogic.InitData.CSHeroSkillData.CheckIsHaveSkill(skillName, bIsPlayer))
            {
                return;
            }

            Dictionary<string, CSHeroSkill> dictHeroSkill = bIsPlayer ? ms_dictPlayerHeroSkill : ms_dictEnemyHeroSkill;
            // A skill that has never gone through CheckPlaySkill has no cached object yet, so
            // there is no cooldown to reset and the call does nothing.
            if (!dictHeroSkill.ContainsKey(skillName))
            {
                return;
            }
            dictHeroSkill[skillName].ResetSkillCD(character);

        }



        /// <summary>
        /// 判断是否添加buff给敌人
        /// </summary>
        /// <param name="sSkillName">技能名称</param>
        /// <param name="uSkillLevel">技能等级</param>
        /// <param name="uTargetLevel">敌人技能抗性等级</param>
        /// <returns>	True：成功; False: 失败 </returns>
        public static bool CheckCanAddDebuff(string sSkillName, int uSkillLevel, int uTargetLevel)
        {
            int uSucProbabilityMax = GameLogic.Config.CSBattleValueCfg.GetData("技能成功率上限").f_uNum; //技能成功率上限
            int uSucProbabilityMin = GameLogic.Config.CSBattleValueCfg.GetData("技能成功率下限").f_uNum;//技能成功率下限

            GameLogic.Config.CSHeroFightSkillCfg skillInfo = GameLogic.Config.CSHeroFightSkillCfg.GetData(sSkillName);
            //技能基础成功率

            float fSucProbability = skillInfo.f_fSucProbability;

            //计算-成功率
            fSucProbability = (1 - (uTargetLevel - uSkillLevel) * fSucProbability) * 100;
            // With a base rate of 0.1, target level 3 and skill level 1, the value is (1 - 2 *
            // 0.1) * 100 = 80. A target below the skill level pushes the value past 100, and the
            // configured upper limit caps it.
            if (fSucProbability > uSucProbabilityMax)
            {
                fSucProbability = uSucProbabilityMax;
            }
            if (fSucProbability < uSucProbabilityMin)
            {
                fSucProbability = uSucProbabilityMin;
            }

            //判断成功失败
            int nRand = UnityEngine.Random.Range(1, 101);
            // Range gives 1 to 100 inclusive and the comparison is strict, so a rate of 80
            // succeeds on 79 of the 100 possible rolls.
            return nRand < fSucProbability;
        }


    }
}
