/*
 * Fires a volley of horizontal shock waves ahead of the caster along its fort's direction, one
 * wave per tick. Do reads the volley size, places one aiming marker per wave and fires the first
 * wave at once. OnTick fires the remaining waves in index order, each using the marker and Z
 * offset at its index. It unregisters once all waves are out or the caster is gone. A new cast
 * during a volley resets the arrays and counter and keeps the running tick.
 */
using GameLogic.Config;
using GameLogic.Fight.Magic;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameLogic.Common;
using GameEngine.Tick;


namespace GameLogic.Fight.MagicOp.MOP
{
	/// <summary>
	/// 横向冲击波操作
	/// </summary>
	internal class CSHorizontalShockWaveMOP : CSFunctionMagicOp
	{
		public override void Do(CSBaseSufferer battler)
		{
			m_uNum = CSSkillValueCfg.GetData("横向冲击波发射个数").num;
			m_battler = battler;
			m_uCount = 0;
			m_arrEndPosZ = new float[m_uNum];

			CSShockWaveMagicCfg shockWaveMagiccfg = CSShockWaveMagicCfg.GetData("英雄横向冲击波");
			m_arrEffect = new GameObject[m_uNum];
			Vector3 vecNormal = m_battler.f_ownTeam.f_fort.f_vecFortDir;
			for (int i = 0; i < m_uNum; ++i)
			{
				// Wave i starts range + i * interval along the fort direction; for example, range
				// 4 and interval 2 give 4, 6, 8 and so on.
				float fDistanceOffset = shockWaveMagiccfg.range + i * CSSkillValueCfg.GetData("横向冲击波间隔距离").num;
				// This is the int overload of Random.Range, so the offset is a whole number from
				// -3 to 2, and the marker and its wave share it.
				m_arrEndPosZ[i] = Random.Range(-3, 3);
				m_arrEffect[i] = CSPrefabMgr.CreateGameObject("ZhunXin");
				Vector3 vecStartPos = m_battler.f_position + vecNormal * fDistanceOffset;
				vecStartPos = new Vector3(vecStartPos.x, 0, vecStartPos.z + m_arrEndPosZ[i]);
				m_arrEffect[i].transform.position = CSBattleMgr.f_instance.GetFloorHeight(vecStartPos);
			}
			// The direct call fires wave 0 now. With 5 waves, four ticks fire waves 1 to 4, and
			// the next tick sees count 5 and unregisters.
			OnTick();
			if (m_tick == null)
			{
				m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, 50);
			}
		}

		private void OnTick()
		{
			if (m_uCount >= m_uNum)
			{
				CSBattleMgr.f_instance.UnRegisterTick(m_tick);
				m_tick = null;
				return;
			}

			CSShockWaveMagicCfg shockWaveMagiccfg = CSShockWaveMagicCfg.GetData("英雄横向冲击波");
			if (m_battler != null)
			{
				Vector3 normal = m_battler.f_ownTeam.f_fort.f_vecFortDir;
				new CSHorizontalShockWaveMagic(m_battler.f_bIsPlayer, m_battler.f_position, normal,m_arrEndPosZ[m_uCount], 
                    m_arrEffect[m_uCount], m_battler.f_enemyTeam, shockWaveMagiccfg, m_uCount);
				++m_uCount;
			}
			else
			{
				CSBattleMgr.f_instance.UnRegisterTick(m_tick);
				m_tick = null;
			}
		}

		private CSBaseSufferer m_battler;
		private CSTick m_tick = null;
		private GameObject[] m_arrEffect;
		private int m_uNum = 5;//可以发射的个数
		private int m_uCount;//发射的个数
		private float[] m_arrEndPosZ;
	}
}
