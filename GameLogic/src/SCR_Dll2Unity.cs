/*
 * Relays calls from the game-logic layer to Unity-side scripts; once Awake has run, the logic
 * layer reaches it through I_Unity2Dll.f_Dll2Unity. Most interface methods pass their arguments
 * straight into a matching public static delegate, and UI and scene scripts fill that delegate
 * through the paired static event. If nothing has subscribed, the call does nothing. A smaller
 * group of methods works on GameObjects passed in by the caller, or flips static flags on other
 * scripts and reports the new state back through I_Unity2Dll. All subscriber chains are static, so
 * they are shared across instances and stay in place after the component is destroyed.
 */
using GameLogic.InitData;
using UnityEngine;
using GameLogic.Framework;

/// <summary>
/// The interface methods are instance members, but every delegate and flag they read or write is
/// static. The instance mainly serves as the object handed to the logic side in Awake. The
/// component must sit on an active GameObject in a loaded scene, or Awake never runs and the logic
/// side never receives this object.
/// </summary>
public class SCR_Dll2Unity : MonoBehaviour, I_Dll2Unity
{
	/// <summary>
	/// Unity calls Awake once, when the component is loaded and before Start. After this
	/// assignment, logic-side calls on I_Unity2Dll.f_Dll2Unity land on this instance. If a second
	/// instance awakes, it overwrites the reference, so the most recently awakened one receives the
	/// calls. The subscriber chains are static, so switching instances loses no subscriptions.
	/// </summary>
	void Awake()
	{
		//注册渲染层接口
		I_Unity2Dll.f_Dll2Unity = this;
	}
	#region 提供事件给游戏逻辑							
	/// <summary>
	/// Every event in this region follows the same pattern. A delegate type fixes the signature. A
	/// public static field holds the combined subscriber chain. A static event wraps that field so
	/// outside code can attach with += and detach with -=. The field itself is public, so code can
	/// also assign it with =, which replaces every existing subscriber, or invoke it directly
	/// without going through the forwarding method.
	/// </summary>
	public delegate void SetPlayerFortHPDelegate(float fCurHP, float fMaxHP);
	/// <summary>
	/// This field is null while nobody is subscribed, and the forwarding method tests for exactly
	/// that. Removing the last handler sets it back to null. Removing a handler that is not in the
	/// chain leaves the chain unchanged.
	/// </summary>
	public static SetPlayerFortHPDelegate SetPlayerFortHPDelegatessss;
	/// <summary>
	/// The add and remove accessors act on the static field, so a handler attached here hears calls
	/// from whichever instance is registered. Attaching the same handler twice adds it twice, and
	/// it then runs twice per call. One removal takes out only the last occurrence, so the handler
	/// keeps running once until it is removed again.
	/// </summary>
	public static event SetPlayerFortHPDelegate SetPlayerFortHPEvent
	{
		add { SetPlayerFortHPDelegatessss += value; }
		remove { SetPlayerFortHPDelegatessss -= value; }
	}
	/// <summary>
	/// The three values arrive as separate ints. Nothing here checks that the current MP is at most
	/// the maximum, so subscribers receive whatever the logic side passed.
	/// </summary>
	public delegate void SetPlayerFortMPDelegate(int uCurMP, int uMaxMP, int uUpgradeConMP);
	public static SetPlayerFortMPDelegate SetPlayerFortMPDelegatessss;
	public static event SetPlayerFortMPDelegate SetPlayerFortMPEvent
	{
		add { SetPlayerFortMPDelegatessss += value; }
		remove { SetPlayerFortMPDelegatessss -= value; }
	}
	public delegate void SetEnemyFortHPDelegate(float fCurHP, float fMaxHP);
	public static SetEnemyFortHPDelegate SetEnemyFortHPDelegatessss;
	public static event SetEnemyFortHPDelegate SetEnemyFortHPEvent
	{
		add { SetEnemyFortHPDelegatessss += value; }
		remove { SetEnemyFortHPDelegatessss -= value; }
	}
	/// <summary>
	/// One event serves both sides, and bPlayer tells subscribers which side the values belong to.
	/// A handler that only updates the player's display must test bPlayer itself, because it is
	/// called for both sides.
	/// </summary>
	public delegate void SetCurMaigcValueDelegate(bool bPlayer, int uCurMP, int uMaxMP);
	public static SetCurMaigcValueDelegate SetCurMaigcValueDelegatessss;
	public static event SetCurMaigcValueDelegate SetCurMaigcValueEvent
	{
		add { SetCurMaigcValueDelegatessss += value; }
		remove { SetCurMaigcValueDelegatessss -= value; }
	}
	/// <summary>
	/// As with the magic value, one chain carries both sides. bIsPlayer selects the side, and
	/// bIsMaxGatherNum is a separate flag delivered alongside the counts rather than something
	/// derived here.
	/// </summary>
	public delegate void SetPopulationDelegate(bool bIsPlayer, int uPopulation, bool bIsMaxGatherNum, int uMaxPopulation);
	public static SetPopulationDelegate SetPopulationDelegatessss;
	public static event SetPopulationDelegate SetPopulationEvent
	{
		add { SetPopulationDelegatessss += value; }
		remove { SetPopulationDelegatessss -= value; }
	}
	public delegate void SetObjCountDelegate(int uCount);
	public static SetObjCountDelegate SetObjCountDelegatessss;
	public static event SetObjCountDelegate SetObjCountEvent
	{
		add { SetObjCountDelegatessss += value; }
		remove { SetObjCountDelegatessss -= value; }
	}
	public delegate void RefreshFortLevelDelegate(int uCurLevel, int uMaxLevel);
	public static RefreshFortLevelDelegate RefreshFortLevelDelegatessss;
	public static event RefreshFortLevelDelegate RefreshFortLevelEvent
	{
		add { RefreshFortLevelDelegatessss += value; }
		remove { RefreshFortLevelDelegatessss -= value; }
	}

	public delegate void SetUpConsumeValueDelegate(int uConsumeMP);
	public static SetUpConsumeValueDelegate SetUpConsumeValueDelegatessss;
	public static event SetUpConsumeValueDelegate SetUpConsumeValueEvent
	{
		add { SetUpConsumeValueDelegatessss += value; }
		remove { SetUpConsumeValueDelegatessss -= value; }
	}
	public delegate void OnPreLoadLevelDelegate();
	public static OnPreLoadLevelDelegate OnPreLoadLevelDelegatessss;
	public static event OnPreLoadLevelDelegate OnPreLoadLevelEvent
	{
		add { OnPreLoadLevelDelegatessss += value; }
		remove { OnPreLoadLevelDelegatessss -= value; }
	}
	public delegate void OnBattleStartDelegate();
	public static OnBattleStartDelegate OnBattleStartDelegatessss;
	public static event OnBattleStartDelegate OnBattleStartEvent
	{
		add { OnBattleStartDelegatessss += value; }
		remove { OnBattleStartDelegatessss -= value; }
	}
	/// <summary>
	/// These defaults only matter when someone invokes the delegate field directly and leaves out
	/// trailing arguments. CreateHpBar passes all ten, so its own defaults are the ones that apply.
	/// The seventh parameter is named bIsShowIcon here but bIsSoldier on CreateHpBar; the value is
	/// passed by position, so subscribers see the caller's bIsSoldier as bIsShowIcon.
	/// </summary>
	public delegate void CreateHpBarDelegate(int uEntityId, Vector3 titlePos, bool bIsPlayerFort, bool bIsBerserkBuff, string sHeroName, bool bIsPlayer = false, bool bIsShowIcon = false, string sType = "", float fBarScale = 1.0f, string sBuildingType = ""); //增加游戏实体血条
	public static CreateHpBarDelegate CreateHpBarDelegatessss;
	public static event CreateHpBarDelegate CreateHpBarEvent
	{
		add { CreateHpBarDelegatessss += value; }
		remove { CreateHpBarDelegatessss -= value; }
	}
	public delegate void SufferShowHpBarDelegate(int uEntityId);
	public static SufferShowHpBarDelegate SufferShowHpBarDelegatessss;
	public static event SufferShowHpBarDelegate SufferShowHpBarEvent
	{
		add { SufferShowHpBarDelegatessss += value; }
		remove { SufferShowHpBarDelegatessss -= value; }
	}
	/// <summary>
	/// bIsMonsterLevel defaults to true. A direct invocation that omits it therefore reports a
	/// level bar, while CreateMonsterHpBar forwards whatever its own caller supplied.
	/// </summary>
	public delegate void CreateMonsterHpBarDelegate(int uEntityId, Vector3 Pos, int uHPLevel, bool bIsMonsterLevel = true);//增加怪物等级血条
	public static CreateMonsterHpBarDelegate CreateMonsterHpBarDelegatessss;
	public static event CreateMonsterHpBarDelegate CreateMonsterHpBarEvent
	{
		add { CreateMonsterHpBarDelegatessss += value; }
		remove { CreateMonsterHpBarDelegatessss -= value; }
	}
	/// <summary>
	/// bIsEnemyFort and bFirst both default to false. The call that refreshes ordinary entity bars
	/// can stop after bIsPlayerFort, and subscribers receive false for the two trailing flags.
	/// </summary>
	public delegate void SetHpValueDelegate(int uEntityId, float fCurHP, float fMaxHP, bool bIsPlayerFort, bool bIsEnemyFort = false, bool bFirst = false); //刷新游戏实体血条信息
	public static SetHpValueDelegate SetHpValueDelegatessss;
	public static event SetHpValueDelegate SetHpValueEvent
	{
		add { SetHpValueDelegatessss += value; }
		remove { SetHpValueDelegatessss -= value; }
	}
	public delegate void SetMonsterHpValueDelegate(int uEntityId, float fCurLevelHP, float fCurLevelMaxHP, int uCurLevel);//刷新怪物等级血条
	public static SetMonsterHpValueDelegate SetMonsterHpValueDelegatessss;
	public static event SetMonsterHpValueDelegate SetMonsterHpValueEvent
	{
		add { SetMonsterHpValueDelegatessss += value; }
		remove { SetMonsterHpValueDelegatessss -= value; }
	}
	public delegate void BattleOverDelegate(bool bIsWin); //战斗结束				
	public static BattleOverDelegate BattleOverDelegatessss;
	public static event BattleOverDelegate BattleOverEvent
	{
		add { BattleOverDelegatessss += value; }
		remove { BattleOverDelegatessss -= value; }
	}
	public delegate void OnDieDelegate();
	public static OnDieDelegate OnDieDelegatessss;
	public static event OnDieDelegate OnDieEvent
	{
		add { OnDieDelegatessss += value; }
		remove { OnDieDelegatessss -= value; }
	}
	public delegate void DestroyHpBarDelegate(int uEntityId);
	public static DestroyHpBarDelegate DestroyHpBarDelegatessss;
	public static event DestroyHpBarDelegate DestroyHpBarEvent
	{
		add { DestroyHpBarDelegatessss += value; }
		remove { DestroyHpBarDelegatessss -= value; }
	}

