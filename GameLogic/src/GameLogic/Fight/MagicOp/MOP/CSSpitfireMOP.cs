/*
 * Handler for a registered spell name whose Do takes the caster and does nothing.
 */
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Fight.Magic;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using UnityEngine;


namespace GameLogic.Fight.MagicOp.MOP
{
	/// <summary>
	/// 火焰喷射操作
	/// </summary>
	internal class CSSpitfireMOP : CSFunctionMagicOp
	{
		public override void Do(CSBaseSufferer battler)
		{
		}
	}
}
