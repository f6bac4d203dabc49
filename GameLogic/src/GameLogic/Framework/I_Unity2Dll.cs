/*
 * Gives the Unity scripts one static entry point into the game logic, grouped by screen: sound,
 * prefabs, config values, local saves, guides, login, loading, level and hero selection,
 * equipment, bag, shops, cards, battle and arena. Almost every member forwards its arguments
 * unchanged to a manager, a config table lookup or a server call through CSGac2GasShellCall. The
 * rest fill in the current field id, player name or saved lineup, supply defaults for heroes
 * without data, or flatten config rows into lists. No member keeps state of its own, and calls
 * from logic back to Unity go through CSDll2Unity once f_Dll2Unity is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameEngine.NetWork.TCP;
using GameEngine.SaveData;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Fb;
using GameLogic.Gm;
using GameLogic.Guide;
using GameLogic.InitData;
using GameLogic.Item;
using GameLogic.Item.Equip;
using GameLogic.Item.Hero;
using GameLogic.Item.UseItem;
using GameLogic.Load;
using GameLogic.Map;
using GameLogic.Rpc;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene.LoginScene;
using GameLogic.Scene.selectLevelScene;
using GameLogic.Scene.selectLevelScene.card;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Settings;

namespace GameLogic.Framework
{
    /// <summary>
    /// Static bridge from the Unity scripts to game logic. Each member forwards to the class that
    /// holds the data or the action; the few that add a value take it from the state the game keeps.
    /// </summary>
    public class I_Unity2Dll
    {
        #region 渲染层接口
        /// <summary>
        /// Write-only: the Unity-side implementation goes straight to CSDll2Unity.Init and is not
        /// kept here, so it cannot be read back through this class.
        /// </summary>
        public static I_Dll2Unity f_Dll2Unity
        {
            set { CSDll2Unity.Init(value); }
        }
        #endregion

        #region 音效
        public static void PlaySound(string sName) { CSAudioMgr.PlaySound(sName); }
        public static void PlayUIBgAudioSound(string sName) { CSAudioMgr.PlayUIBgSound(sName); }
        public static void StopUIBgAudioSound() { CSAudioMgr.StopUIBgSound(); }
        #endregion

        #region 预设
        public static GameObject CreateGameObject(string sName) { return CSPrefabMgr.CreateGameObject(sName); }
        /// <summary>
        /// The config row is dereferenced without a check, so the name must exist in CSPrefabCfg;
        /// the same precondition holds for every one-line config getter in this class.
        /// </summary>
        public static string GetPrefabPath(string sName) { return CSPrefabCfg.GetData(sName).f_sResPath; }

        /// <summary>
        /// Stops every particle system under the object.
        /// </summary>
        public static void StopEffect(GameObject go)
        {
            // GetComponentsInChildren also returns a component on go itself, and without the
            // includeInactive flag it skips particle systems on inactive objects, so those are not
            // stopped.
            foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>())
            {
                ps.Stop();
            }
        }
        #endregion

        #region 配置数值
        /// <summary>
        /// The main-line table has both an integer field num and a float field f_fNum for the same
        /// key; the two getters read one each.
        /// </summary>
        public static int RetMainLineValueCfgNum(string sName) { return CSMainLineValueCfg.GetData(sName).num; }
        public static float RetMainLineValueCfgFloatNum(string sName) { return CSMainLineValueCfg.GetData(sName).f_fNum; }
        /// <summary>
        /// The battle table's integer field is f_uNum, unlike num in the main-line table above.
        /// </summary>
        public static int RetBattleValueCfgNum(string sName) { return CSBattleValueCfg.GetData(sName).f_uNum; }
        public static float RetBattleValueCfgFloatNum(string sName) { return CSBattleValueCfg.GetData(sName).f_fNum; }
        public static float RetBuffCfgFloatValue(string sName) { return CSBuffCfg.GetData(sName).f_fValue; }
        public static string RetBuffCfgStringValue(string sName) { return CSBuffCfg.GetData(sName).f_sValue; }
        public static float GetPVPValue(string sName) { return CSPVPValueCfg.GetData(sName).f_fPVPValue; }
        /// <summary>
        /// Both prompt getters key on a prompt type rather than a name and read the same
        /// CSFightPromptCfg row.
        /// </summary>
        public static string GetNormalSprite(string sType) { return CSFightPromptCfg.GetData(sType).f_sNormalSprite; }
        public static string GetPromptContent(string sType) { return CSFightPromptCfg.GetData(sType).f_sContent; }

        /// <summary>
        /// One {x, y} pair per configured cell.
        /// </summary>
        public static List<float[]> GetBallGamePos()
        {
            // Each call builds a new list in the order GetLstBallGamePos returns, so the caller
            // may change it freely; x goes at index 0 and y at index 1.
            List<float[]> lstPos = new List<float[]>();
            foreach (CSBallGamePosCfg cfg in CSBallGamePosCfg.GetLstBallGamePos())
            {
                lstPos.Add(new float[] { cfg.f_fPosX, cfg.f_fPosY });
            }
            return lstPos;
        }
        #endregion

        #region 本地存储
        /// <summary>
        /// The saved text of a key, or "" when nothing is saved.
        /// </summary>
        public static string RetClientDataInfo(string sKey)
        {
            // A saved value comes back as a dictionary, and its text lives under the "sMsg" entry.
            Dictionary<string, string> dicData = CSSaveData.readData(sKey);
            // Three cases give "": no dictionary, no "sMsg" entry, or a null value; anything else
            // is returned as stored, which may itself be empty.
            return (dicData != null && dicData.ContainsKey("sMsg") && dicData["sMsg"] != null) ? dicData["sMsg"] : "";
        }

        /// <summary>
        /// Overwrites the key with an empty value rather than deleting it, using the same "逻辑数据"
        /// tag as every save in this class.
        /// </summary>
        public static void ResetClientDataInfo(string sKey) { CSSaveData.saveData(sKey, "", "逻辑数据"); }
        /// <summary>
        /// The hero name is saved under the fixed key "系统兵种上阵", so each call replaces the previous
        /// one.
        /// </summary>
        public static void SaveSystemHeroData(string sHeroName) { CSSaveData.saveData("系统兵种上阵", sHeroName, "逻辑数据"); }
        public static void SetArmsHeroNameData(string sHeroNames, string sLevelName) { CSSoldierGroup.SaveSoldierGroup(sHeroNames, sLevelName); }

        public static void OnAntiAliasingChanged(int uAntiAliasing)
        {
            // Stored as decimal text, e.g. 4 becomes "4"; unlike OnLogicLevelChanged, nothing is
            // applied in memory here.
            CSSaveData.saveData("抗锯齿设置", uAntiAliasing.ToString(), "逻辑数据");
        }

        public static void OnLogicLevelChanged(int uLogicLevel)
        {
            // The new level is set on the performance settings object first, then saved as text
            // under "运算精度设置".
            CSPerformanceSettings.Inst().f_LogicUpdateFreq = uLogicLevel;
            CSSaveData.saveData("运算精度设置", uLogicLevel.ToString(), "逻辑数据");
        }
        #endregion

        #region 指引
        public static bool CheckFinished(string sName) { return CSGuide.CheckFinished(sName); }

        public static void SaveFirstFinish(string sName)
        {
            // The local guide record is updated first, then the same name is sent to the server.
            CSGuide.AddFirstFinish(sName);
            CSGac2GasShellCall.SaveFirstFinish(sName);
        }

        public static void ShowCommunicationWnd(string sTalkIndex) { CSCommunication.PlayTalk(sTalkIndex); }
        public static void DestroyCommunicationWnd() { CSCommunication.StopTalk(); }
        /// <summary>
        /// Advancing the guide is handled as advancing the current talk.
        /// </summary>
        public static void DoNextGuide() { CSCommunication.DoNextTalk(); }
        public static void ClickTalkDialogCallBack(bool bIsPress) { CSCommunication.ClickTalkDialogCallBack(bIsPress); }
        public static void ShowNextCartoon() { CSCartoon.ShowNextCartoon(); }
        public static void CreateCartoonBubble() { CSCartoon.CreateCartoonBubble(); }
        public static void ShowNextCartoonBubble() { CSCartoon.ShowNextCartoonBubble(); }
        public static void ActionEvent(string sEventName) { CSGac2GasShellCall.ActionEvent(sEventName); }
        public static void SetGMRetMsg(string sMsg) { SCR_GMTools.SetGMRetMsg(sMsg); }
        #endregion

        #region 登录
        public static void LoginGame(string sServerIp, int uServerPort, string sServerId, string sServerName,
            string sUserName, string sPassword, string sRecentUserName)
        {
            // All seven values go to the login manager in the order received; nothing is checked
            // or stored here.
            CSLoginMgr.f_instance.Login(sServerIp, uServerPort, sServerId, sServerName, sUserName, sPassword, sRecentUserName);
        }

        public static bool CheckAutoFillLoginInfo(string sUserName, string sServerName, string sServerIp, int uServerPort)
        {
            return CSLoginMgr.f_instance.CheckAutoFillLoginInfo(sUserName, sServerName, sServerIp, uServerPort);
        }

        /// <summary>
        /// Forwards to GetAllDifferentUsers; the meaning of the keys and values is set by
        /// CSLoginMgr.
        /// </summary>
        public static Dictionary<string, string> GetAllUsers() { return CSLoginMgr.f_instance.GetAllDifferentUsers(); }
        public static ArrayList GetRecentUser() { return CSLoginMgr.f_instance.GetRecentUser(); }
        public static void ForceLogin(bool bNeedSyncData) { CSGac2GasShellCall.ForceLogin(bNeedSyncData); }
        public static void ShutDownAllConn() { SCR_AsyncConnClient.ShutDownAllConn(); }
        /// <summary>
        /// Replaces the loader's whole path table with this dictionary reference, so later changes
        /// the caller makes to the same dictionary are seen by the loader.
        /// </summary>
        public static void SetFilePathList(Dictionary<string, string[]> dicFilePathList) { SCR_ResourcesLoad.f_dicFilePathList = dicFilePathList; }
        #endregion

        #region 场景与加载
        public static void DoLoading() { CSBaseLoading.f_instance.DoLoading(); }
        public static void FinishShowLoading(bool bDirectChangeScene) { CSBaseLoading.f_instance.FinishLoading(bDirectChangeScene); }
        /// <summary>
        /// Both returns start a loading transition with an empty first argument; the second
        /// argument names the transition, and the selection return also passes the battle type.
        /// </summary>
        public static void RetMainLineScene() { CSBaseLoading.InitLoading("", "退回主城"); }
        public static void RetSelectLevelScene(string sBattleType) { CSBaseLoading.InitLoading("", "退出战斗场景", sBattleType); }
        public static void LoadSelectLevelScene(string sFlag) { CSSceneMgr.LoadSelectLevelScene(sFlag); }
        public static void RecoveryScene() { CSSceneMgr.RecoveryScene(); }
        public static void SetSceneBlur(bool bBlur) { CSSceneMgr.SetSceneBlur(bBlur); }
        public static float f_fCameraDist { get { return CSSceneMgr.f_fCameraDist; } }
        public static void SetBattleShow() { CSBattleShowMgr.ClearBattleShow(); }
        public static void StopBattleShowCheck() { CSBattleShowMgr.StopBattleShowCheck(); }

        /// <summary>
        /// Notes where the material is dropped, then opens level selection on that entry.
        /// </summary>
        public static void GuideToLevel(int uChapter, string sFbName, bool bFromHeroMain, string sHeroName, string sEquipName, int uNeedItemCount)
        {
            // The skip target is recorded before the scene load starts, and the scene opens with
            // the "ComplexSkip" flag plus the hero, equipment and count the caller passed.
            CSMapInfo.SetComplexSkipInfo(uChapter, sFbName);
            CSSceneMgr.LoadSelectLevelScene("ComplexSkip", bFromHeroMain, sHeroName, sEquipName, uNeedItemCount);
        }
        #endregion

        #region 选关
        public static void GetFinishLevel(string sFunName) { CSGac2GasShellCall.GetFinishLevel(sFunName); }
        /// <summary>
        /// Uses the same server query as GetFinishLevel, with the fixed name "ChapIsUnlocked".
        /// </summary>
        public static void GetChapUnlockedState() { CSGac2GasShellCall.GetFinishLevel("ChapIsUnlocked"); }
        public static void RetChapUnlockedState(GameObject obj, string sFbName) { CSMapInfo.GetChapUnlockedState(obj, sFbName); }
        public static void MapInfo(int uChapter) { CSMapInfo.ReturnSetMapDesc(uChapter); }
        /// <summary>
        /// The four field getters read one CSBattlefieldSceneCfg row by field id: f_uChapter,
        /// f_sFieldIndex, f_sFieldName and f_vec3UIPos.
        /// </summary>
        public static int RetChapter(string sFieldId) { return CSBattlefieldSceneCfg.GetData(sFieldId).f_uChapter; }
        public static string RetChapterField(string sFieldId) { return CSBattlefieldSceneCfg.GetData(sFieldId).f_sFieldIndex; }
        public static string RetFieldShowName(string sFieldId) { return CSBattlefieldSceneCfg.GetData(sFieldId).f_sFieldName; }
        public static Vector3 RetFieldUIPos(string sFieldId) { return CSBattlefieldSceneCfg.GetData(sFieldId).f_vec3UIPos; }
        public static void RetFbItemAward(string sFieldId) { CSFbItemAward.RetFbItemAward(sFieldId); }

        /// <summary>
        /// An empty field id means the current field.
        /// </summary>
        public static int GetLevelRewardExp(string sFieldId)
        {
            // Example: GetLevelRewardExp("") reads f_uExp from the row of
            // CSSceneMgr.f_sCurFieldId; any other id is used as given.
            return CSBattlefieldSceneCfg.GetData(sFieldId == "" ? CSSceneMgr.f_sCurFieldId : sFieldId).f_uExp;
        }

        public static string RetChapterName(int uChapter, string sChapInfo)
        {
            // Only the exact text "TourElite" selects the elite table; any other value, ""
            // included, reads the normal tournament table. RetChapterColorIcon uses the same
            // switch.
            return sChapInfo == "TourElite" ? CSTournamentEliteMapCfg.GetData(uChapter).f_sChapName : CSTournamentMapCfg.GetData(uChapter).f_sChapName;
        }

        public static string RetChapterColorIcon(int uChapter, string sChapInfo)
        {
            return sChapInfo == "TourElite" ? CSTournamentEliteMapCfg.GetData(uChapter).f_sColorIcon : CSTournamentMapCfg.GetData(uChapter).f_sColorIcon;
        }
        #endregion

        #region 选兵
        public static string RetUnlockedSoldierName() { return CSInitHeroData.GetAllUnlockedHeroName(); }
        /// <summary>
        /// Reset, AddHero, DelHero and EnterBattlerSetYokePro all act on the one shared
        /// CSRaceYokeMgr instance, so their effects build on each other across calls.
        /// </summary>
        public static void ResetSelectHero() { CSRaceYokeMgr.f_instance.Reset(); }
        public static void AddSelectHero(string sHeroName) { CSRaceYokeMgr.f_instance.AddHero(sHeroName); }
        public static void DelSelectHero(string sHeroName) { CSRaceYokeMgr.f_instance.DelHero(sHeroName); }
        public static void EnterBattlerSetYokePro() { CSRaceYokeMgr.f_instance.EnterBattlerSetYokePro(); }
        /// <summary>
        /// The level name comes first here, the reverse of SetArmsHeroNameData's argument order.
        /// </summary>
        public static void EnterLevelScene(string sLevelName, string sHeroNames) { CSGac2GasShellCall.EnterLevelScene(sLevelName, sHeroNames); }
        public static List<float> GetCurProperty(string sHeroName) { return CSSelectLevelMgr.f_instance.GetCurProperty(sHeroName); }
        public static List<float> GetPropertyScale(string sHeroName) { return CSSelectLevelMgr.f_instance.GetPropertyScale(sHeroName); }

        /// <summary>
        /// Entries are indexed by C2I_SelectHeroKey; a hero without data shows level 1, star 1 and
        /// stage 1.
        /// </summary>
        public static List<string> GetSelectHeroData(string sHeroName)
        {
            // Both lookups may be null; each value below has its own fallback, so a hero that is
            // configured but not owned still fills all six entries.
            CSHeroData data = CSHeroData.GetHeroData(sHeroName);
            CSSoldierCfg cfg = CSSoldierCfg.GetData(sHeroName);
            List<string> lstData = new List<string>();
            lstData.Add(sHeroName);
            // Without a soldier config the raw hero name doubles as the display name.
            lstData.Add(cfg != null ? cfg.f_sDisplayName : sHeroName);
            // RetSelectSprite has no fallback, so the hero must still have a card sprite row.
            lstData.Add(RetSelectSprite(sHeroName));
            // Numbers are stored as text because the list holds strings, e.g. level 12 becomes
            // "12".
            lstData.Add((data != null ? data.f_uCurHeroLevel : 1).ToString());
            lstData.Add((data != null ? data.f_uStarLevel : 1).ToString());
            lstData.Add((data != null ? data.f_uHeroStage : 1).ToString());
            return lstData;
        }
        #endregion

        #region 兵种配置
        /// <summary>
        /// Every getter in this region dereferences its config row directly, so the name must be
        /// configured in that table.
        /// </summary>
        public static string GetSoldierTypeName(string sName) { return CSSoldierCfg.GetData(sName).f_sSoliderType; }
        public static string RetHeroRaceType(string sName) { return CSSoldierCfg.GetData(sName).f_sRace; }
        public static int RetArmsDamageFortMP(string sName) { return CSSoldierCfg.GetData(sName).f_uArmsDamageFortMP; }
        public static int RetArmsAddPopulation(string sName) { return CSSoldierCfg.GetData(sName).population; }
        public static float RetSolidersCDNum(string sName) { return CSSoldierCfg.GetData(sName).f_fRefreshCD; }
        public static float GetSoliderLockCD(string sName) { return CSSoldierCfg.GetData(sName).f_fLockCD; }
        public static int GetSoliderLockConsume(string sName) { return CSSoldierCfg.GetData(sName).f_uLockConsume; }
        /// <summary>
        /// Attack range comes from the radar property table, not the soldier table.
        /// </summary>
        public static float GetHeroAttakRange(string sName) { return CSRadarPropertyCfg.GetData(sName).f_fCurAttackRange; }
        public static string RetSelectSprite(string sName) { return CSCardSpriteCfg.GetData(sName).f_sSelectSprite; }
        public static string RetNormalSprite(string sName) { return CSCardSpriteCfg.GetData(sName).f_sNormalSprite; }
        public static string RetDisabledSprite(string sName) { return CSCardSpriteCfg.GetData(sName).f_sDisabledSprite; }
        public static string RetDeathSprite(string sName) { return CSCardSpriteCfg.GetData(sName).f_sDeathSprite; }
        public static float RetDeathCardScale(string sName) { return CSCardSpriteCfg.GetData(sName).f_fDeathCardScale; }
        /// <summary>
        /// The three animation getters take a model name, not a soldier name.
        /// </summary>
        public static string GetBirthAni(string sModelName) { return CSModelShowCfg.GetData(sModelName).f_sBirthAni; }
        public static string GetOnclickAni(string sModelName) { return CSModelShowCfg.GetData(sModelName).f_sOnclickAni; }
        public static string GetStandbyAni(string sModelName) { return CSModelShowCfg.GetData(sModelName).f_sStandbyAni; }
        #endregion

        #region 英雄
        public static void GetHeroMainData(string sHeroName) { CSHeroMain.GetHeroMainData(sHeroName); }
        // its one caller (the detail panel) is filled from CSHeroMain.GetHeroMainData, which has sent the
        // skill data already; calling it again recursed without end
        public static void GetHeroSkillDesc(string sHeroName) { }
        /// <summary>
        /// Owning a hero means having a CSHeroData entry; a configured hero without one counts as
        /// not owned.
        /// </summary>
        public static bool IsHaveHero(string sHeroName) { return CSHeroData.GetHeroData(sHeroName) != null; }
        /// <summary>
        /// Keyed by level number: returns the experience needed to level up from uLevel.
        /// </summary>
        public static int RetHeroLevelExp(int uLevel) { return CSLevelParametersCfg.GetData(uLevel).f_uExpOfCurLevelUp; }
        public static void SummonHero(string sHeroName) { CSGac2GasShellCall.SummonHero(sHeroName); }
        public static void HeroRisingStar(string sHeroName) { CSGac2GasShellCall.HeroRisingStar(sHeroName); }
        public static void ShowAddExpHeroList() { CSShowAddExpHeroList.ShowAddExpHeroList(); }
        public static void InitUserIntegral() { CSInitIntegral.InitUserIntegral(); }
        /// <summary>
        /// Refreshes the hero list window through its shared instance rather than through
        /// CSDll2Unity.
        /// </summary>
        public static void UpdateHero() { SCR_HeroListWnd.f_instance.ShowHeroList(); }
        public static void SetHeroSummonItemActive(bool bActive) { CSDll2Unity.SetHeroSummonItemActive(bActive); }

        public static void ShowHero(List<Dictionary<string, string>> lstShowCard, int uCount, bool bIsSalvage)
        {
            CSShowHero.f_instance.ShowHero(lstShowCard, uCount, bIsSalvage);
        }

        public static bool GetHeroNewMark(string sHeroName)
        {
            CSHeroData data = CSHeroData.GetHeroData(sHeroName);
            // A hero without data has no new mark.
            return data != null && data.f_bNewMark;
        }

        /// <summary>
        /// Clears the mark of every listed hero here and on the server.
        /// </summary>
        public static void ResetHeroNewMark(string sHeroNames)
        {
            // Split keeps spaces and empty pieces, so "a, b" looks up " b" and a trailing comma
            // looks up ""; pieces without hero data are skipped.
            foreach (string sName in sHeroNames.Split(','))
            {
                CSHeroData data = CSHeroData.GetHeroData(sName);
                if (data != null)
                {
                    data.f_bNewMark = false;
                }
            }
            // The server receives the original string unchanged, including names that had no local
            // data.
            CSGac2GasShellCall.ResetHeroNewMark(sHeroNames);
        }

        /// <summary>
        /// Sends the owned heroes to the enchant hero list.
        /// </summary>
        public static void SetEnchactHeroList()
        {
            // Four parallel lists are filled in one loop, so index i in each describes the same
            // hero; all four are sent together in one call.
            List<string> lstName = new List<string>();
            List<string> lstImg = new List<string>();
            List<int> lstStar = new List<int>();
            List<int> lstLevel = new List<int>();
            foreach (CSHeroData data in CSHeroData.f_AllHeroData.Values)
            {
                lstName.Add(data.f_sHeroName);
                // Each owned hero must have a card sprite row, because RetSelectSprite does not
                // check.
                lstImg.Add(RetSelectSprite(data.f_sHeroName));
                lstStar.Add(data.f_uStarLevel);
                lstLevel.Add(data.f_uCurHeroLevel);
            }
            CSDll2Unity.SetEnchactHeroList(lstName, lstImg, lstStar, lstLevel);
        }

        public static void RetHeroEnchantEquip(string sHeroName) { CSEquipEnchantData.RetHeroEnchantEquip(sHeroName); }
        #endregion

        #region 装备与符文
        /// <summary>
        /// 4 for an inlaid slot, otherwise the inlay state the server listed (0 to 3).
        /// </summary>
        public static int RetEquipState(string sHeroName, int uPart)
        {
            // An inlaid slot wins over whatever the server reported: e.g. server state 2 with the
            // slot inlaid still returns 4.
            if (CSInitHeroData.RetEquipInlayState(sHeroName, uPart))
            {
                return 4;
            }
            return CSInitEquipMsgGuide.RetEquipState(sHeroName, uPart);
        }

        /// <summary>
        /// The item the hero's current stage needs in that slot; a hero without data counts as stage 1.
        /// </summary>
        public static string RetAdvanceNeedItem(string sHeroName, int uPart)
        {
            CSHeroData data = CSHeroData.GetHeroData(sHeroName);
            // The stage picks the advance row as hero name plus "_" plus stage, so stage 3 reads
            // sHeroName + "_3", and a hero without data reads the "_1" row.
            int uHeroStage = data != null ? data.f_uHeroStage : 1;
            return CSHeroAdvanceCfg.GetData(sHeroName + "_" + uHeroStage).GetNeedItemName(uPart);
        }

        public static void HeroEquipInLay(string sHeroName, int uPart) { CSGac2GasShellCall.HeroEquipInlay(sHeroName, uPart); }
        /// <summary>
        /// Rune inlay goes through CSRuneInlay rather than straight to the server as HeroEquipInLay
        /// does.
        /// </summary>
        public static void HeroRunInLay(string sHeroName, string sRuneName, int uPart) { CSRuneInlay.HeroRuneInlay(sHeroName, sRuneName, uPart); }
        public static void HeroEquipComplex(string sItemName) { CSGac2GasShellCall.EquipComplex(sItemName); }
        public static bool RetbIsCanInlay() { return CSInitEquipMsgGuide.f_bIsCanInlay; }

        /// <summary>
        /// One "type+value" line per property row of the item, e.g. "攻击+20".
        /// </summary>
        public static List<string> GetEquipProperty(string sItemName, string sHeroName)
        {
            List<string> lstProperty = new List<string>();
            // A null row list yields an empty result instead of an error.
            List<CSItemPropertyCfg> lstCfg = CSItemPropertyCfg.GetData(sItemName);
            if (lstCfg != null)
            {
                foreach (CSItemPropertyCfg cfg in lstCfg)
                {
                    // Rows keep the table's order, with "+" between type and value and no spaces.
                    lstProperty.Add(cfg.f_sItemType + "+" + cfg.f_uPropertyValue);
                }
            }
            return lstProperty;
        }

        public static void GetRuneWndInfo(GameObject obj, string sHeroName, int uPart) { CSRune.f_instance.RetRuneWndInfo(obj, sHeroName, uPart); }
        public static void ShowRuneList(GameObject goContent, int uPart) { CSRune.f_instance.ShowRuneList(goContent, uPart); }

        public static string RetRuneItem(string sHeroName, int uPart)
        {
            CSHeroRuneData data = CSHeroRuneData.GetData(sHeroName);
            // The text "none" stands for a hero with no rune data; for a slot without a rune the
            // answer comes from GetRuneNameByPart.
            return data != null ? data.GetRuneNameByPart(uPart) : "none";
        }

        /// <summary>
        /// An item with materials to combine opens the recipe view.
        /// </summary>
        public static bool ShowComplexWnd(string sItemName)
        {
            // Returns false both when the item has no recipe list and when the list is empty, so
            // only items with at least one bottom material open the view.
            List<string> lstItem = CSEquipComplexCfg.RetBottomItem(sItemName);
            return lstItem != null && lstItem.Count > 0;
        }

        /// <summary>
        /// Sends each material of the recipe with the count needed and the count owned.
        /// </summary>
        public static void RetComplexChipInfo(string sItemName)
        {
            // One Begin, one call per material, one End: the Unity side receives the whole recipe
            // between the two markers.
            CSDll2Unity.RetComplexChipInfoBegin();
            foreach (KeyValuePair<string, int> kvp in CSEquipComplexCfg.GetData(sItemName).f_dicNeedItem)
            {
                // The owned count is read from the bag at call time, e.g. a need of 5 against 3 in
                // the bag sends (name, 5, 3).
                CSDll2Unity.RetComplexChipInfo(kvp.Key, kvp.Value, CSBagItemData.GetItemCount(kvp.Key));
            }
            CSDll2Unity.RetComplexChipInfoEnd();
        }
        #endregion

        #region 背包与道具
        public static void ShowBagList(GameObject goContent, int uItemType) { CSBag.f_instance.ShowBagList(goContent, uItemType); }
        /// <summary>
        /// Reads only the first property row, so the item must have at least one; GetEquipProperty
        /// lists all rows instead.
        /// </summary>
        public static string GetItemPropertyType(string sItemName) { return CSItemPropertyCfg.GetData(sItemName)[0].f_sItemType; }
        public static void UseExpItem(string sItemName, string sHeroName, int uCount) { CSUseItem.UseExpItem(sItemName, sHeroName, uCount); }
        public static void UsePhysicalItem(string sItemName) { CSUseItem.UsePhysicalItem(sItemName); }
        public static void UseStaminaItem(string sItemName) { CSUseItem.UseStaminaItem(sItemName); }
        public static void UseSkillBookItem(string sItemName) { CSUseItem.UseSkillBookItem(sItemName); }
        #endregion

        #region 星星商店
        public static void CheckBuyItem(string sItemName) { CSGac2GasShellCall.CheckBuyItem(sItemName); }

        public static void UpdateUserPower(int uStarNum, string sNextItemName, string sCurItemName, string sCurItemType)
        {
            CSGac2GasShellCall.UpdateUserPower(uStarNum, sNextItemName, sCurItemName, sCurItemType);
        }

        /// <summary>
        /// The star-shop getters read CSTechnologyCfg rows by item name; IsHaveItem is the one that
        /// tolerates a missing row and returns false.
        /// </summary>
        public static float GetItemValue(string sItemName) { return CSTechnologyCfg.GetData(sItemName).f_fValue; }
        public static int GetItemConsume(string sItemName) { return CSTechnologyCfg.GetData(sItemName).f_uConsume; }
        public static string GetItemType(string sItemName) { return CSTechnologyCfg.GetData(sItemName).f_sType; }
        public static string GetItemOpenTerm(string sItemName) { return CSTechnologyCfg.GetData(sItemName).f_sOpenTerm; }
        public static bool IsHaveItem(string sItemName) { return CSTechnologyCfg.GetData(sItemName) != null; }
        /// <summary>
        /// Row count of the table as a whole, not of one item.
        /// </summary>
        public static int GetRowCount() { return CSTechnologyCfg.f_uRowCount; }
        #endregion

        #region 抽卡与打捞
        public static void GetRandomCard() { CSGac2GasShellCall.GetRandomCard(); }
        public static void SaveCardInfo() { CSGac2GasShellCall.SaveCardInfo(); }
        /// <summary>
        /// The card index maps straight to a CSDrawCardCfg row.
        /// </summary>
        public static string GetCardName(int uIndex) { return CSDrawCardCfg.GetData(uIndex).f_sItemName; }
        public static int GetProjectByType(string sType) { return CSCardMgr.GetProjectByType(sType); }
        public static int GetProjectByTime(int uWinnerStage, int uWinnerProject) { return CSCardMgr.GetProjectByTime(uWinnerStage, uWinnerProject); }
        public static float GetWinnerNeedTime(int uWinnerStage, int uWinnerProject) { return CSCardMgr.GetWinnerNeedTime(uWinnerStage, uWinnerProject); }
        public static float GetStageSpeed(int uProjectIndex, int uStage) { return CSCardMgr.GetStageSpeed(uProjectIndex, uStage); }
        #endregion

        #region 战斗
        /// <summary>
        /// Battle state comes from the live CSBattleMgr instance, so these values reflect whichever
        /// battle it is currently running.
        /// </summary>
        public static bool f_bGameStart { get { return CSBattleMgr.f_instance.f_bGameStart; } }
        public static Vector3 f_vec3PlayerFortTopPos { get { return CSBattleMgr.f_instance.f_vec3PlayerFortTopPos; } }
        public static Vector3 f_vec3EnemyFortTopPos { get { return CSBattleMgr.f_instance.f_vec3EmenyFortTopPos; } }
        public static int GetPlayerCurMp() { return CSBattleMgr.f_instance.GetCurMP(true); }
        public static int GetFortRecoverMPRate() { return CSBattleMgr.f_instance.RetFortUpgradeRecover(true); }
        public static void Unity2DllUseMP(int uMp) { CSBattleMgr.f_instance.Unity2DllUseMP(uMp); }
        public static void FortUpgradeFinish() { CSBattleMgr.f_instance.FortUpgradeFinish(); }
        public static void TechUpgrade() { CSBattleMgr.f_instance.TechUpgrade(); }
        public static void AddCharacterProperty() { CSBattleMgr.f_instance.UpCharacterProperty(); }
        public static int GetEconomyTechLevel() { return CSBattleMgr.f_instance.GetEcomomyTechLevel(true); }
        /// <summary>
        /// The maximum level comes from the table itself; the consume value is read per level, so
        /// uLevel must be a configured level.
        /// </summary>
        public static int GetMaxEconomyTechLevel() { return CSFortLevelRelationMagicCfg.f_uMaxLevel; }
        public static int GetEconomyTechConsume(int uLevel) { return CSFortLevelRelationMagicCfg.GetData(uLevel).f_uConsumeValue; }
        public static string GetTechIcon(string sTechName) { return CSFortLevelTechCfg.GetData(sTechName).f_sTechIcon; }
        public static string GetTechTips(string sTechName) { return CSFortLevelTechCfg.GetData(sTechName).f_sTips; }
        public static int GetStudyTechConsume(string sTechName) { return CSFortLevelTechCfg.GetData(sTechName).f_uStudyConsume; }
        public static int GetStudyTechCD(string sTechName) { return CSFortLevelTechCfg.GetData(sTechName).f_uCD; }
        /// <summary>
        /// Checks a tech name against the technology table's types, not its item names.
        /// </summary>
        public static bool IsContainTech(string sTechName) { return CSTechnologyCfg.IsContainType(sTechName); }
        public static void SetAutoArmsBtn(bool bAuto) { CSBattleMgr.f_instance.f_bAutoArmsBtn = bAuto; }
        public static void DestroySceneEffect() { CSBattleMgr.f_instance.DestroySceneEffect(); }
        public static List<string> RetEnemyDeath() { return CSBattleMgr.f_instance.RetEnemyDeath(); }
        /// <summary>
        /// Runs the player team's OnFortDie directly from the Unity side.
        /// </summary>
        public static void SelfFortDie() { CSBattleMgr.f_instance.f_playerTeam.OnFortDie(); }
        /// <summary>
        /// A time scale of 0 halts scaled time; nothing in this class restores it.
        /// </summary>
        public static void TimePause() { SCR_GameMain.SetTimeScale(0f); }
        /// <summary>
        /// The background and exposure flags are static fields of CSBattleMgr, not members of
        /// f_instance, so every battle manager instance shares them.
        /// </summary>
        public static void SetBackgroundBlack(bool bBlack) { CSBattleMgr.m_isBackgroundBlack = bBlack; }
        public static bool GetBackgroundBlack() { return CSBattleMgr.m_isBackgroundBlack; }
        public static void SetCameraExposure(bool bExposure) { CSBattleMgr.m_isCameraExposure = bExposure; }
        public static bool GetCameraExposure() { return CSBattleMgr.m_isCameraExposure; }
        public static void ShowBattleStartTips() { SCR_BattleScene.m_scrBattleStartEffect.ShowBattleStartTips(); }
        public static void DestroyBattleStartTips() { SCR_BattleScene.m_scrBattleStartEffect.f_uiBattleStartTips.DestroyTips(); }
        /// <summary>
        /// Auto fight, auto refresh and wave refresh all go to the refresh manager's shared
        /// instance.
        /// </summary>
        public static void ChangeAutoFightState(bool bAutoFight) { CSRefreshSoldiersMgr.instance.ChangeAutoFightState(bAutoFight); }
        public static void AutoFightBegin(string sSoldierName, int uLeftCDTime) { CSRefreshSoldiersMgr.instance.AutoFightBegin(sSoldierName, uLeftCDTime); }
        public static void RefreshNextWave(int uWaveIndex) { CSRefreshSoldiersMgr.instance.RefreshNextWave(uWaveIndex); }

        /// <summary>
        /// PVP-style fields use the matched enemy's heroes, other fields the configured soldiers.
        /// </summary>
        public static string RetEnemySoliders()
        {
            // The PVP lineup text is returned as CSPVPMgr keeps it; other fields join the
            // configured array with commas, e.g. {"a","b"} becomes "a,b".
            if (CSSceneMgr.f_bPVPRefreshStyle)
            {
                return CSPVPMgr.ms_sEnemyHero;
            }
            return string.Join(",", CSBattlefieldSoliderCfg.GetData(CSSceneMgr.f_sCurFieldId).f_arrSolider);
        }

        /// <summary>
        /// Stars are kept for the current field and saved on the server for it.
        /// </summary>
        public static void SaveCurLevelStar(int uStarCount)
        {
            // The star count is recorded locally for the current field before the same count and
            // field id go to the server.
            SCR_AccountDataMgr.GetCurLevelStar(CSSceneMgr.f_sCurFieldId, uStarCount);
            CSGac2GasShellCall.SaveCurLevelStar(uStarCount, CSSceneMgr.f_sCurFieldId);
        }

        /// <summary>
        /// These award calls add the current field id themselves, so the caller does not pass it.
        /// </summary>
        public static void FbWinHeroAward() { CSGac2GasShellCall.FbWinHeroAward(CSSceneMgr.f_sCurFieldId); }

        public static void UpdateHeroLevelExp(int uAwardRecordID, string sHeroInfo)
        {
            CSGac2GasShellCall.UpdateHeroLevelExp(CSSceneMgr.f_sCurFieldId, uAwardRecordID, sHeroInfo);
        }
        #endregion

        #region 竞技场
        /// <summary>
        /// Enters the arena under the player's current name.
        /// </summary>
        public static void EnterPVP() { CSGac2GasShellCall.EnterPVP(CSUserData.f_sPlayerName); }

        /// <summary>
        /// Asks for an opponent for the saved arena lineup.
        /// </summary>
        public static void CheckPVPEnemy() { CSGac2GasShellCall.CheckPVPEnemy(CSSoldierGroup.GetSoldierGroup("pvp")); }

        /// <summary>
        /// The award text is passed to the server unparsed.
        /// </summary>
        public static void PVPAward(string sAward) { CSGac2GasShellCall.PVPAward(sAward); }
        public static void PVPDayAward(string sAward) { CSGac2GasShellCall.PVPDayAward(sAward); }
        public static void ShowPlayerTeamOrder() { CSPlayerTeam.ShowPlayerTeamOrder(); }
        #endregion
    }
}
