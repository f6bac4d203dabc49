/*
 * Fires a character's loaded bullets one at a time on a battle tick. The constructor loads bullets
 * for the "雷神" and "飞机" rules and takes the size of f_arrBullet as the remaining count. Launch
 * registers LaunchBullets with an interval of 100 and records the current target and its position.
 * Calling Launch again while that tick is registered clears the character's bullets instead. Each
 * tick spends bullets according to the rule. Once the count reaches zero, the tick is unregistered
 * and the target state is reset.
 */
using GameEngine.Tick;
using GameLogic.AI.CheckTarget;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.Fight.MagicOp
{
    //子弹发射
    internal class CSLaunchBullets
    {     
        private CSCharacter         m_character;         //人物
        private CSTick              m_LaunchTick;        //子弹发射定时器
        private Vector3             m_vec3TarPos;        //目标坐标
        private int                 m_uBulletNum;        //子弹数量
        private CSBaseSufferer      m_target;            //目标
        private string              m_sAttackRule        //攻击方式
                                = "";                       
    
        public CSLaunchBullets( CSCharacter character, string sAttackRule = "" )
        {   
            //设置人物
            m_character = character;
            m_sAttackRule = sAttackRule;
            //加载子弹
            if (sAttackRule == "雷神")
            {
                // The damage multiplier stays 1 unless a skill target's soldier config has the
                // specific defense "大型". In that case the configured multiplier is used and the
                // scan stops at that target.
                float fcut = 1;
                List<CSBaseSufferer> lstBaseSufferer 
                    = (character.f_AttackRule as ConcretEntity.Character.AttackRule.CSLineIIAttackRule).f_lstSkillOneTarget;
                for (int i = 0; i < lstBaseSufferer.Count; i++)
                {
                    string sdefense = Config.CSSoldierCfg.GetData(lstBaseSufferer[i].GetModelName()).f_sSpecificDefense;
                    if(sdefense == "大型")
                    {
                        fcut = Config.CSBattleValueCfg.GetData("雷神技能打特殊防御兵种时伤害倍数").f_fNum;
                        break;
                    }
                }
                // The hero's skill attack is scaled by fcut. For example, 200 attack with a
                // multiplier of 1.5 loads bullets with 300.
                m_character.LoadBullet(6, " ", " ", " ", false, 1, 1, InitData.CSHeroSkillProperty.GetOneSkillAtk(m_character.GetModelName(), character.f_bIsPlayer) * fcut, " ");
            }
            if (sAttackRule == "飞机")
            {
                m_character.LoadBullet(6, "飞机导弹", " ", " ", false, 1, 1, -1, " ");
            }
            // For rules other than these two nothing is loaded here, so the count is whatever
            // bullets the character already holds.
            m_uBulletNum = m_character.f_arrBullet.Count;
        }
    
    
        //发射子弹
        public void Launch()
        {
            // A null tick means no volley is running.
            if(m_LaunchTick == null)
            {   
                m_LaunchTick = CSBattleMgr.f_instance.RegisterTick(LaunchBullets, 100);
                m_target = m_character.f_target;
                if (m_target != null)
                {
                    // The position is stored once, so random offsets later centre on where the
                    // target stood at launch.
                    m_vec3TarPos = m_target.f_position;
                }
            }
            else
            {   
                m_character.ClearBullet();
             }
       
        }
    
    
        //关键帧调用方法,发射
        private void LaunchBullets()
        {
            // Each "雷神" tick fires one bullet at each skill target in order until the count runs
            // out. For example, 6 bullets and 4 targets fire 4 on the first tick and 2 on the
            // second, and f_Pocket is hidden when the count reaches zero.
            if (m_sAttackRule == "雷神")
            {
                List<CSBaseSufferer> lstBaseSufferer 
                = (m_character.f_AttackRule as ConcretEntity.Character.AttackRule.CSLineIIAttackRule).f_lstSkillOneTarget;
                for (int i = 0; i < lstBaseSufferer.Count; i++)
                {
                    m_character.LaunchBullet(1, new Vector3(0, 0, 0), true, lstBaseSufferer[i], true, 1);
                    m_uBulletNum--;
                    if (m_uBulletNum <= 0)
                    {
                        m_character.f_Pocket.SetActive(false);
                        break;
                    }
                }
                // Once the bullets run out, the charge flag and target list are cleared.
                if(m_uBulletNum <= 0)
                {
                    m_character.playChargeSkill = false;
                    lstBaseSufferer.Clear();
                }
            }
            else if (m_sAttackRule == "飞机")
            {
                // The "飞机" rule fires one bullet per tick and picks no target here.
                m_character.LaunchBullet(1, 1);
                m_uBulletNum--;
            }
            else
            {   
                //目标随机偏移
                float fOffSetValue = Config.CSSkillValueCfg.GetData("蛋壳子弹随机范围").f_fNum;
                // Searches for a target within the configured range around the stored launch
                // position. CheckTarget replaces m_target only when a non-null target is reported,
                // so otherwise the previous target is fired at.
                CSCheckTarget.CheckAttackTargetRangeRandom(m_character, m_vec3TarPos, 
                fOffSetValue, "天空", false, true, CheckTarget);
                m_character.LaunchBullet(1, new Vector3(0, 0, 0), true, m_target, true, 1);
                m_uBulletNum--;
            }
            // Setting m_LaunchTick back to null lets a later Launch start a fresh volley instead
            // of clearing bullets.
            if (m_uBulletNum <= 0)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_LaunchTick);
                m_LaunchTick = null;
                m_target = null;
                m_character.f_lstTarget = null;
            }
        }

        private void CheckTarget(CSBaseSufferer target)
        {
            if (target != null)
            {
                m_target = target;
            }
            
        }
    }
}
