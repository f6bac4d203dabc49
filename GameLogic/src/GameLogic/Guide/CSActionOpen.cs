/*
 * Gates features and battle fields behind the player's progress, and can show a toast with a sound
 * when access is refused. IsOpenAction looks up a feature's rule and applies either a level
 * threshold or a field-progress-plus-guide rule. It can also show or hide a given object to match
 * the result. IsOpenField compares a field's level limit with the player's level.
 */
using GameLogic.Common;
using UnityEngine;

namespace GameLogic.Guide
{
	class CSActionOpen
	{
		public static bool IsOpenAction(string sActionName, bool bNotify = true, GameObject obj = null)
        {
            bool bIsOpen = true;
            GameLogic.Config.CSActionOpenCfg actionOpenCfg = GameLogic.Config.CSActionOpenCfg.GetData(sActionName);
            if(actionOpenCfg == null)
            {
                // Features with no rule entry count as open.
                return true;
            }
            string sOpenActionType = actionOpenCfg.f_sOpenActionType;
            switch(sOpenActionType)
            {
                case "等级开启":
                    {
                        int uOpenLevel = actionOpenCfg.f_uOpenCondition;
                        // Open once the player's level reaches the required level; with a required
                        // level of 10, a level 9 player is refused.
                        if (uOpenLevel > GameLogic.InitData.CSUserData.f_uLevel)
                        {
                            bIsOpen = false;
                            if (bNotify == true)
                            {
                                GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面错误反馈");
                                GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("此功能需要" + uOpenLevel + "级开启", Vector3.zero);
                            }
                            
                        }
                    }
                    break;
                case "关卡开启":
                    // Field-based rules are checked only while guide state is on; otherwise the
                    // feature stays open.
                    if (SCR_GuideMgr.m_bGuideState)
                    {
                        int uNowFieldIndex = 0;
                        int uOpenGuideFieldIndex = int.Parse(GameLogic.Config.CSBattlefieldSceneCfg.GetData(actionOpenCfg.f_sOpenCondition).f_sFieldIndex);
                        string sNowFireld = GameLogic.Map.CSMapInfo.ms_sNormalLastFieldName;
                        // With no last normal field recorded, progress counts as index 0, so any
                        // positive required index closes the feature.
                        if(sNowFireld != null && sNowFireld != "")
                        {
                             uNowFieldIndex = int.Parse(GameLogic.Config.CSBattlefieldSceneCfg.GetData(sNowFireld).f_sFieldIndex);
                        }

                        // Closed when the player is behind the required field or has not finished
                        // the opening guide, unless that same guide is the one running now with a
                        // non-empty name; with required index 5 and current index 3, the feature
                        // stays closed.
                        if ((uNowFieldIndex < uOpenGuideFieldIndex || !GameLogic.Framework.I_Unity2Dll.CheckFinished(actionOpenCfg.f_sOpenGuide))
                            && (SCR_GuideMgr.m_sCurGuide == "" || SCR_GuideMgr.m_sCurGuide != actionOpenCfg.f_sOpenGuide))
                        {
                            bIsOpen = false;
                            if (bNotify == true)
                            {
                                GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面错误反馈");
                                GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel(actionOpenCfg.f_sConditionDesc + "后开启", Vector3.zero);
                            }
                           
                        }
                    }

					break;
				// An unknown rule type is logged and leaves the feature open.
				default:
					Debug.Log("不存在此开启类型");
					break;
			}
			if (obj != null)
			{
				obj.SetActive(bIsOpen);
			}
			return bIsOpen;
		}
		public static bool IsOpenField(string sFieldName, bool bShowTip = true)
		{
			bool bRet = false;
			int nZoneScene = GameLogic.Config.CSBattlefieldSceneCfg.GetData(sFieldName).f_uLevelLimit;
			// With a level limit of 20, a level 18 player is refused and, if bShowTip is set, told
			// the level needed.
			if (nZoneScene <= GameLogic.InitData.CSUserData.f_uLevel)
			{
				bRet = true;
			}
			else
			{
				if (bShowTip)
				{
					string strToastTip = "该关卡需要"+nZoneScene+"级开启(扫荡可以快速升级)";
					GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel(strToastTip, Vector3.zero);
				}
			}

			return bRet;
		}
	}
}