	/// <summary>
	/// bIsGuide defaults to false, so a caller that omits it produces a non-guide recovery update.
	/// uPreSecondRecover travels alongside uRecoverMP as an independent value; nothing here derives
	/// one from the other.
	/// </summary>
	public delegate void SetRecoverMPDelegate(int uEntityId, int uRecoverMP, bool bIsPlayer, int uPreSecondRecover, bool bIsGuide = false);
	public static SetRecoverMPDelegate SetRecoverMPDelegatessss;
	public static event SetRecoverMPDelegate SetRecoverMPEvent
	{
		add { SetRecoverMPDelegatessss += value; }
		remove { SetRecoverMPDelegatessss -= value; }
	}
	public delegate void SetCollectCountDelegate(int uEntityId, int uCollectCount);
	public static SetCollectCountDelegate SetCollectCountDelegatessss;
	public static event SetCollectCountDelegate SetCollectCountEvent
	{
		add { SetCollectCountDelegatessss += value; }
		remove { SetCollectCountDelegatessss -= value; }
	}
	/// <summary>
	/// 关卡描述
	/// </summary>
	public delegate void SetMapDescDelegate(string sDesc, int uCurLevel, int uAllLevel);
	public static SetMapDescDelegate SetMapDescDelegatessss;
	public static event SetMapDescDelegate SetMapDescEvent
	{
		add { SetMapDescDelegatessss += value; }
		remove { SetMapDescDelegatessss -= value; }
	}
	public delegate void UpdateSliderPosDelegate(int uEntityId, Vector3 pos);
	public static UpdateSliderPosDelegate UpdateSliderPosDelegatessss;
	public static event UpdateSliderPosDelegate UpdateSliderPosEvent
	{
		add { UpdateSliderPosDelegatessss += value; }
		remove { UpdateSliderPosDelegatessss -= value; }
	}

	public delegate void ShowAutoFightBtnDelegate();
	public static ShowAutoFightBtnDelegate ShowAutoFightBtnDelegatessss;
	public static event ShowAutoFightBtnDelegate ShowAutoFightBtnEvent
	{
		add { ShowAutoFightBtnDelegatessss += value; }
		remove { ShowAutoFightBtnDelegatessss -= value; }
	}
	public delegate void EnemyAutoRefreshSolidersDelegate();
	public static EnemyAutoRefreshSolidersDelegate EnemyAutoRefreshSolidersDelegatessss;
	public static event EnemyAutoRefreshSolidersDelegate EnemyAutoRefreshSolidersEvent
	{
		add { EnemyAutoRefreshSolidersDelegatessss += value; }
		remove { EnemyAutoRefreshSolidersDelegatessss -= value; }
	}
	public delegate void AutoCheckPlayerProgressDelegate(float fRate, int uIndex, bool bCanAddSoldier);
	public static AutoCheckPlayerProgressDelegate AutoCheckPlayerProgressDelegatessss;
	public static event AutoCheckPlayerProgressDelegate AutoCheckPlayerProgressEvent
	{
		add { AutoCheckPlayerProgressDelegatessss += value; }
		remove { AutoCheckPlayerProgressDelegatessss -= value; }
	}
	public delegate void AutoCheckEnemyProgressDelegate(float fRate, int uIndex, bool bCanAddSoldier);
	public static AutoCheckEnemyProgressDelegate AutoCheckEnemyProgressDelegatessss;
	public static event AutoCheckEnemyProgressDelegate AutoCheckEnemyProgressEvent
	{
		add { AutoCheckEnemyProgressDelegatessss += value; }
		remove { AutoCheckEnemyProgressDelegatessss -= value; }
	}
	/// <summary>
	/// The player variant identifies the unit by a soldier name string.
	/// </summary>
	public delegate void ClickPlayerArmsBtnDelegate(bool bIsPlayer, string sSoliderName);
	public static ClickPlayerArmsBtnDelegate ClickPlayerArmsBtnDelegatessss;
	public static event ClickPlayerArmsBtnDelegate ClickPlayerArmsBtnEvent
	{
		add { ClickPlayerArmsBtnDelegatessss += value; }
		remove { ClickPlayerArmsBtnDelegatessss -= value; }
	}
	/// <summary>
	/// Unlike the player variant, this one identifies the unit with an int index instead of a name
	/// string, so the two chains need different handlers.
	/// </summary>
	public delegate void ClickEnemyArmsBtnDelegate(bool bIsPlayer, int index);
	public static ClickEnemyArmsBtnDelegate ClickEnemyArmsBtnDelegatessss;
	public static event ClickEnemyArmsBtnDelegate ClickEnemyArmsBtnEvent
	{
		add { ClickEnemyArmsBtnDelegatessss += value; }
		remove { ClickEnemyArmsBtnDelegatessss -= value; }
	}
	/// <summary>
	/// All fourteen values are passed by position. Several parameters carry an m_ prefix here but
	/// not on SetCommunication, which changes nothing for subscribers. Any subscriber must accept
	/// all fourteen arguments, even the flags it ignores.
	/// </summary>
	public delegate void SetCommunicationDelegate(string sTalkIndex, string sPeopleImgStyle, string sPeopleImg, string sDialogStyle, string sTalkDes, string m_sPeopleName, float m_fShowTime, int m_uPicPos, bool m_bShowSkipBtn, bool bShowCard, bool bBirthSerial, bool bDieSerial, bool bShowWireFrame, bool bPlayDieAni);
	public static SetCommunicationDelegate SetCommunicationDelegatessss;
	public static event SetCommunicationDelegate SetCommunicationEvent
	{
		add { SetCommunicationDelegatessss += value; }
		remove { SetCommunicationDelegatessss -= value; }
	}
	/// <summary>
	/// 魔灵晶石登场
	/// </summary>
	public delegate void DoMagicZoomDelegate();
	public static DoMagicZoomDelegate DoMagicZoomDelegatessss;
	public static event DoMagicZoomDelegate DoMagicZoomEvent
	{
		add { DoMagicZoomDelegatessss += value; }
		remove { DoMagicZoomDelegatessss -= value; }
	}

	/// <summary>
	/// 显示任务目标
	/// </summary>
	public delegate void ShowTaskGoalDelegate();
	public static ShowTaskGoalDelegate ShowTaskGoalDelegatessss;
	public static event ShowTaskGoalDelegate ShowTaskGoalEvent
	{
		add { ShowTaskGoalDelegatessss += value; }
		remove { ShowTaskGoalDelegatessss -= value; }
	}

	/// <summary>
	/// 返回正常关卡通关情况
	/// </summary>
	public delegate void ReturnFinishLevelDelegate(string sFinishCustomsPass, int uCurChapter, int uLevelCount);
	public static ReturnFinishLevelDelegate ReturnFinishLevelDelegatessss;
	public static event ReturnFinishLevelDelegate ReturnFinishLevelEvent
	{
		add { ReturnFinishLevelDelegatessss += value; }
		remove { ReturnFinishLevelDelegatessss -= value; }
	}

	/// <summary>
	/// 返回逆袭关卡通关情况
	/// </summary>
	public delegate void ReturnFinishAntiLevelDelegate(string sFinishCustomsPass, int uCurChapter, int uLevelCount);
	public static ReturnFinishAntiLevelDelegate ReturnFinishAntiLevelDelegatessss;
	public static event ReturnFinishAntiLevelDelegate ReturnFinishAntiLevelEvent
	{
		add { ReturnFinishAntiLevelDelegatessss += value; }
		remove { ReturnFinishAntiLevelDelegatessss -= value; }
	}
	/// <summary>
	/// 设置连接断开界面
	/// </summary>
	public delegate void SetConnectingPanelDelegate(bool bIsClose, string sMessage);
	public static SetConnectingPanelDelegate SetConnectingPanelDelegatessss;
	public static event SetConnectingPanelDelegate SetConnectingPanelEvent
	{
		add { SetConnectingPanelDelegatessss += value; }
		remove { SetConnectingPanelDelegatessss -= value; }
	}
	/// <summary>
	/// 设置连接断开界面消息框
	/// </summary>
	public delegate void SetMessageBoxDelegate(string sMessage, CSDll2Unity.SetMessageBoxCallback Callback = null);
	/// <summary>
	/// Callback defaults to null and is handed on unchanged. A subscriber must check it for null
	/// before invoking it, because callers that omit it send null.
	/// </summary>
	public static SetMessageBoxDelegate SetMessageBoxDelegatessss;
	public static event SetMessageBoxDelegate SetMessageBoxEvent
	{
		add { SetMessageBoxDelegatessss += value; }
		remove { SetMessageBoxDelegatessss -= value; }
	}
	/// <summary>
	/// 显示被顶号界面
	/// </summary>
	public delegate void ShowForceLoginPanelDelegate();
	public static ShowForceLoginPanelDelegate ShowForceLoginPanelDelegatessss;
	public static event ShowForceLoginPanelDelegate ShowForceLoginPanelEvent
	{
		add { ShowForceLoginPanelDelegatessss += value; }
		remove { ShowForceLoginPanelDelegatessss -= value; }
	}
	/// <summary>
	/// 弹出消息框回调
	/// </summary>
	public delegate void TipAddDelegate();
	public static TipAddDelegate TipAddDelegatessss;
	public static event TipAddDelegate TipAddEvent
	{
		add { TipAddDelegatessss += value; }
		remove { TipAddDelegatessss -= value; }
	}
	public delegate void ResetPinchCameraDelegate();
	public static ResetPinchCameraDelegate ResetPinchCameraDelegatessss;
	public static event ResetPinchCameraDelegate ResetPinchCameraEvent
	{
		add { ResetPinchCameraDelegatessss += value; }
		remove { ResetPinchCameraDelegatessss -= value; }
	}
	/// <summary>
	/// 设置英雄主技能UI界面招式
	/// </summary>
	public delegate void SetHeroSkillDataDelegate(string sHeroName, string[] arrSkillName, string[] arrSkillIdentifierName, string[] arrSkillQualityName, string[] arrSkillImg, string[] arrSkillDescription, bool[] arrSkillState);
	/// <summary>
	/// The six arrays and the hero name are forwarded as references without copying, so a
	/// subscriber that keeps an array sees any later changes the logic side makes to it.
	/// </summary>
	public static SetHeroSkillDataDelegate SetHeroSkillDataDelegatessss;
	public static event SetHeroSkillDataDelegate SetHeroSkillDataEvent
	{
		add { SetHeroSkillDataDelegatessss += value; }
		remove { SetHeroSkillDataDelegatessss -= value; }
	}
	/// <summary>
	/// 设置武器棱镜信息
	/// </summary>
	public delegate void SetHeroMainDataDelegate(string sHeroRealName, System.Collections.Generic.Dictionary<int, string> dicEguipImgId, System.Collections.Generic.Dictionary<int, string> dicEquipLabel, System.Collections.Generic.Dictionary<int, string> dicEquipStage, int uStoneNum, int uMaxStoneNum, System.Collections.Generic.List<string> sunmmonHeroList);
	/// <summary>
	/// The three dictionaries and the list are forwarded as the same objects the caller holds.
	/// Subscribers reading them after the call see any mutation made afterwards by the sender.
	/// </summary>
	public static SetHeroMainDataDelegate SetHeroMainDataDelegatessss;
	public static event SetHeroMainDataDelegate SetHeroMainDataEvent
	{
		add { SetHeroMainDataDelegatessss += value; }
		remove { SetHeroMainDataDelegatessss -= value; }
	}
	/// <summary>
	/// The argument order is the reverse of most hero events here: the rune-state dictionary comes
	/// first, then the hero name.
	/// </summary>
	public delegate void SetHeroMainRuneDataDelegate(System.Collections.Generic.Dictionary<int, int> dictRuneState, string sHeroRealName);
	public static SetHeroMainRuneDataDelegate SetHeroMainRuneDataDelegatessss;
	public static event SetHeroMainRuneDataDelegate SetHeroMainRuneDataEvent
	{
		add { SetHeroMainRuneDataDelegatessss += value; }
		remove { SetHeroMainRuneDataDelegatessss -= value; }
	}
	/// <summary>
	/// Only the winner's index and the hero-stone flag are delivered, so subscribers must already
	/// know which side each index refers to.
	/// </summary>
	public delegate void SetWinnerDelegate(int uWinnerIndex, bool bIsHeroStone);//设置获胜者
	public static SetWinnerDelegate SetWinnerDelegatessss;
	public static event SetWinnerDelegate SetWinnerEvent
	{
		add { SetWinnerDelegatessss += value; }
		remove { SetWinnerDelegatessss -= value; }
	}
	/// <summary>
	/// The background GameObject comes from the caller, so handlers act on an existing object
	/// rather than creating one.
	/// </summary>
	public delegate void SetWinHeroBgDelegate(string sHeroName, string sHeroCard, GameObject winHeroBg);	//获胜方英雄背景图设置
	public static SetWinHeroBgDelegate SetWinHeroBgDelegatessss;
	public static event SetWinHeroBgDelegate SetWinHeroBgEvent
	{
		add { SetWinHeroBgDelegatessss += value; }
		remove { SetWinHeroBgDelegatessss -= value; }
	}
	/// <summary>
	/// The Begin, item and End events for chip info are three separate chains with separate
	/// subscriber lists. A listener that needs the whole sequence must subscribe to all three. This
	/// class forwards each call on its own and does not check the order in which they arrive.
	/// </summary>
	public delegate void RetComplexChipInfoBeginDelegate();	//合成碎片
	public static RetComplexChipInfoBeginDelegate RetComplexChipInfoBeginDelegatessss;
	public static event RetComplexChipInfoBeginDelegate RetComplexChipInfoBeginEvent
	{
		add { RetComplexChipInfoBeginDelegatessss += value; }
		remove { RetComplexChipInfoBeginDelegatessss -= value; }
	}
	/// <summary>
	/// Each call carries one item: its name, the needed count and the owned count. A subscriber
	/// that builds a list has to collect these across calls.
	/// </summary>
	public delegate void RetComplexChipInfoDelegate(string sItemName, int uNeedCount, int uOwnCount);
	public static RetComplexChipInfoDelegate RetComplexChipInfoDelegatessss;
	public static event RetComplexChipInfoDelegate RetComplexChipInfoEvent
	{
		add { RetComplexChipInfoDelegatessss += value; }
		remove { RetComplexChipInfoDelegatessss -= value; }
	}
	/// <summary>
	/// This End event carries no data, so it can only mark the close of a sequence that the
	/// listener tracked through the item calls.
	/// </summary>
	public delegate void RetComplexChipInfoEndDelegate();
	public static RetComplexChipInfoEndDelegate RetComplexChipInfoEndDelegatessss;
	public static event RetComplexChipInfoEndDelegate RetComplexChipInfoEndEvent
	{
		add { RetComplexChipInfoEndDelegatessss += value; }
		remove { RetComplexChipInfoEndDelegatessss -= value; }
	}

