/*
 * Declares the calls game logic makes out to the Unity side. These cover fort HP and MP readouts,
 * health bars and countdown icons keyed by an int entity id, battle start and end, hero, bag and
 * rune lists, guide wireframes, the camera and PVP panels. Data travels as plain numbers, strings,
 * parallel lists and dictionaries, and UI rows arrive as GameObjects to fill. A bar or icon
 * created for an id is later updated and destroyed by passing that same id. Calls made through
 * this interface take the optional defaults declared here.
 */
namespace GameLogic.Framework
{
    using UnityEngine;
    using System.Collections.Generic;
    using GameLogic.Fight.Attacker;
    using GameLogic.ConcretEntity.Building.Fort;

    public interface I_Dll2Unity//CSDll2Unity
    {
        /// <summary>
        /// HP is passed as current and maximum floats, while the MP calls below use ints.
        /// </summary>
        void SetPlayerFortHP(float fCurHP, float fMaxHP);

        /// <summary>
        /// The three MP counts are passed separately, and none is derived from another here.
        /// </summary>
        void SetPlayerFortMP(int uCurMP, int uMaxMP, int uUpgradeConMP);

        void SetEnemyFortHP(float fCurHP, float fMaxHP);

        void SetCurMaigcValue(bool bPlayer, int uCurMP, int uMaxMP);

        void SetPopulation(bool bIsPlayer, int uPopulation, bool bIsMaxGatherNum, int uMaxPopulation);

        void SetObjCount(int uCount);

        void RefreshFortLevel(int uCurLevel, int uMaxLevel);

        void SetUpConsumeValue(int uConsumeMP);

        void OnPreLoadLevel();

        void OnBattleStart();

        /// <summary>
        /// bIsPlayerFort and bIsBerserkBuff come before sHeroName. Five optional parameters follow,
        /// defaulting to false, false, "", 1.0f and "", so positional callers must keep that order.
        /// </summary>
        void CreateHpBar(int uEntityId, Vector3 titlePos, bool bIsPlayerFort, bool bIsBerserkBuff, string sHeroName,
            bool bIsPlayer = false, bool bIsSoldier = false, string sType = "", float fSpriteWide = 1.0f, string sBuildingType = "");

        void SufferShowHpBar(int uEntityId);

        /// <summary>
        /// bIsMonsterLevel defaults to true, unlike most optional flags in this interface.
        /// </summary>
        void CreateMonsterHpBar(int uEntityId, Vector3 Pos, int uHPlevel, bool bIsMonsterLevel = true);

        /// <summary>
        /// bIsPlayerFort must be given; bIsEnemyFort and bFirst default to false.
        /// </summary>
        void SetHpValue(int uEntityId, float fCurHP, float fMaxHP, bool bIsPlayerFort, bool bIsEnemyFort = false, bool bFirst = false);

        /// <summary>
        /// Monster HP is reported per level: the current and maximum HP of the current level, plus
        /// that level's number.
        /// </summary>
        void SetMonsterHpValue(int uEntityId, float fCurLevelHP, float fCurLevelMaxHP, int uCurLevel);

        void BattleOver(bool bIsWin);

        /// <summary>
        /// Takes the same entity id that CreateHpBar or CreateMonsterHpBar received;
        /// DestroyCountdownIcon does the same for CreateCountDownIcon.
        /// </summary>
        void DestroyHpBar(int uEntityId);

        void DestroyCountdownIcon(int uEntityId);

        void OnDie();

        /// <summary>
        /// Carries the recovered amount and the per-second figure as separate ints; bIsGuide
        /// defaults to false.
        /// </summary>
        void SetRecoverMP(int uEntityId, int uRecoverMP, bool bIsPlayer, int uPreSecondRecover, bool bIsGuide = false);

        void SetCollectCount(int uEntityId, int ucollectCount);

        void SetMapDesc(string sDesc, int uCurLevel, int uAllLevel);

        void UpdateSliderPos(int uEntityId, Vector3 pos);

        void UpdateCountDownIconPos(int uEntityId, Vector3 pos);

        void CreateCountDownIcon(int uEntityId, Vector3 pos);

        void ShowAutoFightBtn();

        void EnemyAutoRefreshSoliders();

        /// <summary>
        /// 士兵出兵列表进度
        /// </summary>
        /// <param name="fRate"></param>
        /// <param name="uIndex">点击的按钮索引</param>
        /// <param name="bCanAddSoldier">是否能添加士兵,队列满了不能</param>
        void AutoCheckPlayerProgress(float fRate, int uIndex, bool bCanAddSoldier);

        /// <summary>
        /// 敌方出兵进度
        /// </summary>
        void AutoCheckEnemyProgress(float fRate, int uIndex, bool bCanAddSoldier);

        /// <summary>
        /// The player button is identified by soldier name and the enemy button by index, though
        /// both also take bIsPlayer.
        /// </summary>
        void ClickPlayerArmsBtn(bool bIsPlayer, string sSoliderName);

