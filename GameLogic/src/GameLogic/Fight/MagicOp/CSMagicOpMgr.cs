/*
 * Dispatches named spell operations to a handler picked by the caster's side. The static
 * constructor fills two name-keyed tables with the same names but separate handler instances. A
 * handler that keeps state between calls, such as a running tick, therefore keeps it per side.
 * DoMagicOp chooses the table from f_bIsPlayer and logs an error for an unknown name. Otherwise it
 * passes the caster to that handler's Do.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Fight.MagicOp.MOP;
using GameLogic.Fight.Sufferer;


namespace GameLogic.Fight.MagicOp
{
	/// <summary>
	/// 施法操作管理器
	/// </summary>
	internal class CSMagicOpMgr
	{
		/// <summary>
		/// battler is dereferenced before any check, so it must not be null. Each name maps to one
		/// long-lived object, so repeated casts of the same name on one side reuse the same
		/// handler.
		/// </summary>
		public static void DoMagicOp(string sMOPName, CSBaseSufferer battler)
		{
			if (battler.f_bIsPlayer)
			{
				if (!ms_dictMagicOpPlayer.ContainsKey(sMOPName))
				{
					Debug.LogError("没有该魔法操作：" + sMOPName);
					return;
				}
				ms_dictMagicOpPlayer[sMOPName].Do(battler);
			}
			else
			{
				if (!ms_dictMagicOpEnemy.ContainsKey(sMOPName))
				{
					Debug.LogError("没有该魔法操作：" + sMOPName);
					return;
				}
				ms_dictMagicOpEnemy[sMOPName].Do(battler);
			}
		}

		static CSMagicOpMgr()
		{
			ms_dictMagicOpPlayer = new Dictionary<string, CSFunctionMagicOp>();
			ms_dictMagicOpEnemy = new Dictionary<string, CSFunctionMagicOp>();

			ms_dictMagicOpPlayer["英雄横向冲击波"] = new CSHorizontalShockWaveMOP();
			ms_dictMagicOpPlayer["英雄纵向冲击波"] = new CSVerticalShockWaveMOP();
			ms_dictMagicOpPlayer["大头狗冲击波"] = new CSSpitfireMOP();
			ms_dictMagicOpPlayer["Boss纵向冲击波"] = new CSBossVerticalShockWaveMOP();
			ms_dictMagicOpPlayer["招兵"] = new CSReinforceMOP();
			ms_dictMagicOpPlayer["集火"] = new CSGankMOP();
            ms_dictMagicOpPlayer["震地"] = new CSThunderClapMOP();
            ms_dictMagicOpPlayer["冲锋"] = new CSRushMOP();
            ms_dictMagicOpPlayer["核武器"] = new CSBombMOP();

			// These are fresh instances rather than the player objects, so the enemy's handlers
			// never share state with the player's.
			ms_dictMagicOpEnemy["英雄横向冲击波"] = new CSHorizontalShockWaveMOP();
			ms_dictMagicOpEnemy["英雄纵向冲击波"] = new CSVerticalShockWaveMOP();
			ms_dictMagicOpEnemy["大头狗冲击波"] = new CSSpitfireMOP();
			ms_dictMagicOpEnemy["Boss纵向冲击波"] = new CSBossVerticalShockWaveMOP();
			ms_dictMagicOpEnemy["招兵"] = new CSReinforceMOP();
			ms_dictMagicOpEnemy["集火"] = new CSGankMOP();
            ms_dictMagicOpEnemy["震地"] = new CSThunderClapMOP();
            ms_dictMagicOpEnemy["冲锋"] = new CSRushMOP();
            ms_dictMagicOpEnemy["核武器"] = new CSBombMOP();
		}

		private static Dictionary<string, CSFunctionMagicOp> ms_dictMagicOpPlayer;
		private static Dictionary<string, CSFunctionMagicOp> ms_dictMagicOpEnemy;
	}
}
