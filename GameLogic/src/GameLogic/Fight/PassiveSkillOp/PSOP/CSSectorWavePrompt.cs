/*
 * Shows a range marker in front of a hero while the sector shock-wave button is held. DoPress
 * looks the hero up by name in the player team's front. It creates the "gongjifanwei" object, or
 * reuses the one it already has, and places it at the hero's front edge at a fixed height of 0.3.
 * It then registers for updates, and OnUpdate moves the marker with the hero every frame. DoPutup
 * destroys the marker and stops the updates. UnRegister only stops the updates and leaves the
 * marker where it is.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Config.PassiveSkill;
using GameLogic.Fight.Attacker;
using GameLogic.SuperMan;
using GameLogic.InitData;

 namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    //扇形冲击波按下提示
    class CSSectorWavePrompt:IUpdateObserver
    {
        //攻击范围显示
        private GameObject m_showAttackRange;
        //英雄名称
        private string m_sHeroName;

        /// <summary>
        /// 开始按下技能
        /// </summary>
        public void DoPress(string sHeroName)
        {
            // Returning here also skips the update registration. OnUpdate reads the battle manager
            // and player team without checks, so it must never run when they are missing.
            if (CSBattleMgr.f_instance == null || CSBattleMgr.f_instance.f_playerTeam == null)
            {
                return;
            }
            m_sHeroName = sHeroName;
            CSCharacter csCharacter = CSBattleMgr.f_instance.f_playerTeam.CheckFrontByHeroName(sHeroName);
       
            if (csCharacter != null)
            {
                //扇形冲击波提示范围
                if (m_showAttackRange == null)
                {
                    m_showAttackRange = CSPrefabMgr.CreateGameObject("gongjifanwei");                  
                }

                // The name is set again on every press, whether the object is new or reused.
                m_showAttackRange.name = "gongjifanwei";
     
                //设置父类为空物体
                m_showAttackRange.transform.parent = null;
             
                // The x is the hero's position plus its radius; for example, a hero at x=4 with
                // radius 0.5 puts the marker at x=4.5.
                m_showAttackRange.transform.localPosition = new Vector3(csCharacter.f_position.x + csCharacter.f_fRadius, 0.3f, csCharacter.f_position.z);
                      
                m_showAttackRange.transform.localScale = Vector3.one;
            }
            // The prompt registers even when no hero was found; OnUpdate then does nothing until
            // the hero and the marker both exist.
            CSUpdateMgr.RegisterUpdate(this);

        }

        //注册Update
        public void OnUpdate()
        {
            CSCharacter csCharacter = CSBattleMgr.f_instance.f_playerTeam.CheckFrontByHeroName(m_sHeroName);
            if (csCharacter != null && m_showAttackRange != null)
            {
                m_showAttackRange.transform.localPosition = new Vector3(csCharacter.f_position.x + csCharacter.f_fRadius, 0.3f, csCharacter.f_position.z);
            }
        }
        /// <summary>
        /// 放开技能
        /// </summary>
        public void DoPutup()
        {
            if (m_showAttackRange != null)
            {
                //使用删除
                GameObject.Destroy(m_showAttackRange);
                // Clearing the field makes the next DoPress create a fresh marker and stops
                // OnUpdate from moving a destroyed object.
                m_showAttackRange = null;             
            }
            CSUpdateMgr.UnRegisterUpdate(this);          
        }

        //技能按下触发取消释放技能提示
        public void UnRegister()
        {           
            CSUpdateMgr.UnRegisterUpdate(this);
          
        }
    }
}
