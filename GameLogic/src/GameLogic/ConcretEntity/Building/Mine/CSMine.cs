/*
 * A logic-side mine entity bound to an IMine view. It cannot attack; it only carries a team, a
 * property with radius and height, and the list of characters gathered at it. Position comes from
 * the view, while radius and height come from CSMineProperty. That property exists only after
 * Init, so those getters must not be read before Init runs.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Entity;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.AI;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character.AttackImpact;
using GameLogic.Scene.BattleScene;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.ConcretEntity.Character.AttackRule;

namespace GameLogic.ConcretEntity.Building.Mine  
{
	internal class CSMine : CSBaseEntity
    {
        private CSTeam m_team;
        private IMine m_mine;
        private CSMineProperty m_property; 
        /// <summary>
        /// Starts empty. The f_Gather setter can replace the whole list.
        /// </summary>
        private List<CSCharacter> m_Gather = new List<CSCharacter>();        // 在矿的人

        public List<CSCharacter> f_Gather {
            get { return m_Gather; }
            set { m_Gather = value; }
        }    
  
        public CSMine(IMine mine):base(mine)
		{
            m_mine = mine;
        }
             
        public void Init(CSTeam team, string sMineName)
        {
            m_team = team;
            m_property = new CSMineProperty();
            m_property.Init(sMineName);
        }

        public override Vector3 f_position
        {
            get { return m_mine.f_position; }
            // The view owns the position, so writes are ignored.
            set { ;}
        }

        public override float f_fRadius
        {
            get { return m_property.f_fRadius; }
        }

        public float f_fHeight
        {
            get { return m_property.f_fHeight; }
        }
	}
}