	/// <summary>
	/// Like the chip triple, the award Begin is its own chain. Subscribers that reset a display on
	/// Begin must also subscribe to the item event to refill it.
	/// </summary>
	public delegate void RetFbAwardItemBeginDelegate();	//副本页面奖励物品展示
	public static RetFbAwardItemBeginDelegate RetFbAwardItemBeginDelegatessss;
	public static event RetFbAwardItemBeginDelegate RetFbAwardItemBeginEvent
	{
		add { RetFbAwardItemBeginDelegatessss += value; }
		remove { RetFbAwardItemBeginDelegatessss -= value; }
	}
	/// <summary>
	/// Each call delivers one award entry with its icon id, stage image id and count.
	/// </summary>
	public delegate void RetFbAwardItemDelegate(string sColorIconId, string sStageImgId, int uItemCount);
	public static RetFbAwardItemDelegate RetFbAwardItemDelegatessss;
	public static event RetFbAwardItemDelegate RetFbAwardItemEvent
	{
		add { RetFbAwardItemDelegatessss += value; }
		remove { RetFbAwardItemDelegatessss -= value; }
	}
	public delegate void RetEquipInlayResDelegate(bool bIsSuc);
	public static RetEquipInlayResDelegate RetEquipInlayResDelegatessss;
	public static event RetEquipInlayResDelegate RetEquipInlayResEvent
	{
		add { RetEquipInlayResDelegatessss += value; }
		remove { RetEquipInlayResDelegatessss -= value; }
	}
	public delegate void RetEquipComplexResDelegate(bool bIsSuc);
	public static RetEquipComplexResDelegate RetEquipComplexResDelegatessss;
	public static event RetEquipComplexResDelegate RetEquipComplexResEvent
	{
		add { RetEquipComplexResDelegatessss += value; }
		remove { RetEquipComplexResDelegatessss -= value; }
	}

	/// <summary>
	/// Four lists are passed as separate references. Nothing here checks that they have equal
	/// length, so subscribers that read them side by side must handle a mismatch themselves.
	/// </summary>
	public delegate void SetEnchactHeroListDelegate(System.Collections.Generic.List<string> lstHeroName, System.Collections.Generic.List<string> lstImgID, System.Collections.Generic.List<int> lstStarLevel, System.Collections.Generic.List<int> lstLevel);
	public static SetEnchactHeroListDelegate SetEnchactHeroListDelegatessss;
	public static event SetEnchactHeroListDelegate SetEnchactHeroListEvent
	{
		add { SetEnchactHeroListDelegatessss += value; }
		remove { SetEnchactHeroListDelegatessss -= value; }
	}
	/// <summary>
	/// As with the hero list, the five equipment lists are forwarded untouched, with no length
	/// check or copy.
	/// </summary>
	public delegate void SetEnchactHeroEquipDelegate(System.Collections.Generic.List<string> lstItemName, System.Collections.Generic.List<string> lstItemImg, System.Collections.Generic.List<string> lstQuality
	, System.Collections.Generic.List<int> lstEnchantLevel, System.Collections.Generic.List<bool> lstHaveEquip);
	public static SetEnchactHeroEquipDelegate SetEnchactHeroEquipDelegatessss;
	public static event SetEnchactHeroEquipDelegate SetEnchactHeroEquipEvent
	{
		add { SetEnchactHeroEquipDelegatessss += value; }
		remove { SetEnchactHeroEquipDelegatessss -= value; }
	}
	public delegate void BerserkBuffBeginDelegate();
	public static BerserkBuffBeginDelegate BerserkBuffBeginDelegatessss;
	public static event BerserkBuffBeginDelegate BerserkBuffBeginEvent
	{
		add { BerserkBuffBeginDelegatessss += value; }
		remove { BerserkBuffBeginDelegatessss -= value; }
	}
	public delegate void BerserkBuffEndDelegate();
	public static BerserkBuffEndDelegate BerserkBuffEndDelegatessss;
	public static event BerserkBuffEndDelegate BerserkBuffEndEvent
	{
		add { BerserkBuffEndDelegatessss += value; }
		remove { BerserkBuffEndDelegatessss -= value; }
	}
	public delegate void SetMoraleValueDelegate(float m_fMoraleNum);
	public static SetMoraleValueDelegate SetMoraleValueDelegatessss;
	public static event SetMoraleValueDelegate SetMoraleValueEvent
	{
		add { SetMoraleValueDelegatessss += value; }
		remove { SetMoraleValueDelegatessss -= value; }
	}
	public delegate void SetMoraleActiveDelegate(bool bIsActive);
	public static SetMoraleActiveDelegate SetMoraleActiveDelegatessss;
	public static event SetMoraleActiveDelegate SetMoraleActiveEvent
	{
		add { SetMoraleActiveDelegatessss += value; }
		remove { SetMoraleActiveDelegatessss -= value; }
	}

	public delegate void ShowAdvancePropertyDelegate(System.Collections.Generic.Dictionary<string, string> dicChangePro);
	public static ShowAdvancePropertyDelegate ShowAdvancePropertyDelegatessss;
	public static event ShowAdvancePropertyDelegate ShowAdvancePropertyEvent
	{
		add { ShowAdvancePropertyDelegatessss += value; }
		remove { ShowAdvancePropertyDelegatessss -= value; }
	}
	/// <summary>
	/// Eight hero lists travel together. Experience values are float lists while levels, star
	/// levels and stages are int lists, so subscribers must read each list with its own element
	/// type.
	/// </summary>
	public delegate void ShowAddExpHeroListDelegate(System.Collections.Generic.List<string> lstHeroName, System.Collections.Generic.List<string> lstHeroImg, System.Collections.Generic.List<string> lstHeroQuality
	, System.Collections.Generic.List<int> lstHeroLevel, System.Collections.Generic.List<int> lstHeroStarLevel, System.Collections.Generic.List<float> lstHeroCurExp, System.Collections.Generic.List<float> lstHeroMaxExp, System.Collections.Generic.List<int> lstHeroStage);
	public static ShowAddExpHeroListDelegate ShowAddExpHeroListDelegatessss;
	public static event ShowAddExpHeroListDelegate ShowAddExpHeroListEvent
	{
		add { ShowAddExpHeroListDelegatessss += value; }
		remove { ShowAddExpHeroListDelegatessss -= value; }
	}
	public delegate void ShowHeroListCurStateDelegate(System.Collections.Generic.List<string> lstHeroName);
	public static ShowHeroListCurStateDelegate ShowHeroListCurStateDelegatessss;
	public static event ShowHeroListCurStateDelegate ShowHeroListCurStateEvent
	{
		add { ShowHeroListCurStateDelegatessss += value; }
		remove { ShowHeroListCurStateDelegatessss -= value; }
	}
	public delegate void ShowPlayerTeamOrderDelegate(System.Collections.Generic.List<int> lstPlayerTeamOrder);
	public static ShowPlayerTeamOrderDelegate ShowPlayerTeamOrderDelegatessss;
	public static event ShowPlayerTeamOrderDelegate ShowPlayerTeamOrderEvent
	{
		add { ShowPlayerTeamOrderDelegatessss += value; }
		remove { ShowPlayerTeamOrderDelegatessss -= value; }
	}
	public delegate void CollectGuideDelegate();
	public static CollectGuideDelegate CollectGuideDelegatessss;
	public static event CollectGuideDelegate CollectGuideEvent
	{
		add { CollectGuideDelegatessss += value; }
		remove { CollectGuideDelegatessss -= value; }
	}
	public delegate void InitArmsBtnPanelDelegate();
	public static InitArmsBtnPanelDelegate InitArmsBtnPanelDelegatessss;
	public static event InitArmsBtnPanelDelegate InitArmsBtnPanelEvent
	{
		add { InitArmsBtnPanelDelegatessss += value; }
		remove { InitArmsBtnPanelDelegatessss -= value; }
	}
	public delegate void UpDateHeroExpDelegate(string sHeroName, int uHeroPreLevel, int uHeroPreLevelExp, int uHeroCurLevel, int uHeroCurLevelExp, int uHeroAddExp, int uHeroMaxExp, bool bflag);
	public static UpDateHeroExpDelegate UpDateHeroExpDelegatessss;
	public static event UpDateHeroExpDelegate UpDateHeroExpEvent
	{
		add { UpDateHeroExpDelegatessss += value; }
		remove { UpDateHeroExpDelegatessss -= value; }
	}

	public delegate void SetToolsCameraAliveDelegate(bool bIsOpenTestMode);
	public static SetToolsCameraAliveDelegate SetToolsCameraAliveDelegatessss;
	public static event SetToolsCameraAliveDelegate SetToolsCameraAliveEvent
	{
		add { SetToolsCameraAliveDelegatessss += value; }
		remove { SetToolsCameraAliveDelegatessss -= value; }
	}

