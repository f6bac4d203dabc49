/*
 * Packs arguments into named remote calls and sends them to the server over the main connection.
 * Each public static method asks SCR_AsyncConnClient.GetDataTypePack for a pack under a fixed call
 * name, appends fields with Write in a set order, and passes the pack to SendShellCmd on
 * EConnClient.eCC_Main. The order of the Write calls is therefore the field layout sent under that
 * name. Many methods then call CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel, and some call
 * SCR_GuideMgr.CreateBgCollider(999), either before or after the send. The class keeps no state;
 * some methods read statics from other classes or from Unity's SystemInfo and Application at send
 * time, and the last group sends fixed test values.
 */
using UnityEngine;
using GameEngine.NetWork.TCP;

namespace GameLogic.Rpc
{
    /// <summary>
    /// Every method returns void and keeps no reference to the pack after SendShellCmd, so a caller
    /// gets no result back from these calls and must not expect one here.
    /// </summary>
    public class CSGac2GasShellCall
    {
        //登录
        public static void LoginGame(string sServerId, string sUserName, string sPasswordMD5, bool bIsFirstLogin, int sGameId)
        {
            // Device and environment values are read from Unity's SystemInfo and Application at
            // the moment of each call, so every login reports the device as it is then, not a copy
            // stored earlier.
            string xDeviceUid = SystemInfo.deviceUniqueIdentifier;
            string xDeviceModel = SystemInfo.deviceModel;
            // ToString on the DeviceType enum sends the member's name as text rather than its
            // number; reachability further down goes the other way and is cast to int.
            string xDeviceType = SystemInfo.deviceType.ToString();
            // SystemInfo.systemMemorySize is an int in megabytes, so this field travels as an
            // integer while most other device fields are strings.
            int xSystemMemorySize = SystemInfo.systemMemorySize;
            string xGraphicsDeviceName = SystemInfo.graphicsDeviceName;
            string xOperatingSystem = SystemInfo.operatingSystem;
            string xSystemLanguage = Application.systemLanguage.ToString();
            // The cast sends the enum's numeric value rather than its name, for example
            // NotReachable becomes 0 and ReachableViaLocalAreaNetwork becomes 2.
            int xInternetReachability = (int)Application.internetReachability;

            // The thirteen writes fix the field order: server id, user name, sPasswordMD5, the
            // eight device fields, the first-login flag, and the game id last. Inserting or
            // reordering a write shifts every later field.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("LoginGame");
            pack.Write(sServerId);
            pack.Write(sUserName);
            pack.Write(sPasswordMD5);
            pack.Write(xDeviceUid);
            pack.Write(xDeviceModel);
            pack.Write(xDeviceType);
            pack.Write(xSystemMemorySize);
            pack.Write(xGraphicsDeviceName);
            pack.Write(xOperatingSystem);
            pack.Write(xSystemLanguage);
            pack.Write(xInternetReachability);
            pack.Write(bIsFirstLogin);
            pack.Write(sGameId);
            // No wait panel is opened after either login call, unlike the purchase and award calls
            // further down, which follow the send with OpenWaitForStableConnPanel.
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
        
        //SDK登录
        public static void SDKMILoginGame(string sServerId, string sUid, string sSession, bool bIsFirstLogin, int sGameId)
        {
            // The eight device fields are read in the same order as in LoginGame, so both login
            // packs carry the device block at positions four through eleven.
            string xDeviceUid = SystemInfo.deviceUniqueIdentifier;
            string xDeviceModel = SystemInfo.deviceModel;
            string xDeviceType = SystemInfo.deviceType.ToString();
            int xSystemMemorySize = SystemInfo.systemMemorySize;
            string xGraphicsDeviceName = SystemInfo.graphicsDeviceName;
            string xOperatingSystem = SystemInfo.operatingSystem;
            string xSystemLanguage = Application.systemLanguage.ToString();
            int xInternetReachability = (int)Application.internetReachability;

            // Differs from LoginGame only in the call name and in sending sUid and sSession in the
            // second and third slots. The game id parameter is an int despite its s prefix and is
            // written last, after the bool.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SDKMILoginGame");
            pack.Write(sServerId);
            pack.Write(sUid);
            pack.Write(sSession);
            pack.Write(xDeviceUid);
            pack.Write(xDeviceModel);
            pack.Write(xDeviceType);
            pack.Write(xSystemMemorySize);
            pack.Write(xGraphicsDeviceName);
            pack.Write(xOperatingSystem);
            pack.Write(xSystemLanguage);
            pack.Write(xInternetReachability);
            pack.Write(bIsFirstLogin);
            pack.Write(sGameId);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //FORCELOGIN
        public static void ForceLogin(bool bNeedSyncData)
        {
            // A single bool is the whole pack; the caller decides bNeedSyncData and nothing else
            // is sent with it.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ForceLogin");
            pack.Write(bNeedSyncData);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //SaveCurLevelStar
        public static void SaveCurLevelStar(int uCount, string sCurFieldId)
        {
            // Count comes first and the field id second. Most field-keyed calls below, such as
            // FbWinAward and FbGameOverFail, put the field id first, so mind the order when
            // matching layouts.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveCurLevelStar");
            pack.Write(uCount);
            pack.Write(sCurFieldId);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //ResetLevelClearStar
        public static void ResetLevelClearStar(string str)
        {
            // The string is written unchanged; this method builds no structure inside it and does
            // no checking, so any format it needs is left to the caller.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ResetLevelClearStar");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //InitAccountPower
        public static void InitAccountPower(string rowInfo)
        {
            // Like ResetLevelClearStar, one caller-built string is the only field, with no panel
            // or collider after the send.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("InitAccountPower");
            pack.Write(rowInfo);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //InitAccountCanbuyItem
        public static void InitAccountCanbuyItem(string str)
        {
            // One string field, passed through as given.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("InitAccountCanbuyItem");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //CheckBuyItem 
        public static void CheckBuyItem(string sIndex)
        {
            // The index travels as a string, not an int, unlike DoBuyItem further down, which
            // writes its index as an int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("CheckBuyItem");
            pack.Write(sIndex);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            // The wait panel opens only after SendShellCmd has been called, so the pack is handed
            // off before the panel appears; the same send-then-panel order recurs in the purchase,
            // award and task calls below.
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //UpdateUserPower
        public static void UpdateUserPower(int uStarNum, string sNextItemName, string sCurItemName, string sCurItemType)
        {
            // Four fields in parameter order: the star count as an int, then the next item name,
            // the current item name and the current item type as strings.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateUserPower");
            pack.Write(uStarNum);
            pack.Write(sNextItemName);
            pack.Write(sCurItemName);
            pack.Write(sCurItemType);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //GetFinishLevel 
        public static void GetFinishLevel(string sFunname)
        {
            // CreateBgCollider(999) runs before the pack is even built here. SlaveGuideAddItem
            // calls it last, after both the send and the panel.
            SCR_GuideMgr.CreateBgCollider(999);
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetFinishLevel");
            pack.Write(sFunname);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //EnterLevelScene
        public static void EnterLevelScene(string sLevelName, string sHeroNames)
        {
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("EnterLevelScene");
            pack.Write(sLevelName);
            pack.Write(sHeroNames);
            // The third field is not a parameter but the current value of the static
            // SCR_ActivityPanel.m_bCheckActivityNum, read when this line runs. Setting that static
            // before calling changes what is sent.
            pack.Write(SCR_ActivityPanel.m_bCheckActivityNum);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //EnterPVPLevelScene
        public static void EnterPVPLevelScene(string sLevelName, string sHeroNames)
        {
            // Same first two fields as EnterLevelScene but without the activity flag, so this pack
            // carries two fields, not three.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("EnterPVPLevelScene");
            pack.Write(sLevelName);
            pack.Write(sHeroNames);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //EnterPVCLevelScene 进入胜点赛关卡
        public static void EnterPVCLevelScene(string sLevelName, string sHeroNames)
        {
            // Identical layout to EnterPVPLevelScene; only the call name tells the two requests
            // apart.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("EnterPVCLevelScene");
            pack.Write(sLevelName);
            pack.Write(sHeroNames);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //RetPlayerPassSelectHeros 
        public static void RetPlayerPassSelectHeros(string sLevelName, string sHeroNames)
        {
            // Level name then hero names, the same two-string layout as the level-entry calls
            // under a different call name.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("RetPlayerPassSelectHeros");
            pack.Write(sLevelName);
            pack.Write(sHeroNames);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //HeroEquipInlay
        public static void HeroEquipInlay(string sHeroName, int uPart)
        {
            // Hero name then part as an int, followed by the wait panel; the two rune calls below
            // open no panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("HeroEquipInlay");
            pack.Write(sHeroName);
            pack.Write(uPart);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //HeroRuneInlay 镶嵌符文
        public static void HeroRuneInlay(string sHeroName, string sRuneName, int uPart)
        {
            // Three fields: hero, rune, then uPart last. HeroUnLoadRune writes uPart second
            // instead, so the two layouts differ even though both carry a part.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("HeroRuneInlay");
            pack.Write(sHeroName);
            pack.Write(sRuneName);
            pack.Write(uPart);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //HeroUnLoadRune 卸下符文
        public static void HeroUnLoadRune(string sHeroName, int uPart, bool UnLoad)
        {
            // The bool UnLoad is written third, after the hero name and the part.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("HeroUnLoadRune");
            pack.Write(sHeroName);
            pack.Write(uPart);
            pack.Write(UnLoad);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //HeroAdvance
        public static void HeroAdvance(string sHeroName)
        {
            // HeroAdvance, HeroRisingStar, SummonHero and AddNewHero each send only the hero name
            // under their own call name and open no panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("HeroAdvance");
            pack.Write(sHeroName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
        
        //HeroRisingStar
        public static void HeroRisingStar(string sHeroName)
        {
            // One hero name string; no panel or collider follows.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("HeroRisingStar");
            pack.Write(sHeroName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //SummonHero
        public static void SummonHero(string sHeroName)
        {
            // Same one-string layout as HeroAdvance.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SummonHero");
            pack.Write(sHeroName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //AddNewHero
        public static void AddNewHero(string sHeroName)
        {
            // Same one-string layout; the call name alone picks the request.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("AddNewHero");
            pack.Write(sHeroName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //ActionEvent
        public static void ActionEvent(string sEventName)
        {
            // Event name only. SaveFirstFinish further down also sends a lone event name string,
            // but under a different call name.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ActionEvent");
            pack.Write(sEventName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //EquipComplex
        public static void EquipComplex(string sEquipName)
        {
            // A single equip name string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("EquipComplex");
            pack.Write(sEquipName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //HeroEquipEnchant
        public static void HeroEquipEnchant(string sHeroName, string sEquipName, string sItemsName)
        {
            // Three strings in order: hero name, equip name, items name.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("HeroEquipEnchant");
            pack.Write(sHeroName);
            pack.Write(sEquipName);
            pack.Write(sItemsName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_AddItem
        public static void GM_AddItem(string sItemName, int uUseCount)
        {
            // GM_AddItem and DelItem share one layout, item name then an int count; only the call
            // name differs.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_AddItem");
            pack.Write(sItemName);
            pack.Write(uUseCount);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //DelItem
        public static void DelItem(string sItemName, int uUseCount)
        {
            // The count is written unchanged. Zero or negative values are not filtered here, so
            // any range rule is left to the caller.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("DelItem");
            pack.Write(sItemName);
            pack.Write(uUseCount);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UpdateHeroLevelExp
        public static void UpdateHeroLevelExp(string sFieldId, int uAwardRecordID, string sHeroInfo)
        {
            // Field id, then the award record id as an int, then a hero info string. FbWinAward
            // also carries a field id and a record id, but with a flag string between them.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateHeroLevelExp");
            pack.Write(sFieldId);
            pack.Write(uAwardRecordID);
            pack.Write(sHeroInfo);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //ResetLevelSelectHeros
        public static void ResetLevelSelectHeros(string sFieldId, string sHeroNames)
        {
            // Field id then hero names, both strings.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ResetLevelSelectHeros");
            pack.Write(sFieldId);
            pack.Write(sHeroNames);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //ResetHeroNewMark 
        public static void ResetHeroNewMark(string sHeroNames)
        {
            // Hero names as one string; any list inside it is formatted by the caller.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ResetHeroNewMark");
            pack.Write(sHeroNames);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UpgradeHeroSkillLevel
        public static void UpgradeHeroSkillLevel(string sHeroName, string sSkillName, string sSkillIdentifierName, string sSkillQualityName, int type)
        {
            // Five fields, with the int type written last after the four strings.
            // SendToReceiveNewSkillContent sends the same three skill strings in the same order,
            // without the hero name and with a level in place of type.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpgradeHeroSkillLevel");
            pack.Write(sHeroName);
            pack.Write(sSkillName);
            pack.Write(sSkillIdentifierName);
            pack.Write(sSkillQualityName);
            pack.Write(type);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetRandomCard
        public static void GetRandomCard()
        {
            // GetRandomCard, SaveCardInfo, SaveGiveHero and SaveTenTimesDrawCard each send a pack
            // with no fields and then open the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetRandomCard");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SaveCardInfo
        public static void SaveCardInfo()
        {
            // Empty pack; the call name is the whole request.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveCardInfo");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SaveGiveHero 
        public static void SaveGiveHero()
        {
            // Empty pack followed by the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveGiveHero");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SaveTenTimesDrawCard
        public static void SaveTenTimesDrawCard()
        {
            // Empty pack followed by the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveTenTimesDrawCard");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SlaveGuideAddItem 处理新手引导发奴隶的协议
        public static void SlaveGuideAddItem()
        {
            // No fields are written; the call name alone carries the request.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SlaveGuideAddItem");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
            // The collider is created after both the send and the wait panel, the reverse of
            // GetFinishLevel, which creates it first.
            SCR_GuideMgr.CreateBgCollider(999);
        }

        //FbWinAward
        public static void FbWinAward(string sFieldId, string sFlag = "", int uAwardRecordID = 0)
        {
            // Defaults are still written, so a call with only a field id sends an empty flag
            // string and a record id of 0. The pack therefore always has three fields.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("FbWinAward");
            pack.Write(sFieldId);
            pack.Write(sFlag);
            pack.Write(uAwardRecordID);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }
        
        //ChapterAward 领取章节奖励
        public static void ChapterAward(string sChapterName)
        {
            // Chapter name only, with no wait panel after it.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ChapterAward");
            pack.Write(sChapterName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //FbGameOverFail
        public static void FbGameOverFail(string sFieldId)
        {
            // Field id only; this is the failure counterpart of the award calls but sends just one
            // field.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("FbGameOverFail");
            pack.Write(sFieldId);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //ThreeMinutesAward
        public static void ThreeMinutesAward(int uKillEnemyNum, string sFieldName)
        {
            // Kill count as an int, then the field name.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ThreeMinutesAward");
            pack.Write(uKillEnemyNum);
            pack.Write(sFieldName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //FightGoldHillAward
        public static void FightGoldHillAward(int uGold, string sFieldName)
        {
            // The first field is the static SCR_BattleDuration.m_fAmountGold, read when this line
            // runs, followed by sFieldName.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("FightGoldHillAward");
            pack.Write(SCR_BattleDuration.m_fAmountGold);
            pack.Write(sFieldName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //ThreeHeadsDragon
        public static void ThreeHeadsDragon(string fieldType)
        {
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ThreeHeadsDragon");
            // One string field, the field type as the caller passes it.
            pack.Write(fieldType);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //FbWinHeroAward
        public static void FbWinHeroAward(string sFieldId)
        {
            // Field id only, with no panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("FbWinHeroAward");
            pack.Write(sFieldId);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //InitEquipMsgGuide
        public static void InitEquipMsgGuide(string str)
        {
            // One caller-built string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("InitEquipMsgGuide");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //InitRuneMsg
        public static void InitRuneMsg(string str = "")
        {
            // Called with no argument, an empty string is still written, so the pack always
            // carries one string field.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("InitRuneMsg");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //SaveFirstFinish
        public static void SaveFirstFinish(string sEventName)
        {
            // One event name string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveFirstFinish");
            pack.Write(sEventName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UsePhysicalItem
        public static void UsePhysicalItem(string sItemName)
        {
            // UsePhysicalItem, UseStaminaItem and UseSkillBookItem open the wait panel after
            // sending. UseExpItem does not.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UsePhysicalItem");
            pack.Write(sItemName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //UseExpItem
        public static void UseExpItem(string sItemName, string sHeroName, int ItemCount)
        {
            // Item name, hero name, then ItemCount as an int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UseExpItem");
            pack.Write(sItemName);
            pack.Write(sHeroName);
            pack.Write(ItemCount);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UseStaminaItem
        public static void UseStaminaItem(string sItemName)
        {
            // Item name then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UseStaminaItem");
            pack.Write(sItemName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //UseSkillBookItem
        public static void UseSkillBookItem(string sItemName)
        {
            // Item name then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UseSkillBookItem");
            pack.Write(sItemName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        #region 军师协议
        //UserCounsellorInfo
        public static void UserCounsellorInfo(string conn)
        {
            // Each counsellor call takes one string and passes it through unchanged. Five of them
            // name that string conn.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UserCounsellorInfo");
            pack.Write(conn);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //InsertNewCounsellorInfo 
        public static void InsertNewCounsellorInfo(string sNikeName)
        {
            // Insert and Update send the same single nickname field; only the call name separates
            // them.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("InsertNewCounsellorInfo");
            pack.Write(sNikeName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UpdateCounsellorInfo 
        public static void UpdateCounsellorInfo(string sNikeName)
        {
            // Same layout as InsertNewCounsellorInfo.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateCounsellorInfo");
            pack.Write(sNikeName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetCounsellorFightTimes
        public static void GetCounsellorFightTimes(string conn)
        {
            // One string, passed through.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetCounsellorFightTimes");
            pack.Write(conn);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UpdateCounsellorFightTimes 
        public static void UpdateCounsellorFightTimes(string conn)
        {
            // One string, passed through.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateCounsellorFightTimes");
            pack.Write(conn);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //PlayerHPReply
        public static void PlayerHPReply()
        {
            // No parameter is taken, yet one empty string is written, so the pack carries one
            // field rather than none. GuideAddDiamond below does the same.
            string conn = "";
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("PlayerHPReply");
            pack.Write(conn);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GuideAddDiamond
        public static void GuideAddDiamond()
        {
            // Same pattern: one empty string field.
            string conn = "";
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GuideAddDiamond");
            pack.Write(conn);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }


        //GetRandomCounsellorNames 
        public static void GetRandomCounsellorNames(string conn)
        {
            // One string, passed through.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetRandomCounsellorNames");
            pack.Write(conn);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //InsertRandomCounsellorNames
        public static void InsertRandomCounsellorNames(string randomNames)
        {
            // The random names arrive already joined into one string; this method sends it as a
            // single field.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("InsertRandomCounsellorNames");
            pack.Write(randomNames);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //DeleteRandomCounsellorNames 
        public static void DeleteRandomCounsellorNames(string conn)
        {
            // One string, passed through.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("DeleteRandomCounsellorNames");
            pack.Write(conn);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
        #endregion

        //GetBallGameData
        public static void GetBallGameData(int uTime)
        {
            // uTime is written as an int and is the only field.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetBallGameData");
            pack.Write(uTime);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //BallGameAward
        public static void BallGameAward(int uHoleIndex)
        {
            // The hole index as an int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("BallGameAward");
            pack.Write(uHoleIndex);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetShowActivityBtn
        public static void GetShowActivityBtn(string sActivityName)
        {
            // GetShowActivityBtn and GetActivityBoxAward send the activity name and then open the
            // wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetShowActivityBtn");
            pack.Write(sActivityName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //GetActivityBoxAward
        public static void GetActivityBoxAward(string sActivityName)
        {
            // Activity name then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetActivityBoxAward");
            pack.Write(sActivityName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //UpdateAchievement
        public static void UpdateAchievement(string sAchievementName)
        {
            // Achievement name then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateAchievement");
            pack.Write(sAchievementName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //DayTaskReceive
        public static void DayTaskReceive(string sTaskName)
        {
            // Task name then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("DayTaskReceive");
            pack.Write(sTaskName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //DayTaskAwardReceive
        public static void DayTaskAwardReceive(int uTaskNum)
        {
            // The task number goes as an int, unlike the other DayTask calls, which send a task
            // name string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("DayTaskAwardReceive");
            pack.Write(uTaskNum);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //DayTaskComplete 
        public static void DayTaskComplete(string sTaskName)
        {
            // DayTaskComplete opens no panel, unlike DayTaskReceive and DayTaskAwardReceive.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("DayTaskComplete");
            pack.Write(sTaskName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //NeedGetTaskInfo
        public static void NeedGetTaskInfo(bool bUpdate)
        {
            // A single bool.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("NeedGetTaskInfo");
            pack.Write(bUpdate);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //CheckOnlineTask
        public static void CheckOnlineTask(string sTaskName)
        {
            // CheckOnlineTask and CheckTimeOnlineTask share one layout, a task name string, under
            // different call names.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("CheckOnlineTask");
            pack.Write(sTaskName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //CheckTimeOnlineTask 
        public static void CheckTimeOnlineTask(string sTaskName)
        {
            // Same layout as CheckOnlineTask.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("CheckTimeOnlineTask");
            pack.Write(sTaskName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //PrepareBuyGold
        public static void PrepareBuyGold()
        {
            // Gold, power, elite count and stamina each have a Prepare call and a Buy call, each
            // sending an empty pack and opening the wait panel. Nothing here records whether
            // Prepare was sent, so any order between the two is up to the caller.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("PrepareBuyGold");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //BuyGold
        public static void BuyGold()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("BuyGold");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //PrepareBuyPower
        public static void PrepareBuyPower()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("PrepareBuyPower");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //BuyPower
        public static void BuyPower()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("BuyPower");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //PrepareBuyEliteCount
        public static void PrepareBuyEliteCount()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("PrepareBuyEliteCount");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //BuyEliteCount 
        public static void BuyEliteCount()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("BuyEliteCount");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SellItem
        public static void SellItem(string sItemName, int uCount)
        {
            // Item name then count; no wait panel follows, unlike the buy calls.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SellItem");
            pack.Write(sItemName);
            pack.Write(uCount);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_SetChapter
        public static void GM_SetChapter(int uChapter, int uType = -1)
        {
            // uType defaults to -1 and is always written, so the pack holds two ints even when
            // only the chapter is given.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_SetChapter");
            pack.Write(uChapter);
            pack.Write(uType);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_AddStarNum
        public static void GM_AddStarNum(int uNum)
        {
            // One int, the star count to add.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_AddStarNum");
            pack.Write(uNum);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_AddHero
        public static void GM_AddHero(string sHeroStr)
        {
            // One caller-built hero string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_AddHero");
            pack.Write(sHeroStr);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_AddIntegral
        public static void GM_AddIntegral(string sIntegralStr)
        {
            // One caller-built string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_AddIntegral");
            pack.Write(sIntegralStr);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_BuyAllTech 
        public static void GM_BuyAllTech(string sIndex = "")
        {
            // Called without an argument, it writes an empty string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_BuyAllTech");
            pack.Write(sIndex);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_AddPlayerExp
        public static void GM_AddPlayerExp(int uAddExp)
        {
            // One int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_AddPlayerExp");
            pack.Write(uAddExp);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //AddupLoginCollect 处理累计登录领取奖励协议
        public static void AddupLoginCollect(string sCollectIndex)
        {
            // The collect index goes as a string, not an int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("AddupLoginCollect");
            pack.Write(sCollectIndex);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //CDKeyCollect 处理CD Key 领取奖励协议
        public static void CDKeyCollect(string sKey)
        {
            // The key string is sent exactly as given, with no trimming or case change here.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("CDKeyCollect");
            pack.Write(sKey);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //AddAward 处理自动加奖励协议 
        public static void AddAward(string sActivityType)
        {
            // AddAward opens the wait panel only in one scene; the send itself happens in every
            // case.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("AddAward");
            pack.Write(sActivityType);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            // The comparison is an exact, case-sensitive string equality, so only a loaded level
            // named exactly "mainlineScene" gets the panel. Any other scene, even one differing
            // only in case, sends with no panel.
            if (SCR_InitGame.LoadedLevelName == "mainlineScene")
            {
                CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
            }
        }

        //GetAward  领取奖励
        public static void GetAward(string sActivityType)
        {
            // GetAward sends the same one-field layout as AddAward but opens the panel
            // unconditionally.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetAward");
            pack.Write(sActivityType);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //CreatePaymentOrder
        public static void CreatePaymentOrder(int amount, string sProductType, string sProductRealName, int uProductNum)
        {
            // Four fields: amount as an int, product type and product real name as strings, then
            // the product count as an int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("CreatePaymentOrder");
            pack.Write(amount);
            pack.Write(sProductType);
            pack.Write(sProductRealName);
            pack.Write(uProductNum);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetCurGiftInfo  获取当前信物信息
        public static void GetCurGiftInfo()
        {
            // Empty pack, no panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetCurGiftInfo");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //OpenWndInit 
        public static void OpenWndInit()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("OpenWndInit");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }


        //BuyGrowupFund
        public static void BuyGrowupFund()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("BuyGrowupFund");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //ReceiveGrowupFund
        public static void ReceiveGrowupFund(int uIndex)
        {
            // The fund index as an int, then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("ReceiveGrowupFund");
            pack.Write(uIndex);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //GM_AddRechargeTicket
        public static void GM_AddRechargeTicket(int uNum)
        {
            // One int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_AddRechargeTicket");
            pack.Write(uNum);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //TestRpcToGas
        public static void TestRpcToGas()
        {
            // Sends 1000 packs in a tight loop and logs the elapsed time. Each iteration builds a
            // fresh pack carrying the same six values.
            int numOfSend = 1000;
            // realtimeSinceStartup is used because Time.time stays fixed within a frame, and this
            // whole loop runs inside one call. Reading Time.time would report 0 s.
            float _startTime = Time.realtimeSinceStartup;
            for (int i = 0; i < numOfSend; i++)
            {
                bool sBool = true;
                float sFloat = 123.321f;
                int sInt = 123456;
                string sString = "hello server lua!";
                uint sUint = 765123412;
                sbyte sSbyte = 78;

                // Six fields covering bool, float, int, string, uint and sbyte, each going through
                // its own Write overload.
                CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("TestRpcToGas");
                pack.Write(sBool);
                pack.Write(sFloat);
                pack.Write(sInt);
                pack.Write(sString);
                pack.Write(sUint);
                pack.Write(sSbyte);
                SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            }
            // The time logged covers only the loop run on the calling thread: building the packs
            // and the SendShellCmd calls.
            Debug.Log("NormalDLL : test send " + numOfSend + " rpc, time = " + (Time.realtimeSinceStartup - _startTime) + " s.");
        }

        //测试说中文，当然不行啦，哈哈
        public static void TestRpcToGas2()
        {
            // Eight fields in order: five strings, a uint, another string, and a uint of 0 last.
            string s1 = "wo";
            string s2 = "he";
            string s3 = "ni";
            string s4 = ",";
            string s5 = "xin lian xin";
            uint s6 = 123456789;
            string s7 = "tong zhu di qiu cun";
            uint s8 = 0;

            // Fields are written in declaration order, s1 through s8.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("TestRpcToGas2");
            pack.Write(s1);
            pack.Write(s2);
            pack.Write(s3);
            pack.Write(s4);
            pack.Write(s5);
            pack.Write(s6);
            pack.Write(s7);
            pack.Write(s8);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //参数没有接收完，不会调用rpc的
        public static void TestRpcToGas3()
        {
            // Six fields: a uint, a string, a uint, an empty string, a negative int and a string
            // of non-ASCII text.
            uint p1 = 34534534;
            string p2 = "asdas234234efgeg";
            uint p3 = 234;
            string p4 = "";
            int p5 = -54321;
            string p6 = "中文看看怎么样";
            // Written in order p1 through p6.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("TestRpcToGas3");
            pack.Write(p1);
            pack.Write(p2);
            pack.Write(p3);
            pack.Write(p4);
            pack.Write(p5);
            pack.Write(p6);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //不传参数
        public static void TestRpcToGas4()
        {
            // The log line is the only other work; the pack sent next has no fields.
            Debug.Log("测试不传参rpc消息的发送");
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("TestRpcToGas4"); //不往包内写东西！！！
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //进入竞技场
        public static void EnterPVP(string str)
        {
            // One string field, sent without a panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("EnterPVP");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //设置pvp首次进入引导发生时间
        public static void SetPVPGuideTime(bool bIsWin)
        {
            // A single bool, bIsWin.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SetPVPGuideTime");
            pack.Write(bIsWin);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //筛选匹配敌人
        public static void CheckPVPEnemy(string str)
        {
            // Time.time is the start time of the current frame, so the log marks when the search
            // was requested, not when the pack is sent.
            Debug.Log("pvp开始筛选  " + Time.time);
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("CheckPVPEnemy");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //更新最高吃星等级
        public static void UpdateHeighestLevel(int uNowPVPExpLevel)
        {
            // The collider is created before the pack is built, as in GetFinishLevel.
            SCR_GuideMgr.CreateBgCollider(999);
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateHeighestLevel");
            // The level is written as an int, the only field.
            pack.Write(uNowPVPExpLevel);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //PVP奖励
        public static void PVPAward(string str)
        {
            // One caller-built string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("PVPAward");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //领取PVP每日奖励
        public static void PVPDayAward(string str)
        {
            // Same one-string layout as PVPAward, under a different call name.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("PVPDayAward");
            pack.Write(str);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UseSkillFort
        public static void UseSkillFort(string sUseItems, string sUseCounts)
        {
            // Items and counts travel as two separate strings. Keeping their entries paired is
            // left to the caller, since each goes as one field.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UseSkillFort");
            pack.Write(sUseItems);
            pack.Write(sUseCounts);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //RetSkillPointNum
        public static void RetSkillPointNum()
        {
            // Empty pack, no panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("RetSkillPointNum");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GM_AddSkillPointNum
        public static void GM_AddSkillPointNum(int uAddPoint)
        {
            // One int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GM_AddSkillPointNum");
            pack.Write(uAddPoint);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //BuySkillPoint
        public static void BuySkillPoint()
        {
            // The call name sent is "BuySkillPointNum", not the method name, so a search for
            // BuySkillPoint will not match the name used for this request.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("BuySkillPointNum");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //GetWoodCDTime 获取砍树冷却时间
        public static void GetWoodCDTime()
        {
            // Empty pack, no panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetWoodCDTime");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //UpdateWoodcutting
        public static void UpdateWoodcutting(int uWoodNum)
        {
            // The wood count as an int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateWoodcutting");
            pack.Write(uWoodNum);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetStamina
        public static void GetStamina()
        {
            // Empty pack, no panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("GetStamina");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //AddStamina
        public static void AddStamina(int p)
        {
            // Writes the int p as the single field.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("AddStamina");
            pack.Write(p);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //PrepareBuyStamina
        public static void PrepareBuyStamina()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("PrepareBuyStamina");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //BuyStamina
        public static void BuyStamina()
        {
            // Empty pack then the wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("BuyStamina");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //EnterOneVSSeven
        public static void EnterOneVSSeven()
        {
            // Sends an empty pack, then creates the collider; no wait panel is opened.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("EnterOneVSSeven");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            SCR_GuideMgr.CreateBgCollider(999);
        }

        //OneVSSevenFight
        public static void OneVSSevenFight(string sEnemyName)
        {
            // One string field.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("OneVSSevenFight");
            artemis_pkg.Write(sEnemyName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //布阵结束
        public static void OneVSSevenFightWin(string sSoldierName, string sSoldierNum, int uMp, int uFortHp, int uWallHp, string sUsedHero, string sUsedHeroBlood, string sStatisticsHero, int uBatteryNum, int uBatteryPercent, bool bIsWin, int uEnemyFortHp, int uEnemyMp, string sEnmeySoldierName, string sEnemySoldierNum)
        {
            // Fifteen fields in parameter order, mixing strings and ints. bIsWin is the only bool,
            // at position eleven, so adding a field before it shifts the bool's slot.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("OneVSSevenFightWin");
            pack.Write(sSoldierName);
            pack.Write(sSoldierNum);
            pack.Write(uMp);
            pack.Write(uFortHp);
            pack.Write(uWallHp);
            pack.Write(sUsedHero);
            pack.Write(sUsedHeroBlood);
            pack.Write(sStatisticsHero);
            pack.Write(uBatteryNum);
            pack.Write(uBatteryPercent);
            pack.Write(bIsWin);
            pack.Write(uEnemyFortHp);
            pack.Write(uEnemyMp);
            pack.Write(sEnmeySoldierName);
            pack.Write(sEnemySoldierNum);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetOneVsSevenAward
        public static void GetOneVsSevenAward()
        {
            // Empty pack, no panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetOneVsSevenAward");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //SaveSnatchDefenceHero
        public static void SaveSnatchDefenceHero(string sType, string sHero)
        {
            // Type then hero, both strings.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveSnatchDefenceHero");
            pack.Write(sType);
            pack.Write(sHero);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetPlayerDefenceLine
        public static void GetPlayerDefenceLine()
        {
            // Empty pack then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetPlayerDefenceLine");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //GetSnatchEnemyInfo
        public static void GetSnatchEnemyInfo(string sEnemyId)
        {
            // One id string then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetSnatchEnemyInfo");
            artemis_pkg.Write(sEnemyId);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //CheckSnatchEnemy
        public static void CheckSnatchEnemy()
        {
            // Send first, then the collider; no wait panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("CheckSnatchEnemy");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            SCR_GuideMgr.CreateBgCollider(999);
        }

        //GetSnatchDefenceLog
        public static void GetSnatchDefenceLog()
        {
            // Empty pack then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetSnatchDefenceLog");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //GetSnatchFightLog
        public static void GetSnatchFightLog()
        {
            // Unlike GetSnatchDefenceLog, no wait panel follows.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetSnatchFightLog");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //GetFightDetailedLog
        public static void GetFightDetailedLog(string sFightHeroId, string sDenfenceHeroId, int uBattleID)
        {
            // Two id strings then the battle id as an int. SnatchMessage reuses these three as its
            // first fields.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetFightDetailedLog");
            artemis_pkg.Write(sFightHeroId);
            artemis_pkg.Write(sDenfenceHeroId);
            artemis_pkg.Write(uBattleID);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //GetSlave
        public static void GetSlave()
        {
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetSlave");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //ResetReplyState
        public static void ResetReplyState(string sSlaveID)
        {
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("ResetReplyState");
            artemis_pkg.Write(sSlaveID);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //SnatchFight
        public static void SnatchFight(string sEnemyID, string sDefenceType)
        {
            // Three follow-up steps in order: send, open the wait panel, create the collider.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("SnatchFight");
            artemis_pkg.Write(sEnemyID);
            artemis_pkg.Write(sDefenceType);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
            SCR_GuideMgr.CreateBgCollider(999);
        }

        //抢夺战结束
        public static void SnatchFightEnd(string sEnemyID, string sFightType, int uCurFightID,
                                                bool bIsWin, string sHerosName, string sEnemyHeros, string sUsedHero, string sEnemyIcon)
        {
            // Eight fields: two strings, the int fight id, the bool win flag fourth, then four
            // strings.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SnatchFightEnd");
            pack.Write(sEnemyID);
            pack.Write(sFightType);
            pack.Write(uCurFightID);
            pack.Write(bIsWin);
            pack.Write(sHerosName);
            pack.Write(sEnemyHeros);
            pack.Write(sUsedHero);
            pack.Write(sEnemyIcon);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            // The collider is created after sending; no wait panel here.
            SCR_GuideMgr.CreateBgCollider(999);
        }

        //SnatchMessage
        public static void SnatchMessage(string sFightHeroId, string sDenfenceHeroId, int uBattleID, string sMessage, bool bReply)
        {
            // Same three identifying fields as GetFightDetailedLog, then the message text and the
            // bReply bool.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("SnatchMessage");
            artemis_pkg.Write(sFightHeroId);
            artemis_pkg.Write(sDenfenceHeroId);
            artemis_pkg.Write(uBattleID);
            artemis_pkg.Write(sMessage);
            artemis_pkg.Write(bReply);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SaveSnatchRename
        public static void SaveSnatchRename(string sCurRenameID, string sRename)
        {
            // Rename id then new name, followed by both the wait panel and the collider.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveSnatchRename");
            pack.Write(sCurRenameID);
            pack.Write(sRename);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
            SCR_GuideMgr.CreateBgCollider(999);
        }

        //InfromNewSlave
        public static void InfromNewSlave(string sCurSlaveID)
        {
            // One slave id string, no panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("InfromNewSlave");
            artemis_pkg.Write(sCurSlaveID);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
        }

        //SnatchConsumeStamina
        public static void SnatchConsumeStamina()
        {
            // Empty pack then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("SnatchConsumeStamina");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //ReceiveRobotAward
        public static void ReceiveRobotAward(string sSlaveID)
        {
            // Slave id then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("ReceiveRobotAward");
            artemis_pkg.Write(sSlaveID);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //BuySlavePos
        public static void BuySlavePos()
        {
            // Empty pack then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("BuySlavePos");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SaveHeroFetterSetData
        public static void SaveHeroFetterSetData(string sIndex, string sHero)
        {
            // Index then hero, both strings.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveHeroFetterSetData");
            pack.Write(sIndex);
            pack.Write(sHero);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //SendToGetSoliderSetData
        public static void SendToGetSoliderSetData()
        {
            // Empty pack, no panel.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToGetSoliderSetData");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //SaveAutoFightSetData
        public static void SaveAutoFightSetData(bool CurAutoFight)
        {
            // The auto-fight setting as one bool.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SaveAutoFightSetData");
            pack.Write(CurAutoFight);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
        //SendToGetAutoFightSetData
        public static void SendToGetAutoFightSetData()
        {
            // Save and get calls come in pairs: the save call sends the value, and the get call
            // sends an empty pack.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToGetAutoFightSetData");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //SendToSaveRefreshHeroName
        public static void SendToSaveRefreshHeroName(string HeroName)
        {
            // One hero name string.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToSaveRefreshHeroName");
            pack.Write(HeroName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
        //SendToGetRefreshHeroName
        public static void SendToGetRefreshHeroName()
        {
            // Empty pack.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToGetRefreshHeroName");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //SendToSavePlayerTeamData
        public static void SendToSavePlayerTeamData(string sPlayerId, string sPlayerPicture, string sPlayerTeamName)
        {
            // Three strings in order: player id, picture, team name.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToSavePlayerTeamData");
            pack.Write(sPlayerId);
            pack.Write(sPlayerPicture);
            pack.Write(sPlayerTeamName);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
        //SendToGetPlayerTeamData
        public static void SendToGetPlayerTeamData()
        {
            // Empty pack.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToGetPlayerTeamData");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //DoBuyItem
        public static void DoBuyItem(string sType, int uIndex)
        {
            // Type as a string then index as an int, followed by the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("DoBuyItem");
            artemis_pkg.Write(sType);
            artemis_pkg.Write(uIndex);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SendToReceiveNewSkillContent
        public static void SendToReceiveNewSkillContent(string sSkillName, string sSkillIdentifierName, string sSkillQualityName, int uLevel)
        {
            // Three skill strings then the int level, four fields in all.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToReceiveNewSkillContent");
            pack.Write(sSkillName);
            pack.Write(sSkillIdentifierName);
            pack.Write(sSkillQualityName);
            pack.Write(uLevel);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //GetDayChallengeData
        public static void GetDayChallengeData()
        {
            // Empty pack then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetDayChallengeData");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //GetChallengeAward
        public static void GetChallengeAward()
        {
            // Empty pack then the wait panel.
            CSDataTypePack artemis_pkg = SCR_AsyncConnClient.GetDataTypePack("GetChallengeAward");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, artemis_pkg);
            CSConnMgrHandler.f_Inst.OpenWaitForStableConnPanel();
        }

        //SendToRecordSkillResearChCount
        public static void SendToRecordSkillResearChCount(int ResearchCount)
        {
            // The research count as an int.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToRecordSkillResearChCount");
            pack.Write(ResearchCount);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
        //SendToGetSkillResearchCount
        public static void SendToGetSkillResearchCount()
        {
            // Empty pack, the get side of the count save above.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("SendToGetSkillResearchCount");
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }

        //UpdateEnemyHeroData
        public static void UpdateEnemyHeroData(string sId)
        {
            // One id string, sent with no panel or collider.
            CSDataTypePack pack = SCR_AsyncConnClient.GetDataTypePack("UpdateEnemyHeroData");
            pack.Write(sId);
            SCR_AsyncConnClient.SendShellCmd(EConnClient.eCC_Main, pack);
        }
    }
}
