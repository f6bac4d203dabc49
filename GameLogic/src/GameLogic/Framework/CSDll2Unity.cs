/*
 * Forwards calls from the game logic to the Unity-side presentation layer. Init stores one
 * I_Dll2Unity implementation in a static field, and every other method passes its arguments
 * unchanged to the same-named method on that object; the one exception is ShowplayerTeamOrder,
 * which maps to ShowPlayerTeamOrder. The class keeps no other state and does no validation,
 * conversion or ordering, so all visible behaviour lives in the registered implementation. Init
 * has to run before any forwarding call, because the field starts null and calling through it
 * throws NullReferenceException.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;

namespace GameLogic.Framework
{
    public class CSDll2Unity
    {
        /// <summary>
        /// Single receiver for every forwarding call. Because it is static, one implementation
        /// serves all callers. It stays null until Init runs, and nothing here synchronises reads
        /// against a concurrent Init.
        /// </summary>
        private static I_Dll2Unity ms_Dll2Unity;

        #region CSDll2Unity Method
        /// <summary>
        /// Registers the receiver. A later call replaces it, so subsequent forwards go to the new
        /// object. Null is not rejected here; passing it makes every later forwarding call throw
        /// NullReferenceException.
        /// </summary>
        public static void Init(I_Dll2Unity dll2Unity)
        {
            ms_Dll2Unity = dll2Unity;
        }

        /// <summary>
        /// bIsGuide defaults to false. Every optional value in this class is a compile-time
        /// constant copied into each call site, so changing a default here only reaches callers
        /// once they are recompiled.
        /// </summary>
        public static void SetRecoverMP(int uEntityId, int uRecoverMP, bool bIsPlayer, int uPreSecondRecover, bool bIsGuide = false)
        {
            ms_Dll2Unity.SetRecoverMP(uEntityId, uRecoverMP, bIsPlayer, uPreSecondRecover, bIsGuide);
        }

        /// <summary>
        /// HP travels as float, while the neighbouring MP calls use int. No clamping is done and
        /// nothing checks that fCurHP stays within fMaxHP: a call with 250f and 1000f arrives at
        /// the receiver as exactly 250f and 1000f.
        /// </summary>
        public static void SetPlayerFortHP(float fCurHP, float fMaxHP)
        {
            ms_Dll2Unity.SetPlayerFortHP(fCurHP, fMaxHP);
        }

        /// <summary>
        /// The three MP figures are independent arguments; nothing here derives uUpgradeConMP from
        /// the other two or checks it against them.
        /// </summary>
        public static void SetPlayerFortMP(int uCurMP, int uMaxMP, int uUpgradeConMP)
        {
            ms_Dll2Unity.SetPlayerFortMP(uCurMP, uMaxMP, uUpgradeConMP);
        }

        public static void SetEnemyFortHP(float fCurHP, float fMaxHP)
        {
            ms_Dll2Unity.SetEnemyFortHP(fCurHP, fMaxHP);
        }

        public static void SetCurMaigcValue(bool bPlayer, int uCurMP, int uMaxMP)
        {
            ms_Dll2Unity.SetCurMaigcValue(bPlayer, uCurMP, uMaxMP);
        }

        /// <summary>
        /// The current count, the bIsMaxGatherNum flag and uMaxPopulation are sent side by side.
        /// The wrapper does not compare them, so a flag that disagrees with the numbers is
        /// forwarded as given.
        /// </summary>
        public static void SetPopulation(bool bIsPlayer, int uPopulation, bool bIsMaxGatherNum, int uMaxPopulation)
        {
            ms_Dll2Unity.SetPopulation(bIsPlayer, uPopulation, bIsMaxGatherNum, uMaxPopulation);
        }

        public static void SetObjCount(int uCount)
        {
            ms_Dll2Unity.SetObjCount(uCount);
        }

        public static void RefreshFortLevel(int uCurLevel, int uMaxLevel)
        {
            ms_Dll2Unity.RefreshFortLevel(uCurLevel, uMaxLevel);
        }

        public static void SetUpConsumeValue(int uConsumeMP)
        {
            ms_Dll2Unity.SetUpConsumeValue(uConsumeMP);
        }

        /// <summary>
        /// OnPreLoadLevel, OnBattleStart, BattleOver and OnDie carry little or no data. Any order
        /// the receiver relies on between them depends entirely on when callers invoke them,
        /// because this class records nothing.
        /// </summary>
        public static void OnPreLoadLevel()
        {
            ms_Dll2Unity.OnPreLoadLevel();
        }

        public static void OnBattleStart()
        {
            ms_Dll2Unity.OnBattleStart();
        }

        /// <summary>
        /// The five trailing optional parameters are resolved here. A call that gives only the
        /// first five arguments forwards false, false, the empty string, 1.0f and the empty string.
        /// titlePos is a Vector3 struct, so the receiver gets a copy, and later changes to the
        /// caller's vector do not reach it.
        /// </summary>
        public static void CreateHpBar(int uEntityId, Vector3 titlePos, bool bIsPlayerFort, bool bIsBerserkBuff, string sHeroName,
            bool bIsPlayer = false, bool bIsSoldier = false, string sType = "",
                                       float fSpriteWide = 1.0f,string sBuildingType = "")
        {
            ms_Dll2Unity.CreateHpBar(uEntityId, titlePos, bIsPlayerFort, bIsBerserkBuff, sHeroName, bIsPlayer, bIsSoldier, sType, fSpriteWide, sBuildingType);
        }

        /// <summary>
        /// The same uEntityId parameter appears in CreateHpBar, SetHpValue, UpdateSliderPos and
        /// DestroyHpBar. No record is kept of which ids currently have a bar, so a call for an id
        /// that was never created, or was already destroyed, is forwarded like any other.
        /// </summary>
        public static void SufferShowHpBar(int uEntityId)
        {
            ms_Dll2Unity.SufferShowHpBar(uEntityId);
        }

        /// <summary>
        /// bIsMonsterLevel defaults to true. This creation call pairs with SetMonsterHpValue, which
        /// sends HP for the current level plus the level number rather than a single overall HP.
        /// </summary>
        public static void CreateMonsterHpBar(int uEntityId, Vector3 Pos, int uHPlevel, bool bIsMonsterLevel = true)
        {
            ms_Dll2Unity.CreateMonsterHpBar(uEntityId, Pos, uHPlevel, bIsMonsterLevel);
        }

        /// <summary>
        /// bIsEnemyFort and bFirst both default to false. Callers updating an enemy fort or sending
        /// a first value must pass them explicitly.
        /// </summary>
        public static void SetHpValue(int uEntityId, float fCurHP, float fMaxHP, bool bIsPlayerFort, bool bIsEnemyFort = false, bool bFirst = false)
        {
            ms_Dll2Unity.SetHpValue(uEntityId, fCurHP, fMaxHP, bIsPlayerFort, bIsEnemyFort, bFirst);
        }

        public static void SetMonsterHpValue(int uEntityId, float fCurLevelHP, float fCurLevelMaxHP, int uCurLevel)
        {
            ms_Dll2Unity.SetMonsterHpValue(uEntityId, fCurLevelHP, fCurLevelMaxHP, uCurLevel);
        }

        public static void BattleOver(bool bIsWin)
        {
            ms_Dll2Unity.BattleOver(bIsWin);
        }

        public static void DestroyHpBar(int uEntityId)
        {
            ms_Dll2Unity.DestroyHpBar(uEntityId);
        }

        /// <summary>
        /// Countdown icons are addressed by entity id through CreateCountDownIcon,
        /// UpdateCountDownIconPos and this call. As with HP bars, no id bookkeeping happens on this
        /// side.
        /// </summary>
        public static void DestroyCountdownIcon(int uEntityId)
        {
            ms_Dll2Unity.DestroyCountdownIcon(uEntityId);
        }

        public static void OnDie()
        {
            ms_Dll2Unity.OnDie();
        }

        public static void SetCollectCount(int uEntityId, int ucollectCount)
        {
            ms_Dll2Unity.SetCollectCount(uEntityId, ucollectCount);
        }

        public static void SetMapDesc(string sDesc, int uCurLevel, int uAllLevel)
        {
            ms_Dll2Unity.SetMapDesc(sDesc, uCurLevel, uAllLevel);
        }

        /// <summary>
        /// pos is copied on the way through because Vector3 is a struct, so per-frame position
        /// updates each send a fresh value.
        /// </summary>
        public static void UpdateSliderPos(int uEntityId, Vector3 pos)
        {
            ms_Dll2Unity.UpdateSliderPos(uEntityId, pos);
        }

        public static void UpdateCountDownIconPos(int uEntityId, Vector3 pos)
        {
            ms_Dll2Unity.UpdateCountDownIconPos(uEntityId, pos);
        }

        public static void CreateCountDownIcon(int uEntityId, Vector3 pos)
        {
            ms_Dll2Unity.CreateCountDownIcon(uEntityId, pos);
        }

        public static void ShowAutoFightBtn()
        {
            ms_Dll2Unity.ShowAutoFightBtn();
        }

        public static void EnemyAutoRefreshSoliders()
        {
            ms_Dll2Unity.EnemyAutoRefreshSoliders();
        }

        /// <summary>
        /// The player and enemy progress calls have identical signatures but stay separate methods.
        /// Swapping them compiles silently, so callers must choose by side, not by argument shape.
        /// </summary>
        public static void AutoCheckPlayerProgress(float fRate, int uIndex, bool bCanAddSoldier)
        {
            ms_Dll2Unity.AutoCheckPlayerProgress(fRate, uIndex, bCanAddSoldier);
        }

        public static void AutoCheckEnemyProgress(float fRate, int uIndex, bool bCanAddSoldier)
        {
            ms_Dll2Unity.AutoCheckEnemyProgress(fRate, uIndex, bCanAddSoldier);
        }

        /// <summary>
        /// The player arms button is identified by soldier name, while ClickEnemyArmsBtn uses an
        /// index. Both still take bIsPlayer, and that flag is forwarded without being checked
        /// against which method was called.
        /// </summary>
        public static void ClickPlayerArmsBtn(bool bIsPlayer, string sSoliderName)
        {
            ms_Dll2Unity.ClickPlayerArmsBtn(bIsPlayer, sSoliderName);
        }

        public static void ClickEnemyArmsBtn(bool bIsPlayer, int index)
        {
            ms_Dll2Unity.ClickEnemyArmsBtn(bIsPlayer, index);
        }

        /// <summary>
        /// Fourteen positional arguments, including six adjacent bools, are passed straight
        /// through. A swapped pair of flags or strings compiles and is forwarded unnoticed, so
        /// named arguments at call sites are the only guard.
        /// </summary>
        public static void SetCommunication(string sTalkIndex, string sPeopleImgStyle, string sPeopleImg, string sDialogStyle, string sTalkDes,
                string sPeopleName,float fShowTime, int uPicPos, bool bShowSkipBtn, bool bShowCard, bool bBirthSerial, bool bDieSerial, bool bShowWireFrame, bool bPlayDieAni)
        {

            ms_Dll2Unity.SetCommunication(sTalkIndex, sPeopleImgStyle, sPeopleImg, sDialogStyle, sTalkDes, sPeopleName, fShowTime, uPicPos, bShowSkipBtn,
                                          bShowCard, bBirthSerial, bDieSerial, bShowWireFrame, bPlayDieAni);
        }

        public static void DoMagicZoom()
        {
            ms_Dll2Unity.DoMagicZoom();
        }

        public static void TipAdd()
        {
            ms_Dll2Unity.TipAdd();
        }

        public static void ShowTaskGoal()
        {
            ms_Dll2Unity.ShowTaskGoal();
        }

        public static void ReturnFinishLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount)
        {
            ms_Dll2Unity.ReturnFinishLevel(sFinishCustomsPass, uCurChapter, uLevelCount);
        }

        public static void ReturnFinishAntiLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount)
        {
            ms_Dll2Unity.ReturnFinishAntiLevel(sFinishCustomsPass, uCurChapter, uLevelCount);
        }

        public static void SetConnectingPanel(bool bIsClose, string sMessage)
        {
            ms_Dll2Unity.SetConnectingPanel(bIsClose, sMessage);
        }

        /// <summary>
        /// Parameterless, void-returning callback type. Because it is nested here, callers name it
        /// CSDll2Unity.SetMessageBoxCallback.
        /// </summary>
        public delegate void SetMessageBoxCallback();

        /// <summary>
        /// Callback defaults to null and is forwarded as null. Whether and when it is invoked is up
        /// to the receiver, since this method only hands the reference along.
        /// </summary>
        public static void SetMessageBox(string sMessage, SetMessageBoxCallback Callback = null)
        {
            ms_Dll2Unity.SetMessageBox(sMessage, Callback);
        }

        public static void ShowForceLoginPanel()
        {
            ms_Dll2Unity.ShowForceLoginPanel();
        }

        /// <summary>
        /// go is passed by reference. The wrapper does not check whether the GameObject is still
        /// alive before forwarding it.
        /// </summary>
        public static void SetHeroListUnSummonItemMsg(GameObject go, string sHeroName, string sHeroDisName, string sImgId, int uStone, int uNeedStone)
        {
            ms_Dll2Unity.SetHeroListUnSummonItemMsg(go, sHeroName, sHeroDisName, sImgId, uStone, uNeedStone);
        }

        /// <summary>
        /// dicEguipItemName is forwarded as the same Dictionary instance, not a copy. If the
        /// receiver keeps it, changes the caller makes afterwards are visible there.
        /// </summary>
        public static void SetHeroListSummonItemMsg(GameObject go, string sHeroName, string sHeroDisName, string sImgId, int uStarLevel, int uLevel, 
            string sStageImgId, Dictionary<int, string> dicEguipItemName, string sHeroQuality)
        {
            ms_Dll2Unity.SetHeroListSummonItemMsg(go, sHeroName, sHeroDisName, sImgId, uStarLevel, uLevel, sStageImgId, dicEguipItemName, sHeroQuality);
        }

        /// <summary>
        /// BeginAddShowHeroList, AddShowHeroList and EndAddShowHeroList are three separate
        /// forwards. This class does not enforce their order or check that index matches between
        /// Begin and End; any required sequence must be kept by callers.
        /// </summary>
        public static void BeginAddShowHeroList(GameObject go, int index, bool bIsGuide)
        {
            ms_Dll2Unity.BeginAddShowHeroList(go, index,bIsGuide);
        }

        public static void AddShowHeroList(GameObject go)
        {
            ms_Dll2Unity.AddShowHeroList(go);
        }

        public static void EndAddShowHeroList(GameObject go, int index)
        {
            ms_Dll2Unity.EndAddShowHeroList(go, index);
        }

        /// <summary>
        /// The bag item call carries a uIndex, while the rune item call below does not; otherwise
        /// the item fields match.
        /// </summary>
        public static void SetBagListItemMsg(GameObject go, int uIndex, string sItemName, int uItemNum, int uItemType)
        {
            ms_Dll2Unity.SetBagListItemMsg(go, uIndex, sItemName, uItemNum, uItemType);            
        }

        public static void SetRuneListItemMsg(GameObject go,string sItemName, int uItemNum, int uItemType)
        {
            ms_Dll2Unity.SetRuneListItemMsg(go, sItemName, uItemNum, uItemType);
        }

        public static void ResetPinchCamera()
        {
            ms_Dll2Unity.ResetPinchCamera();
        }

        public static void SetWinner(int uWinnerIndex, bool bIsHeroStone)
        {
            ms_Dll2Unity.SetWinner(uWinnerIndex, bIsHeroStone);
        }

        /// <summary>
        /// The three dictionaries keyed by int and sunmmonHeroList are forwarded as references. The
        /// wrapper does not check that the dictionaries share the same keys.
        /// </summary>
        public static void SetHeroMainData(string sHeroRealName, Dictionary<int, string> dicEguipImgId, Dictionary<int, string> dicEquipLabel,
            Dictionary<int, string> dicEquipStage, int uStoneNum, int uMaxStoneNum, List<string> sunmmonHeroList)
        {
            ms_Dll2Unity.SetHeroMainData(sHeroRealName, dicEguipImgId, dicEquipLabel, dicEquipStage, uStoneNum, uMaxStoneNum, sunmmonHeroList);
        }

        public static void SetHeroMainRuneData(Dictionary<int, int> dictRuneState, string sHeroRealName)
        {
            ms_Dll2Unity.SetHeroMainRuneData(dictRuneState, sHeroRealName);
        }

        /// <summary>
        /// Six parallel arrays are forwarded untouched, with no check that their lengths agree. For
        /// example, three skill names with two states reach the receiver exactly like that.
        /// </summary>
        public static void SetHeroSkillData(string sHeroName, string[] arrSkillName, string[] arrSkillIdentifierName, string[] arrSkillQualityName, string[] arrSkillImg,
           string[] arrSkillDescription, bool[] arrSkillState)
        {
            ms_Dll2Unity.SetHeroSkillData(sHeroName, arrSkillName, arrSkillIdentifierName, arrSkillQualityName, arrSkillImg, arrSkillDescription, arrSkillState);
        }

        public static void SetWinHeroBg(string sHeroName, string sHeroCard, GameObject winHeroBg)
        {
            ms_Dll2Unity.SetWinHeroBg(sHeroName, sHeroCard, winHeroBg);
        }

        public static void RetRuneWndInfo(GameObject obj, int uState, string sItemRealName, string sName, string[] arrDes, int uRuneCount, string sRuneDes)
        {
            ms_Dll2Unity.RetRuneWndInfo(obj, uState, sItemRealName, sName, arrDes, uRuneCount, sRuneDes);
        }

        /// <summary>
        /// The chip info calls form a Begin, per-item, End group, but each is a stateless forward.
        /// Calling RetComplexChipInfo without a preceding Begin is not caught here.
        /// </summary>
        public static void RetComplexChipInfoBegin()
        {
            ms_Dll2Unity.RetComplexChipInfoBegin();
        }

        public static void RetComplexChipInfo(string sItemName, int uNeedCount, int uOwnCount)
        {
            ms_Dll2Unity.RetComplexChipInfo(sItemName, uNeedCount, uOwnCount);
        }

        public static void RetComplexChipInfoEnd()
        {
            ms_Dll2Unity.RetComplexChipInfoEnd();
        }

        /// <summary>
        /// The award item group has a Begin and a per-item call, but this class offers no matching
        /// End method.
        /// </summary>
        public static void RetFbAwardItemBegin()
        {
            ms_Dll2Unity.RetFbAwardItemBegin();
        }

        public static void RetFbAwardItem(string sColorIconId, string sStageImgId, int uItemCount)
        {
            ms_Dll2Unity.RetFbAwardItem(sColorIconId, sStageImgId, uItemCount);
        }

        public static void RetEquipInlayRes(bool bIsSuc)
        {
            ms_Dll2Unity.RetEquipInlayRes(bIsSuc);
        }

        public static void RetEquipComplexRes(bool bIsSuc)
        {
            ms_Dll2Unity.RetEquipComplexRes(bIsSuc);
        }

        public static void RetChapIsUnlocked(GameObject obj, bool bIsUnLocked)
        {
            ms_Dll2Unity.RetChapIsUnlocked(obj, bIsUnLocked);
        }

        /// <summary>
        /// The four lists are parallel by position and forwarded as the same instances, with no
        /// length check between them.
        /// </summary>
        public static void SetEnchactHeroList(List<string> lstHeroName,List<string> lstImgID,List<int> lstStarLevel,List<int> lstLevel)
        {
            ms_Dll2Unity.SetEnchactHeroList(lstHeroName, lstImgID, lstStarLevel, lstLevel);
        }

        /// <summary>
        /// BerserkBuffBegin and BerserkBuffEnd are not paired or counted here, so two Begins in a
        /// row are both forwarded.
        /// </summary>
        public static void BerserkBuffBegin()
        {
            ms_Dll2Unity.BerserkBuffBegin();
        }

        public static void BerserkBuffEnd()
        {
            ms_Dll2Unity.BerserkBuffEnd();
        }

        public static void SetMoraleValue(float m_fMoraleNum)
        {
            ms_Dll2Unity.SetMoraleValue(m_fMoraleNum);
        }

        public static void SetMoraleActive(bool bIsActive)
        {
            ms_Dll2Unity.SetMoraleActive(bIsActive);
        }

        public static void SetEnchantEquip(List<string> lstItenName, List<string> lstImg, List<string> lstQuality,
            List<int> lstEnchantLevel, List<bool> lstHaveEquip)
        {
            ms_Dll2Unity.SetEnchantEquip(lstItenName, lstImg, lstQuality, lstEnchantLevel, lstHaveEquip);
        }

        public static void ShowAdvanceProperty(Dictionary<string, string> dicChangePro)
        {
            ms_Dll2Unity.ShowAdvanceProperty(dicChangePro);
        }

        /// <summary>
        /// Eight parallel lists of mixed element types are passed through unchanged. Experience
        /// here is float, whereas UpDateHeroExp sends experience as int.
        /// </summary>
        public static void ShowAddExpHeroList(List<string> lstHeroName, List<string> lstHeroImg, List<string> lstHeroQuality, 
            List<int> lstHeroLevel, List<int> lstHeroStarLevel, List<float> lstHeroCurExp, List<float> lstHeroMaxExp,List<int> lstHeroStage)
        {
            ms_Dll2Unity.ShowAddExpHeroList(lstHeroName, lstHeroImg, lstHeroQuality, lstHeroLevel, lstHeroStarLevel, lstHeroCurExp, lstHeroMaxExp, lstHeroStage);
        }

        public static void ShowHeroListCurState(List<string> lstHeroName)
        {
            ms_Dll2Unity.ShowHeroListCurState(lstHeroName);
        }

        /// <summary>
        /// The wrapper name differs in case from the interface member it calls. Callers use
        /// ShowplayerTeamOrder, and renaming either side needs the other updated.
        /// </summary>
        public static void ShowplayerTeamOrder(List<int> lstPlayerTeamOrder)
        {
            ms_Dll2Unity.ShowPlayerTeamOrder(lstPlayerTeamOrder);
        }

        public static void CollectGuide()
        {
            ms_Dll2Unity.CollectGuide();
        }

        public static void InitArmsBtnPanel()
        {
            ms_Dll2Unity.InitArmsBtnPanel();
        }

        /// <summary>
        /// Previous level and experience, current level and experience, the added amount and the
        /// maximum are all supplied by the caller. Nothing here derives uHeroAddExp from the
        /// difference or checks that the figures agree.
        /// </summary>
        public static void UpDateHeroExp(string sHeroName, int uHeroPreLevel, int uHeroPreLevelExp, int uHeroCurLevel, 
            int uHeroCurLevelExp,int uHeroAddExp, int uHeroMaxExp,bool bflag)
        {
            ms_Dll2Unity.UpDateHeroExp(sHeroName, uHeroPreLevel, uHeroPreLevelExp, uHeroCurLevel, uHeroCurLevelExp, uHeroAddExp, uHeroMaxExp,bflag);
        }

        public static void SetToolsCameraAlive(bool m_bIsOpenTestMode)
        {
            ms_Dll2Unity.SetToolsCameraAlive(m_bIsOpenTestMode);
        }

        public static void CanUpdateHeroMainData()
        {
            ms_Dll2Unity.CanUpdateHeroMainData();
        }

        public static void UpdateHeroData(string sHeroName)
        {
            ms_Dll2Unity.UpdateHeroData(sHeroName);
        }

        /// <summary>
        /// sContent defaults to the empty string, so a prompt with only a side and a type forwards
        /// that value.
        /// </summary>
        public static void CreateFightPrompt(bool bIsPlayer,string sType,string sContent = "")
        {
            ms_Dll2Unity.CreateFightPrompt(bIsPlayer, sType, sContent);
        }

        public static void DrawCardDisconnection()
        {
            ms_Dll2Unity.DrawCardDisconnection();
        }

        public static void RaceDisconnection()
        {
            ms_Dll2Unity.RaceDisconnection();
        }

        /// <summary>
        /// dictSolider is forwarded as the same instance, with uWaveIndex and fShowTime passed
        /// alongside unchanged.
        /// </summary>
        public static void NextWaveSoldiers(int uWaveIndex, float fShowTime, Dictionary<string, int> dictSolider)
        {
            ms_Dll2Unity.NextWaveSoldiers(uWaveIndex, fShowTime, dictSolider);
        }

        public static void HideNextWaveBtn(int uWaveIndex)
        {
            ms_Dll2Unity.HideNextWaveBtn(uWaveIndex);
        }

        public static void ResetAutoArmsBtns()
        {
            ms_Dll2Unity.ResetAutoArmsBtns();
        }

        public static void ResetAutoArms()
        {
            ms_Dll2Unity.ResetAutoArms();
        }

        /// <summary>
        /// Calling SetBombActive with no argument forwards true. Turning it off needs an explicit
        /// false.
        /// </summary>
        public static void SetBombActive(bool bActive = true)
        {
            ms_Dll2Unity.SetBombActive(bActive);
        }

        public static void SetLightMove(Vector3 vector3, int uCount)
        {
            ms_Dll2Unity.SetLightMove(vector3, uCount);
        }

        public static void CreateProtectGuard(Vector3 vecPos)
        {
            ms_Dll2Unity.CreateProtectGuard(vecPos);
        }

        public static void MainlineLoaded()
        {
            ms_Dll2Unity.MainlineLoaded();
        }

        /// <summary>
        /// fForce defaults to 1.0f. vecBombPos is copied as a struct.
        /// </summary>
        public static void ShakeCamera(Vector3 vecBombPos,float fForce = 1.0f)
        {
            ms_Dll2Unity.ShakeCamera(vecBombPos,fForce);
        }

        /// <summary>
        /// Unless the caller supplies another flag, "Birth" is forwarded as sFlag.
        /// </summary>
        public static void SetCameraOldMaxGear(int uOldMaxGear, string sFlag = "Birth")
        {
            ms_Dll2Unity.SetCameraOldMaxGear(uOldMaxGear, sFlag);
        }

        public static void SetCameraCurGear(int uCurGear)
        {
            ms_Dll2Unity.SetCameraCurGear(uCurGear);
        }

        /// <summary>
        /// ClearAllCD and ClearSoldierCD are distinct forwards. Neither calls the other here.
        /// </summary>
        public static void ClearAllCD()
        {
            ms_Dll2Unity.ClearAllCD();
        }

        public static void ResumeCamera()
        {
            ms_Dll2Unity.ResumeCamera();
        }

        public static void CreateMainLineWireFrame()
        {
            ms_Dll2Unity.CreateMainLineWireFrame();
        }


        public static void CreateSelectLevelWireFrame()
        {
            ms_Dll2Unity.CreateSelectLevelWireFrame();
        }

        public static void CaptainWireFrame()
        {
            ms_Dll2Unity.CaptainWireFrame();
        }

        public static void CreateFirstLevelWireFrame()
        {
            ms_Dll2Unity.CreateFirstLevelWireFrame();
        }

        /// <summary>
        /// m_bIsAuto defaults to true. The three transform values and the speed scale are forwarded
        /// as raw floats without range checks.
        /// </summary>
        public static void CameraAutoMove(float fPositonY,float fPositionZ,float fRotationX,float fSpeedScale,bool m_bIsAuto = true)
        {
            ms_Dll2Unity.CameraAutoMove(fPositonY, fPositionZ, fRotationX, fSpeedScale, m_bIsAuto);
        }

        public static void SelectGuideHero()
        {
            ms_Dll2Unity.SelectGuideHero();
        }

        /// <summary>
        /// Twelve arguments, six of them adjacent bools, go straight through. A reordered flag
        /// still compiles, so named arguments at call sites are the practical guard.
        /// </summary>
        public static void SetShowHero(GameObject goHeroShow,string sHeroRealName,string sType,int uCount,int uStarLevel, bool IsSalvage,
            bool FromHeroList,bool FromBattleScene ,bool bShowParticle, bool ShowTextExplain, bool ShowStar, Vector3 vecPos)
        {
            ms_Dll2Unity.SetShowHero(goHeroShow, sHeroRealName, sType, uCount, uStarLevel, IsSalvage, FromHeroList, FromBattleScene, bShowParticle, ShowTextExplain, ShowStar,vecPos);
        }

        public static void CreateEquipeWireFrame()
        {
            ms_Dll2Unity.CreateEquipeWireFrame();
        }

        public static void SetGuideState()
        {
            ms_Dll2Unity.SetGuideState();
        }

        public static void LoadingSelectLevelScene()
        {
            ms_Dll2Unity.LoadingSelectLevelScene();
        }

        public static void CreateCloseHeroMainWireFrame()
        {
            ms_Dll2Unity.CreateCloseHeroMainWireFrame();
        }

        public static void CreateAdvanceWireFrame()
        {
            ms_Dll2Unity.CreateAdvanceWireFrame();
        }

        /// <summary>
        /// The score appears both as uPVPScore and as the string sScore. The wrapper sends both and
        /// does not keep them consistent, and uWinNum and uLoseNum are forwarded without comparing
        /// them to uPVPCount.
        /// </summary>
        public static void CanEnterPVP(int uPVPGuideNum, int uPVPScore, int uPVPLevel, int uPVPPos, string sLevel, string sName,string sScore, int uPVPCount, int uPVPDiffTime,
            bool bShowAllPos, int uAllPos, int uWinNum, int uLoseNum)
        {
            ms_Dll2Unity.CanEnterPVP(uPVPGuideNum, uPVPScore, uPVPLevel, uPVPPos, sLevel, sName, sScore, uPVPCount, uPVPDiffTime, bShowAllPos, uAllPos, uWinNum, uLoseNum);
        }

        public static void SetPVPEnemyHero(string sPVPEnemyName)
        {
            ms_Dll2Unity.SetPVPEnemyHero(sPVPEnemyName);
        }

        public static void SetPVPCheckPanel(int uEnemyPVPPos, int uWinPos,bool bLevelUp)
        {
            ms_Dll2Unity.SetPVPCheckPanel(uEnemyPVPPos, uWinPos,bLevelUp);
        }

        public static void ShowYokeWnd(GameObject goParent,GameObject goItem,string sTitle,string sDes)
        {
            ms_Dll2Unity.ShowYokeWnd(goParent, goItem, sTitle, sDes);
        }

        public static void ShowWaveLabel(string sDes)
        {
            ms_Dll2Unity.ShowWaveLabel(sDes);
        }

        public static void SetBlackShow(bool bShowBlack)
        {
            ms_Dll2Unity.SetBlackShow(bShowBlack);
        }

        /// <summary>
        /// Both uPVPScoreBefore and uPVPScoreChange are forwarded, but no resulting score is
        /// computed here. With 1200 and 25, the receiver gets exactly those two numbers and derives
        /// anything further itself.
        /// </summary>
        public static void SetPVPEvent(bool bIsWin,int uPVPScoreChange,string sEnemyID, int uPVPLevel, int uPVPPos, int uPVPScoreBefore)
        {
            ms_Dll2Unity.SetPVPEvent(bIsWin, uPVPScoreChange, sEnemyID, uPVPLevel, uPVPPos, uPVPScoreBefore);
        }

        public static void ClearSoldierCD()
        {
            ms_Dll2Unity.ClearSoldierCD();
        }

        /// <summary>
        /// Adding a further presentation call follows the same shape: a member on I_Dll2Unity plus
        /// a static forwarder like this one.
        /// </summary>
        public static void SetHeroSummonItemActive(bool bActive)
        {
            ms_Dll2Unity.SetHeroSummonItemActive(bActive);
        }
        #endregion
    }
}
