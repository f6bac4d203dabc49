/*
 * Runs a hero card on the troop selection screen. Init sets it up as a candidate in the unlocked
 * list; InitNext sets it up as an already chosen slot. A candidate shows durability wear, a death
 * mark and a mode-dependent limit mask, and a click toggles the hero into or out of
 * SCR_SelectHeroMgr. Holding a candidate still for 0.3 seconds opens a hero preview, and clicks
 * also step the new-player guide. A chosen slot removes its hero from the manager on its first
 * click only. Both setups find the manager by tag, and every card shares the static guide index.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Config;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene.OneVSSeven;
using GameLogic.Snatch;


public class SCR_UnlockedHeroBtn : MonoBehaviour {
	public GameObject _checkMark;
	public GameObject _goNewHeroMark;
	public GameObject _Star;
	public GameObject _goHeroColorIcon;
	public GameObject _goHeroGreyIcon;
	public GameObject _DieSp;
	public GameObject _goHeroAtkType;
	public GameObject _goMaskLimit;

	public UISprite _spriteLieHeng;
	public UISprite _spriteRaceIcon;
	public UISprite _AttackSoldierType;
	public UISprite _SoldierType;
	public UISprite _AttackType;
	public UILabel _uMagicConsume;
	public UILabel _Level;
	

	string m_sHeroName;
	string m_sNormalSprite;

	
	/// <summary>
	/// Wear sprites by durability band. GetLieHengName picks indexes 0 to 4 by band, 4 as the
	/// fallback and 5 for exactly 30.
	/// </summary>
	string[] m_arrTearSprite =	new string[]{ 
			"liehen04","liehen03","liehen02","liehen01"
			,"透明贴图","liehen05"
		};

	
	float m_fOnPressTime = 0f;
	bool m_bEnable = true;
	bool m_bSelected = false;
	
	bool m_bIsPress = false;
	bool m_bIsClickAgain = false;
	
	Vector3 m_vecPosA = Vector3.one;
	Vector3 m_vecPosB = Vector3.one;
	
	/// <summary>
	/// Filled in Awake with four races. The indexer throws KeyNotFoundException for any other race
	/// string.
	/// </summary>
	Dictionary<string,string> m_dictRaceTcon;
	List<string> m_lstSelectHeroData;
	SCR_SelectHeroMgr m_SelectHeroMgr;

	bool m_bDie;

	/// <summary>
	/// Static position in the guide's name list, shared by every card. It starts at 2 and goes back
	/// to 2 once the list is used up.
	/// </summary>
	private static int lstNameIndex = 2;


	void Awake () {
		_goHeroGreyIcon.SetActive(false);
		m_dictRaceTcon = new Dictionary<string, string> ();
		m_dictRaceTcon ["龙族"] = "tubiao1";
		m_dictRaceTcon ["人族"] = "tubiao2";
		m_dictRaceTcon ["机器人"] = "tubiao3";
		m_dictRaceTcon ["精灵"] = "tubiao4";
	}

	/// <summary>
	/// Needs an object tagged SelectHeroMgr. The hero data list must be loaded before SetHeroShow
	/// reads it. Press is hooked on both the card and its limit mask so a masked hero can still be
	/// held for a preview, while click is registered on the card only.
	/// </summary>
	public void Init(string sHeroName, string sSelectType) {
		m_sHeroName = sHeroName;
		m_SelectHeroMgr = GameObject.FindGameObjectWithTag("SelectHeroMgr").GetComponent<SCR_SelectHeroMgr>();

		m_lstSelectHeroData = GameLogic.Framework.I_Unity2Dll.GetSelectHeroData(sHeroName);
		m_sNormalSprite = GameLogic.Framework.I_Unity2Dll.RetSelectSprite (sHeroName);
		m_bDie = GetHeroIsDie (sSelectType);
		_spriteLieHeng.spriteName = GetLieHengName(sSelectType);

		_goHeroColorIcon.GetComponent<UISprite> ().spriteName = m_sNormalSprite;
		_checkMark.SetActive (false);
		_DieSp.SetActive (m_bDie);
		_goNewHeroMark.SetActive (GameLogic.Framework.I_Unity2Dll.GetHeroNewMark (m_sHeroName));
		_uMagicConsume.text = GameLogic.Framework.I_Unity2Dll.RetArmsDamageFortMP (m_sHeroName).ToString ();
		_spriteRaceIcon.spriteName = m_dictRaceTcon[GameLogic.Framework.I_Unity2Dll.RetHeroRaceType(m_sHeroName)];
		SetHeroShow (m_bSelected);
		SetAtkTypeLabel(sHeroName);
		SetMaskLimit (sHeroName, sSelectType);

		UIEventListener.Get (gameObject).onPress = SelectHero;
		UIEventListener.Get (_goMaskLimit).onPress = SelectHero;
		UIEventListener.Get (gameObject).onClick = ClickSelectHero;
	}

	/// <summary>
	/// Exactly 30 gives index 5. Otherwise the first i from 1 to 5 with value &gt; 30 - 4i gives
	/// index i-1. For example, 27 &gt; 26 gives 0, 12 passes only at i=5 (threshold 10) and gives
	/// 4, and 8 passes no band and falls back to 4.
	/// </summary>
	string GetLieHengName (string sSelectType){
		int uHpValue = GetHeroBlood (sSelectType);
		if (uHpValue == 30) {
			return m_arrTearSprite [5];
		} else {
			for (int i = 1; i <=5; i++) {
				if (uHpValue > 30 - i * 4) {
					return m_arrTearSprite [i - 1];
				}
			}
			return m_arrTearSprite [4];
		}

	}
	
	/// <summary>
	/// Only OneVSSeven mode reads a real value; every other mode, Snatch included, yields 8.
	/// </summary>
	int GetHeroBlood (string sSelectType){
		if(sSelectType.Contains("OneVSSeven")){
			return GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.SoldierCardBlood (m_sHeroName);
		}else if(sSelectType.Contains("Snatch")){
			if(GameLogic.Snatch.CSSnatch.ms_lstUsedHero.Contains(m_sHeroName)){
				return 8;
			}
		}
		return 8;

	}

	/// <summary>
	/// The hero counts as dead when its OneVSSeven value is 30 or more, or when Snatch mode lists
	/// it as used.
	/// </summary>
	bool GetHeroIsDie (string sSelectType){
		if (sSelectType.Contains ("OneVSSeven")) {
			if(GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.SoldierCardBlood (m_sHeroName) >= 30){
				return true;
			}
		} else if(sSelectType.Contains("Snatch")){
			if(GameLogic.Snatch.CSSnatch.ms_lstUsedHero.Contains(m_sHeroName)){
				return true;
			}
		}
		return false;
	}



	/// <summary>
	/// Sets up a slot in the chosen row. m_bIsClickAgain lets the next click remove the hero from
	/// the manager once. The star loops assume five star children.
	/// </summary>
	public void InitNext(string sHeroName, string sHeroIcon, string sAccackIcon, string sRace) {
		m_SelectHeroMgr = GameObject.FindGameObjectWithTag("SelectHeroMgr").GetComponent<SCR_SelectHeroMgr>();
		m_bIsClickAgain = true;
		
		m_sHeroName = sHeroName;
		
		int uStarLevel = GameLogic.InitData.CSHeroData.GetHeroData(sHeroName).f_uStarLevel;
		int uHeroLevel = GameLogic.InitData.CSHeroData.GetHeroData(sHeroName).f_uCurHeroLevel;
		for (int i = 0; i < 5; i++) {
			_Star.transform.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = 0; i < uStarLevel; i++) {
			_Star.transform.GetChild(i).gameObject.SetActive(true);
		}

		_goHeroColorIcon.GetComponent<UISprite>().spriteName = sHeroIcon;
		_AttackType.spriteName = sAccackIcon;
		_spriteRaceIcon.spriteName = m_dictRaceTcon [sRace];

		_goHeroGreyIcon.SetActive(false);
		_checkMark.SetActive(false);
		_goNewHeroMark.SetActive(false);
		_Level.text = uHeroLevel.ToString ();
		
		SetAtkTypeLabel(sHeroName);

		UIEventListener.Get(gameObject).onClick = ClickMoveHero;
	}

	/// <summary>
	/// Reads the attack way for m_sHeroName, not the parameter, so the name must be stored first. A
	/// value of 1 hides the attack-type icon.
	/// </summary>
	public void SetAtkTypeLabel(string sHeroName){
		float fAtkType = GameLogic.Config.CSSoldierCfg.GetData (m_sHeroName).f_sAttackWay;
		if (fAtkType == 1) {
			_goHeroAtkType.SetActive(false);
		} else {
			_goHeroAtkType.SetActive(true);
		}
	}

	/// <summary>
	/// ACTIVITY is replaced by the stored mode, and the resolved mode is written back for later
	/// cards. Each limited mode masks one group of heroes by refresh count or attack way and
	/// increments the manager's counter, so only the first card sets the title. OneVSSeven only
	/// sets a title and masks nothing. Masked heroes are added to f_lstUnLimitHero.
	/// </summary>
	public void SetMaskLimit(string sHeroName, string sSelectType){
		int uRefreshNum = GameLogic.Config.CSSoldierCfg.GetData (sHeroName).f_uRefreshNum;
		float fAtkType = GameLogic.Config.CSSoldierCfg.GetData (m_sHeroName).f_sAttackWay;
		
		_goMaskLimit.SetActive (false);
		if (sSelectType == "ACTIVITY") {
			sSelectType = GameLogic.Scene.selectLevelScene.CSSelectLevelMgr.ms_SelectTypeFrom;
		}
		switch (sSelectType) {
		case  "Woodcutting":
			if (uRefreshNum == 1) {
				_goMaskLimit.SetActive(true);
			}else{
				_goMaskLimit.SetActive(false);
			}
			SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount ++;
			if (SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount <= 1) {
				SCR_SelectHeroMgr.f_instance._labelTitle.text = "必须选择小型兵种";						
			}
			break;
		case "OneVSSeven":
			SCR_SelectHeroMgr.f_instance._labelTitle.text = "本玩法中卡牌耐久不再回复";
			break;
		case "FightGoldHill":
			if(fAtkType == 1){
				_goMaskLimit.SetActive(false);
			}else{
				_goMaskLimit.SetActive(true);
			}
			SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount ++;
			if (SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount <= 1) {
				SCR_SelectHeroMgr.f_instance._labelTitle.text = "必须选择单攻兵种";						
			}
			break;
		case "threeMinutes":
			if(fAtkType == 1){
				_goMaskLimit.SetActive(true);
			}else{
				_goMaskLimit.SetActive(false);
			}
			SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount ++;
			if (SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount <= 1) {
				SCR_SelectHeroMgr.f_instance._labelTitle.text = "必须选择群攻兵种";						
			}
			break;
		case "NewGamingType":
			if(uRefreshNum != 1){
				_goMaskLimit.SetActive(true);
			}else{
				_goMaskLimit.SetActive(false);
			}
			SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount ++;
			if (SCR_SelectHeroMgr.f_instance.f_uUnlockedHeroTextCount <= 1) {
				SCR_SelectHeroMgr.f_instance._labelTitle.text = "必须选择大型兵种";						
			}
			break;
		}
		GameLogic.Scene.selectLevelScene.CSSelectLevelMgr.ms_SelectTypeFrom = sSelectType;
		
		if(_goMaskLimit.activeSelf){
			SCR_SelectHeroMgr.f_instance.f_lstUnLimitHero.Add(sHeroName);
		}
	}
	
	void ClickMoveHero(GameObject go){
		// Acts only once after InitNext, because the flag is cleared here.
		if (m_bIsClickAgain){
			m_SelectHeroMgr.RemoveFromArms(m_sHeroName);
			m_bIsClickAgain = false;
		}                
	}

	/// <summary>
	/// Redraws the attack icon, level and stars from the hero data list; star handling matches
	/// SCR_SnatchHero.Init.
	/// </summary>
	public void SetHeroShow(bool bSelect) {

		_AttackType.spriteName = "卡牌_" + m_lstSelectHeroData[5];
		_Level.text = m_lstSelectHeroData[3];
		
		int uStarLevel = int.Parse(m_lstSelectHeroData[4]);
		for (int i = 0; i < 5; i++) {
			_Star.transform.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = 0; i < uStarLevel; i++) {
			_Star.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// A disabled card shows a message by id. The first click selects the hero, clears its new mark
	/// and adds it with the card's world position. A later click removes the hero; a hero
	/// configured as a system soldier is removed under the battle manager's system hero name
	/// instead of its own.
	/// </summary>
	void ClickSelectHero(GameObject go) {
		if (m_bEnable) {
			if (!m_bSelected) {
				m_bSelected = true;
				
				_checkMark.SetActive(true);
				_goNewHeroMark.SetActive(false);
				GameLogic.Framework.I_Unity2Dll.ResetHeroNewMark(m_sHeroName);
				GameLogic.Framework.I_Unity2Dll.PlaySound( "选择兵种" );
				m_SelectHeroMgr.AddToArms(m_sHeroName, gameObject.transform.position,true);
			}else {

			    if(GameLogic.Config.CSSoldierCfg.GetData(m_sHeroName).f_sSystemSoldierType == "系统兵种"){
					m_SelectHeroMgr.RemoveFromArms(GameLogic.Scene.BattleScene.CSBattleMgr.f_sSystemHeroName);
				}else{
					m_SelectHeroMgr.RemoveFromArms(m_sHeroName);
				}
				m_bIsClickAgain = false;
			}
			SetHeroShow(m_bSelected);
			
			ChooseHeroGuide();
		} else {
			GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel(10011, false);
		}
	}

	/// <summary>
	/// Only two guide steps are handled; any other current guide does nothing.
	/// </summary>
	void ChooseHeroGuide(){
		//新手引导
		switch(SCR_GuideMgr.m_sCurGuide){
		case "普通1_1士兵展示":
			SCR_GuideMgr.DestroyGuideMark();
			SCR_GuideMgr.CanFinishGuide();
			SCR_GuideMgr.TriggerEvent("选兵界面");
			EndShowHeroEffect();
			break;
		case "普通1_1士兵上阵":
			OnClickGuideAddHero();
			break;

		}
	}
	void EndShowHeroEffect(){
		List<string> lstGuideName = GameLogic.Item.Hero.CSShowHero.f_instance.lstGuideName;
		// Index 1 is the next hero to point at. With one name or none, the fight button is enabled
		// and highlighted instead.
		if(lstGuideName.Count > 1){
			SCR_SelectHeroMgr.f_instance.DoGuide(lstGuideName[1],CSWireFrame.TipPos.Right,"选择兵种上阵");
		}else{
			GameObject goFightWindow = GameObject.FindGameObjectWithTag("FightButton");
			goFightWindow.GetComponent<BoxCollider>().enabled = true;
			goFightWindow.GetComponent<UIButton>().enabled =true;
			UISprite spriteBtn = goFightWindow.GetComponent<UISprite>();
			CSWireFrame.CreateWireFrame(spriteBtn.transform.localPosition,spriteBtn.width + 10 ,spriteBtn.height + 10,CSWireFrame.TipPos.Left,"开始战斗吧",false,true,true);
		}
	}
	/// <summary>
	/// Points at the name at lstNameIndex and advances it. When the index reaches the list size, it
	/// resets to 2 and the fight button is highlighted. For example, with four names, clicks guide
	/// to index 2, then 3, then the fight button.
	/// </summary>
	void OnClickGuideAddHero(){
		SCR_GuideMgr.DestroyGuideMark();
		List<string> lstGuideName = GameLogic.Item.Hero.CSShowHero.f_instance.lstGuideName;
		if(lstNameIndex == lstGuideName.Count){
			lstNameIndex = 2;
			GameObject goFightWindow = GameObject.FindGameObjectWithTag("FightButton");
			goFightWindow.GetComponent<BoxCollider>().enabled = true;
			goFightWindow.GetComponent<UIButton>().enabled =true;
			UISprite spriteBtn = goFightWindow.GetComponent<UISprite>();
			CSWireFrame.CreateWireFrame(spriteBtn.transform.localPosition,spriteBtn.width + 10 ,spriteBtn.height + 10,CSWireFrame.TipPos.Left,"开始战斗吧",false,true,true);
		}else{
			SCR_SelectHeroMgr.f_instance.DoGuide(lstGuideName[lstNameIndex],CSWireFrame.TipPos.Right,"选择兵种上阵");
			lstNameIndex++;
		}
	}
	
	/// <summary>
	/// On press, records the scroll window's position and restarts the timer. On release, stops the
	/// hold and tells the manager a click happened, with its clear timer reset.
	/// </summary>
	void SelectHero(GameObject go,bool bIsPress) {
		if(bIsPress){
			m_fOnPressTime = 0f;
			m_bIsPress = true;
			m_vecPosA = m_SelectHeroMgr._unlockedHeroWnd.transform.localPosition;
		}else{
			m_bIsPress = false;
			m_SelectHeroMgr.f_fClearTimer = 0f;
			m_SelectHeroMgr.f_bIsClick = true;
		}
	}
	
	/// <summary>
	/// The timer runs for as long as the press lasts. The preview opens only on a frame where the
	/// window sits exactly where it was at press and at least 0.3 seconds have passed. Opening it
	/// ends the hold, so it fires once per press.
	/// </summary>
	void Update(){
		if(m_bIsPress) {
			m_fOnPressTime+= Time.deltaTime;
			m_vecPosB = m_SelectHeroMgr._unlockedHeroWnd.transform.localPosition;
			if(m_vecPosB == m_vecPosA){
				if(m_fOnPressTime >= 0.3f){
					GameLogic.Item.Hero.CSShowHero.f_instance.SetShowHero(1,false,m_sHeroName,GameLogic.InitData.CSHeroData.GetHeroData(m_sHeroName).f_uStarLevel,false,"Hero");
					m_bIsPress = false;
				}
			}
		}
	}
	
	#region 属性
	public string f_sHeroName {
		get {
			return m_sHeroName;
		}
		set {
			m_sHeroName = value;
		}
	}
	
	public bool f_bSelected {
		get {
			return m_bSelected;
		}
		set {
			m_bSelected = value;
		}
	}
	
	public bool f_bEnable {
		set {
			m_bEnable = value;
		}
	}
	
	public string f_sNormalSprite {
		get {
			return m_sNormalSprite;
		}
	}

	public bool f_bDie{
		get{
			return m_bDie;
		}
	}
	#endregion

}
