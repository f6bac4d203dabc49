/*
 * Plays the scripted talks at the start and end of a battle field and records each played talk as
 * finished, locally and on the server. A start talk plays only once per player; a repeat visit
 * shows the battle start tips instead. An end talk plays on every call.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Rpc;

namespace GameLogic.Guide
{
	class CSDialogTrigger
	{
		public static CSDialogTrigger ms_instance;
		private string m_sStartName;
		private string m_sEndName;

		private CSDialogTrigger()
		{

		}
		//开始对话
		public static void PlayStartDialog(string sFieldName)
		{
			if (ms_instance == null)
			{
				ms_instance = new CSDialogTrigger();
			}
			ms_instance.m_sStartName = CSDialogTriggerCfg.GetData(sFieldName).f_sStartDialog;
			// A field whose config has an empty start dialog plays nothing and shows no tips.
			if (ms_instance.m_sStartName != "")
			{
				ms_instance.StartDialog(ms_instance.m_sStartName);
			}
			
		}
		private void StartDialog(string sTalkIndex)
		{
			// An already seen talk is skipped, and the battle start tips are shown for 1 second
			// instead.
			if (CSGuide.CheckFinished(sTalkIndex))
			{
				SCR_BattleScene.m_scrBattleStartEffect.f_uiBattleStartTips.Show(1f);
				return;
			}
			CSCommunication.PlayTalk(sTalkIndex);
			CSGuide.AddFirstFinish(sTalkIndex);
            CSGac2GasShellCall.SaveFirstFinish(sTalkIndex);
		}
		//结束对话
		public static void PlayEndDialog(string sEndDialog = "")
		{
			if (ms_instance == null)
			{
				ms_instance = new CSDialogTrigger();
			}
			ms_instance.m_sEndName = sEndDialog;
			ms_instance.EndDialog(sEndDialog);
		}
		/// <summary>
		/// Unlike StartDialog, nothing checks whether this talk was seen before.
		/// </summary>
		private void EndDialog(string sTalkIndex)
		{
			CSCommunication.PlayTalk(sTalkIndex);
			CSGuide.AddFirstFinish(sTalkIndex);
            CSGac2GasShellCall.SaveFirstFinish(sTalkIndex);
		}
	}
}
