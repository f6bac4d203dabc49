/*
 * Runs one level button on a chapter map. It shows a locked, unlocked or completed look and the
 * stars earned, and on click it opens the shared level description window filled with rewards for
 * its id. A button starts disabled with no stars showing. SetEnable and SetDisable decide whether
 * clicks do anything. The completed look reads the star count from account data keyed by the
 * button's id. Marker objects such as the skip guide mark and the click tip are created as
 * children of the button's own object.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Common.Audio;
using GameLogic.Framework;

public class SCR_SelectAntiLevelBtn : MonoBehaviour {

	public GameObject _goMe;
	public GameObject _goCompleteMask;

	public string _slevelBtnID;

	/// <summary>
	/// Gates EnterBattle; it stays false until SetEnable runs.
	/// </summary>
	bool m_bIsEnable;

	UISprite m_spriteMe;

	GameObject m_goSkipGuideMark;

	public List<GameObject> _lstYou = new List<GameObject>();

	void Awake () {
		m_bIsEnable = false;
		_goCompleteMask.SetActive(false);
		m_spriteMe = _goMe.GetComponent<UISprite>();
		// Activates the mask but hides every star child under it.
		ShowCompleteStar(0);
	}

	void Start(){
		UIEventListener.Get(_goMe).onClick = EnterBattle;
	}


	/// <summary>
	/// Keeps at most one skip mark per button; the next handled click destroys it.
	/// </summary>
	public void ShowSkipGuideMark(){
		if (m_goSkipGuideMark) {
			return;
		}else{
			m_goSkipGuideMark = I_Unity2Dll.CreateGameObject("SkipGuideMark");
			m_goSkipGuideMark.transform.parent = _goMe.transform;
			m_goSkipGuideMark.transform.localPosition = Vector3.zero;
			m_goSkipGuideMark.transform.localScale = Vector3.one;
		}
	}

	public void SetEnable(bool bComplete) {
		m_bIsEnable = true;
		if (bComplete) {
			CompleteMark();				
		} else {
			UnLockedMark();
		}		
	}

	public void SetDisable() {
		m_bIsEnable = false;
		LockedMark();
	}

	public void CompleteMark(){
		// Stars change only when account data holds an entry for this id; otherwise the star
		// children keep their previous state.
		if (GameLogic.Scene.SCR_AccountDataMgr.f_dicStarInfo.ContainsKey(_slevelBtnID)) {
			int uStarNum = GameLogic.Scene.SCR_AccountDataMgr.f_dicStarInfo[_slevelBtnID];
			ShowCompleteStar(uStarNum);				
		}
		if(_goMe != null){
			m_spriteMe.spriteName = "主线me";
		}

		for (int i = 0; i < _lstYou.Count; i++) {
			_lstYou[i].GetComponent<UISprite>().spriteName = "主线who";
		}

	}

	public void UnLockedMark(){
		if(_goMe != null){
			m_spriteMe.spriteName = "主线me";
		}
		for (int i = 0; i < _lstYou.Count; i++) {
			_lstYou[i].GetComponent<UISprite>().spriteName = "主线who";
		}
	}


	
	public void LockedMark(){
		if(_goMe != null){
			m_spriteMe.spriteName = "主线me_un";
		}
		
		for (int i = 0; i < _lstYou.Count; i++) {
			_lstYou[i].GetComponent<UISprite>().spriteName = "主线who_un";
		}
	}

	/// <summary>
	/// Turns on the first uStarNum children of the mask in transform order and hides the rest. For
	/// example, 2 stars with three children shows the first two; a count above the child count
	/// shows them all.
	/// </summary>
	void ShowCompleteStar(int uStarNum) {
		int uIndex = 0;
		_goCompleteMask.SetActive(true);
		foreach (Transform goChild in _goCompleteMask.transform) {
			if (uIndex < uStarNum) {
				goChild.gameObject.SetActive(true);
				uIndex++;
			} else {
				goChild.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Placed at y equal to half the sprite's height, rounded up. Each call adds another tip.
	/// </summary>
	public void CreateClickTip(){
		GameObject goClicTip = I_Unity2Dll.CreateGameObject ("ClickTip");
		goClicTip.transform.parent = _goMe.transform;
		goClicTip.transform.localPosition = new Vector3(0f,Mathf.CeilToInt(m_spriteMe.height * 0.5f),0f);
		goClicTip.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Ignored while disabled. Stores this id as the level-select root's current field before
	/// filling its money and exp labels and opening the description window.
	/// </summary>
	void EnterBattle(GameObject go){
		if (!m_bIsEnable) {
			return;
		}
		I_Unity2Dll.PlaySound( "点击界面正确响应" );
		SCR_SelectLevelRoot.f_instance.f_sCurField = _slevelBtnID;
		SCR_SelectLevelRoot.f_instance._MoneyLabel.text=GameLogic.Config.CSUserLevelExpCfg.GetData(GameLogic.InitData.CSUserData.f_uLevel).f_uAwardMoney.ToString();
		SCR_SelectLevelRoot.f_instance._ExpLabel.text = I_Unity2Dll.GetLevelRewardExp (_slevelBtnID).ToString();
		SCR_SelectLevelRoot.f_instance._LevelDescWnd.SetActive (true);
		I_Unity2Dll.RetFbItemAward ( _slevelBtnID );

		if(m_goSkipGuideMark){
			Destroy(m_goSkipGuideMark);
		}
	}

	/// <summary>
	/// Prepends a fixed prefix and the chapter number to the current id, so each call adds another
	/// prefix. For example, chapter 2 with id "3" gives the prefix followed by "23".
	/// </summary>
	public void ResetLevelID(int uChap){
		string id = uChap.ToString();
		_slevelBtnID = "普通" + id + _slevelBtnID;
	}
}