        void ClickEnemyArmsBtn(bool bIsPlayer, int index);
        // 交流面板
        void SetCommunication(string sTalkIndex, string sPeopleImgStyle, string sPeopleImg, string sDialogStyle, string sTalkDes, string sPeopleName,
            float fShowTime, int uPicPos, bool bShowSkipBtn, bool bShowCard, bool bBirthSerial, bool bDieSerial, bool bShowWireFrame,bool bPlayDieAni);

        void DoMagicZoom();

        /// <summary>
        /// 获得卡牌Tip
        /// </summary>
        void TipAdd();

        /// <summary>
        /// 任务目标界面显示
        /// </summary>
        void ShowTaskGoal();

        /// <summary>
        /// 完成战役返回情况
        /// </summary>
        /// <param name="sFinishCustomsPass">战役id</param>
        /// <param name="uCurChapter">当前战役位于位于的章节从0开始</param>
        /// <param name="uLevelCount">章节关卡数量</param>
        void ReturnFinishLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount);
        
        /// <summary>
        /// 完成战役返回情况
        /// </summary>
        /// <param name="sFinishCustomsPass">战役id</param>
        /// <param name="uCurChapter">当前战役位于位于的章节从0开始</param>
        /// <param name="uLevelCount">章节关卡数量</param>
        void ReturnFinishAntiLevel(string sFinishCustomsPass, int uCurChapter, int uLevelCount);

        #region network
        void SetConnectingPanel(bool bIsClose, string sMessage);
        /// <summary>
        /// Callback defaults to null, so callers can show a message without a reply handler; its
        /// type is the delegate nested in CSDll2Unity.
        /// </summary>
        void SetMessageBox(string sMessage, CSDll2Unity.SetMessageBoxCallback Callback = null);
        void ShowForceLoginPanel();
        /// <summary>
        /// List rows arrive as the GameObject go, with display data passed alongside; the summoned
        /// form adds star level, level, int-keyed equipment names and quality.
        /// </summary>
        void SetHeroListUnSummonItemMsg(GameObject go, string sHeroName, string sHeroDisName, string sImgId, int uStone, int uNeedStone);

        void SetHeroListSummonItemMsg(GameObject go, string sHeroName, string sHeroDisName, string sImgId,
                           int uStarLevel, int uLevel, string sStageImgId, Dictionary<int, string> dicEguipItemName, string sHeroQuality);

        /// <summary>
        /// Begin, Add and End all take a GameObject. Begin defaults index to -1 and bIsGuide to
        /// true, and only End receives a count.
        /// </summary>
        void BeginAddShowHeroList(GameObject go, int index = -1, bool bIsGuide = true);
        void AddShowHeroList(GameObject go);
        void EndAddShowHeroList(GameObject go, int uCount);

        void ResetPinchCamera();

        /// <summary>
        /// Skill data travels as seven parallel arrays, so entries are matched across them by
        /// index.
        /// </summary>
        void SetHeroSkillData(string sHeroName, string[] arrSkillName, string[] arrSkillIdentifierName, string[] arrSkillQualityName,
                                    string[] arrSkillImg, string[] arrSkillDescription, bool[] arrSkillState);
        void SetHeroMainData(string sHeroRealName, Dictionary<int, string> dicEguipImgId, Dictionary<int, string> dicEquipLabel, Dictionary<int, string> dicEquipStage
            ,int uStoneNum, int uMaxStoneNum,List<string> sunmmonHeroList);

        void SetHeroMainRuneData(Dictionary<int, int> dictRuneState,string sHeroRealName);
        void SetWinner(int uWinnerIndex, bool bIsHeroStone);
        void SetBagListItemMsg(GameObject go, int uIndex, string sItemName, int uItemNum, int uItemType);
        void SetRuneListItemMsg(GameObject go, string sItemName, int uItemNum, int uItemType);
        void SetWinHeroBg(string sHeroName, string sHeroCard, GameObject winHeroBg);

        void RetRuneWndInfo(GameObject obj, int uState, string sItemRealName, string sName, string[] arrDes, int uRuneCount, string sRuneDes);

        /// <summary>
        /// The chip info call is bracketed by parameterless Begin and End calls.
        /// </summary>
        void RetComplexChipInfoBegin();
        void RetComplexChipInfo(string sItemName, int uNeedCount, int uOwnCount);
        void RetComplexChipInfoEnd();

        /// <summary>
        /// This award group declares a Begin call and a per-item call but no End.
        /// </summary>
        void RetFbAwardItemBegin();
        void RetFbAwardItem(string sColorIconId, string sStageImgId, int uItemCount);
        void RetEquipInlayRes(bool bIsSuc);
        void RetEquipComplexRes(bool bIsSuc);
        void RetChapIsUnlocked(GameObject obj, bool bIsUnLocked);