	public delegate void CanUpdateHeroMainDataDelegate();
	public static CanUpdateHeroMainDataDelegate CanUpdateHeroMainDataDelegatessss;
	public static event CanUpdateHeroMainDataDelegate CanUpdateHeroMainDataEvent
	{
		add { CanUpdateHeroMainDataDelegatessss += value; }
		remove { CanUpdateHeroMainDataDelegatessss -= value; }
	}

	public delegate void UpdateHeroDataDelegate(string sHeroName);
	public static UpdateHeroDataDelegate UpdateHeroDataDelegatessss;
	public static event UpdateHeroDataDelegate UpdateHeroDataEvent
	{
		add { UpdateHeroDataDelegatessss += value; }
		remove { UpdateHeroDataDelegatessss -= value; }
	}

	public delegate void CheckFinishBuyDelegate(bool bIsbuy);

	public delegate void InitAccountCanbuyItemDelegate(int itemPlaceCol, int itemRecord);

	/// <summary>
	/// This delegate has a public static field but no event wrapper.
	/// </summary>
	public delegate void SetShowSceneDelegate(int uIndex);
	/// <summary>
	/// With no event accessor, subscribers combine into or assign this field directly; assigning
	/// with = discards any handler already present.
	/// </summary>
	public static SetShowSceneDelegate SetShowSceneDelegatessss;

	/// <summary>
	/// 创建播放胜利、失败动画特效
	/// </summary>
	public delegate void CreateFightPromptDelegate(bool bIsPlayer, string sType, string sContent = "");
	/// <summary>
	/// sContent defaults to an empty string. Callers that only need a side and a type can omit it,
	/// and subscribers then receive that empty value.
	/// </summary>
	public static CreateFightPromptDelegate CreateFightPromptDelegatessss;
	public static event CreateFightPromptDelegate CreateFightPromptEvent
	{
		add { CreateFightPromptDelegatessss += value; }
		remove { CreateFightPromptDelegatessss -= value; }
	}

	public delegate void DrawCardDisconnectionDelegate();
	public static DrawCardDisconnectionDelegate DrawCardDisconnectionDelegatessss;
	public static event DrawCardDisconnectionDelegate DrawCardDisconnectionEvent
	{
		add { DrawCardDisconnectionDelegatessss += value; }
		remove { DrawCardDisconnectionDelegatessss -= value; }
	}

	public delegate void RaceDisconnectionDelegate();
	public static RaceDisconnectionDelegate RaceDisconnectionDelegatessss;
	public static event RaceDisconnectionDelegate RaceDisconnectionEvent
	{
		add { RaceDisconnectionDelegatessss += value; }
		remove { RaceDisconnectionDelegatessss -= value; }
	}

	/// <summary>
	/// 下一波兵出现，创建士兵头像
	/// </summary>
	public delegate void CreateNextWaveSoldiersDelegate(int uWaveIndex, float fShowBtnTime, System.Collections.Generic.Dictionary<string, int> dictSoliders);
	/// <summary>
	/// The forwarding method for this chain is NextWaveSoldiers, not CreateNextWaveSoldiers, so a
	/// search by the event name alone will not find its caller.
	/// </summary>
	public static CreateNextWaveSoldiersDelegate CreateNextWaveSoldiersDelegatessss;
	public static event CreateNextWaveSoldiersDelegate CreateNextWaveSoldiersEvent
	{
		add { CreateNextWaveSoldiersDelegatessss += value; }
		remove { CreateNextWaveSoldiersDelegatessss -= value; }
	}

	/// <summary>
	/// Its forwarding method is HideNextWaveBtn, which only passes on the wave index.
	/// </summary>
	public delegate void CreateHideNextWaveBtnDelegate(int uWaveIndex);
	public static CreateHideNextWaveBtnDelegate CreateHideNextWaveBtnDelegatessss;
	public static event CreateHideNextWaveBtnDelegate CreateHideNextWaveBtnEvent
	{
		add { CreateHideNextWaveBtnDelegatessss += value; }
		remove { CreateHideNextWaveBtnDelegatessss -= value; }
	}

	/// <summary>
	/// 魔灵晶石爆炸特效
	/// </summary>
	public delegate void SetBombActiveDelegate(bool bActive = true);
	/// <summary>
	/// bActive defaults to true, so a call without an argument turns the effect on.
	/// </summary>
	public static SetBombActiveDelegate SetBombActiveDelegatessss;
	public static event SetBombActiveDelegate SetBombActiveEvent
	{
		add { SetBombActiveDelegatessss += value; }
		remove { SetBombActiveDelegatessss -= value; }
	}

	/// <summary>
	/// 魔灵晶石光照射特效
	/// </summary>
	public delegate void SetLightMoveDelegate(Vector3 vecPos, int uCount);
	public static SetLightMoveDelegate SetLightMoveDelegatessss;
	public static event SetLightMoveDelegate SetLightMoveEvent
	{
		add { SetLightMoveDelegatessss += value; }
		remove { SetLightMoveDelegatessss -= value; }
	}

	/// <summary>
	/// 创建主城保护盾特效
	/// </summary>
	public delegate void CreateProtectGuardDelegate(Vector3 vecPos);
	public static CreateProtectGuardDelegate CreateProtectGuardDelegatessss;
	public static event CreateProtectGuardDelegate CreateProtectGuardEvent
	{
		add { CreateProtectGuardDelegatessss += value; }
		remove { CreateProtectGuardDelegatessss -= value; }
	}

	public delegate void MainlineLoadedDelegate();
	public static MainlineLoadedDelegate MainlineLoadedDelegatessss;
	public static event MainlineLoadedDelegate MainlineLoadedEvent
	{
		add { MainlineLoadedDelegatessss += value; }
		remove { MainlineLoadedDelegatessss -= value; }
	}

	/// <summary>
	/// 晃动相机
	/// </summary>
	public delegate void ShakeCameraDelegate(Vector3 vecBombPos, float fForce = 1.0f);
	/// <summary>
	/// fForce defaults to 1.0; both the forwarding method and the delegate declare the same
	/// default.
	/// </summary>
	public static ShakeCameraDelegate ShakeCameraDelegatessss;
	public static event ShakeCameraDelegate ShakeCameraEvent
	{
		add { ShakeCameraDelegatessss += value; }
		remove { ShakeCameraDelegatessss -= value; }
	}

	/// <summary>
	/// 设置相机最大移动范围
	/// </summary>
	public delegate void SetCameraOldMaxGearDelegate(int OldMaxGears, string sFlag = "Birth");
	/// <summary>
	/// sFlag defaults to "Birth" on both the delegate and SetCameraOldMaxGear, so callers that omit
	/// it send that literal.
	/// </summary>
	public static SetCameraOldMaxGearDelegate SetCameraOldMaxGearDelegatessss;
	public static event SetCameraOldMaxGearDelegate SetCameraOldMaxGearEvent
	{
		add { SetCameraOldMaxGearDelegatessss += value; }
		remove { SetCameraOldMaxGearDelegatessss -= value; }
	}
	public delegate void SetCameraCurGearDelegate(int uCurGears);
	public static SetCameraCurGearDelegate SetCameraCurGearDelegatessss;
	public static event SetCameraCurGearDelegate SetCameraCurGearEvent
	{
		add { SetCameraCurGearDelegatessss += value; }
		remove { SetCameraCurGearDelegatessss -= value; }
	}

	/// <summary>
	/// 清除所有的魔灵晶石CD
	/// </summary>
	public delegate void ClearAllCDDelegate();
	public static ClearAllCDDelegate ClearAllCDDelegatessss;
	public static event ClearAllCDDelegate ClearAllCDEvent
	{
		add { ClearAllCDDelegatessss += value; }
		remove { ClearAllCDDelegatessss -= value; }
	}

	/// <summary>
	/// 清除我方士兵CD
	/// </summary>
	public delegate void ClearSoldierCDDelegate();
	public static ClearSoldierCDDelegate ClearSoldierCDDelegatessss;
	public static event ClearSoldierCDDelegate ClearSoldierCDEvent
	{
		add { ClearSoldierCDDelegatessss += value; }
		remove { ClearSoldierCDDelegatessss -= value; }
	}

	/// <summary>
	/// 创建主城区镜头
	/// </summary>
	public delegate void CreateMainLineWireFrameDelegate();
	public static CreateMainLineWireFrameDelegate CreateMainLineWireFrameDelegatessss;
	public static event CreateMainLineWireFrameDelegate CreateMainLineWireFrameEvent
	{
		add { CreateMainLineWireFrameDelegatessss += value; }
		remove { CreateMainLineWireFrameDelegatessss -= value; }
	}

	/// <summary>
	/// 创建关卡选择区镜头
	/// </summary>
	public delegate void CreateSelectLevelWireFrameDelegate();
	public static CreateSelectLevelWireFrameDelegate CreateSelectLevelWireFrameDelegatessss;
	public static event CreateSelectLevelWireFrameDelegate CreateSelectLevelWireFrameEvent
	{
		add { CreateSelectLevelWireFrameDelegatessss += value; }
		remove { CreateSelectLevelWireFrameDelegatessss -= value; }
	}

	/// <summary>
	/// 创建主将出生镜头
	/// </summary>
	public delegate void CaptainWireFrameDelegate();
	public static CaptainWireFrameDelegate CaptainWireFrameDelegatessss;
	public static event CaptainWireFrameDelegate CaptainWireFrameEvent
	{
		add { CaptainWireFrameDelegatessss += value; }
		remove { CaptainWireFrameDelegatessss -= value; }
	}

	/// <summary>
	/// 创建第一区镜头
	/// </summary>
	public delegate void CreateFirstLevelWireFrameDelegate();
	public static CreateFirstLevelWireFrameDelegate CreateFirstLevelWireFrameDelegatessss;
	public static event CreateFirstLevelWireFrameDelegate CreateFirstLevelWireFrameEvent
	{
		add { CreateFirstLevelWireFrameDelegatessss += value; }
		remove { CreateFirstLevelWireFrameDelegatessss -= value; }
	}

	/// <summary>
	/// 镜头前后移动
	/// </summary>
	public delegate void CameraAutoMoveDelegate(float fPositonY, float fPositionZ, float fRotationX, float fSpeedScale, bool m_bIsAuto = true);
	/// <summary>
	/// m_bIsAuto defaults to true. A call that passes only the four floats asks for automatic
	/// movement.
	/// </summary>
	public static CameraAutoMoveDelegate CameraAutoMoveDelegatessss;
	public static event CameraAutoMoveDelegate CameraAutoMoveEvent
	{
		add { CameraAutoMoveDelegatessss += value; }
		remove { CameraAutoMoveDelegatessss -= value; }
	}

	/// <summary>
	/// 显示指引英雄
	/// </summary>
	public delegate void SelectGuideHeroDelegate();
	public static SelectGuideHeroDelegate SelectGuideHeroDelegatessss;
	public static event SelectGuideHeroDelegate SelectGuideHeroEvent
	{
		add { SelectGuideHeroDelegatessss += value; }
		remove { SelectGuideHeroDelegatessss -= value; }
	}

	/// <summary>
	/// 创建装备镜头
	/// </summary>
	public delegate void CreateEquipeWireFrameDelegate();
	public static CreateEquipeWireFrameDelegate CreateEquipeWireFrameDelegatessss;
	public static event CreateEquipeWireFrameDelegate CreateEquipeWireFrameEvent
	{
		add { CreateEquipeWireFrameDelegatessss += value; }
		remove { CreateEquipeWireFrameDelegatessss -= value; }
	}

