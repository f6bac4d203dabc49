/*
 * Holds one hero skill's config and decides, per attack, whether it triggers. One instance can
 * serve several characters, because cooldowns are kept per entity id. CheckPlaySkill applies its
 * gates in order: silence, cooldown, attack type, then a random roll whose chance may be scaled by
 * the level gap. A successful roll starts that character's cooldown.
 */
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Fight.Sufferer;
using GameLogic.Config;
using GameLogic.Scene;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character
{
    class CSHeroSkill
    {
        CSHeroFightSkillCfg m_skillCfg;
        string m_sHeroName;
        string m_sSkillName;
        string m_sUpgradeType;
        string m_sSkillType;
        int m_uCD;
        int m_uProb;
        bool m_bPlayer;//检测玩家是否使用该技能
        /// <summary>
        /// Keyed by f_uEntityId. Entries are created on first check and never removed here.
        /// </summary>
        private Dictionary<int, CSHeroSkillCD> m_dictSkillCD = new Dictionary<int, CSHeroSkillCD>(); //不同caharcter实例对应的CD时间
        public CSHeroSkill(string sHeroName, string sSkillName,bool bPlayer)
        {
            m_sHeroName = sHeroName;
            m_sSkillName = sSkillName;
            m_bPlayer = bPlayer;
            m_skillCfg = CSHeroFightSkillCfg.GetData(m_sSkillName);
            // The interval is converted from seconds to ms; 2.5 gives 2500.
            m_uCD = (int)(m_skillCfg.f_fIntervalTime * 1000.0f);
            m_uProb = m_skillCfg.f_uSkillProb;
            m_sUpgradeType = m_skillCfg.f_sUpgradeType;
            m_sSkillType = m_skillCfg.f_sSkillType;
        }

        public bool CheckPlaySkill(CSCharacter character, CSBaseSufferer enemy, string sAttackType)
        {
            //被静滞则不放技能
            if (character.f_bIsSilenced)
            {
                return false;
            }

            // Created lazily, so ResetSkillCD on a character that was never checked does nothing.
            if (!m_dictSkillCD.ContainsKey(character.f_uEntityId))
            {
                m_dictSkillCD[character.f_uEntityId] = new CSHeroSkillCD();
            }
            //CD中直接过
            if (m_dictSkillCD[character.f_uEntityId].CheckSkillCD())
            {
                return false;
            }
            //不是同一类型直接过（目前攻击配置有：物理，魔法）
            if(m_sSkillType != null && sAttackType != null && m_sSkillType != sAttackType)
            {
                return false;
            }

            //如果概率进化类技能
            float p = 1f;
            
            // Only upgrade types containing the probability marker scale the chance. Other skills
            // use the configured probability as is.
            if(m_sUpgradeType.Contains("概率"))
            {
                //被击玩家等级
                string sHeroName = enemy.GetModelName();
                int uHeroLvl = 1;
                int uSkillLvl = 1;
                // A player enemy uses its hero level, or 1 when no hero data exists; any other
                // enemy uses the current field's monster level.
                if(enemy.f_bIsPlayer)
                {
                    CSHeroData cSHeroData = CSHeroData.GetHeroData(sHeroName);
                    //英雄需要解锁，否则用系统等级
                    if (cSHeroData != null)
                    {
                        uHeroLvl = CSHeroData.GetHeroData(sHeroName).f_uCurHeroLevel;
                    }
                }
                else//正常关卡中怪物等级配置在BattlefieldScene.txt配置表中
                {
                    uHeroLvl = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uMonsterLevel;
                }
                //使用技能玩家技能等级
                if(m_bPlayer)
                {
                    uSkillLvl = CSHeroSkillData.GetSkillLevel(m_sSkillName);
                }
                else
                {
                    uSkillLvl = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uMonsterLevel;

                    //如果是测试模式使用配置表等级
                    if(CSSceneMgr.f_sCurFieldId == "test")
                    {
                        CSTestEnemyHeroPropertyProportionCfg testpropertycfg = CSTestEnemyHeroPropertyProportionCfg.GetData(m_sHeroName);
                        uSkillLvl = testpropertycfg.f_uLevel;
                    }
                }

                // Only a negative gap changes p, and it lowers it by 0.1 per level, floored at
                // 0.2. Skill level 3 against hero level 7 gives p = 0.6; a gap of -10 gives 0.2.
                int diff = (uSkillLvl - uHeroLvl);//技能等级减去英雄等级，差值为负时，增加成功概率，为正不变
                if (diff < 0)
                {
                    p += diff * 0.1f;
                    p =  Mathf.Max(0.2f, p);
                }
            }

            // Probability 50 with p 0.6 gives 30. Luck runs from 0 to 99 and passes when it is at
            // most 30, which is 31 of 100 values.
            int uNowProp = Mathf.CeilToInt(m_uProb * p);
            int luck = Random.Range(0, 100);
            if (luck <= uNowProp)
            {
                m_dictSkillCD[character.f_uEntityId].StartCD(m_uCD);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Clears the cooldown and cancels its tick, but only for a character already seen by
        /// CheckPlaySkill.
        /// </summary>
        public void ResetSkillCD(CSCharacter character)
        {
            if(m_dictSkillCD.ContainsKey(character.f_uEntityId))
            {
                m_dictSkillCD[character.f_uEntityId].RestCD();
            }

            return;
        }

      }
}