        void SetEnchactHeroList(List<string> lstHeroName, List<string> lstImgID, List<int> lstStarLevel, List<int> lstLevel);
        void BerserkBuffBegin();
        void BerserkBuffEnd();
        void SetMoraleValue(float m_fMoraleNum);
        void SetMoraleActive(bool bIsActive);
        #endregion

        void SetEnchantEquip(List<string> lstItemName, List<string> lstImg, List<string> lstQuality, List<int> lstEnchantLevel, List<bool> lstHaveEquip);

        void ShowAdvanceProperty(Dictionary<string, string> dicChangePro);

        /// <summary>
        /// Takes eight parallel lists; the experience values are floats while levels, star levels
        /// and stages are ints.
        /// </summary>
        void ShowAddExpHeroList(List<string> lstHeroName, List<string> lstHeroImg, List<string> lstHeroQuality
            , List<int> lstHeroLevel, List<int> lstHeroStarLevel, List<float> lstHeroCurExp, List<float> lstHeroMaxExp, List<int> lstHeroStage);

        void ShowHeroListCurState(List<string> lstHeroName);

        void ShowPlayerTeamOrder(List<int> lstPlayerTeam);

        void CollectGuide();

        void InitArmsBtnPanel();

        /// <summary>
        /// Takes the level and experience before and after the gain, the added amount and the
        /// maximum, all as ints, plus the bool bflag.
        /// </summary>
        void UpDateHeroExp(string sHeroName, int uHeroPreLevel, int uHeroPreLevelExp, int uHeroCurLevel, int uHeroCurLevelExp, int uHeroAddExp, int uHeroMaxExp,bool bflag);

        void SetToolsCameraAlive(bool bIsOpenTestMode);

        void CanUpdateHeroMainData();

        void UpdateHeroData(string sHeroName);

        void CreateFightPrompt(bool bIsPlayer, string sType, string sContent = "");

        void DrawCardDisconnection();

        void RaceDisconnection();

        /// <summary>
        /// Soldier counts come keyed by name; HideNextWaveBtn takes the same wave index.
        /// </summary>
        void NextWaveSoldiers(int uWaveIndex, float fShowBtnTime, Dictionary<string, int> dictSoliders);

        void HideNextWaveBtn(int uWaveIndex);

        void ResetAutoArmsBtns();

        void ResetAutoArms();

        void SetBombActive(bool bActive);

        void SetLightMove(Vector3 vector3, int uCount);

        void CreateProtectGuard(Vector3 vecPos);

        void MainlineLoaded();

        /// <summary>
        /// fForce defaults to 1.0f, and sFlag in SetCameraOldMaxGear defaults to "Birth".
        /// </summary>
        void ShakeCamera(Vector3 vecBombPos, float fForce = 1.0f);

        void SetCameraOldMaxGear(int uOldMaxGear, string sFlag = "Birth");

        void SetCameraCurGear(int uCurGear);

        void ClearAllCD();

        void ResumeCamera();

        void CreateMainLineWireFrame();

        void CreateSelectLevelWireFrame();

        void CaptainWireFrame();

        void CreateFirstLevelWireFrame();

        /// <summary>
        /// The parameter m_bIsAuto defaults to true.
        /// </summary>
        void CameraAutoMove(float fPositonY, float fPositionZ, float fRotationX, float fSpeedScale, bool m_bIsAuto = true);

        void SelectGuideHero();

        /// <summary>
        /// Six booleans run in a row before vecPos, so positional calls must keep their order
        /// exactly.
        /// </summary>
        void SetShowHero(GameObject goHeroShow, string sHeroRealName, string sType, int uCount, int uStarLevel, bool IsSalvage, bool FromHeroList, bool FromBattleScene, bool bShowParticle, bool ShowTextExplain, bool ShowStar, Vector3 vecPos);

        void CreateEquipeWireFrame();

        void SetGuideState();

        void LoadingSelectLevelScene();

        void CreateCloseHeroMainWireFrame();

        void CreateAdvanceWireFrame();

        /// <summary>
        /// Thirteen values arrive positionally, mixing ints and one bool with the strings sLevel,
        /// sName and sScore.
        /// </summary>
        void CanEnterPVP(int uPVPGuideNum, int uPVPScore, int uPVPLevel, int uPVPPos, string sLevel, string sName, string sScore, int uPVPCount,
            int uPVPDiffTime, bool bShowAllPos, int uAllPos, int uWinNum, int uLoseNum);

        void SetPVPEnemyHero(string sPVPEnemyName);

        void SetPVPCheckPanel(int uEnemyPVPPos, int uWinPos, bool bLevelUp);

        void ShowYokeWnd(GameObject goParent, GameObject goItem, string sTitle, string sDes);

        void ShowWaveLabel(string sDes);

        void SetBlackShow(bool bShowBlack);

        void SetPVPEvent(bool bIsWin, int uPVPScoreChange, string sEnemyID, int uPVPLevel, int uPVPPos, int uPVPScoreBefore);

        void ClearSoldierCD();

        void SetHeroSummonItemActive(bool bActive);
    }
}