	/// <summary>
	/// 设置主界面是否需要指引
	/// </summary>
	public delegate void LoadingSelectLevelSceneDelegate();
	public static LoadingSelectLevelSceneDelegate LoadingSelectLevelSceneDelegatessss;
	public static event LoadingSelectLevelSceneDelegate LoadingSelectLevelSceneEvent
	{
		add { LoadingSelectLevelSceneDelegatessss += value; }
		remove { LoadingSelectLevelSceneDelegatessss -= value; }
	}

	#region 召唤界面
	/// <summary>
	/// 召唤界面镜头
	/// </summary>
	public delegate void CreateCloseHeroMainWireFrameDelegate();
	public static CreateCloseHeroMainWireFrameDelegate CreateCloseHeroMainWireFrameDelegatessss;
	public static event CreateCloseHeroMainWireFrameDelegate CreateCloseHeroMainWireFrameEvent
	{
		add { CreateCloseHeroMainWireFrameDelegatessss += value; }
		remove { CreateCloseHeroMainWireFrameDelegatessss -= value; }
	}
	/// <summary>
	/// 进阶界面镜头
	/// </summary>
	public delegate void CreateAdvanceWireFrameDelegate();
	public static CreateAdvanceWireFrameDelegate CreateAdvanceWireFrameDelegatessss;
	public static event CreateAdvanceWireFrameDelegate CreateAdvanceWireFrameEvent
	{
		add { CreateAdvanceWireFrameDelegatessss += value; }
		remove { CreateAdvanceWireFrameDelegatessss -= value; }
	}
	#endregion

	/// <summary>
	/// 是否能进入ＰＶＰ界面
	/// </summary>
	public delegate void CanEnterPVPDelegate(int uPVPGuideNum, int uPVPScore, int uPVPLevel, int uPVPPos, string sLevel, string sName, string sScore, int uPVPCount, int uPVPDiffTime, bool bShowAllPos, int uAllPos, int uWinNum, int uLoseNum);
	/// <summary>
	/// Thirteen values arrive in one call, mixing ints, strings and a bool. Their order must match
	/// exactly, because several neighbouring ints share a type and would not raise a compile error
	/// if swapped.
	/// </summary>
	public static CanEnterPVPDelegate CanEnterPVPDelegatessss;
	public static event CanEnterPVPDelegate CanEnterPVPEvent
	{
		add { CanEnterPVPDelegatessss += value; }
		remove { CanEnterPVPDelegatessss -= value; }
	}

	/// <summary>
	/// 初始化Loading界面信息
	/// </summary>
	public delegate void InitLoadingMsgDelegate(string sBgName, string sTitle, string sDes);
	public static InitLoadingMsgDelegate InitLoadingMsgDelegatessss;
	public static event InitLoadingMsgDelegate InitLoadingMsgEvent
	{
		add { InitLoadingMsgDelegatessss += value; }
		remove { InitLoadingMsgDelegatessss -= value; }
	}

	/// <summary>
	/// 打开PVP信息确认通知
	/// </summary>
	public delegate void SetPVPCheckPanelDelegate(int uEnemyPVPPos, int uWinPos, bool bLevelUp);
	public static SetPVPCheckPanelDelegate SetPVPCheckPanelDelegatessss;
	public static event SetPVPCheckPanelDelegate SetPVPCheckPanelEvent
	{
		add { SetPVPCheckPanelDelegatessss += value; }
		remove { SetPVPCheckPanelDelegatessss -= value; }
	}

	/// <summary>
	/// 开关黑幕
	/// </summary>
	public delegate void SetBlackShowDelegate(bool bShowBlack);
	public static SetBlackShowDelegate SetBlackShowDelegatessss;
	public static event SetBlackShowDelegate SetBlackShowEvent
	{
		add { SetBlackShowDelegatessss += value; }
		remove { SetBlackShowDelegatessss -= value; }
	}

	/// <summary>
	/// 更新倒计时图标位置
	/// </summary>
	public delegate void UpdateCountDownIconPosDelegate(int uEntityId, Vector3 pos);
	public static UpdateCountDownIconPosDelegate UpdateCountDownIconPosDelegatessss;
	public static event UpdateCountDownIconPosDelegate UpdateCountDownIconPosEvent
	{
		add { UpdateCountDownIconPosDelegatessss += value; }
		remove { UpdateCountDownIconPosDelegatessss -= value; }
	}
	public delegate void CreateCountDownIconDelegate(int uEntityId, Vector3 pos);
	public static CreateCountDownIconDelegate CreateCountDownIconDelegatessss;
	public static event CreateCountDownIconDelegate CreateCountDownIconEvent
	{
		add { CreateCountDownIconDelegatessss += value; }
		remove { CreateCountDownIconDelegatessss -= value; }
	}
	public delegate void DestroyCountdownIconDelegate(int uEntityId);
	public static DestroyCountdownIconDelegate DestroyCountdownIconDelegatessss;
	public static event DestroyCountdownIconDelegate DestroyCountdownIconEvent
	{
		add { DestroyCountdownIconDelegatessss += value; }
		remove { DestroyCountdownIconDelegatessss -= value; }
	}

	/// <summary>
	/// The backing field for this event is named without the Delegate part used by the others.
	/// </summary>
	public delegate void SetHeroSummonItemActiveDelegate(bool bActive);
	/// <summary>
	/// Both the event accessors and SetHeroSummonItemActive read this field, so anyone renaming it
	/// must update all three.
	/// </summary>
	public static SetHeroSummonItemActiveDelegate SetHeroSummonItemActivessss;
	public static event SetHeroSummonItemActiveDelegate SetHeroSummonItemActiveEvent
	{
		add { SetHeroSummonItemActivessss += value; }
		remove { SetHeroSummonItemActivessss -= value; }
	}

	#endregion

	/// <summary>
	/// Each forwarding method below works the same way. It tests the static chain for null, because
	/// invoking a null delegate throws a NullReferenceException, and then calls every subscriber in
	/// the order they were attached. The calls run synchronously on the caller's thread. If one
	/// subscriber throws, the rest are skipped and the exception returns to the logic-side caller.
	/// With no subscriber, the value is dropped, and a panel that subscribes later will not see it.
	/// </summary>
	public void SetPlayerFortHP(float fCurHP, float fMaxHP)
	{
		if (SetPlayerFortHPDelegatessss != null)
			SetPlayerFortHPDelegatessss(fCurHP, fMaxHP);
	}

	/// <summary>
	/// The three MP values are handed on unchanged; any clamping or comparison is up to the
	/// subscribers.
	/// </summary>
	public void SetPlayerFortMP(int uCurMP, int uMaxMP, int uUpgradeConMP)
	{
		if (SetPlayerFortMPDelegatessss != null)
			SetPlayerFortMPDelegatessss(uCurMP, uMaxMP, uUpgradeConMP);
	}

	public void SetEnemyFortHP(float fCurHP, float fMaxHP)
	{
		if (SetEnemyFortHPDelegatessss != null)
			SetEnemyFortHPDelegatessss(fCurHP, fMaxHP);
	}

	/// <summary>
	/// bPlayer is passed straight through, so the player and enemy updates share one chain.
	/// </summary>
	public void SetCurMaigcValue(bool bPlayer, int uCurMP, int uMaxMP)
	{
		if (SetCurMaigcValueDelegatessss != null)
			SetCurMaigcValueDelegatessss(bPlayer, uCurMP, uMaxMP);
	}

	/// <summary>
	/// All four values are forwarded in the order the delegate declares, with the two flags
	/// interleaved between the counts.
	/// </summary>
	public void SetPopulation(bool bIsPlayer, int uPopulation, bool bIsMaxGatherNum, int uMaxPopulation)
	{
		if (SetPopulationDelegatessss != null)
			SetPopulationDelegatessss(bIsPlayer, uPopulation, bIsMaxGatherNum, uMaxPopulation);
	}

	public void SetObjCount(int uCount)
	{
		if (SetObjCountDelegatessss != null)
			SetObjCountDelegatessss(uCount);
	}

	public void RefreshFortLevel(int uCurLevel, int uMaxLevel)
	{
		if (RefreshFortLevelDelegatessss != null)
			RefreshFortLevelDelegatessss(uCurLevel, uMaxLevel);
	}

	public void SetUpConsumeValue(int uConsumeMP)
	{
		if (SetUpConsumeValueDelegatessss != null)
			SetUpConsumeValueDelegatessss(uConsumeMP);
	}

	public void OnPreLoadLevel()
	{
		if (OnPreLoadLevelDelegatessss != null)
			OnPreLoadLevelDelegatessss();
	}

	public void OnBattleStart()
	{
		if (OnBattleStartDelegatessss != null)
			OnBattleStartDelegatessss();
	}

	/// <summary>
	/// Every argument is forwarded explicitly, so the method's defaults decide what subscribers
	/// receive: no player flag, no soldier flag, an empty type string, a scale of 1.0 and an empty
	/// building type. bIsSoldier becomes the delegate's bIsShowIcon by position.
	/// </summary>
	public void CreateHpBar(int uEntityId, Vector3 titlePos, bool bIsPlayerFort, bool bIsBerserkBuff, string sHeroName, bool bIsPlayer = false, bool bIsSoldier = false, string sType = "", float fBarScale = 1.0f, string sBuildingType = "")
	{
		if (CreateHpBarDelegatessss != null)
			CreateHpBarDelegatessss(uEntityId, titlePos, bIsPlayerFort, bIsBerserkBuff, sHeroName, bIsPlayer, bIsSoldier, sType, fBarScale, sBuildingType);
	}

	public void SufferShowHpBar(int uEntityId)
	{
		if (SufferShowHpBarDelegatessss != null)
			SufferShowHpBarDelegatessss(uEntityId);
	}

	public void CreateMonsterHpBar(int uEntityId, Vector3 Pos, int uHPlevel, bool bIsMonsterLevel = true)
	{
		if (CreateMonsterHpBarDelegatessss != null)
			CreateMonsterHpBarDelegatessss(uEntityId, Pos, uHPlevel, bIsMonsterLevel);
	}

	/// <summary>
	/// Both trailing flags are passed along, so subscribers can tell a fort update or a first-time
	/// fill from an ordinary refresh by the bools alone.
	/// </summary>
	public void SetHpValue(int uEntityId, float fCurHP, float fMaxHP, bool bIsPlayerFort, bool bIsEnemyFort = false, bool bFirst = false)
	{
		if (SetHpValueDelegatessss != null)
			SetHpValueDelegatessss(uEntityId, fCurHP, fMaxHP, bIsPlayerFort, bIsEnemyFort, bFirst);
	}

	public void SetMonsterHpValue(int uEntityId, float fCurLevelHP, float fCurLevelMaxHP, int uCurLevel)
	{
		if (SetMonsterHpValueDelegatessss != null)
			SetMonsterHpValueDelegatessss(uEntityId, fCurLevelHP, fCurLevelMaxHP, uCurLevel);
	}

	/// <summary>
	/// bIsGuide is forwarded even when omitted, so subscribers always receive a concrete value,
	/// false by default.
	/// </summary>
	public void SetRecoverMP(int uEntityId, int uRecoverMP, bool bIsPlayer, int uPreSecondRecover, bool bIsGuide = false)
	{
		if (SetRecoverMPDelegatessss != null)
			SetRecoverMPDelegatessss(uEntityId, uRecoverMP, bIsPlayer, uPreSecondRecover, bIsGuide);
	}

	public void BattleOver(bool bIsWin)
	{
		if (BattleOverDelegatessss != null)
			BattleOverDelegatessss(bIsWin);
	}

