/*
 * Controls a base defence fort. Below the configured defence level it stays idle except in fields
 * whose name matches its model. In rest time or without a target, a state 4 fort at or above the
 * march level stops and stands. With a target it attacks when in range; otherwise such a state 4
 * fort walks toward the target.
 */
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Fight.Attacker;
using GameLogic.Scene;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;

namespace GameLogic.AI
{
	/// <summary>
	/// 城防的AI
	/// </summary>
	internal class CSFortAI : CSBaseAttackerAI
	{
		//具体的城防实体
		CSFort m_fort;           
		//开启防御的等级
		float m_fOpenDefenceLevel;  
		//开启更新的等级
		float m_fOpenMoveLevel;
        
        //配置表的城防状态
        int m_uFortState = 1;

		public CSFortAI(CSBaseAttacker attacker)
			:base(attacker)
		{
			m_fort = attacker as CSFort;
			// The state is copied once here, so later changes to the fort's state do not reach
			// this AI.
			m_uFortState = m_fort.f_uFortState;
            //读取配置数据
			m_fOpenDefenceLevel =  CSBattleValueCfg.GetData("基地防御塔开启等级").f_uNum;
			m_fOpenMoveLevel = CSBattleValueCfg.GetData("基地出战开启等级").f_uNum;

            m_fort.PlayAniByName("站立");
		}

		public override void OnUpdate()
		{
            string id = CSSceneMgr.f_sCurFieldId;
            // Below the defence level the fort acts only when the field is FightThreeHeadsDragon
            // and the model has that same name, or when the field name and the model name both
            // contain NewGamingType.
            if(m_fort.f_fFortLevel < m_fOpenDefenceLevel)
            {
                if (id == "FightThreeHeadsDragon")
                {
                    if (m_fort.f_sModelName != "FightThreeHeadsDragon")
                        return;
                }
                else if (id.Contains("NewGamingType"))
                {
                    if (!m_fort.f_sModelName.Contains("NewGamingType"))
                        return;
                }
                else
                    return;
            }
			if ( CSBattleMgr.f_instance.f_bIsRestTime  )
            {
                if (m_uFortState == 4 && m_fort.f_fFortLevel >= m_fOpenMoveLevel)
				{
					m_fort.DoStopMove();
                    m_fort.PlayAniByName("站立");
				}
				return;
            }
				

			CheckTarget.CSCheckTarget.CheckAttackTarget(m_attacker, new CheckTarget.CSCheckTarget.OnChecktargetDelegate(SetTarget));

			if ( m_target == null  )
            {
                if (m_uFortState == 4 && m_fort.f_fFortLevel >= m_fOpenMoveLevel)
				{
					m_fort.DoStopMove();
                    m_fort.PlayAniByName("站立");
				}
				return;
			}
			float distance = m_target.GetBattleDistance(m_attacker.f_position, 0f);
			// Range is attack range plus both radii; for example, 4 + 1 + 0.5 means the fort
			// attacks below 5.5. A state 4 fort halts before attacking whatever its level.
			if (distance < m_attacker.attackRange + m_target.f_fRadius + m_attacker.f_fRadius)
			{
                if (m_uFortState == 4)
				{
					m_fort.DoStopMove();
				}
				m_fort.Attack();
			}
			else
			{
                if (m_uFortState == 4 && m_fort.f_fFortLevel >= m_fOpenMoveLevel)
				{
					m_fort.SetMoveBattlerTarget(m_target);
					m_fort.DoResumeMove();
                    m_fort.PlayAniByName("走");
				}
			}
		}
	}
}
