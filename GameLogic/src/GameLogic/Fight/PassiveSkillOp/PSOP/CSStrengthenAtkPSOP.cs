/*
 * Starts a timed attack boost on the battler through CSStrengthenAtkPassiveSkill, but only when
 * the enemy team has at least one "地面" member. Otherwise Do returns without starting anything or
 * touching the skilling flag.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.MagicEffect;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    class CSStrengthenAtkPSOP : CSFunctionPassiveSkillOp
    {
        private CSBaseSufferer m_battler;
        //是否正在释放技能
        private bool m_bIsSkilling;

        /// <summary>
        /// 技能实现函数
        /// </summary>
        public override void Do(CSBaseSufferer battler)
        {
            //对方可以打的目标为0时则不触发技能
            if (battler.f_enemyTeam.GetMemberCountByType("地面") == 0)
            {
                return;
            }
            m_battler = battler;
            // The boost object registers itself and clears f_bIsSkilling when it ends.
            new CSStrengthenAtkPassiveSkill(m_battler,this);
            // The flag is raised only after the boost object exists, and that object later sets it
            // back to false through f_bIsSkilling.
            m_bIsSkilling = true;
        }

        //按下技能提示
        public override void DoPress(string sHeroName)
        {
        }

        //放开技能提示
        public override void DoPutup()
        {

        }

        /// <summary>
        /// Both this op and the boost object write this one field.
        /// </summary>
        public override bool f_bIsSkilling
        {
            get
            {
                return m_bIsSkilling;
            }
            set
            {
                m_bIsSkilling = value;
            }
        }
    }
}