	public void OnDie()
	{
		if (OnDieDelegatessss != null)
			OnDieDelegatessss();
	}

	public void DestroyHpBar(int uEntityId)
	{
		if (DestroyHpBarDelegatessss != null)
			DestroyHpBarDelegatessss(uEntityId);
	}

	public void SetCollectCount(int uEntityId, int uCollectCount)
	{
		if (SetCollectCountDelegatessss != null)
			SetCollectCountDelegatessss(uEntityId, uCollectCount);
	}

	public void SetMapDesc(string sDesc, int uCurLevel, int uAllLevel)
	{
		if (SetMapDescDelegatessss != null)
			SetMapDescDelegatessss(sDesc, uCurLevel, uAllLevel);
	}

	public void UpdateSliderPos(int uEntityId, Vector3 pos)
	{
		if (UpdateSliderPosDelegatessss != null)
			UpdateSliderPosDelegatessss(uEntityId, pos);
	}

	public void ShowAutoFightBtn()
	{
		if (ShowAutoFightBtnDelegatessss != null)
			ShowAutoFightBtnDelegatessss();
	}

	public void EnemyAutoRefreshSoliders()
	{
		if (EnemyAutoRefreshSolidersDelegatessss != null)
			EnemyAutoRefreshSolidersDelegatessss();
	}

	public void AutoCheckPlayerProgress(float fRate, int uIndex, bool bCanAddSoldier)
	{
		if (AutoCheckPlayerProgressDelegatessss != null)
			AutoCheckPlayerProgressDelegatessss(fRate, uIndex, bCanAddSoldier);
	}

	public void AutoCheckEnemyProgress(float fRate, int uIndex, bool bCanAddSoldier)
	{
		if (AutoCheckEnemyProgressDelegatessss != null)
			AutoCheckEnemyProgressDelegatessss(fRate, uIndex, bCanAddSoldier);
	}

	public void ClickPlayerArmsBtn(bool bIsPlayer, string sSoliderName)
	{
		if (ClickPlayerArmsBtnDelegatessss != null)
			ClickPlayerArmsBtnDelegatessss(bIsPlayer, sSoliderName);
	}

	public void ClickEnemyArmsBtn(bool bIsPlayer, int index)
	{
		if (ClickEnemyArmsBtnDelegatessss != null)
			ClickEnemyArmsBtnDelegatessss(bIsPlayer, index);
	}

	/// <summary>
	/// The fourteen arguments are passed in declaration order. The method's plainer names
	/// (sPeopleName, fShowTime and so on) line up one-to-one with the m_ names in the delegate.
	/// </summary>
	public void SetCommunication(string sTalkIndex, string sPeopleImgStyle, string sPeopleImg, string sDialogStyle, string sTalkDes, string sPeopleName, float fShowTime, int uPicPos, bool bShowSkipBtn, bool bShowCard, bool bBirthSerial, bool bDieSerial, bool bShowWireFrame, bool bPlayDieAni)
	{
		if (SetCommunicationDelegatessss != null)
			SetCommunicationDelegatessss(sTalkIndex, sPeopleImgStyle, sPeopleImg, sDialogStyle, sTalkDes, sPeopleName, fShowTime, uPicPos, bShowSkipBtn, bShowCard, bBirthSerial, bDieSerial, bShowWireFrame, bPlayDieAni);
	}

	public void DoMagicZoom()
	{
		if (DoMagicZoomDelegatessss != null)
			DoMagicZoomDelegatessss();
	}

	public void ShowTaskGoal()
	{
		if (ShowTaskGoalDelegatessss != null)
			ShowTaskGoalDelegatessss();
	}

