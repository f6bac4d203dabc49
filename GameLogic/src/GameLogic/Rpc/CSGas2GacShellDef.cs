/*
 * Turns server-to-client RPC packets into client state and UI updates. Each public static handler
 * takes a connection id and a CSDataTypeUnPack cursor, but no handler here reads the id. A handler
 * reads its fields with ReadString, ReadInt32 and ReadBool in a fixed order, then passes the
 * values to a manager, a static field or an open window. Many handlers close the
 * wait-for-stable-connection panel before reading anything. Several check a window's f_instance
 * for null, so a reply for a closed window is dropped. Begin, plain and End handlers depend on
 * arriving in that order, because the managers they call build a batch across the calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Rpc;
using GameLogic.Scene;
using GameLogic.Scene.LoginScene;
using GameLogic.Scene.Mainline;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.MainlineScene.Achievement;
using GameLogic.Scene.MainlineScene.AddupLogin;
using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.Scene.MainlineScene.GrowupFund;
using GameLogic.Scene.MainlineScene.Shop;
using GameLogic.UI.MainlineScene.Recharge.TimelimitGift;
using GameLogic.UI.Activities;
using GameLogic.Item;
using GameLogic.Item.Equip;
using GameLogic.Item.Counsellor;
using GameLogic.Item.Hero;
using GameLogic.Item.UseItem;
using GameLogic.InitData;
using GameLogic.Fb;
using GameLogic.Map;
using GameLogic.Snatch;
using GameLogic.Gm;
using GameLogic.Scene.selectLevelScene.card;
using GameLogic.Framework;
using GameLogic.DayTask;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.MainlineScene.MainCity;
using GameLogic.Scene.BattleScene.OneVSSeven;
using GameLogic.Scene.BattleScene.Activities;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameEngine.NetWork.TCP;
using GameEngine.Pool;

namespace GameLogic.Rpc {

/// <summary>
/// Static handlers for messages from the game server. Each handler reads its fields in the exact
/// order the server wrote them, so adding, removing or reordering a read shifts every later field
/// of that packet. Handlers named Begin, the plain name and End arrive as a sequence: Begin resets
/// or opens a batch, each plain message adds one entry, and End closes the batch.
/// </summary>
public class CSGas2GacShellDef {

    /// <summary>
    /// Reads one string and hands it to the login manager. The login handlers down to ResumeGame
    /// all have this one-string shape, differing only in the callback they reach.
    /// </summary>
    public static void RegisterSuccess(ushort eConnID, CSDataTypeUnPack dt){
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnRegisterSuccess(strParam_1);
    }
    /// <summary>
    /// The failure text is passed through unchanged, and the login manager decides what to show for
    /// it.
    /// </summary>
    public static void RegisterFailed(ushort eConnID, CSDataTypeUnPack dt){ 
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnRegisterFailed(strParam_1);
    }
    /// <summary>
    /// The auth result string goes to OnAuthSuccess; nothing else in the client is touched here.
    /// </summary>
    public static void AuthSuccess(ushort eConnID, CSDataTypeUnPack dt){
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnAuthSuccess(strParam_1);
    }
    public static void AuthFailed(ushort eConnID, CSDataTypeUnPack dt){
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnAuthFailed(strParam_1);
    }
    /// <summary>
    /// An SDK login failure is routed to the same OnAuthFailed callback as an ordinary auth
    /// failure, so both take one failure path in the login manager.
    /// </summary>
    public static void SDKLoginFailed(ushort eConnID, CSDataTypeUnPack dt)
    {
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnAuthFailed(strParam_1);
    }
    /// <summary>
    /// The success string is forwarded as is to OnLoginSuccess.
    /// </summary>
    public static void LoginSuccess(ushort eConnID, CSDataTypeUnPack dt){
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnLoginSuccess(strParam_1);
    }
    /// <summary>
    /// The single string is forwarded to OnEnterGame; this handler does no scene work itself.
    /// </summary>
    public static void EnterGame(ushort eConnID, CSDataTypeUnPack dt){
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnEnterGame(strParam_1);
    }
    /// <summary>
    /// The resume payload is one string forwarded to OnResumeGame.
    /// </summary>
    public static void ResumeGame(ushort eConnID, CSDataTypeUnPack dt){
        string strParam_1 = dt.ReadString();
        CSLoginMgr.f_instance.OnResumeGame(strParam_1);
    }
    public static void IfNeedForceLogin(ushort eConnID, CSDataTypeUnPack dt){
        // The string is read only to consume the field. The choice below depends only on the
        // loaded scene name.
        string strParam_1 = dt.ReadString();
        
        // Outside the login scene, a forced login is sent directly. Inside the login scene, the
        // login manager decides.
        if(SCR_InitGame.LoadedLevelName != "loginScene")
        {
            CSGac2GasShellCall.ForceLogin(false);
        }
        else
        {
            CSLoginMgr.f_instance.IfNeedForceLogin();
        }
    }
    /// <summary>
    /// The logout reason goes to the connection handler, not to the login manager used by the
    /// handlers above.
    /// </summary>
    public static void ForcedLogout(ushort eConnID, CSDataTypeUnPack dt){
        string strParam_1 = dt.ReadString();
        CSConnMgrHandler.f_Inst.ForcedLogout (strParam_1);
    }
    public static void ErrorOnDBTrans(ushort eConnID, CSDataTypeUnPack dt)
    {
        // A database transaction error is only written to the Unity log. No UI is shown and no
        // state changes.
        string content = dt.ReadString();
        Debug.Log(content);
    }


    //初始化精英关卡的挑战次数
    public static void InitEliteCountData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The whole elite count payload arrives as one string, and CSMapInfo does the parsing.
        string strParam_1 = dt.ReadString();

        CSMapInfo.InitEliteCountData(strParam_1);
    }
    //设置当前精英挑战次数
    public static void SetEliteCountData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // A string is followed by an integer count. Both are passed to SetEliteCountData in the
        // order they were read.
        string strParam_1 = dt.ReadString();
        int strParam_2 = dt.ReadInt32();

        CSMapInfo.SetEliteCountData(strParam_1, strParam_2);
    }
    //清理精英关卡挑战次数的数据
    public static void ResetEliteCountData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read, and the message itself is the signal to reset.
        CSMapInfo.ResetEliteCountData();
    }
    public static void SetAccountLevelStar(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The star data arrives as one string for the account data manager to parse.
        string strParam_1 = dt.ReadString();
        
        SCR_AccountDataMgr.SetAccountLevelStar(strParam_1);
    }

        
    public static void GetCurLevelStar(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Receives a string and the current star count, and forwards both to the account data
        // manager in that order.
        string strParam_1 = dt.ReadString();
        int curLevelStar = dt.ReadInt32();

        SCR_AccountDataMgr.GetCurLevelStar(strParam_1, curLevelStar);
    }

    public static void ResetLevelStar(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The string is read only to consume the field. The reset ignores it.
        dt.ReadString();
        SCR_AccountDataMgr.ResetLevelStar();
    }

    public static void InitAccountPower(ushort eConnID, CSDataTypeUnPack dt)
    {

        // The integer is read before the string here, and swapping the two reads would misread
        // both fields.
        int strParam_1 = dt.ReadInt32();
        string strParam_2 = dt.ReadString();
        SCR_AccountDataMgr.InitAccountPower(strParam_1,strParam_2);
    }
    //放置的背包中装备信息
    public static void InitUserOwnItem(ushort eConnID, CSDataTypeUnPack dt)
    {
        // This handler and many below close the wait-for-stable-connection panel that blocks the
        // UI until the server answers.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The panel is closed before any field is read, so it is already gone if a read or the
        // account call throws.
        string strParam_1 = dt.ReadString();
        string strParam_2 = dt.ReadString();
        SCR_AccountDataMgr.AccountOwnItem(strParam_1, strParam_2);
    }

    //放入可购买物品的数据
    public static void InitAccountCanbuyItem(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Two integers are forwarded as they are. Their meaning is defined by
        // InitAccountCanbuyItem.
        int strParam_1 = dt.ReadInt32();
        int strParam_2 = dt.ReadInt32();
        SCR_AccountDataMgr.InitAccountCanbuyItem(strParam_1, strParam_2);
    }

    public static void CheckFinishBuy(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // After the panel closes, the single finished flag is read and passed on.
        bool isFinish = dt.ReadBool();
        SCR_AccountDataMgr.CheckFinishBuy(isFinish);
    }


    #region  完成一个关卡之后新开启的内容
    public static void ReturnFinishLevel(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The guide background collider is destroyed and the wait panel closed before parsing, so
        // the UI is unblocked whatever the flag turns out to be.
        SCR_GuideMgr.DestroyBgCollider ();
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Both strings are read before the switch, so the packet is fully consumed even when the
        // flag matches no case.
        string str = dt.ReadString();
        string flag = dt.ReadString();
        // The flag selects how str is parsed. An unknown flag is ignored.
        switch (flag)
        {
            // Init and ResumeGame share one parser, so a fresh login and a resumed session load
            // the finished levels the same way.
            case "Init":
            case "ResumeGame":
                CSMapInfo.SplitFinishCustomsPass(str);
                break;
            case "ChapIsUnlocked":
                CSMapInfo.RetChapIsUnlocked(str);
                break;
            case "LevelOpen":
                CSMapInfo.InitNormalLastFieldName(str);
                break;
        }
    }
        
        #endregion
    
    #region   进入战斗场景

    //玩家点击进入关卡
    public static void ReturnEnterLevelScene(ushort eConnID, CSDataTypeUnPack dt)
    {        
        // The map info string comes first, then the award record id.
        string mapInfo = dt.ReadString();
        int id = dt.ReadInt32();
        
        // The award record id is stored before the scene switch so the battle can use it. It is
        // skipped if the game main object is missing.
        if (SCR_GameMain.f_instance != null)
        {
            SCR_GameMain.f_instance.f_uAwardRecordID = id;
        }
        // The battle scene is joined whether or not the award record id could be stored.
        CSSceneMgr.JoinBattleFieldScene(mapInfo);
    }

    //玩家点击进入关卡场景，未成功
    public static void ReturnLevelSceneFailed(ushort eConnID, CSDataTypeUnPack dt)
    {        
        // The failure text is shown as a floating label at the screen origin, and no scene change
        // happens.
        string str = dt.ReadString();
        CSShowWaveLabel.ShowWaveLabel(str, Vector3.zero);
    }

    //玩家点击进入pvp关卡
    public static void ReturnEnterPVPLevelScene(ushort eConnID, CSDataTypeUnPack dt)
    {        
        // PVP entry uses the same scene join as a normal level, but no award record id is read or
        // stored.
        string str = dt.ReadString();
        CSSceneMgr.JoinBattleFieldScene(str);
    }

    //玩家点击进入门客挑战场景
    public static void ReturnEnterPVCLevelScene(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Same path as PVP entry: a single map string goes straight to JoinBattleFieldScene.
        string str = dt.ReadString();
        CSSceneMgr.JoinBattleFieldScene(str);
    }

    #endregion   进入战斗场景

    #region    更新英雄信息

    //开始初始化玩家英雄数据
    public static void InitHeroMsgBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each Begin message carries a hero id followed by five integers. UpDateHeroMsg reads the
        // same six fields in the same order.
        string heroID = dt.ReadString();

        int lvl = dt.ReadInt32();
        int exp = dt.ReadInt32();
        int freeUpgradeCount = dt.ReadInt32();
        int freeUpgradeCapacity = dt.ReadInt32();
        int overflowCount = dt.ReadInt32();
        CSInitHeroData.InitHeroDataBegin(heroID, lvl, exp, freeUpgradeCount, freeUpgradeCapacity, overflowCount);
    }

    public static void InitCounsellorBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // A counsellor id and its soul count are read and added to the owned counsellor list.
        string counsellorID = dt.ReadString();
        int soulNum = dt.ReadInt32();
        CSCounsellor.AddOwneredCounsellorList(counsellorID, soulNum); 
    }

    public static void AddCounsellorInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
    }

    public static void UpdateCounsellorInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
    }

    public static void GetCounsellorFightTimes(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The fight count overwrites the static field directly, with no window refresh.
        int _uFightTimes = dt.ReadInt32();
        CSCounsellor._uFightTimes = _uFightTimes;
    }

    public static void GetRandomCounsellorNames(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The random names arrive as one string and are stored without splitting.
        string _RandomCounsellorNames = dt.ReadString();
        CSCounsellor._RandomCounsellorNames = _RandomCounsellorNames;
    }

    //结束初始化玩家英雄数据
    public static void InitHeroMsgEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The trailing string only closes the batch and is not passed on.
        string str = dt.ReadString();
        CSInitHeroData.InitHeroDataEnd();
    }
    //逐个刷新英雄
    public static void UpDateHeroMsgBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This only opens an update batch on the manager instance, ready for
        // UpDateHeroMsg.
        CSUpDateHeroDataMgr.f_Instacne.UpDateHeroMsgBegin();
    }
    //更新
    public static void UpDateHeroMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Same six fields as InitHeroMsgBegin, but they go to the update manager instead of the
        // init data.
        string heroID = dt.ReadString();

        int lvl = dt.ReadInt32();
        int exp = dt.ReadInt32();
        int freeUpgradeCount = dt.ReadInt32();
        int freeUpgradeCapacity = dt.ReadInt32();
        int overflowCount = dt.ReadInt32();

        CSUpDateHeroDataMgr.f_Instacne.UpDateHeroMsg(heroID, lvl, exp, freeUpgradeCount, freeUpgradeCapacity, overflowCount);
    }

    public static void UpDateHeroMsgEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The trailing string is discarded, then RetHeroUpgradeInfoEnd closes the batch opened by
        // UpDateHeroMsgBegin.
        string _Useless = dt.ReadString();
        CSUpDateHeroDataMgr.f_Instacne.RetHeroUpgradeInfoEnd();
    }

    //升经验
    public static void UpDateHeroExp(ushort ConnID, CSDataTypeUnPack dt)
    {
        // Compared with the hero update message, starLvl is inserted as the fourth field, and a
        // show-effect flag is added at the end.
        string ID = dt.ReadString();
        int lvl = dt.ReadInt32();
        int exp = dt.ReadInt32();
        int starLvl = dt.ReadInt32();
        int freeUpgradeCount = dt.ReadInt32();
        int freeUpgradeCapacity = dt.ReadInt32();
        int overflowCount = dt.ReadInt32();
        bool isShowEffect = dt.ReadBool();

        CSUseItem.UpDateHeroExp (ID, lvl, exp, starLvl,
            freeUpgradeCount,freeUpgradeCapacity,overflowCount,isShowEffect);
    }
    //刷新英雄技能点数
    public static void ReturnSkillPointNum(ushort ConnID, CSDataTypeUnPack dt)
    {
        // Two integers: the point count, then a hero count that only the open skill window uses.
        int _uSkillNum = dt.ReadInt32();
        int heroCount = dt.ReadInt32();

		CSHeroMainSkillData.m_uSkillPointNum = _uSkillNum;

        // The point count is stored first so it is kept even when the skill window is closed.
        if (SCR_HeroMainSkill.f_instance != null)
        {
            SCR_HeroMainSkill.f_instance.InitSkillPointNum(_uSkillNum, heroCount);
        }
    }



    public static void RetSkillPointRecoverTime(ushort ConnID, CSDataTypeUnPack dt)
    {
        // The recover time is stored on the mainline manager, and no UI refresh happens here.
        int _uSkillPointRecoverTime=dt.ReadInt32();
        CSMainlineMgr.f_instance.f_uSkillPointRecoverTime= _uSkillPointRecoverTime; 
    }
    //刷新购买技能点信息
    public static void ReturnBuySkillPoint(ushort ConnID, CSDataTypeUnPack dt)
    {
        // The read order is flag, item type, item number and npc id. All four go together to the
        // integral manager.
        bool isTakeOut = dt.ReadBool();
        string itemType = dt.ReadString();
        int itemNum = dt.ReadInt32();
		int npcID = dt.ReadInt32();

		CSInitIntegral.ResetBuySkillPointCount(isTakeOut, itemType, itemNum, npcID);
    }

    #endregion

    #region     添加英雄响应函数
    public static void AddNewHeroReturn(ushort ConnID, CSDataTypeUnPack dt)
    {
        // A failed hero add is only logged.
        bool isValide = dt.ReadBool();
        if (!isValide)
        {
            Debug.LogError("添加英雄失败了");
        }
    }
    #endregion

    #region     处理感恩活动的领取奖励响应
    public static void RetActionEvent(ushort ConnID, CSDataTypeUnPack dt)
    {
        // isTakeOut is read before itemType. It matters only on the hero-add paths below.
        bool isTakeOut = dt.ReadBool();
        string itemType = dt.ReadString();
        // After an exact match loads the select level scene, the Contains checks below still run.
        // This value contains neither "wood增加英雄" nor "增加英雄", so nothing more happens.
        if (itemType == "主线1加英雄")
        {
            CSDll2Unity.LoadingSelectLevelScene();
        }
        // The "wood增加英雄" check must come before the more general "增加英雄" check, because Contains
        // would match both.
        if (itemType.Contains("wood增加英雄"))
        {
            return;
        }
        // Woodcutting takes the hero-add result when it is waiting for one. Otherwise the result
        // goes to the tournament chapter.
        if (itemType.Contains("增加英雄"))
        {
            // The woodcutting window's f_bAddHero marks that it is waiting for a hero add. When it
            // is set, the taken-out flag decides whether the hero may be shown.
            if (SCR_Woodcutting.f_instance != null && SCR_Woodcutting.f_instance.f_bAddHero)
            {
                SCR_Woodcutting.f_instance.SetCanShowHero(isTakeOut);
                return;
            }
            // The tournament chapter always gets the click event, and it gets the show-hero step
            // only when the item was taken out.
            SCR_TournamentChapMgr.f_instance.AddEventDoClick();
            if (isTakeOut)
            {
                SCR_TournamentChapMgr.f_instance.SetCanShowHero();
            }
            return;
        }
    }
    #endregion


    #region     玩家某个英雄装备相关
    //一个英雄的装备信息
    public static void InitHeroEquipInlayMsgBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Begin carries a hero id, a level and one names string, read in that order.
        string heroID = dt.ReadString();
        int lvl = dt.ReadInt32();
        string Names = dt.ReadString();
        CSInitHeroData.InitHeroEquipInlayMsgBegin(heroID, lvl, Names);
    }
    //一个英雄的装备信息
    public static void InitHeroEquipInlayMsgEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The trailing string is discarded before the inlay batch is closed.
        string _useless = dt.ReadString();
        CSInitHeroData.InitHeroEquipInlayMsgEnd();
    }


    //某个英雄镶嵌一件装备
    public static void ReturnHeroEquipInlay(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The validity flag is read first, then the hero id and the equipment name.
        bool isValid = dt.ReadBool();
        string heroID = dt.ReadString();
        string equipName = dt.ReadString();
        CSEquipInlay.ReturnHeroEquipInlay(isValid, heroID, equipName);
    }

    #endregion

    #region     玩家背包物品数据更新
    //背包中的装备
    public static void InitPlayerBagBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The bag size comes as rows then columns, and swapping the two reads would swap the
        // dimensions. The award list and an index follow.
        int rowNum = dt.ReadInt32();
        int colNum = dt.ReadInt32();
        string awardList = dt.ReadString();
        int indexNum = dt.ReadInt32();
        CSInitHeroData.InitPlayerBagBegin(rowNum,colNum,awardList,indexNum);
    }
    public static void InitPlayerBagEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The wait panel stays up through the bag batch and is closed here at End, not at Begin.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        string _useless = dt.ReadString();
        CSInitHeroData.InitPlayerBagEnd();
    }

    #endregion

    #region     装备自动放置进英雄装备栏
    //返回是否能被装备
    public static void ReturnHeroAdvance(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The flag, hero name and slot index are read in that order and forwarded unchanged.
        bool isValid = dt.ReadBool();
        string heroName = dt.ReadString();
        int canEquipIndex = dt.ReadInt32();
        CSHeroAdvance.ReturnHeroAdvance(isValid, heroName, canEquipIndex);
    }
    #endregion

    #region     玩家升品一件背包中的装备
    //玩家升品一件背包中的装备
    public static void ReturnHeroRisingStar(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Five fields: flag, the item name, the consumed item's name, then index and row number.
        bool isValid = dt.ReadBool();
        string name = dt.ReadString();
        string EatedName = dt.ReadString();
        int index = dt.ReadInt32();
        int rowNum = dt.ReadInt32();
        CSHeroRisingStar.ReturnCSHeroRisingStar(isValid, name,EatedName, index, rowNum);
    }
    #endregion

    #region    返回是否已经成功的召唤一个英雄上来
    public static void ReturnSummonHero(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The name is read before the flag here, whereas ReturnEquipComplex reads its flag first.
        string name = dt.ReadString();
        bool isValid = dt.ReadBool();
        // The hero list window is despawned and then reopened for the summoned hero, which
        // refreshes it. Either way the clicked item may summon again.
        if (isValid)
        {
            if (SCR_HeroListWnd.f_instance != null)
            {
                SCR_HeroListWnd.f_instance.gameObject.SetActive(false);
                CSPoolManager.Despawn(SCR_HeroListWnd.f_instance.gameObject);
            }

            CSCardSpriteCfg card = CSCardSpriteCfg.GetData(name);
            string sprite = card.f_sDeathSprite;
            // ShowHero takes a list of dictionaries that each map a name to its kind. Here the
            // list holds one entry, the summoned hero tagged "Hero".
            List<Dictionary<string, string>> heroList = new List<Dictionary<string, string>>();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic[name] = "Hero";
            heroList.Add(dic);

            CSShowHero.f_instance.ShowHero(heroList,1,false,true,1,Vector3.zero,false);

            SCR_HeroListWnd.ShowHeroListWnd(name, false);
        }
        SCR_HeroListUnSummonItem.f_instance.f_bIsClickSummon = false;
    }
    #endregion 


    #region    返回是否成功的合成一件装备
    public static void ReturnEquipComplex(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The flag comes first, then the equipment name. Both go to the complex handler.
        bool isValid = dt.ReadBool();
        string name = dt.ReadString();
        CSEquipComplex.ReturnEquipComplex(isValid, name);
    }
    #endregion

    #region    英雄附魔的数据处理
    public static void InitHeroEquipEnchantMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Name, content string, total count and spent count, read in that order.
        string name = dt.ReadString();
        string Content = dt.ReadString();
        int totalCount = dt.ReadInt32();
        int spentCount = dt.ReadInt32();
        CSEquipEnchantData.UpdateHeroEnchantMsg(name, Content, totalCount, spentCount);
    }
    #endregion

    #region    设置卡牌的随机
    public static void SetRandomCard(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Card list string, count, an integer success value and a can-max flag, in that order.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        string cards = dt.ReadString();
        int num = dt.ReadInt32();
        int success = dt.ReadInt32();
        bool canmax = dt.ReadBool();
        CSCardMgr.f_instance.SetRandomCard(cards, num, success, canmax);
    }

    public static void ReturnCardInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Here success is read as a bool, while SetRandomCard reads it as an integer. Each handler
        // must match its own packet layout.
        int num = dt.ReadInt32();
        bool success = dt.ReadBool();
        CSCardMgr.SetWinner(num, success);
    }
    #endregion
    #region    门客赠送之后的返回消息
    public static void ReturnGiveInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Two flags come first, then the counsellor id and an integer id.
        bool state = dt.ReadBool();
        bool invalid = dt.ReadBool();
        string counsellorId = dt.ReadString();
        int publicSoldId = dt.ReadInt32(); 
        // state true closes the wait panel a second time after the unconditional close at the top.
        if (state)
        {
            CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        }
        CSCardMgr.ReturnGiveInfo(state, invalid, counsellorId, publicSoldId);
    }
    #endregion
     #region     抽卡失败
    public static void DrawCardFailBox(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Only the box name is sent, and the card manager builds the failure view from it.
        string boxName = dt.ReadString();
        CSCardMgr.DrawCardFailBox(boxName);
    }
    #endregion
    //10次抽卡的界面
    public static void ShowTenTimesDrawWnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Read order: begin-draw flag, box name, received name, a count and a hero soul code.
        bool beginDraw = dt.ReadBool();
        string boxName = dt.ReadString();
        string gotName = dt.ReadString();
        int num = dt.ReadInt32();
        int _heroSoulCode = dt.ReadInt32();
        CSCardMgr.f_instance.ShowTenTimesDrawWnd(beginDraw, boxName, gotName,num,_heroSoulCode);
    }
    #region    打捞不得不处理的回复
    public static void ReturnSlaveGuideAddItem(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The wait panel and the guide collider are cleared before the flag is read, so both go on
        // either outcome.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        SCR_GuideMgr.DestroyBgCollider ();
        bool isValid = dt.ReadBool();
        if (isValid)
        {
            I_Unity2Dll.ShowCommunicationWnd("进入打捞");
            return;
        }
        // Reached only when the add fails. Success opens the communication window and returns
        // early.
        Debug.LogError("打捞券添加失败");
    }
    #endregion


    //初始化玩家装备强化和镶崁道具数值
    //开始初始化装备强化开孔镶嵌数据
    public static void InitEquipMsgGuideBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The string is discarded, and the guide data starts a new equip batch.
        string strParam_1 = dt.ReadString();
        CSInitEquipMsgGuide.InitEquipMsgGuideBegin();
    }
    //初始化装备强化开孔镶嵌数据
    public static void InitEquipMsgGuide(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each entry is a name, an integer level and a flag, forwarded in that order.
        string name = dt.ReadString();
        int multilevel = dt.ReadInt32();
        bool isName = dt.ReadBool();
        CSInitEquipMsgGuide.InitEquipMsgGuide(name, multilevel,isName);
    }
    //结束初始化装备强化开孔镶嵌数据
    public static void InitEquipMsgGuideEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        string _str = dt.ReadString();
        // Requests the skill point count from the server before the equip init batch is finished.
        CSGac2GasShellCall.RetSkillPointNum();
        CSInitEquipMsgGuide.InitEquipMsgGuideEnd();
    }
    //开始初始化符文系统数据
    public static void InitRuneMsgGuideBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The string is discarded before the rune batch is opened.
        string strParam_1 = dt.ReadString();
        CSInitEquipMsgGuide.InitRuneMsgGuideBegin();
    }
    //初始化符文系统镶嵌数据
    public static void InitRuneMsgGuide(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each rune entry is a name, an index and a base price.
        string _name = dt.ReadString();
        int _uIndex = dt.ReadInt32();
        int _basePrice = dt.ReadInt32();
        CSInitEquipMsgGuide.InitRuneMsgGuide(_name, _uIndex, _basePrice);
    }
    //结束初始化符文系统镶嵌数据
    public static void InitRuneMsgGuideEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The trailing string is discarded before the rune batch is closed.
        string _str = dt.ReadString();      
        CSInitEquipMsgGuide.InitRuneMsgGuideEnd();
    }

    //奖励
    public static void ReturnFbAwardBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The fb award Begin passes its content string on, while the PVP award Begin drops its
        // own.
        string content = dt.ReadString();      
        CSFbItemAward.ReturnFbAwardBegin(content);
    }
    //奖励
    public static void ReturnFbAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The item type is an integer here, whereas ReturnPVPAward reads it as a string.
        int itemType = dt.ReadInt32();     
        string itemName = dt.ReadString();     
        int itemNum = dt.ReadInt32();     
        CSFbItemAward.ReturnFbAward(itemType, itemName, itemNum);
    }
    //奖励结束
    public static void ReturnFbAwardEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Win flag, hero id and id string are read in that order.
        bool iswin = dt.ReadBool();      
        string heroid = dt.ReadString();
        string idstr = dt.ReadString();
        // The win flag is set on the battle manager before the award end is processed, so the
        // award code sees the result.
        if(CSBattleMgr.f_instance!=null)
            CSBattleMgr.f_instance.f_bIsWin = iswin;
        CSFbItemAward.ReturnFbAwardEnd(iswin,heroid,idstr);
        
    }
    public static void RetThreeMinExtraAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The extra award info is forwarded as one unparsed string.
        string info = dt.ReadString();
        CSFbItemAward.RetThreeMinExtraAward(info);
    }




    /// <summary>
	/// 获取总技能点数
	/// </summary>
    public static void RetMaxSkillPoint(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The count is stored in the battle value config as the max skill point.
        int num = dt.ReadInt32();
        CSBattleValueCfg.SetMaxSkillPoint(num);
    }
    /// <summary>
    /// 奖励
    /// </summary>
    public static void ReturnPVPAwardBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        string content = dt.ReadString();
        // The content string is read to consume the field and is not used.
        CSPVPAward.ReturnPVPAwardBegin();
    }
    //奖励
    public static void ReturnPVPAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each PVP award entry is a type string, a name and a count.
        string itemType = dt.ReadString();
        string itemName = dt.ReadString();
        int itemNum = dt.ReadInt32();
        CSPVPAward.ReturnPVPAward(itemType, itemName, itemNum);
    }
    //奖励结束
    public static void ReturnPVPAwardEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        string content = dt.ReadString();
        // The content string is read to consume the field and is not used.
        CSPVPAward.ReturnPVPAwardEnd();
    }
    //每日
    public static void ReturnPVPDayAwardBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        string content = dt.ReadString();
        // The content string is read to consume the field and is not used.
        CSPVPAward.ReturnPVPDayAwardBegin();
    }
    //每日
    public static void ReturnPVPDayAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Daily award entries carry only a type and a number, with no item name.
        string itemType = dt.ReadString();
        int itemNum = dt.ReadInt32();
        CSPVPAward.ReturnPVPDayAward(itemType,  itemNum);
    }
    //每日结束
    public static void ReturnPVPDayAwardEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        string content = dt.ReadString();
        // The content string is read to consume the field and is not used.
        CSPVPAward.ReturnPVPDayAwardEnd();
    }
    #region    欢乐游戏返回模块

    public static void RetShowActivityBtn(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The index is read before the panel check, so the packet is consumed even when the reply
        // is dropped.
        int index = dt.ReadInt32();
        // If the activity panel is not open, the reply is logged and dropped.
        if (SCR_ActivityPanel.f_instance == null)
        {
            Debug.Log("SCR_ActivitiesPanel.f_instance == null");
            return;
        }
        SCR_ActivityPanel.f_instance.SetActivityBtnState(index);
    }

    //    盛宴领取奖励

    public static void RetActivityBoxAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // All three fields are read before the panel check, which keeps the read position correct
        // on the dropped path too.
        bool isValid = dt.ReadBool();
        string itemType = dt.ReadString();
        string itemName = dt.ReadString();
        // If the activity panel is not open, the award reply is logged and dropped.
        if (SCR_ActivityPanel.f_instance == null)
        {
            Debug.Log("SCR_ActivitiesPanel.f_instance == null");
            return;
        }
        SCR_ActivityPanel.f_instance.RetActivityBoxAward(isValid,itemType,itemName);
    }
    #endregion


    #region  章节奖励
    public static void ReturnChapterAwardBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The content string is read to consume the field. The chapter award batch begins without
        // it.
        string content = dt.ReadString();
        CSChapterAward.ReturnChapterAwardBegin();
    }
    public static void ReturnChapterAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Same shape as ReturnFbAward: an integer type, a name and a count.
        int itemType = dt.ReadInt32();
        string itemName = dt.ReadString();
        int itemNum = dt.ReadInt32();
        CSChapterAward.ReturnChapterAward(itemType, itemName, itemNum);
    }
    public static void ReturnChapterAwardEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // End carries a success flag, and the batch closes with it.
        bool isSuccessful = dt.ReadBool();
        CSChapterAward.ReturnChapterAwardEnd(isSuccessful);
    }
    public static void ReturnFbFail(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. The message alone signals the fb failure.
        CSFbItemAward.ReturnFbFail();
    }
    #endregion
    #region     初始化玩家的积分信息
    public static void RetInitUserIntegral(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Five integers in fixed order: user integral, skill buy count, NPC skill point count, NPC
        // refresh count and PVP award.
        int _uUserIntegral = dt.ReadInt32();
        int _uBuySkillCount = dt.ReadInt32();
        int _uNPCBuySkillPointCount = dt.ReadInt32();
        int _uNPCBuySkillRefreshCount = dt.ReadInt32();
        int _uPVPAward = dt.ReadInt32();
        CSInitIntegral.RetInitUserIntegral(_uUserIntegral, _uBuySkillCount, _uNPCBuySkillPointCount, _uNPCBuySkillRefreshCount, _uPVPAward);
    }


    public static void InitBuySkillPointMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The same two NPC counts as the third and fourth fields of RetInitUserIntegral, sent on
        // their own.
        int _uNPCBuySkillPointCount = dt.ReadInt32();
        int _uNPCBuySkillRefreshCount = dt.ReadInt32();
        CSInitIntegral.InitBuySkillPointMsg(_uNPCBuySkillPointCount, _uNPCBuySkillRefreshCount);
    }

    public static void InitSkillResearchCount(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Free refresh times, then the fixed research count.
        int freeRefreshTimes = dt.ReadInt32();
        int fixedSkillResearchCount = dt.ReadInt32();
        CSHeroSkillData.InitSkillResearchCount(freeRefreshTimes, fixedSkillResearchCount);
    }



    
    #endregion

    #region    体力自动回复时间
    public static void RetHPReplyTime(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The remaining time is written straight into the static field on SCR_PlayerHPReply.
        int time = dt.ReadInt32();
        SCR_PlayerHPReply.f_fSurplusTime = time;
    }
    #endregion

	#region      玩家充值之后的积分奖励
    public static void RetAddIntegral(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The added amount comes first, then the new total.
        int integralCount = dt.ReadInt32();
        int userIntegral = dt.ReadInt32();
        CSInitIntegral.RetAddIntegral(integralCount, userIntegral);
    }
	#endregion

	#region      首次通关
    public static void ReturnFirstFinish(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The chapter string is recorded in the guide as first finished.
        string chap = dt.ReadString();
        CSGuide.AddFirstFinish(chap);
    }
	#endregion

	#region      符文系统

    public static void UpdateRuneInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Two strings, the rune and its position, are forwarded as they are.
        string rune = dt.ReadString();
        string runepos = dt.ReadString();

        CSRune.f_instance.UpdateRuneInfo(rune, runepos);
    }

    public static void UpdateRuneInfoEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        string dismantleResult = dt.ReadString();
        string dismantleGet = dt.ReadString();
        string updateResult = dt.ReadString();
        int runeLevel = dt.ReadInt32();
        // dismantleResult and runeLevel are read to keep the fields aligned but are not passed on.
        CSRune.f_instance.UpdateRuneInfoEnd(dismantleGet, updateResult);
    }

    public static void InitHeroRuneInlayMsgBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Begin names the hero whose rune entries follow.
        string _heroID = dt.ReadString();
        CSHeroRuneData.UpdateHeroRuneDataBegin(_heroID);
    }

    public static void InitHeroRuneInlayMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each entry repeats the hero id along with position, rune name and growth.
        string _heroID = dt.ReadString();
        int _runePos = dt.ReadInt32();
        string _runeName = dt.ReadString();
        int _runeGrow = dt.ReadInt32();
        CSHeroRuneData.UpdateRuneData(_heroID, _runePos, _runeName, _runeGrow);
    }

    public static void InitHeroRuneInlayMsgEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        string _useless = dt.ReadString();
        // GetData is called with the hero id string that ends the batch, and the rune inlay
        // property is then recomputed.
        CSHeroProperyData.GetData(_useless,true).UpdateRuneInlayProperty();
    }

    /// <summary>
    /// The Return rune messages use the same data calls as the Init ones. Only their End differs,
    /// because it also refreshes the rune window.
    /// </summary>
    public static void ReturnHeroRuneInlayMsgBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        string _heroID = dt.ReadString();
        CSHeroRuneData.UpdateHeroRuneDataBegin(_heroID);
    }

    public static void ReturnHeroRuneInlayMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        string _heroID = dt.ReadString();
        int _runePos = dt.ReadInt32();
        string _runeName = dt.ReadString();
        int _runeGrow = dt.ReadInt32();
        CSHeroRuneData.UpdateRuneData(_heroID, _runePos, _runeName, _runeGrow);
    }

    public static void ReturnHeroRuneInlayMsgEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // End carries the hero id and a rune position, which drive both the recompute and the
        // window refresh.
        string _heroID = dt.ReadString();
        int _RunePos = dt.ReadInt32();
        // Properties are recomputed before the rune window refresh so it shows updated values.
        CSHeroProperyData.GetData(_heroID, true).UpdateRuneInlayProperty();
        CSRune.f_instance.RetRuneWndInfo(null, _heroID, _RunePos);
    }

    public static void RetGuideAddDiamond(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The string is discarded, and a guide event is triggered by its fixed name.
        string _useless = dt.ReadString();
        SCR_GuideMgr.TriggerEvent("打捞界面");
    }
	#endregion

    #region 英雄技能数据

    public static void InitHeroSkillMsgBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Hero id, skill content, active skill name and its points are read in order and
        // forwarded.
        string _heroID = dt.ReadString();
        string _skillContent = dt.ReadString();
        string activeSkill = dt.ReadString();
        int activeSkillPoint = dt.ReadInt32();
        CSHeroSkillData.UpdateSkillData(_heroID, _skillContent, activeSkill, activeSkillPoint);
    }

    public static void InitHeroSkillMsgEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        string _useless = dt.ReadString();
    }

    public static void RetSkillUpgradeMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The success flag comes first, then an integer value. Both are read even when no window
        // uses them.
        bool _isSuccess = dt.ReadBool();
        int _Value = dt.ReadInt32();
        // The upgrade result is used only while the skill window is open.
        if (SCR_HeroMainSkill.f_instance != null)
        {
            SCR_HeroMainSkill.f_instance.UpgradeSkillEnd(_isSuccess, _Value);
        }
    }
    #endregion
    //活动一
    public static void FightGoldHillAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The gold amount is stored on the battle duration static field.
        int goldNum = dt.ReadInt32();
        SCR_BattleDuration.m_fAmountGold = goldNum;
    }

    #region   activity

    #region   triple dragon
    public static void ThreeHeadsDragonDef(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Three strings: the award, then the item types and the item numbers, each of which ends
        // with a slash.
        string award = dt.ReadString();
        string itemTypes = dt.ReadString();
        string itemNums = dt.ReadString();
        //去掉最后一个  格式为 A/B/C/ 故去掉C后/
        itemTypes = itemTypes.Remove(itemTypes.Length - 1, 1);
        // The same trailing slash is removed from itemNums, so "A/B/C/" becomes "A/B/C" and Split
        // gives three entries. Both strings must be non-empty, because Remove at index -1 throws.
        itemNums = itemNums.Remove(itemNums.Length - 1, 1);
        //切分itemTypes和itemNumss
        CSFightThreeHeadsDragonAwardCfg.itemTypes = itemTypes.Split('/');
        CSFightThreeHeadsDragonAwardCfg.itemNums = itemNums.Split('/');
        // The award prefab is created and parented under the object tagged UIRoot. It is then
        // reset to the origin with unit scale, so it sits in UI space.
        GameObject obj = CSPrefabMgr.CreateGameObject("ThreeHeadsDragonAward");

        obj.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Enables the BoxCollider on the object tagged CloseGameBtn.
        GameObject.FindGameObjectWithTag("CloseGameBtn").GetComponent<BoxCollider>().enabled = true;

        // InitAwardItem runs last, after the static type and number arrays above are set.
        SCR_ThreeHeadsDragonAward._instance.InitAwardItem(award);
    }
    #endregion

    #region   ball game
    public static void SetBallGameData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Three integers fill the gold amount, gold cooldown and buy count before the award list
        // is read.
        CSBallGameMgr._uGoldNum = dt.ReadInt32();
        CSBallGameMgr._uGoldCDTime = dt.ReadInt32();
        CSBallGameMgr._uBuyNum = dt.ReadInt32();

        // Both lists are cleared, so a repeated message replaces the data instead of appending to
        // it.
        CSBallGameMgr._lstAwardItem.Clear();
        CSBallGameMgr._lstHoleAwardItem.Clear();
        // The server always sends exactly 8 award strings here.
        for(int i=0;i<8;i++)
        CSBallGameMgr._lstAwardItem.Add(dt.ReadString());
        // The hole list keeps only the non-empty awards, in their original order. For example,
        // "x", "", "y" gives ["x", "y"].
        for (int i = 0; i < 8;i++ )
        if(CSBallGameMgr._lstAwardItem[i]!="")
        CSBallGameMgr._lstHoleAwardItem.Add(CSBallGameMgr._lstAwardItem[i]);
        // The ball game window is built or refreshed only after the data above is in place. Each
        // pending flag is cleared once it has been used.
        CSBallGameMgr._NeedGetBallGameData = false;
        if (CSBallGameMgr._OpenBallGame)
        {
            // Opening creates the BallGameBg prefab and calls OpenBallGame on its component.
            GameObject go = CSPrefabMgr.CreateGameObject("BallGameBg");
            go.GetComponent<SCR_BallGameMgr>().OpenBallGame();
            CSBallGameMgr._OpenBallGame = false;
        }

        if (CSBallGameMgr._UpdateBallGame)
        {
            // An update reuses the live instance instead of creating a new prefab.
            SCR_BallGameMgr.ms_Instance.OpenBallGame();
            CSBallGameMgr._UpdateBallGame = false;
        }
    }

    public static void NeedGetBallGameData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Only sets the flag, and no fields are read. SetBallGameData clears it again.
        CSBallGameMgr._NeedGetBallGameData = true;
    }

    public static void ReturnBallGameAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Flag, type, name and count are read before the show or log decision.
        bool isTaken=dt.ReadBool();
        string itemType = dt.ReadString();
        string itemName = dt.ReadString();
        int itemNum = dt.ReadInt32();
        // A taken award is shown only while the ball game window exists. A failure is logged.
        if(isTaken && SCR_BallGameMgr.ms_Instance !=null)
            SCR_BallGameMgr.ms_Instance.ShowAward(itemType, itemName, itemNum);
        else if (!isTaken)
        {
            Debug.LogError("落球奖励出错");
        }
    }


    #endregion
    #endregion
    
    #region    玩家的每日任务
    public static void RetDayTaskInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Content and buy count come first, then two integers used as flags.
        string _content = dt.ReadString();
        int _buyNum = dt.ReadInt32();
        // Only the value 1 means true. Any other integer is read as false.
        bool _isComplete = (dt.ReadInt32() == 1 ? true : false);
        bool _hasReceived = (dt.ReadInt32() == 1 ? true : false);
        CSDayTask.InitDayTaskMemo(_content, _buyNum, _isComplete, _hasReceived);
    }
    public static void RetDayTaskInfoEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This closes the day task batch.
        CSDayTask.InitDayTaskMemoEnd();
    }

    public static void RetDayTaskAwardInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        // A state integer comes first, then two integer flags that follow the same 1-means-true
        // rule.
        int state = dt.ReadInt32();
        // Only the value 1 means true. Any other integer is read as false.
        bool isComplete = (dt.ReadInt32() == 1 ? true : false);
        bool hasReceived = (dt.ReadInt32() == 1 ? true : false);
        CSDayTask.InitDayTaskAward(state, isComplete, hasReceived);
    }

    public static void RetCompleteTaskCount(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The completed count is forwarded as is.
        int num = dt.ReadInt32();
        CSDayTask.RetCompleteTaskCount(num);
    }

    public static void RetDayTaskReceive(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The taken-out flag comes first, then an info string.
        bool isTakeOut = dt.ReadBool();
        string info = dt.ReadString();
        CSDayTask.RetDayTaskReceive(isTakeOut, info);
    }
    
    public static void RetTaskAwardReceive(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The taken-out flag comes first, then the task state integer.
        bool isTakeOut = dt.ReadBool();
        int state = dt.ReadInt32();
        CSDayTask.RetTaskAwardReceive(isTakeOut, state);
    }
    public static void RetDayTaskComplete(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The flag comes first, then the item name. No wait panel is closed here.
        bool isTakeOut = dt.ReadBool();
        string itemName = dt.ReadString();
        CSDayTask.RetDayTaskComplete(isTakeOut,itemName);
    }
    public static void NeedUpdateTaskInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. The day task manager is told an update is needed.
        CSDayTask.NeedUpdateTaskInfo();
    }
    public static void RetUpdateTaskInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        bool isTakeOut = dt.ReadBool();
        // The flag is read to consume the field. The update runs whatever its value.
        CSDayTask.RetUpdateTaskInfo();
    }

    public static void RetOnlineRestTime(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Item type string first, then the rest time.
        string _itemType = dt.ReadString();
        int _restTime = dt.ReadInt32();
        CSDayTaskMemo.RetOnlineRestTime(_itemType, _restTime);
    }

    public static void RetRestTime(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Timer name string first, then the rest time.
        string _TimeName = dt.ReadString();
        int _restTime = dt.ReadInt32();
        CSDayTaskMemo.RetRestTime(_TimeName, _restTime);
    }
    #endregion

    #region 玩家购买金币（钱），体力，门客挑战次数

    public static void RetPrepareBuyGold(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Current and maximum purchase counts. The Prepare handlers for power, elite count and
        // stamina read the same two-integer shape.
        int _nowBuyGoldTimes = dt.ReadInt32();
        int _maxBuyGoldTimes = dt.ReadInt32();
        CSInitIntegral.RetPrepareBuyGold(_nowBuyGoldTimes, _maxBuyGoldTimes);
    }

    public static void RetBuyGold(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Bought flag, a key string and the gold amount. The buy replies for power, elite count
        // and stamina share this shape.
        bool isBought = dt.ReadBool();
        string Key = dt.ReadString();
        int _money = dt.ReadInt32();
        CSInitIntegral.RetBuyGold(isBought, Key, _money);
    }

    public static void RetPrepareBuyPower(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Current count then maximum, as in RetPrepareBuyGold.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        int _nowBuyTimes = dt.ReadInt32();
        int _maxBuyTimes = dt.ReadInt32();
        CSInitIntegral.RetPrepareBuyPower(_nowBuyTimes,_maxBuyTimes);
    }

    public static void RetBuyPower(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Bought flag, key and power amount.
        bool isBought = dt.ReadBool();
        string Key = dt.ReadString();
        int _power = dt.ReadInt32();
        CSInitIntegral.RetBuyPower (isBought, Key, _power);
    }


    public static void RetPrepareBuyEliteCount(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Current count then maximum for elite purchases.
        int _nowBuyEliteCount = dt.ReadInt32();
        int _maxBuyEliteCount = dt.ReadInt32();
        CSInitIntegral.RetPrepareBuyEliteCount(_nowBuyEliteCount,_maxBuyEliteCount);
    }

    public static void RetBuyEliteCount(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Bought flag, key and elite count.
        bool isBought = dt.ReadBool();
        string Key = dt.ReadString();
        int _eliteCount = dt.ReadInt32();
        CSInitIntegral.RetBuyEliteCount(isBought,Key,_eliteCount);
    }


    public static void RetEliteCount(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Overwrites the elite count directly on CSMapInfo, with no UI call.
        int _eliteCount = dt.ReadInt32();
        CSMapInfo.f_uEliteCount = _eliteCount;
    }

    public static void RetPrepareBuyStamina(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Current count then maximum for stamina purchases.
        int _nowBuyTimes = dt.ReadInt32();
        int _maxBuyTimes = dt.ReadInt32();
        CSInitIntegral.RetPrepareBuyStamina(_nowBuyTimes, _maxBuyTimes);
    }

    public static void ReturnBuyStamina(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Success flag, key and stamina amount are passed to RetBuyStamina.
        bool isSuccessful = dt.ReadBool();
        string Key = dt.ReadString();
        int _staminaNum = dt.ReadInt32();
        CSInitIntegral.RetBuyStamina(isSuccessful, Key, _staminaNum);

    }


    #endregion

    #region 玩家使用道具加体力
    public static void RetUsePhysicalItem(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The taken-out flag comes first, then the potion name.
        bool isTakeOut = dt.ReadBool();
        string possonName = dt.ReadString();
        CSUseItem.RetUsePhysicalItem(isTakeOut, possonName);
    }
    #endregion

    #region 玩家使用体力药水
    public static void RetUseStaminaItem(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Same shape as RetUsePhysicalItem: a flag, then the item name.
        bool isTakeOut = dt.ReadBool();
        string staminaName = dt.ReadString();
        CSUseItem.RetUseStaminaItem(isTakeOut, staminaName);
    }
    #endregion

	#region 玩家使用技能书
	public static void RetUseSkillBookItem(ushort eConnID, CSDataTypeUnPack dt)
	{
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
		// A flag, then the skill book name.
		bool isTakeOut=dt.ReadBool();
		string skillName=dt.ReadString();
		CSUseItem.RetUseSkillBookItem(isTakeOut,skillName);
	}
	#endregion

    #region 服务器返回msg
    public static void RetGMMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The GM reply text goes to the GM tools.
        string msg = dt.ReadString();
        SCR_GMTools.SetGMRetMsg(msg);
    }

    public static void RetBIsOpenGM(ushort eConnID, CSDataTypeUnPack dt)
    {
        // GM mode also marks the client as a test client and turns on the debug tool button and
        // the GM tools components on the game main object.
        CSGacConfig.f_Inst.f_bIsTestClient = true;
        CSGacConfig.f_Inst.f_bIsOpenGM = true;
        SCR_GameMain.f_instance.gameObject.GetComponent<SCR_DebugToolButton>().enabled = true;
        SCR_GameMain.f_instance.gameObject.GetComponent<SCR_GMTools>().enabled = true;
    }
    public static void RetBIsOpenDebugMsg(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Turns on the test client flag and the listed debug display flags. It then enables the
        // debug button and the gas error message component on the game main object.
        CSGacConfig.f_Inst.f_bIsTestClient = true;
        CSGacConfig.f_Inst.f_bIsOpenGacErrorMsg = true;
        CSGacConfig.f_Inst.f_bIsOpenGasErrorMsg = true;
        CSGacConfig.f_Inst.f_bIsOpenMEMShow = true;
        CSGacConfig.f_Inst.f_bIsOpenFightMsg = true;
        CSGacConfig.f_Inst.f_bIsOpenFPSShow = true;
        CSGacConfig.f_Inst.f_bIsGasRetOpenDebugToolsMsg = true;
        SCR_GameMain.f_instance.gameObject.GetComponent<SCR_DebugToolButton>().enabled = true;
        SCR_GameMain.f_instance.gameObject.GetComponent<SCR_GasErrorMsg>().enabled = true;
    }
    #endregion
    #region     是否成功进入战斗场景pvp
    public static void ReturnEnterPVP(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Eighteen fields in fixed order. enemyAchiementID, enemyPVPState, enemyHPSubAward and
        // enemyMPSubAward are read to keep later fields aligned and are not passed on.
        int playerRankChangeCount = dt.ReadInt32();
        int enemyRankChangeCount = dt.ReadInt32();
        int playerRank = dt.ReadInt32();
        int enemyRank = dt.ReadInt32();
        string enemyName = dt.ReadString();

        string playerTeam = dt.ReadString();
        string enemyTeam = dt.ReadString();
        int playerPopulationLimit = dt.ReadInt32();
        int enemyPopulationLimit = dt.ReadInt32();

        int enemyAchiementID = dt.ReadInt32();
        int enemyPVPState = dt.ReadInt32();
        // The day-award flag is kept for ReturnUpdateHeighestLevel, which checks the daily PVP
        // award only when it is set.
        CSPVPMgr.ms_bCanDayAward = dt.ReadBool();
        int enemyHPSubAward = dt.ReadInt32();
        int enemyMPSubAward = dt.ReadInt32();
        bool isDefense = dt.ReadBool();

        int enemyMask = dt.ReadInt32();
        int enemyLevel = dt.ReadInt32();
        int ifHasTyrant = dt.ReadInt32();


        // CanEnterPVP gets the rank, team and population values plus the defense, mask, level and
        // tyrant fields.
        CSDll2Unity.CanEnterPVP(playerRankChangeCount, enemyRankChangeCount, playerRank, enemyRank, enemyName,
            playerTeam,enemyTeam, playerPopulationLimit, enemyPopulationLimit, 
            isDefense, enemyMask,enemyLevel,ifHasTyrant);

        // Removes the collider that blocks PVP button clicks once the enter reply arrives.
        if(SCR_PVPBtn.ms_Collider!=null)
        {
            UnityEngine.Object.Destroy(SCR_PVPBtn.ms_Collider);
            SCR_PVPBtn.ms_Collider=null;
        }
        //发起挑战成功，触发完成活动
        CSDayChallenge.CompleteChallengeTip();
    }
    public static void ReturnPVPEnemyHero(ushort eConnID, CSDataTypeUnPack dt)
    {
        // team is read first because its value decides whether any more fields follow.
        string team = dt.ReadString();

        // "无" means no opponent was matched. The server then sends no further fields, so none are
        // read on this path.
        if (team == "无")
        {
            I_Unity2Dll.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel ("当前阶段暂无匹配数据" , Vector3.zero);
            if(SCR_PVPCheckMgr.f_instance != null && SCR_PVPCheckMgr.f_instance._Collider !=null)
                UnityEngine.Object.Destroy(SCR_PVPCheckMgr.f_instance._Collider);
        }
        else
        {
            // These fourteen fields follow only for a matched opponent.
            int enemyAchiementID = dt.ReadInt32();
            string EnemyNameNext = dt.ReadString();
            int enemyLevel = dt.ReadInt32();
            int IconID = dt.ReadInt32();
            // This field is read only to keep the later fields aligned. Its value is discarded.
            dt.ReadString();
            int enemyMark = dt.ReadInt32();
            int enemyPVPState = dt.ReadInt32();
            int enemyPopulationLimit = dt.ReadInt32();
            string UsedHero = dt.ReadString();
            string PlayerName = dt.ReadString();
            int enemyCheckState = dt.ReadInt32();
            bool isDefense = dt.ReadBool();
            int enemyFortLevel = dt.ReadInt32();
            int startMP = dt.ReadInt32();

            // The enemy population limit, fort level and starting MP are stored for the battle
            // before the hero lists are built.
            CSBattlefieldSceneCfg._PVPEnemyPopulationLimit = enemyPopulationLimit;
            CSPVPMgr.ms_uEnemyFortLevel = enemyFortLevel;
            CSPVPMgr.ms_uStartMp = startMP;

            int configId;
            // A team that parses as an integer is a robot config id into
            // CSPVPRobotSoldierRuleCfg.DictTextData1. Any other value is a real player's team
            // list.
            if (int.TryParse(team, out configId))
            {
                // The robot config text separates heroes with '/', and Replace turns it into a
                // comma list, so "A/B" gives "A,B".
                CSPVPMgr.ms_sEnemyHero = CSPVPRobotSoldierRuleCfg.DictTextData1[configId].Replace("/",",");
                // The robot flag, config id and level are kept on the soldier refresher.
                CSRefreshSoldiersMgr._isRobot = true;
                CSRefreshSoldiersMgr._configId = configId;
                CSRefreshSoldiersMgr._robotLevel = enemyLevel;
                #region  生成敌人英雄的星级和等级
                // The robot hero list uses '/' in config and was already turned into commas. Each
                // hero becomes "name/level/star/stage", with entries joined by commas. For
                // example, heroes A and B at level 5 give "A/5/s/p,B/5/s/p", where s and p come
                // from StarLevel and StagePicture for level 5.
                string[] enemyHero = (CSPVPMgr.ms_sEnemyHero).Split(',');
                string enemyHeroInfos = "";
                if (enemyHero.Length > 0)
                {
                    for (int i = 0; i < enemyHero.Length; ++i)
                    {
                        // Star level and stage picture depend only on enemyLevel, so every robot
                        // hero gets the same values.
                        int enemyHeroStarLevel = CSRefreshSoldiersMgr.StarLevel(enemyLevel);
                        string enemyHeroStagePicture = CSRefreshSoldiersMgr.StagePicture(enemyLevel);
                        enemyHeroInfos += enemyHero[i] + "/" + enemyLevel + "/" + enemyHeroStarLevel + "/" + enemyHeroStagePicture;
                        if (i != enemyHero.Length - 1)
                            enemyHeroInfos += ",";
                    }
                }
                CSPVPMgr.ms_sEnemyHeroInfos = enemyHeroInfos;
                #endregion
            }
            else
            {
                // The full team string is stored as the hero infos before it is reduced to names.
                CSRefreshSoldiersMgr._isRobot = false;
                CSPVPMgr.ms_sEnemyHeroInfos = team;
                // A player team is a comma list of '/'-separated entries. Only the first part of
                // each entry is kept as the hero name, so "h1/3/2,h2/4/1" becomes "h1,h2". The
                // full string is kept separately in ms_sEnemyHeroInfos.
                string[] Team = team.Split(',');
                string playerTeam = "";
                if (Team.Length > 0)
                {
                    for (int i = 0; i < Team.Length; ++i)
                    {
                        string[] team1 = Team[i].Split('/');
                        playerTeam += team1[0];
                        if (i != Team.Length - 1)
                            playerTeam += ",";
                    }
                }
                CSPVPMgr.ms_sEnemyHero = playerTeam;
                // The unreduced team string is also kept for the soldier refresher.
                CSRefreshSoldiersMgr._pvpPlayerSoldierInfo = team;
            }

            // The first argument is always an empty string here.
            CSRefreshSoldiersMgr.instance.SetEnemyPvpInfo("", EnemyNameNext);

            // The check panel gets the player data first, the enemy data second, and then the
            // panel state is set.
            SCR_PVPCheckMgr.f_instance.SetPVPPlayerInfo(UsedHero, enemyMark, enemyPVPState);
            SCR_PVPCheckMgr.f_instance.SetPVPEnemyInfo(PlayerName, team, enemyLevel, IconID);
            CSDll2Unity.SetPVPCheckPanel(enemyAchiementID, enemyCheckState,isDefense);
            // Logs the time at which matching finished.
            Debug.Log("pvp结束筛选  " + Time.time);
        }
    }
    public static void ReturnPVPEvent(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Nine fields in all. The last one, a bool, is stored directly as the first-PVP flag.
        int playerRankChangeCount = dt.ReadInt32();
        bool isWin = dt.ReadBool();
        int gotAchiementID = dt.ReadInt32();
        string scoreString = dt.ReadString();
        int hpSubIntegral = dt.ReadInt32();
        int mpSubIntegral = dt.ReadInt32();
        int enemyMask = dt.ReadInt32();
        int playerMask = dt.ReadInt32();
        CSPVPMgr.ms_bIsFirstPVP = dt.ReadBool();
        // ms_PVPTime receives the rank change count read first.
        CSPVPMgr.ms_PVPTime=playerRankChangeCount;
        
        // The win result is stored on CSPVPMgr twice, and also on the battle manager when one
        // exists.
        CSPVPMgr._isWin=isWin;
        CSPVPMgr.ms_bShowAddScore = isWin;
        CSPVPMgr._uPlayerPVPState = playerMask;

        if(CSBattleMgr.f_instance!=null)
            CSBattleMgr.f_instance.f_bIsWin = isWin;
        // The event goes on with the achievement, score string, HP and MP integrals, and the enemy
        // mask.
        CSDll2Unity.SetPVPEvent(isWin, gotAchiementID, scoreString, hpSubIntegral, mpSubIntegral,enemyMask);
    }

    //结束与pvp敌人的战斗,开始显示战斗结果(改动更新最高等级)
    public static void ReturnUpdateHeighestLevel(ushort eConnID, CSDataTypeUnPack dt)
    {
        SCR_GuideMgr.DestroyBgCollider();
        // _IsReturnPVPResult is read to keep alignment. The award check and result screen run
        // whatever its value.
        bool _IsReturnPVPResult = dt.ReadBool();
        int _oldEnemyLevel = dt.ReadInt32();
        int _oldPlayerLevel = dt.ReadInt32();
        int _playerMask = dt.ReadInt32();
        // The player mask is stored before the award check runs.
        CSPVPMgr._uPlayerPVPState = _playerMask;

        //奖励界面
        CSPVPMgr.CheckPVPAward(_oldEnemyLevel, _oldPlayerLevel);

        //pvp结果界面
        if (SCR_PVPMgr._instace != null)
        {
            SCR_PVPMgr._instace.PVPAction();
        }

        // ms_bCanDayAward was stored by ReturnEnterPVP for this fight.
        if (CSPVPMgr.ms_bCanDayAward)
        {
            CSPVPMgr.CheckPVPDayAward(_oldPlayerLevel);
        }
    }
    #endregion

    #region   玩家的等级及其最大等级
    public static void RetPlayerLevel(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Level, exp and a mask are read in that order.
        int _level = dt.ReadInt32();
        int _exp = dt.ReadInt32();
        int playerMask = dt.ReadInt32();
        
        // The last two flags passed are false and true, while AddupLoginRefreshVIP passes false
        // and false.
        CSUserData.SetPlayerInfo(_level, _exp, playerMask,false,true);
        // -1 is passed as the max for player level.
        CSAchievementMgr.f_instance.UpdateAchievementValue("主角等级", _level, -1);

        //等级达标
        CSGrowupFundMgr.f_instance.RefreshPointState();
    }
    #endregion
    #region   成就系统
    public static void RetFinishedAchievement(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each message adds one finished achievement type.
        string itemType = dt.ReadString();
        CSAchievementMgr.f_instance.RetFinishedAchievement(itemType);
    }
    public static void RetFinishedAchievementEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The content string is discarded, and the finished list is closed.
        string content = dt.ReadString();
        CSAchievementMgr.f_instance.RetFinishedAchievementEnd();
    }
    public static void UpdateAchievement(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The success flag comes first, then the achievement name.
        bool isSuccessful = dt.ReadBool();
        string itemName = dt.ReadString();
        CSAchievementMgr.f_instance.UpdateAchievement(isSuccessful, itemName);
    }
    public static void UpdateAchievementValue(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Name, current value and maximum. RetPlayerLevel passes -1 for the maximum.
        string itemName = dt.ReadString();
        int num = dt.ReadInt32();
        int max = dt.ReadInt32();
        CSAchievementMgr.f_instance.UpdateAchievementValue(itemName, num, max);
    }
    #endregion 

    #region 累登类的rpc
    public static void RetCollectInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Flag and logout time come first, then the two collect strings.
        bool isValid = dt.ReadBool();
        string logoutTime = dt.ReadString();
        string collectLoginInfo = dt.ReadString();
        string collectOnceinfo = dt.ReadString();
        CSAddupLoginMgr.f_instance.RetCollectInfo(isValid, logoutTime, collectLoginInfo, collectOnceinfo);
    }
    
    #endregion
    
    #region  改变VIP显示

    public static void AddupLoginRefreshVIP(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        //更改VIP界面
        //显示VIP
        int _VIPLevel = dt.ReadInt32();
        // The next VIP level is refreshed on the recharge manager before player info is rewritten.
        CSRechargeMgr.f_instance.RefreshNextVIPLevel(_VIPLevel);
        // Level and exp are kept as they are, and only the third value changes to the VIP level.
        CSUserData.SetPlayerInfo (CSUserData.f_uLevel, CSUserData.f_uLevelExp, _VIPLevel,false,false);
    }

    public static void ShowCDKeyAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // The count sits between type and name: the order is type, number, then name.
        bool isSuccess = dt.ReadBool();
        string itemType = dt.ReadString();
        int num = dt.ReadInt32();
        string itemName = dt.ReadString();
        // The CD key reply is dropped if its window is not open.
        if(SCR_CDKeyMgr.ms_instance!=null)
        {
            SCR_CDKeyMgr.ms_instance.ShowCDKeyAward(isSuccess, itemType, num, itemName);
        }
    }


    #endregion
    public static void ReturnWoodCDTime(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Six fields: cooldown, wood level, kill count, add count, a flag and fight count.
        int cDTime = dt.ReadInt32();
        int _uWoodLevel = dt.ReadInt32();
        int _uWoodKilledNum = dt.ReadInt32();
        int _uAddNum = dt.ReadInt32();
        bool b = dt.ReadBool();
        int _uFightNum = dt.ReadInt32();
        CSWoodcutting.ms_uWoodLevel = _uWoodLevel;
        CSWoodcutting.ms_uWoodKilledNum = _uWoodKilledNum;
        CSWoodcutting.ms_uFightCount = _uFightNum;
        // The static woodcutting values are updated even when the window is closed. The CD display
        // updates only while the window is open.
        if (SCR_Woodcutting.f_instance != null)
            SCR_Woodcutting.f_instance.SetCDTime(cDTime, _uWoodLevel, _uAddNum,b);

    }

    //准备砍伐完成的回调
    public static void ReturnWoodHero(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The same heroName is stored in both ms_sName and ms_sHeroName, whereas
        // ReturnWoodHeroStone gets the hero name by trimming.
        int addNum = dt.ReadInt32();
        string heroName = dt.ReadString();
        int isPush = dt.ReadInt32();
        int type = dt.ReadInt32();
        bool _isValid=dt.ReadBool();
        CSWoodcutting.ms_uAddNum = addNum;
        CSWoodcutting.ms_uAwardState = type;
        CSWoodcutting.ms_sName = heroName;
        CSWoodcutting.ms_uInt = (isPush);
        CSWoodcutting.ms_sHeroName = heroName;
        if (_isValid)
        {
            // A valid result shows the hero through the battle's woodcutting object. Otherwise the
            // wood battle-over panel gets the added count.
            CSBattleMgr.f_instance.f_enemyTeam.f_woodcutting.WoodcuttingShowHero();
        }
        else
        {
            // On the invalid path, only the added count reaches the battle-over panel.
            SCR_UIPanelMgr.SetWoodBattleOver(CSWoodcutting.ms_uAddNum);
        }
    }

    public static void ReturnWoodHeroStone(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Count, name and a push integer are read in that order.
        int addNum = dt.ReadInt32();
        string name = dt.ReadString();
        int push = dt.ReadInt32();
        CSWoodcutting.ms_uAddNum = addNum;
        // Award state 2 is fixed here for hero stones.
        CSWoodcutting.ms_uAwardState = 2;
        // ms_sName keeps the full name. For example, a 5-character name leaves its first 2
        // characters as the hero name below.
        CSWoodcutting.ms_sName = name;
        CSWoodcutting.ms_uInt = push;
        // The last three characters of the name are dropped to get the hero name, so the name must
        // be at least 3 characters long.
        CSWoodcutting.ms_sHeroName = name.Substring(0, name.Length - 3);
        
        // The hero is shown only after all woodcutting statics are set.
        CSBattleMgr.f_instance.f_enemyTeam.f_woodcutting.WoodcuttingShowHero();
    }


    #region 玩家的挑战次数以及时间累计模块

    public static void ReturnStamina(ushort eConnID, CSDataTypeUnPack dt)
    {        
        // Top, bottom and cooldown time are read in that order.
        int _top = dt.ReadInt32();
        int _bottom = dt.ReadInt32();
        int time = dt.ReadInt32();
        // The PVP stamina cooldown is updated only for a positive time. Zero or a negative time
        // leaves the previous value.
        if(time>0)
        {
            CSPVPMgr.ms_uPVPStaminaCD = time;
        }
        // Note the argument order here: bottom is passed first, then top.
        CSInitIntegral.NotifyStamina(_bottom, _top);
    }

    public static void ReturnMaxsStamina(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The maximum stamina overwrites the static total.
        int _MaxsStamina = dt.ReadInt32();
        CSPVPMgr.ms_uAllStamina = _MaxsStamina;
    }
    #endregion

    #region    人机对战房间的建造
    public static void ReturnEnterOneVSSeven(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Sixteen fields. The ninth, the enemy name, doubles as the error text.
        int _uWinNum = dt.ReadInt32();
        int _uFinish = dt.ReadInt32();
        string _soldierName = dt.ReadString();
        string _soldierNum = dt.ReadString();
        int _uMp = dt.ReadInt32();
        int _uFortHp = dt.ReadInt32();
        int _uWallHp = dt.ReadInt32();
        int _uAwardID = dt.ReadInt32();
        string _PVPEnemyName = dt.ReadString();
        int _uBatteryNum = dt.ReadInt32();
        int _uBatteryPercent = dt.ReadInt32();
        int _uEnemyFortHp = dt.ReadInt32();
        int _uEnemyMp = dt.ReadInt32();
        int _uLastFightNum = dt.ReadInt32();
        string _PVPEnemySoldierName = dt.ReadString();
        string _PVPEnemySoldierNum = dt.ReadString();

        // A non-empty enemy name in this packet carries an error text to show. In that case none
        // of the OneVSSeven state is updated and no fight is requested.
        if (_PVPEnemyName != "")
        {
            I_Unity2Dll.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel(_PVPEnemyName, Vector3.zero);
            SCR_GuideMgr.DestroyBgCollider();
            return;
        }
        CSOneVSSeven.ms_uWinNum = _uWinNum;
        CSOneVSSeven.ms_uFinish = _uFinish;
        // Soldier names and numbers are comma lists, and both are split the same way.
        CSOneVSSeven.ms_sSoldierName = _soldierName.Split(',');
        CSOneVSSeven.ms_sSoldierNum = _soldierNum.Split(',');
        CSOneVSSeven.ms_uMp = _uMp;
        CSOneVSSeven.ms_uFortHp = _uFortHp;
        CSOneVSSeven.ms_uWallHp = _uWallHp;
        // The award id is stored as ms_uAwardType.
        CSOneVSSeven.ms_uAwardType = _uAwardID;
        CSOneVSSeven.ms_uBatteryNum = _uBatteryNum;
        CSOneVSSeven.ms_uBatteryPercent = _uBatteryPercent;
        CSOneVSSeven.ms_uEnemyFortHp = _uEnemyFortHp;
        CSOneVSSeven.ms_uEnemyMp = _uEnemyMp;
        CSOneVSSeven.ms_uLastFightNum = _uLastFightNum;
        // An empty enemy soldier name gives empty arrays. Split on an empty string would instead
        // give one empty element.
        if(_PVPEnemySoldierName !="")
        {
            CSOneVSSeven.ms_sEnemySoldierName = _PVPEnemySoldierName.Split(',');
            CSOneVSSeven.ms_sEnemySoldierNum = _PVPEnemySoldierNum.Split(',');
        }
        else
        {
            CSOneVSSeven.ms_sEnemySoldierName = new string[0];
            CSOneVSSeven.ms_sEnemySoldierNum = new string[0];
        }
        // The win count is capped at 6 to index ms_sEnemyName, so 9 wins picks index 6. The fight
        // request is sent only after all state above is stored.
        CSGac2GasShellCall.OneVSSevenFight(CSOneVSSeven.ms_sEnemyName[_uWinNum > 6? 6: _uWinNum]);
    }

    public static void ReturnOneVSSevenFight(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The guide collider is destroyed before any field is read.
        SCR_GuideMgr.DestroyBgCollider();
        string usedHero = dt.ReadString();
        int enemyLevel = dt.ReadInt32();
        int enemyCount = dt.ReadInt32();
        int enemyFortLevel = dt.ReadInt32();
        int startMp = dt.ReadInt32();
        string enemyName = dt.ReadString();


        // The population limit comes from enemyCount in this packet.
        CSBattlefieldSceneCfg._PVPEnemyPopulationLimit = enemyCount;
        CSPVPMgr.ms_uEnemyFortLevel = enemyFortLevel;
        CSPVPMgr.ms_uStartMp = startMp;
        int configId;
        // This follows the same robot rule as ReturnPVPEnemyHero: an integer is a robot config id,
        // and anything else is a player's "name/..." list.
        if (int.TryParse(usedHero, out configId))
        {
            // The robot text becomes a comma list exactly as in ReturnPVPEnemyHero.
            CSPVPMgr.ms_sEnemyHero = CSPVPRobotSoldierRuleCfg.DictTextData1[configId].Replace("/", ",");
            CSRefreshSoldiersMgr._isRobot = true;
            CSRefreshSoldiersMgr._configId = configId;
            CSRefreshSoldiersMgr._robotLevel = enemyLevel;
            #region  生成敌人英雄的星级和等级
            string[] enemyHero = (CSPVPMgr.ms_sEnemyHero).Split(',');
            string enemyHeros = "";
            if (enemyHero.Length > 0)
            {
                for (int i = 0; i < enemyHero.Length; ++i)
                {
                    int enemyHeroStarLevel = CSRefreshSoldiersMgr.StarLevel(enemyLevel);
                    string enemyHeroStagePicture = CSRefreshSoldiersMgr.StagePicture(enemyLevel);
                    enemyHeros += enemyHero[i] + "/" + enemyLevel + "/" + enemyHeroStarLevel + "/" + enemyHeroStagePicture;
                    if (i != enemyHero.Length - 1)
                        enemyHeros += ",";
                }
            }
            // Robot heroes are stored in both CSOneVSSeven.ms_sEnemyHeros and
            // CSPVPMgr.ms_sEnemyHeroInfos.
            CSOneVSSeven.ms_sEnemyHeros = enemyHeros;
            CSPVPMgr.ms_sEnemyHeroInfos = enemyHeros;
            #endregion
        }
        else
        {
            // For a real player, EnemyHero keeps only the names, while EnemyHeroInfos and
            // ms_sEnemyHeros keep the full entries. For example, "h1/3,h2/4" gives EnemyHero
            // "h1,h2".
            CSRefreshSoldiersMgr._isRobot = false;
            string[] UsedHero = usedHero.Split(',');
            string EnemyHero = "";
            string EnemyHeroInfos = "";
            if (UsedHero.Length > 0)
            {
                for (int i = 0; i < UsedHero.Length; ++i)
                {
                    string[] UsedHeroinfos = UsedHero[i].Split('/');
                    EnemyHero += UsedHeroinfos[0];
                    // EnemyHeroInfos rejoins each entry unchanged, so it ends up equal to
                    // usedHero.
                    EnemyHeroInfos += UsedHero[i];
                    if (i != UsedHero.Length - 1)
                    {
                        EnemyHero += ",";
                        EnemyHeroInfos += ",";
                    }
                }
            }
            CSPVPMgr.ms_sEnemyHero = EnemyHero;
            CSOneVSSeven.ms_sEnemyHeros = usedHero;
            CSRefreshSoldiersMgr._pvpPlayerSoldierInfo = usedHero;
            CSPVPMgr.ms_sEnemyHeroInfos = EnemyHeroInfos;
        }
        // The enemy name is set on the soldier refresher before the panel is created.
        CSRefreshSoldiersMgr.instance.SetEnemyPvpInfo("", enemyName);
        CSOneVSSeven.CreateOneVSSevenPanel();
    }
    public static void ReturnOneVSSevenFightWin(ushort eConnID, CSDataTypeUnPack dt)
    {
        bool isWin = dt.ReadBool();
    }

    public static void ReturnOneVSSevenHeroBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This opens the hero list for the one-vs-seven panel.
        CSOneVSSeven.ReturnOneVSSevenHeroBegin();
    }
    public static void ReturnOneVSSevenHero(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each hero entry is an id and a star value.
        string id = dt.ReadString();
        int star = dt.ReadInt32();
        CSOneVSSeven.ReturnOneVSSevenHero(id, star);
    }
    //战前的选择的
    public static void ReturnOneVSSevenHeroFeatBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This opens the pre-fight feat list.
        CSOneVSSeven.ReturnOneVSSevenHeroFeatBegin();
    }
    public static void ReturnOneVSSevenHeroFeat(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each feat entry is an id and a star value.
        string id = dt.ReadString();
        int star = dt.ReadInt32();
        CSOneVSSeven.ReturnOneVSSevenHeroFeat(id, star);
    }


    public static void ReturnOneVSSevenEnemyBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This opens the enemy list.
        CSOneVSSeven.ReturnOneVSSevenEnemyBegin();
    }
    public static void ReturnOneVSSevenEnemy(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each enemy entry is an id and a star value.
        string id = dt.ReadString();
        int star = dt.ReadInt32();
        CSOneVSSeven.ReturnOneVSSevenEnemy(id, star);
    }
    public static void ReturnOneVSSevenEnemyEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This closes the enemy list.
        CSOneVSSeven.ReturnOneVSSevenEnemyEnd();
    }
    #endregion

    #region    人机对战发奖励的方式
    public static void RetOneVsSevenAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The flag comes first, then the award type string.
        bool isValid = dt.ReadBool();
        string awardType = dt.ReadString();
        CSOneVSSeven.RetOneVsSevenAward(isValid, awardType);
    }
    #endregion
    public static void RetResidueTime(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Residue time string, award id and finish flag, in that order.
        string residueTime = dt.ReadString();
        int _awardID = dt.ReadInt32();
		bool isFinish=dt.ReadBool();
        CSBuildStudyAwardMgr.f_instance.SetBuildStudyInfo(residueTime, _awardID, isFinish);
    }
    public static void ShowGetAwardInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Taken-out flag, type, count, then a content string.
        bool isTakeOut = dt.ReadBool();
        string itemType = dt.ReadString();
        int itemNum = dt.ReadInt32();
        string itemContent = dt.ReadString();
        CSBuildStudyAwardMgr.f_instance.ShowGetAwardInfo(isTakeOut, itemType, itemNum, itemContent);
    }
    #region   回调充值信息
    // 返回积分分区订单号
    public static void ReturnPaymentOrder(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Validity flag, then order number, shop id and money, all read as strings.
        bool isValide = dt.ReadBool();
        string orderNo = dt.ReadString();
        string shopID = dt.ReadString();
        string aboutMoney = dt.ReadString();
        // The order is forwarded to the recharge manager only when it is valid. Otherwise an error
        // is logged.
        if (isValide)
        {
            // The order number and shop id are logged before the order is forwarded.
            Debug.Log("cp订单号创建成功: " + orderNo + ", 商品码：" + shopID);
            CSRechargeMgr.f_instance.ReturnPaymentOrder(orderNo, shopID, aboutMoney);
        }
        else
            Debug.LogError("cp订单号创建失败!");

    }

	//充值SDK回调
	public static void RechargeFinished(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Validity flag and shop code, then diamond and integral amounts.
        bool isValide = dt.ReadBool();
        string shopCode = dt.ReadString();
        int diamondAdd = dt.ReadInt32();
        int integralAdd = dt.ReadInt32();
        CSRechargeMgr.f_instance.RechargeFinished(isValide, shopCode, diamondAdd, integralAdd);
    }
    //返回可以领取物品的信息
    public static void RetRechargeInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Five fields: unlocked gift names, recharge amount, claimable times, first recharge gift
        // state and total single recharge.
        string unLockedGiftNames = dt.ReadString();
        int rechargementAmount = dt.ReadInt32();
        int canTakeAwardTimes = dt.ReadInt32();
        int firstRechargeGiftState = dt.ReadInt32();
        int totalOnceRecharge = dt.ReadInt32();
        CSRechargeMgr.f_instance.RetRechargeInfo(unLockedGiftNames, rechargementAmount, canTakeAwardTimes, firstRechargeGiftState,totalOnceRecharge);
    }
    //收到奖励礼包
    public static void ShowFirstRechargeAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        // This and ShowRechargeAward read the same three fields and call the same method. Only
        // this one closes the wait panel.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        bool isTakeOut = dt.ReadBool();
        string itemType = dt.ReadString();
        string itemName = dt.ReadString();
        CSRechargeMgr.f_instance.ShowRechargeAward(isTakeOut, itemType, itemName);
    }
    //收到奖励礼包
    public static void ShowRechargeAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        bool isTakeOut = dt.ReadBool();
        string itemType = dt.ReadString();
        string itemName = dt.ReadString();
        CSRechargeMgr.f_instance.ShowRechargeAward(isTakeOut, itemType, itemName);
    }

    public static void SaveRecharge(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Validity flag, then the recharge amount.
        bool isValide = dt.ReadBool();
        int rechargeAmount = dt.ReadInt32();
        CSRechargeMgr.f_instance.SaveRecharge(isValide, rechargeAmount);
    }

    public static void SaveTimelimit(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Validity flag, then the gift item name.
        bool isValide = dt.ReadBool();
        string itemName = dt.ReadString();
        CSTimelimitGiftMgr.f_instance.SaveTimelimit(isValide, itemName); 
    }
    #endregion 

    #region   成长基金
    //购买结果
    public static void BuyGrowupFundFinished(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Validity flag, then the shop code.
        bool isValide = dt.ReadBool();
        string shopCode = dt.ReadString();
        CSGrowupFundMgr.f_instance.BuyGrowupFundFinished(isValide, shopCode);
    }

    //领取奖励
    public static void ReceiveGrowupFundFinished(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Validity flag, item string and the level being claimed.
        bool isValide = dt.ReadBool();
        string itemStr = dt.ReadString();
        int level = dt.ReadInt32();
        CSGrowupFundMgr.f_instance.ReceiveGrowupFundFinished(isValide, itemStr, level);
    }

    public static void BuyPrivilege(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The bought state is stored directly as an integer.
        int state = dt.ReadInt32();
        CSGrowupFundMgr.f_instance.f_uIsBought = state;
    }

    public static void RetReceivedInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each message adds one received level to the fund manager.
        int level = dt.ReadInt32();
        CSGrowupFundMgr.f_instance.AddReceivedLevel(level);
    }
    #endregion 

    #region    领取当前可购限时豪礼
    public static void RetCurGiftInfo(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The gift name comes first, then the time left as text.
        string giftName = dt.ReadString();
        string leftTime = dt.ReadString();
        // leftTime is sent as a string and must hold an integer. int.Parse throws otherwise.
        int leftTime_int = int.Parse(leftTime);
        CSTimelimitGiftMgr.f_instance.ChangeCurGiftInfo(giftName, leftTime_int);
    }
    #endregion
    #region   虎牢关
    public static void RetPlayerDefenceLine(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Three strings: defence line, special defence line and other info.
        string defenceStr = dt.ReadString();
        string speicalDefenceStr = dt.ReadString();
        string otherInfoStr = dt.ReadString();
        CSSnatch.RetPlayerDefenceLine(defenceStr, speicalDefenceStr, otherInfoStr);
    }
    public static void RetEnemyDefenceLine(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Eight fields: five strings, then three flags.
        string userID = dt.ReadString();
        string playerInfo = dt.ReadString();
        string defenceStr = dt.ReadString();
        string speicalDefenceStr = dt.ReadString();
        string otherInfoStr = dt.ReadString();
        bool isValide = dt.ReadBool();
        bool _uAwardState = dt.ReadBool();
        bool isDataValide = dt.ReadBool();
        CSSnatch.RetEnemyDefenceLine(userID, playerInfo, defenceStr, speicalDefenceStr, otherInfoStr, isValide, _uAwardState,isDataValide);
    }
    public static void ReturnCheckSnatchEnemyBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // x is read first so the panel decision can be made before the batch opens.
        int x = dt.ReadInt32();
        // Only x equal to 0 closes the wait panel at the start of the batch.
        if (x == 0)
        {
            CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel();
        }
        CSSnatch.ReturnCheckSnatchEnemyBegin();

    }
    public static void ReturnCheckSnatchEnemy(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Ten fields per enemy entry, read in the order they are passed to ReturnCheckSnatchEnemy.
        string userID = dt.ReadString();
        string userName = dt.ReadString();
        string userInfo = dt.ReadString();
        int gotScore = dt.ReadInt32();
        int mp = dt.ReadInt32();
        int _uTime = dt.ReadInt32();
        int _uRenameCount = dt.ReadInt32();
        int count = dt.ReadInt32();
        string content = dt.ReadString();
        string dayContent = dt.ReadString();

        CSSnatch.ReturnCheckSnatchEnemy(userID, userName, userInfo, gotScore, mp, _uTime, _uRenameCount,count,content,dayContent);
    }
    

    public static void ReturnSnatchUsedHeroBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This opens the used-hero list.
        CSSnatch.ReturnSnatchUsedHeroBegin();
    }
    public static void ReturnSnatchUsedHero(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each entry is one used-hero string.
        string usedHero = dt.ReadString();
        CSSnatch.ReturnSnatchUsedHero(usedHero);
    }
    public static void ReturnCheckSnatchEnemyEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        SCR_GuideMgr.DestroyBgCollider();
        string useless = dt.ReadString();
        // This End passes its string on to the snatch manager instead of discarding it.
        CSSnatch.ReturnCheckSnatchEnemyEnd(useless);
    }


    public static void ReturnGetSlaveBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The pay type opens the slave list.
        int payType = dt.ReadInt32();
        CSSnatch.ReturnGetSlaveBegin(payType);
    }
    public static void ReturnGetSlave(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Note the order: name, score and mp, then info, time and id as strings.
        string userName = dt.ReadString();
        int gotScore = dt.ReadInt32();
        int mp = dt.ReadInt32();
        string userInfo = dt.ReadString();
        string time = dt.ReadString();
        string id = dt.ReadString();
        CSSnatch.ReturnGetSlave(userName, gotScore, mp, userInfo, time, id);
    }
    public static void ReturnGetSlaveEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. This closes the slave list.
        CSSnatch.ReturnGetSlaveEnd();
    }

    public static void ReturnSnatchFight(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The guide collider and the wait panel are both cleared before reading.
        SCR_GuideMgr.DestroyBgCollider();
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        string slaveName = dt.ReadString();
        int getScore = dt.ReadInt32();
        int mpGot = dt.ReadInt32();
        int mpLeft = dt.ReadInt32();
        int _uMask = dt.ReadInt32();
        string _uEnemyName = dt.ReadString();
        string tag = dt.ReadString();
        CSSnatch.ReturnSnatchFight(slaveName, getScore, mpGot, mpLeft, _uMask, _uEnemyName, tag);
    }
    #region    获取门客的详细日志 及 武将的详细日志
    public static void RetSnatchLogBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The button index and a show-background flag open the log batch on the log window.
        int uWhichButton = dt.ReadInt32();
        bool needShowBg = dt.ReadBool();
        SCR_SnatchLog.f_instance.RetSnatchLogBegin(uWhichButton, needShowBg);
    }



    public static void RetSnatchLog(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Fifteen fields per log entry. The eighth is an integer turned into a bool by the nonzero
        // rule below.
        int _uWhichButton = dt.ReadInt32();
        string _uFightTime = dt.ReadString();
        string _uSlaveName = dt.ReadString();
        string _uUserName = dt.ReadString();
        string _uUserID = dt.ReadString();
        int _uScore = dt.ReadInt32();
        int _uM = dt.ReadInt32();
        // A nonzero value means true.
        bool _uExchangeStone = (dt.ReadInt32()==0?false:true);
        int _uPush = dt.ReadInt32();
        int isRead = dt.ReadInt32();
        int isPractice=dt.ReadInt32();  //是否有练习次数
        string _mask = dt.ReadString();
        string icon = dt.ReadString();
        bool isFightedSuccessful = dt.ReadBool();     //是否成功击破
        bool isValidPush = dt.ReadBool();     //是否真的有录像
        SCR_SnatchLog.f_instance.RetSnatchLog(_uWhichButton, _uFightTime, _uSlaveName, _uUserName, _uUserID, _uScore, _uM, _uExchangeStone, _uPush, isRead, isPractice, _mask, icon,isFightedSuccessful,isValidPush);
    }

    public static void RetSnatchLogEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
		// The validity flag decides whether the wait panel is closed here.
		bool isValide = dt.ReadBool ();
		// The panel is closed here only on failure.
		if (!isValide) {
			CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
		}
        SCR_SnatchLog.f_instance.RetSnatchLogEnd(isValide);
    }
    #endregion

    #region    获取录像的方式
    public static void RetFightDetailedBegin(ushort eConnID, CSDataTypeUnPack dt)
    {
        int _LogType = dt.ReadInt32();
        // A log type of 0 closes the wait panel at Begin. Other types leave it open until
        // RetFightDetailedEnd.
        if (_LogType == 0)
        {
            CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel();
        }
        // The remaining seven fields are read after the panel decision, which depends only on the
        // log type.
        string _LogID = dt.ReadString();
        string _AccountID = dt.ReadString();
        int _EnemyMask = dt.ReadInt32();
        string _EnemyName = dt.ReadString();
        string _EnemyLevel = dt.ReadString();
        int _EnemyStarHero = dt.ReadInt32();
        bool _SucceedAttack = dt.ReadBool();
        CSSnatch.RetFightDetailedBegin(_LogType, _LogID, _AccountID, _EnemyMask, _EnemyName, _EnemyLevel, _EnemyStarHero,_SucceedAttack);
    }
    public static void  RetFightDetailed(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Button index, two battle info strings, then an integer success value.
        int _uWhichButton = dt.ReadInt32();
        string _BattleInfo = dt.ReadString();
        string _BattleInfo1 = dt.ReadString();
        // A nonzero value means true.
        bool isFightedSuccessful = (dt.ReadInt32()==0?false:true)  ;    //是否成功击破
        SCR_SnatchDetailedLog.f_instance.RetFightDetailed(_uWhichButton,_BattleInfo,_BattleInfo1,isFightedSuccessful);
    }
    public static void RetFightDetailedEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        // End closes the panel for every log type, including those that did not close it at Begin.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel();
        SCR_SnatchDetailedLog.f_instance.RetFightDetailedEnd();
    }
    #endregion

    public static void ReturnSnatchFightEnd(ushort eConnID, CSDataTypeUnPack dt)
    {
        SCR_GuideMgr.DestroyBgCollider();
        // Six fields: success flag, slave name, score, mask string, data validity flag and fight
        // id.
        bool _uSucceed = dt.ReadBool();
        string slaveName = dt.ReadString();
        int gotScore = dt.ReadInt32();
        string mask = dt.ReadString();
        bool isDataValide = dt.ReadBool();
        string _uFightID = dt.ReadString();
        CSSnatch.ReturnSnatchFightEnd(_uSucceed,slaveName,gotScore,mask,isDataValide,_uFightID);
    }
    
    
    public static void RetSnatchMessage(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Flag, a type integer and a data validity flag.
        bool isValid = dt.ReadBool();
        int types = dt.ReadInt32();
        bool isDataValide = dt.ReadBool();
        CSSnatch.RetSnatchMessage(isValid,types,isDataValide);
    }
    public static void ReturnSaveSnatchRename(ushort eConnID, CSDataTypeUnPack dt)
    {
        SCR_GuideMgr.DestroyBgCollider();
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // isValid is read only to consume the field.
        bool isValid = dt.ReadBool();
        // The slave list is requested again whether or not the rename succeeded.
        CSGac2GasShellCall.GetSlave();
    }

    public static void RetInfromNewSlave(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The user name goes to the snatch success notice.
        string userName = dt.ReadString();
        CSSnatch.ShowSnatchSucInform(userName);
    }

    public static void RetRevengeSucInform(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The user name goes to the revenge success notice.
        string userName = dt.ReadString();
        CSSnatch.ShowRevengeSucInform(userName);
    }
    public static void RetCanEnterSnatch(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel();
        // The flag is read before the window check, so it is consumed even when the window is
        // closed.
        bool isValid = dt.ReadBool();
        // The reply is dropped if the snatch fight window is not open.
        if(SCR_SnatchFight.f_instance!=null)
            SCR_SnatchFight.f_instance.RetCanEnterSnatch(isValid);
    }

    #region   购买打捞
    public static void RetBuySlavePos(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // Flag, item name and count.
        bool isTakeOut=dt.ReadBool();
        string posonName=dt.ReadString();
        int num=dt.ReadInt32();
        CSSnatch.RetBuySlavePos(isTakeOut,posonName,num);
    }
    #endregion
    #region   奖励回复
    public static void RetReceiveRobotAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // valid and state are read first, but state is passed after userName.
        bool valid = dt.ReadBool();
        int state = dt.ReadInt32();
        string userName = dt.ReadString();
        string content = dt.ReadString();
        CSSnatch.RetReceiveRobotAward(valid, userName,state, content);
    }
    #endregion

    #region    保存打捞防守信息
    public static void RetSaveSnatchDefence(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The flag comes first, then the info text.
        bool valid = dt.ReadBool();
        string info = dt.ReadString();
        // The info text is shown only on failure.
        if (!valid)
        {
            CSShowWaveLabel.ShowWaveLabel(info, Vector3.zero);
        }
    }

    #endregion
    #endregion


    //返回装备奇门八卦的信息
    public static void ReturnHeroFetterSetDataContent(ushort eConnID, CSDataTypeUnPack dt)
    {
        // A location id, then its data string.
        int _locationId = dt.ReadInt32();
        string _locationData = dt.ReadString();

        CSHeroFetterProperty.ReceiveSoliderLocationData(_locationId, _locationData);
    }
    //清除奇门八卦的信息
    public static void ReturnClearHeroFetterSetData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. The stored location data is cleared.
        CSHeroFetterProperty.ClearAllLocationData();
        
    }
    //清除推荐阵法的信息
    public static void ReturnClearAutoFightSetData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. The current auto-fight setup is cleared.
        CSAutoFightData.ClearCurAutoFightSetData();

    }
    //装备推荐阵法
    public static void ReturnRealAutoFightSetData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // A single validity flag is forwarded.
        bool _isValid = dt.ReadBool();
        CSAutoFightData.ReceiveAutoFightSetData(_isValid);
    }

    #region     刷新上场英雄数据
    public static void ReturnClearRefreshSoliderData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. The refresh hero names are cleared before new entries arrive.
        CSRefreshSoldiersMgr.instance.ClearRefreshHeroName();

    }
    //刷新数据
    public static void ReturnRefreshSoliderDataContent(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Each message adds one hero name.
        string _heroName = dt.ReadString();


        CSRefreshSoldiersMgr.instance.GetRefreshHeroNameData(_heroName);
    }
    #endregion

    #region     玩家自由队形的相关rpc
    public static void ReturnClearPlayerTeamData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. The player team data is cleared.
        CSPlayerTeam.ClearPlayerTeamData();
    }

    public static void ReturnSavePlayerTeamData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Three strings passed in order. ReturnPlayerTeamDataContent reads the same shape but
        // calls GetPlayerTeamData.
        string str1 = dt.ReadString();
        string str2 = dt.ReadString();
        string str3 = dt.ReadString();
        CSPlayerTeam.ReturnSavePlayerTeamData(str1, str2, str3);
    }
    public static void ReturnPlayerTeamDataContent(ushort eConnID, CSDataTypeUnPack dt)
    {
        string str1 = dt.ReadString();
        string str2 = dt.ReadString();
        string str3 = dt.ReadString();
        CSPlayerTeam.GetPlayerTeamData(str1, str2, str3);
    }
    #endregion
    #region     购买物品后标记
    public static void DoBuyItemFinished(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel();
        // Validity flag, key, final item name and item count.
        bool isValid = dt.ReadBool();
        string Key = dt.ReadString();
        string _finalItemName = dt.ReadString();
        int _rpcItemNum = dt.ReadInt32();
        CSShopMgr.f_instance.DoBuyItemFinished(isValid, Key, _finalItemName, _rpcItemNum);
    }
    #endregion
    public static void ReturnNewSkillDetailData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Hero name, old skill, new skill and the needed count.
        string _heroName = dt.ReadString();
        string _oldSkillName = dt.ReadString(); 
        string _newSkillName = dt.ReadString(); 
        int _needSkillCount = dt.ReadInt32();
        CSHeroSkillData.GetHeroSkillDetailData(_heroName, _oldSkillName, _newSkillName, _needSkillCount);
    }

    public static void ReturnHeroSkillResearchCount(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Validity flag, skill name and research count.
        bool isValid = dt.ReadBool();
        string _skillName = dt.ReadString();
        int _researchCount = dt.ReadInt32();
        CSHeroSkillData.SetRefreshSkillResearchCount(isValid, _skillName, _researchCount);
    }

    public static void ReturnClearHeroSkillResearchCountData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // No fields are read. The research counts are cleared.
        CSHeroSkillData.ClearSkillResearchCount();

    }

    public static void ReturnRefreshHeroSkillResearchCount(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The remaining value is forwarded as is.
        int _restValue = dt.ReadInt32();
        CSHeroSkillData.ReturnRefreshHeroSkillResearchCount(_restValue);
    }
    #region     玩家矿场战斗
    public static void RetChallengeData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Six integers, forwarded in the order they were read.
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        int dayCount = dt.ReadInt32();
        int dayCopyCount = dt.ReadInt32();
        int minSceneLevel = dt.ReadInt32();
        int minResultLevel = dt.ReadInt32();
        int ifComplete = dt.ReadInt32();
        int awardNum = dt.ReadInt32();
        CSDayChallenge.RetChallengeData(dayCount, dayCopyCount, minSceneLevel, minResultLevel, ifComplete, awardNum);
    }

    public static void RetChallengeAward(ushort eConnID, CSDataTypeUnPack dt)
    {
        CSConnMgrHandler.f_Inst.CloseWaitForStableConnPanel ();
        // State flag, count and award content string.
        bool state = dt.ReadBool();
        int count = dt.ReadInt32();
        string awardContent = dt.ReadString();
        CSDayChallenge.RetChallengeAward(state, count, awardContent);
    }

    public static void RetCompleteChallenge(ushort eConnID, CSDataTypeUnPack dt)
    {
        // A single state integer is forwarded.
        int state = dt.ReadInt32();
        CSDayChallenge.RetCompleteChallenge(state);
    }

    //活动-矿场战斗完成次数
    public static void LoginRetChallengeData(ushort eConnID, CSDataTypeUnPack dt)
    {
        // The login version carries four of the six RetChallengeData fields, leaving out the two
        // level values.
        int dayCount = dt.ReadInt32();
        int dayCopyCount = dt.ReadInt32();
        int ifComplete = dt.ReadInt32();
        int awardNum = dt.ReadInt32();
        CSDayChallenge.LoginRetChallengeData(dayCount, dayCopyCount, ifComplete, awardNum);
    }
    #endregion

    public static void TestRpcToGac(ushort eConnID, CSDataTypeUnPack dt)
    {
        // These test handlers read no fields and only log a fixed line.
        Debug.Log("from lua TestRpcToGac");
    }

    public static void TestRpcToGac2(ushort eConnID, CSDataTypeUnPack dt)
    {
        Debug.Log("from lua TestRpcToGac2");
    }

    public static void TestRpcToGac3(ushort eConnID, CSDataTypeUnPack dt)
    {
        Debug.Log("from lua TestRpcToGac3");
    }
    //lua 测试rpc不传参数的情况
    public static void TestRpcToGac4(ushort eConnID, CSDataTypeUnPack dt)
    {
        // Logs a fixed line for a message sent with no parameters.
        Debug.Log("测试不传参rpc消息的接收");
    }
}
}
