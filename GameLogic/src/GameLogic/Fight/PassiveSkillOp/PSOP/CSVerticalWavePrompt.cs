/*
 * Draws two vertical guide lines around the spot where the vertical shock wave will appear while
 * its button is held. DoPress finds the hero by name in the player team's front. It reads the same
 * config key that CSPassiveVerticalWavePSOP uses, creates or reuses two "Line" objects, and places
 * them half the hurt range on either side of the spawn point. It then registers for updates, and
 * OnUpdate re-reads the config and moves both lines with the hero. DoPutup destroys both lines and
 * stops the updates.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    //纵向冲击波按下提示
    class CSVerticalWavePrompt : IUpdateObserver
    {
        //攻击范围显示左边
        private GameObject m_lineOne;
        //攻击范围右边
        private GameObject m_lineTwo;
        //英雄名称
        private string m_sHeroName;

        /// <summary>
        /// 开始按下技能
        /// </summary>
        public void DoPress(string sHeroName)
        {
            // Returning here also skips the update registration, which matters because OnUpdate
            // reads these objects without checks.
            if (CSBattleMgr.f_instance == null || CSBattleMgr.f_instance.f_playerTeam == null)
            {
                return;
            }
            m_sHeroName = sHeroName;

            CSCharacter csCharacter = CSBattleMgr.f_instance.f_playerTeam.CheckFrontByHeroName(sHeroName);
            if (csCharacter != null)
            {
                CSHeroPassiveSKillValueCfg valuecfg = CSHeroPassiveSKillValueCfg.GetData("英雄被动纵向冲击波");
                
                //攻击范围
                if (m_lineOne == null)
                {
                    m_lineOne = CSPrefabMgr.CreateGameObject("Line");
                }
                m_lineOne.name = "Line1";
                m_lineOne.transform.parent = null;
                // With the hero at x=2, attack range 5 and hurt range 4, Line1 sits at x=5 and
                // Line2 at x=9; both use z=3 at press time.
                m_lineOne.transform.localPosition = new Vector3(csCharacter.f_position.x + valuecfg.f_fAttackRange - valuecfg.f_fHurtRange / 2, csCharacter.f_position.y, 3);
                m_lineOne.transform.localScale = Vector3.one;

                if (m_lineTwo == null)
                {
                    m_lineTwo = CSPrefabMgr.CreateGameObject("Line");
                }
                m_lineTwo.name = "Line2";
                m_lineTwo.transform.parent = null;
                m_lineTwo.transform.localPosition = new Vector3(csCharacter.f_position.x + valuecfg.f_fAttackRange + valuecfg.f_fHurtRange / 2, csCharacter.f_position.y, 3); ;
                m_lineTwo.transform.localScale = Vector3.one;

            }
            // The prompt registers even when no hero was found; OnUpdate does nothing while the
            // hero is missing.
            CSUpdateMgr.RegisterUpdate(this);
        }

        //注册Update
        public void OnUpdate()
        {
            CSCharacter csCharacter = CSBattleMgr.f_instance.f_playerTeam.CheckFrontByHeroName(m_sHeroName);
            if (csCharacter != null)
            {
                CSHeroPassiveSKillValueCfg valuecfg = CSHeroPassiveSKillValueCfg.GetData("英雄被动纵向冲击波");
                //攻击范围
                if (m_lineOne != null)
                {
                    // Updates place the lines at z=-0.5 rather than the z=3 used at press, so the
                    // lines change depth on the first frame after the press.
                    m_lineOne.transform.localPosition = new Vector3(csCharacter.f_position.x + valuecfg.f_fAttackRange - valuecfg.f_fHurtRange / 2, csCharacter.f_position.y, -0.5f);
                }
                if (m_lineTwo != null)
                {
                    m_lineTwo.transform.localPosition = new Vector3(csCharacter.f_position.x + valuecfg.f_fAttackRange + valuecfg.f_fHurtRange / 2, csCharacter.f_position.y, -0.5f);

                }
            }
        }
        /// <summary>
        /// 放开技能
        /// </summary>
        public void DoPutup()
        {
            if (m_lineOne != null)
            {
                //使用删除
                GameObject.Destroy(m_lineOne);
                // Clearing both fields makes the next DoPress create fresh lines and keeps
                // OnUpdate from moving destroyed objects.
                m_lineOne = null;
            }
            if (m_lineTwo != null)
            {
                GameObject.Destroy(m_lineTwo);
                m_lineTwo = null;
            }
            CSUpdateMgr.UnRegisterUpdate(this);
        }      
    }
}