	public void ReturnFinishLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount)
	{
		if (ReturnFinishLevelDelegatessss != null)
			ReturnFinishLevelDelegatessss(sFinishCustomsPass, uCurChapter, uLevelCount);
	}

	public void ReturnFinishAntiLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount)
	{
		if (ReturnFinishAntiLevelDelegatessss != null)
			ReturnFinishAntiLevelDelegatessss(sFinishCustomsPass, uCurChapter, uLevelCount);
	}

	public void SetConnectingPanel(bool bIsClose, string sMessage)
	{
		if (SetConnectingPanelDelegatessss != null)
			SetConnectingPanelDelegatessss(bIsClose, sMessage);
	}

	/// <summary>
	/// Callback passes through as given, including null. Handling the missing-callback case belongs
	/// to the subscriber.
	/// </summary>
	public void SetMessageBox(string sMessage, CSDll2Unity.SetMessageBoxCallback Callback = null)
	{
		if (SetMessageBoxDelegatessss != null)
			SetMessageBoxDelegatessss(sMessage, Callback);
	}

	public void ShowForceLoginPanel()
	{
		if (ShowForceLoginPanelDelegatessss != null)
			ShowForceLoginPanelDelegatessss();
	}

	public void TipAdd()
	{
		if (TipAddDelegatessss != null)
			TipAddDelegatessss();
	}

	/// <summary>
	/// The arrays are handed to subscribers as the same references, not copies.
	/// </summary>
	public void SetHeroSkillData(string sHeroName, string[] arrSkillName, string[] arrSkillIdentifierName, string[] arrSkillQualityName, string[] arrSkillImg, string[] arrSkillDescription, bool[] arrSkillState)
	{
		if (SetHeroSkillDataDelegatessss != null)
			SetHeroSkillDataDelegatessss(sHeroName, arrSkillName, arrSkillIdentifierName, arrSkillQualityName, arrSkillImg, arrSkillDescription, arrSkillState);
	}

	public void SetHeroMainData(string sHeroRealName, System.Collections.Generic.Dictionary<int, string> dicEguipImgId, System.Collections.Generic.Dictionary<int, string> dicEquipLabel, System.Collections.Generic.Dictionary<int, string> dicEquipStage, int uStoneNum, int uMaxStoneNum, System.Collections.Generic.List<string> sunmmonHeroList)
	{
		if (SetHeroMainDataDelegatessss != null)
			SetHeroMainDataDelegatessss(sHeroRealName, dicEguipImgId, dicEquipLabel, dicEquipStage, uStoneNum, uMaxStoneNum, sunmmonHeroList);
	}

	public void SetHeroMainRuneData(System.Collections.Generic.Dictionary<int, int> dictRuneState, string sHeroRealName)
	{
		if (SetHeroMainRuneDataDelegatessss != null)
			SetHeroMainRuneDataDelegatessss(dictRuneState, sHeroRealName);
	}

	public void ResetPinchCamera()
	{
		if (ResetPinchCameraDelegatessss != null)
			ResetPinchCameraDelegatessss();
	}

	/// <summary>
	/// This method works on the GameObject directly instead of raising an event. go must carry
	/// SCR_HeroListUnSummonItem: GetComponent returns null otherwise, and the next line then
	/// throws.
	/// </summary>
	public void SetHeroListUnSummonItemMsg(GameObject go, string sHeroName, string sHeroDisName, string sImgId, int uStone, int uNeedStone)
	{
		SCR_HeroListUnSummonItem unSummonItem = go.GetComponent<SCR_HeroListUnSummonItem>();
		unSummonItem.ShowItem(sHeroName, sHeroDisName, sImgId, uStone, uNeedStone);
	}

	/// <summary>
	/// As with the unsummoned item, go must carry SCR_HeroListSummonItem, or the ShowItem call
	/// dereferences null. The equipment dictionary is passed on as the caller's reference.
	/// </summary>
	public void SetHeroListSummonItemMsg(GameObject go, string sHeroName, string sHeroDisName, string sImgId, int uStarLevel, int uLevel, string sStageImgId, System.Collections.Generic.Dictionary<int, string> dicEguipItemName, string sHeroQuality)
	{
		SCR_HeroListSummonItem summonItem = go.GetComponent<SCR_HeroListSummonItem>();
		summonItem.ShowItem(sHeroName, sHeroDisName, sImgId, uStarLevel, uLevel, sStageImgId, dicEguipItemName, sHeroQuality);
	}

	/// <summary>
	/// This is the first step of a three-call sequence that fills a hero list: BeginAddShowHeroList
	/// clears it, AddShowHeroList appends each item, and EndAddShowHeroList finishes with the
	/// count. index defaults to -1, which skips the guide setup, and bIsGuide is used only when
	/// index is set.
	/// </summary>
	public void BeginAddShowHeroList(GameObject go, int index = -1, bool bIsGuide = true)
	{
		// GetComponentInChildren checks go itself first and then its descendants, so go can be the
		// scroll or any ancestor of it.
		SCR_HeroListScroll heroListScroll = go.GetComponentInChildren<SCR_HeroListScroll>();
		// Without a scroll component, the method returns before clearing anything, so a wrong root
		// object fails quietly rather than throwing.
		if (heroListScroll == null)
			return;
		// The list is cleared before the guide is applied. Calling SetGuide first would let the
		// clear run after it.
		heroListScroll.ClearHeroList();
		// Only a caller-supplied index reaches SetGuide. With the default -1, no guide entry is
		// marked.
		if (index != -1)
			heroListScroll.SetGuide(index, bIsGuide);
	}

	/// <summary>
	/// Unlike Begin and End, this method finds the scroll from the item upward: the item must sit
	/// exactly two levels below the object carrying SCR_HeroListScroll.
	/// </summary>
	public void AddShowHeroList(GameObject go)
	{
		// If go has no parent or grandparent, transform.parent is null and this line throws. If
		// the grandparent lacks the component, the AddHeroList call throws instead.
		SCR_HeroListScroll heroListScroll = go.transform.parent.parent.GetComponent<SCR_HeroListScroll>();
		heroListScroll.AddHeroList(go);
	}

	/// <summary>
	/// This closes the sequence and passes uCount on. It looks the scroll up from a root the same
	/// way Begin does and skips quietly if none is found.
	/// </summary>
	public void EndAddShowHeroList(GameObject go, int uCount)
	{
		SCR_HeroListScroll heroListScroll = go.GetComponentInChildren<SCR_HeroListScroll>();
		// The first argument to EndAddHeroList is fixed at 0 here; only the count comes from the
		// caller.
		if (heroListScroll != null)
			heroListScroll.EndAddHeroList(0, uCount);
	}

	/// <summary>
	/// The item is filled in first and then registered with its scroll view under uIndex. go must
	/// carry SCR_BagListItem, because GetComponent returns null otherwise.
	/// </summary>
	public void SetBagListItemMsg(GameObject go, int uIndex, string sItemName, int uItemNum, int uItemType)
	{
		SCR_BagListItem bagItem = go.GetComponent<SCR_BagListItem>();
		// go is passed both as the receiver's owner and as the first argument, so ShowBagItem gets
		// the item's GameObject explicitly.
		bagItem.ShowBagItem(go, sItemName, uItemNum, uItemType);
		// GetComponentInParent checks go itself and then its ancestors. If no bag scroll view is
		// found, the item still shows but is not registered at uIndex.
		SCR_BagScrollView bagScrollView = go.GetComponentInParent<SCR_BagScrollView>();
		if (bagScrollView != null)
			bagScrollView.AddBagItem(uIndex, bagItem);
	}

	/// <summary>
	/// The rune entry is filled in, then its parent's grid is laid out again so the new content
	/// takes its place among the siblings.
	/// </summary>
	public void SetRuneListItemMsg(GameObject go, string sItemName, int uItemNum, int uItemType)
	{
		SCR_ShowRuneListItem runeItem = go.GetComponent<SCR_ShowRuneListItem>();
		runeItem.ShowRuneItem(sItemName, uItemNum, uItemType);
		// go must have a parent. If transform.parent is null, reading gameObject from it throws
		// before the null check on the grid is reached.
		UIGrid grid = go.transform.parent.gameObject.GetComponent<UIGrid>();
		// UIGrid.Reposition lays out the grid's children again. Without it, a newly filled item
		// keeps whatever position it had, and the grid does not reflow.
		if (grid != null)
			grid.Reposition();
	}

	public void SetWinner(int uWinnerIndex, bool bIsHeroStone)
	{
		if (SetWinnerDelegatessss != null)
			SetWinnerDelegatessss(uWinnerIndex, bIsHeroStone);
	}

	public void SetWinHeroBg(string sHeroName, string sHeroCard, GameObject winHeroBg)
	{
		if (SetWinHeroBgDelegatessss != null)
			SetWinHeroBgDelegatessss(sHeroName, sHeroCard, winHeroBg);
	}

	/// <summary>
	/// The description window is updated directly on the passed object, which must carry
	/// SCR_ComplexDescWnd. The description array is forwarded as a reference.
	/// </summary>
	public void RetRuneWndInfo(GameObject obj, int uState, string sItemRealName, string sName, string[] arrDes, int uRuneCount, string sRuneDes)
	{
		SCR_ComplexDescWnd descWnd = obj.GetComponent<SCR_ComplexDescWnd>();
		descWnd.SetRuneWndInfo(uState, sItemRealName, sName, arrDes, uRuneCount, sRuneDes);
	}

	/// <summary>
	/// Raising Begin only notifies subscribers of the Begin chain. The item and End calls below are
	/// separate methods that the logic side has to call itself.
	/// </summary>
	public void RetComplexChipInfoBegin()
	{
		if (RetComplexChipInfoBeginDelegatessss != null)
			RetComplexChipInfoBeginDelegatessss();
	}

	public void RetComplexChipInfo(string sItemName, int uNeedCount, int uOwnCount)
	{
		if (RetComplexChipInfoDelegatessss != null)
			RetComplexChipInfoDelegatessss(sItemName, uNeedCount, uOwnCount);
	}

	public void RetComplexChipInfoEnd()
	{
		if (RetComplexChipInfoEndDelegatessss != null)
			RetComplexChipInfoEndDelegatessss();
	}

	public void RetFbAwardItemBegin()
	{
		if (RetFbAwardItemBeginDelegatessss != null)
			RetFbAwardItemBeginDelegatessss();
	}

	public void RetFbAwardItem(string sColorIconId, string sStageImgId, int uItemCount)
	{
		if (RetFbAwardItemDelegatessss != null)
			RetFbAwardItemDelegatessss(sColorIconId, sStageImgId, uItemCount);
	}

	public void RetEquipInlayRes(bool bIsSuc)
	{
		if (RetEquipInlayResDelegatessss != null)
			RetEquipInlayResDelegatessss(bIsSuc);
	}

	public void RetEquipComplexRes(bool bIsSuc)
	{
		if (RetEquipComplexResDelegatessss != null)
			RetEquipComplexResDelegatessss(bIsSuc);
	}

	/// <summary>
	/// The unlocked flag is written only when go carries SCR_ComplexWayItem. Otherwise the call
	/// does nothing and raises no error.
	/// </summary>
	public void RetChapIsUnlocked(GameObject go, bool bIsUnlocked)
	{
		SCR_ComplexWayItem wayItem = go.GetComponent<SCR_ComplexWayItem>();
		if (wayItem != null)
			wayItem.f_bChapIsUnLocked = bIsUnlocked;
	}

	public void SetEnchactHeroList(System.Collections.Generic.List<string> lstHeroName, System.Collections.Generic.List<string> lstImgID, System.Collections.Generic.List<int> lstStarLevel, System.Collections.Generic.List<int> lstLevel)
	{
		if (SetEnchactHeroListDelegatessss != null)
			SetEnchactHeroListDelegatessss(lstHeroName, lstImgID, lstStarLevel, lstLevel);
	}

	/// <summary>
	/// The method name spells Enchant, while the delegate and event use Enchact. A search for one
	/// spelling will not find the other.
	/// </summary>
	public void SetEnchantEquip(System.Collections.Generic.List<string> lstItemName, System.Collections.Generic.List<string> lstImg, System.Collections.Generic.List<string> lstQuality, System.Collections.Generic.List<int> lstEnchantLevel, System.Collections.Generic.List<bool> lstHaveEquip)
	{
		if (SetEnchactHeroEquipDelegatessss != null)
			SetEnchactHeroEquipDelegatessss(lstItemName, lstImg, lstQuality, lstEnchantLevel, lstHaveEquip);
	}

	public void BerserkBuffBegin()
	{
		if (BerserkBuffBeginDelegatessss != null)
			BerserkBuffBeginDelegatessss();
	}

	public void BerserkBuffEnd()
	{
		if (BerserkBuffEndDelegatessss != null)
			BerserkBuffEndDelegatessss();
	}

	public void SetMoraleValue(float m_fMoraleNum)
	{
		if (SetMoraleValueDelegatessss != null)
			SetMoraleValueDelegatessss(m_fMoraleNum);
	}

	public void SetMoraleActive(bool bIsActive)
	{
		if (SetMoraleActiveDelegatessss != null)
			SetMoraleActiveDelegatessss(bIsActive);
	}

	public void ShowAdvanceProperty(System.Collections.Generic.Dictionary<string, string> dicChangePro)
	{
		if (ShowAdvancePropertyDelegatessss != null)
			ShowAdvancePropertyDelegatessss(dicChangePro);
	}

	public void ShowAddExpHeroList(System.Collections.Generic.List<string> lstHeroName, System.Collections.Generic.List<string> lstHeroImg, System.Collections.Generic.List<string> lstHeroQuality, System.Collections.Generic.List<int> lstHeroLevel, System.Collections.Generic.List<int> lstHeroStarLevel, System.Collections.Generic.List<float> lstHeroCurExp, System.Collections.Generic.List<float> lstHeroMaxExp, System.Collections.Generic.List<int> lstHeroStage)
	{
		if (ShowAddExpHeroListDelegatessss != null)
			ShowAddExpHeroListDelegatessss(lstHeroName, lstHeroImg, lstHeroQuality, lstHeroLevel, lstHeroStarLevel, lstHeroCurExp, lstHeroMaxExp, lstHeroStage);
	}

	public void ShowHeroListCurState(System.Collections.Generic.List<string> lstHeroName)
	{
		if (ShowHeroListCurStateDelegatessss != null)
			ShowHeroListCurStateDelegatessss(lstHeroName);
	}

	public void ShowPlayerTeamOrder(System.Collections.Generic.List<int> lstPlayerTeamOrder)
	{
		if (ShowPlayerTeamOrderDelegatessss != null)
			ShowPlayerTeamOrderDelegatessss(lstPlayerTeamOrder);
	}

	public void CollectGuide()
	{
		if (CollectGuideDelegatessss != null)
			CollectGuideDelegatessss();
	}

	public void InitArmsBtnPanel()
	{
		if (InitArmsBtnPanelDelegatessss != null)
			InitArmsBtnPanelDelegatessss();
	}

	public void UpDateHeroExp(string sHeroName, int uHeroPreLevel, int uHeroPreLevelExp, int uHeroCurLevel, int uHeroCurLevelExp, int uHeroAddExp, int uHeroMaxExp, bool bflag)
	{
		if (UpDateHeroExpDelegatessss != null)
			UpDateHeroExpDelegatessss(sHeroName, uHeroPreLevel, uHeroPreLevelExp, uHeroCurLevel, uHeroCurLevelExp, uHeroAddExp, uHeroMaxExp, bflag);
	}

	public void SetToolsCameraAlive(bool bIsOpenTestMode)
	{
		if (SetToolsCameraAliveDelegatessss != null)
			SetToolsCameraAliveDelegatessss(bIsOpenTestMode);
	}

	public void CanUpdateHeroMainData()
	{
		if (CanUpdateHeroMainDataDelegatessss != null)
			CanUpdateHeroMainDataDelegatessss();
	}

	public void UpdateHeroData(string sHeroName)
	{
		if (UpdateHeroDataDelegatessss != null)
			UpdateHeroDataDelegatessss(sHeroName);
	}

	public void CreateFightPrompt(bool bIsPlayer, string sType, string sContent = "")
	{
		if (CreateFightPromptDelegatessss != null)
			CreateFightPromptDelegatessss(bIsPlayer, sType, sContent);
	}

	public void DrawCardDisconnection()
	{
		if (DrawCardDisconnectionDelegatessss != null)
			DrawCardDisconnectionDelegatessss();
	}

	public void RaceDisconnection()
	{
		if (RaceDisconnectionDelegatessss != null)
			RaceDisconnectionDelegatessss();
	}

	/// <summary>
	/// This forwards to the CreateNextWaveSoldiers chain despite its shorter name. The soldier
	/// dictionary goes through as the caller's reference.
	/// </summary>
	public void NextWaveSoldiers(int uWaveIndex, float fShowBtnTime, System.Collections.Generic.Dictionary<string, int> dictSoliders)
	{
		if (CreateNextWaveSoldiersDelegatessss != null)
			CreateNextWaveSoldiersDelegatessss(uWaveIndex, fShowBtnTime, dictSoliders);
	}

	/// <summary>
	/// This forwards to the CreateHideNextWaveBtn chain with only the wave index.
	/// </summary>
	public void HideNextWaveBtn(int uWaveIndex)
	{
		if (CreateHideNextWaveBtnDelegatessss != null)
			CreateHideNextWaveBtnDelegatessss(uWaveIndex);
	}

	/// <summary>
	/// No event is raised here. The static index list on SCR_AutoArmsBtn is emptied directly, so
	/// every holder of that list sees it empty at once.
	/// </summary>
	public void ResetAutoArmsBtns()
	{
		SCR_AutoArmsBtn.m_lstAutoArmsIndex.Clear();
	}

	/// <summary>
	/// Each call flips the static auto-deploy flag, so two calls restore the original state. The
	/// new state is then sent back to the logic layer twice: once as a message and once as a bool.
	/// </summary>
	public void ResetAutoArms()
	{
		// The flag is static on SCR_AutoArmsBtn, so the toggle affects every button that reads it,
		// not one instance.
		SCR_AutoArmsBtn.m_bAutoArms = !SCR_AutoArmsBtn.m_bAutoArms;
		// The message is chosen from the flag after it has flipped, so it names the state now in
		// effect.
		I_Unity2Dll.SetGMRetMsg(SCR_AutoArmsBtn.m_bAutoArms ? "开启连续出兵" : "关闭连续出兵");
		// Sending the flag back keeps the logic side's copy in step with the value just set here.
		I_Unity2Dll.SetAutoArmsBtn(SCR_AutoArmsBtn.m_bAutoArms);
	}

	public void SetBombActive(bool bActive = true)
	{
		if (SetBombActiveDelegatessss != null)
			SetBombActiveDelegatessss(bActive);
	}

	public void SetLightMove(Vector3 vecPos, int uCount)
	{
		if (SetLightMoveDelegatessss != null)
			SetLightMoveDelegatessss(vecPos, uCount);
	}

	public void CreateProtectGuard(Vector3 vecPos)
	{
		if (CreateProtectGuardDelegatessss != null)
			CreateProtectGuardDelegatessss(vecPos);
	}

	public void MainlineLoaded()
	{
		if (MainlineLoadedDelegatessss != null)
			MainlineLoadedDelegatessss();
	}

	public void ShakeCamera(Vector3 vecBombPos, float fForce = 1.0f)
	{
		if (ShakeCameraDelegatessss != null)
			ShakeCameraDelegatessss(vecBombPos, fForce);
	}

	public void SetCameraOldMaxGear(int uOldMaxGear, string sFlag = "Birth")
	{
		if (SetCameraOldMaxGearDelegatessss != null)
			SetCameraOldMaxGearDelegatessss(uOldMaxGear, sFlag);
	}

	public void SetCameraCurGear(int uCurGear)
	{
		if (SetCameraCurGearDelegatessss != null)
			SetCameraCurGearDelegatessss(uCurGear);
	}

	public void ClearAllCD()
	{
		if (ClearAllCDDelegatessss != null)
			ClearAllCDDelegatessss();
	}

	public void ClearSoldierCD()
	{
		if (ClearSoldierCDDelegatessss != null)
			ClearSoldierCDDelegatessss();
	}

	/// <summary>
	/// This re-enables drag and scale handling on the main camera and then calls its RegisterEvent.
	/// Camera.main returns the first enabled camera tagged MainCamera, or null. The line then
	/// throws if there is no such camera or it lacks SCR_DragAndScale.
	/// </summary>
	public void ResumeCamera()
	{
		SCR_DragAndScale dragAndScale = Camera.main.GetComponent<SCR_DragAndScale>();
		// The component is enabled before RegisterEvent runs, so registration happens on an active
		// component.
		dragAndScale.enabled = true;
		dragAndScale.RegisterEvent();
	}

	public void CreateMainLineWireFrame()
	{
		if (CreateMainLineWireFrameDelegatessss != null)
			CreateMainLineWireFrameDelegatessss();
	}

	public void CreateSelectLevelWireFrame()
	{
		if (CreateSelectLevelWireFrameDelegatessss != null)
			CreateSelectLevelWireFrameDelegatessss();
	}

	public void CaptainWireFrame()
	{
		if (CaptainWireFrameDelegatessss != null)
			CaptainWireFrameDelegatessss();
	}

	public void CreateFirstLevelWireFrame()
	{
		if (CreateFirstLevelWireFrameDelegatessss != null)
			CreateFirstLevelWireFrameDelegatessss();
	}

	public void CameraAutoMove(float fPositonY, float fPositionZ, float fRotationX, float fSpeedScale, bool m_bIsAuto = true)
	{
		if (CameraAutoMoveDelegatessss != null)
			CameraAutoMoveDelegatessss(fPositonY, fPositionZ, fRotationX, fSpeedScale, m_bIsAuto);
	}

	public void SelectGuideHero()
	{
		if (SelectGuideHeroDelegatessss != null)
			SelectGuideHeroDelegatessss();
	}

	/// <summary>
	/// The display object must carry SCR_ShowHero. Its scale is reset before the eleven settings
	/// are forwarded, so the hero is set up at unit local scale.
	/// </summary>
	public void SetShowHero(GameObject goHeroShow, string sHeroRealName, string sType, int uCount, int uStarLevel, bool IsSalvage, bool FromHeroList, bool FromBattleScene, bool bShowParticle, bool ShowTextExplain, bool ShowStar, Vector3 vecPos)
	{
		SCR_ShowHero showHero = goHeroShow.GetComponent<SCR_ShowHero>();
		// Resetting localScale to one first means an earlier shrink or enlargement of this object
		// does not carry into the new display.
		goHeroShow.transform.localScale = Vector3.one;
		showHero.SetShowHero(sHeroRealName, sType, uCount, uStarLevel, IsSalvage, FromHeroList, FromBattleScene, bShowParticle, ShowTextExplain, ShowStar, vecPos);
	}

	public void CreateEquipeWireFrame()
	{
		if (CreateEquipeWireFrameDelegatessss != null)
			CreateEquipeWireFrameDelegatessss();
	}

	/// <summary>
	/// Each call flips the static guide flag. Turning it on only reports the change; turning it off
	/// also destroys the guide mark and clears the current guide name.
	/// </summary>
	public void SetGuideState()
	{
		SCR_GuideMgr.m_bGuideState = !SCR_GuideMgr.m_bGuideState;
		// Returning here keeps the cleanup below from running when the guide is switched on.
		if (SCR_GuideMgr.m_bGuideState)
		{
			I_Unity2Dll.SetGMRetMsg("开启指引");
			return;
		}
		I_Unity2Dll.SetGMRetMsg("关闭指引");
		// The mark is destroyed and the name cleared only on the off path, so the next time the
		// guide is switched on, no earlier guide is still selected.
		SCR_GuideMgr.DestroyGuideMark();
		SCR_GuideMgr.m_sCurGuide = "";
	}

	public void LoadingSelectLevelScene()
	{
		if (LoadingSelectLevelSceneDelegatessss != null)
			LoadingSelectLevelSceneDelegatessss();
	}

	public void CreateCloseHeroMainWireFrame()
	{
		if (CreateCloseHeroMainWireFrameDelegatessss != null)
			CreateCloseHeroMainWireFrameDelegatessss();
	}

	public void CreateAdvanceWireFrame()
	{
		if (CreateAdvanceWireFrameDelegatessss != null)
			CreateAdvanceWireFrameDelegatessss();
	}

	public void CanEnterPVP(int uPVPGuideNum, int uPVPScore, int uPVPLevel, int uPVPPos, string sLevel, string sName, string sScore, int uPVPCount, int uPVPDiffTime, bool bShowAllPos, int uAllPos, int uWinNum, int uLoseNum)
	{
		if (CanEnterPVPDelegatessss != null)
			CanEnterPVPDelegatessss(uPVPGuideNum, uPVPScore, uPVPLevel, uPVPPos, sLevel, sName, sScore, uPVPCount, uPVPDiffTime, bShowAllPos, uAllPos, uWinNum, uLoseNum);
	}

	/// <summary>
	/// No event is raised; the name is stored in a static field on SCR_PVPMgr, where later readers
	/// pick it up. Each call overwrites the previous value.
	/// </summary>
	public void SetPVPEnemyHero(string sPVPEnemyName)
	{
		SCR_PVPMgr._sPVPEnemyHeroName = sPVPEnemyName;
	}

	public void SetPVPCheckPanel(int uEnemyPVPPos, int uWinPos, bool bLevelUp)
	{
		if (SetPVPCheckPanelDelegatessss != null)
			SetPVPCheckPanelDelegatessss(uEnemyPVPPos, uWinPos, bLevelUp);
	}

	/// <summary>
	/// This moves goItem under the first UIGrid found in goParent or its children, then lays the
	/// grid out again and fills the item's text. goParent must contain a UIGrid, because grid would
	/// otherwise be null and the next line throws.
	/// </summary>
	public void ShowYokeWnd(GameObject goParent, GameObject goItem, string sTitle, string sDes)
	{
		UIGrid grid = goParent.GetComponentInChildren<UIGrid>();
		// Setting transform.parent keeps the item's world position and scale. The next two lines
		// therefore reset the local values, so the item starts at the grid's origin at unit scale
		// before layout.
		goItem.transform.parent = grid.transform;
		goItem.transform.localPosition = Vector3.zero;
		goItem.transform.localScale = Vector3.one;
		// Reposition runs after reparenting, so the grid counts the new child when it lays out its
		// children.
		grid.Reposition();
		SCR_YokeItem yokeItem = goItem.GetComponent<SCR_YokeItem>();
		yokeItem.InitShow(sTitle, sDes);
	}

	/// <summary>
	/// The label is created by CSShowWaveLabel with fixed position, flag and scale arguments. Its
	/// SCR_WaveLabel then places it, so the returned object must carry that component.
	/// </summary>
	public void ShowWaveLabel(string sDes)
	{
		GameObject goLabel = CSShowWaveLabel.ShowWaveLabel(sDes, Vector3.zero, false, 1f);
		SCR_WaveLabel waveLabel = goLabel.GetComponent<SCR_WaveLabel>();
		waveLabel.InitPosition();
	}

	public void SetBlackShow(bool bShowBlack)
	{
		if (SetBlackShowDelegatessss != null)
			SetBlackShowDelegatessss(bShowBlack);
	}

	/// <summary>
	/// The battle result always goes to SCR_UIPanelMgr first. Only then is the fight added to a
	/// newest-first history of at most five entries, held in four parallel static lists on
	/// SCR_PVPMgr.
	/// </summary>
	public void SetPVPEvent(bool bIsWin, int uPVPScoreChange, string sEnemyID, int uPVPLevel, int uPVPPos, int uPVPScoreBefore)
	{
		// This call runs before the enemy check, so the result panel updates even when no history
		// entry is recorded.
		SCR_UIPanelMgr.SetPVPBattleOver(bIsWin, uPVPScoreChange, uPVPLevel, uPVPPos, uPVPScoreBefore);
		// An enemy ID of "0" skips the history update; only fights with another ID are recorded.
		if (sEnemyID == "0")
			return;

		//只保留最近5条记录
		if (SCR_PVPMgr._lstPVPEventScore.Count == 5)
		{
			// Index 4 is the last of five entries. Because new entries go in at index 0, it is the
			// oldest, and it is removed from all four lists. Only the score list's count is
			// tested, so all four lists must stay the same length. The inserts below add one to
			// each, which keeps them in step.
			SCR_PVPMgr._lstPVPEventScore.RemoveAt(4);
			SCR_PVPMgr._lstPVPEventEnemy.RemoveAt(4);
			SCR_PVPMgr._lstPVPEventTime.RemoveAt(4);
			SCR_PVPMgr._lstPVPEventbIsWin.RemoveAt(4);
		}
		// The stored score is signed by the outcome. With a change of 12, a win stores 12 and a
		// loss stores -12.
		int uScore = bIsWin ? uPVPScoreChange : -uPVPScoreChange;
		// Inserting at index 0 keeps the newest entry first. For example, a full history e1 to e5
		// followed by a new e6 becomes e6, e1, e2, e3, e4.
		SCR_PVPMgr._lstPVPEventScore.Insert(0, uScore);
		SCR_PVPMgr._lstPVPEventEnemy.Insert(0, sEnemyID);
		// The "t" format gives the current culture's short time pattern, such as 14:05 under the
		// invariant culture. The stored string has no date.
		SCR_PVPMgr._lstPVPEventTime.Insert(0, System.DateTime.Now.ToString("t"));
		SCR_PVPMgr._lstPVPEventbIsWin.Insert(0, bIsWin);
	}

	public void UpdateCountDownIconPos(int uEntityId, Vector3 pos)
	{
		if (UpdateCountDownIconPosDelegatessss != null)
			UpdateCountDownIconPosDelegatessss(uEntityId, pos);
	}

	/// <summary>
	/// Unlike the other forwarding methods, this one writes a debug log when nobody has subscribed,
	/// so a missing countdown-icon handler shows up in the console.
	/// </summary>
	public void CreateCountDownIcon(int uEntityId, Vector3 pos)
	{
		if (CreateCountDownIconDelegatessss != null)
		{
			CreateCountDownIconDelegatessss(uEntityId, pos);
			// Returning after the call keeps the log line for the no-subscriber case only.
			return;
		}
		Debug.Log("CreateCountDownIconEvent null");
	}

	public void DestroyCountdownIcon(int uEntityId)
	{
		if (DestroyCountdownIconDelegatessss != null)
			DestroyCountdownIconDelegatessss(uEntityId);
	}

	/// <summary>
	/// This forwards through the field named SetHeroSummonItemActivessss, the same one the
	/// SetHeroSummonItemActive event wraps.
	/// </summary>
	public void SetHeroSummonItemActive(bool bActive)
	{
		if (SetHeroSummonItemActivessss != null)
			SetHeroSummonItemActivessss(bActive);
	}
}
