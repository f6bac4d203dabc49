/*
 * Groups one chapter's level buttons and drives them together. ResetLevelID prefixes every
 * button's id with the chapter number. SetAntiLevelBtnState gives the buttons before the progress
 * index the completed look, the button at the index the unlocked look, and the rest the locked
 * look. SetAntiLevelPos scrolls the clipped panel to one of three fixed positions. CreateSkipMark
 * finds a button by id, scrolls to it and marks it. Awake caches the transform and UIPanel, so the
 * positioning calls rely on it having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_AntiChapter : MonoBehaviour {
	
	public List<SCR_SelectAntiLevelBtn> _lstScrAntiLevel = new List<SCR_SelectAntiLevelBtn>();

	Transform m_transfrom;
	UIPanel m_UIPanel;
	Vector3 m_vecTempPos;
	// Use this for initialization
	void Awake () {
		m_transfrom = transform;
		m_UIPanel = gameObject.GetComponent<UIPanel>();
	}
	
	public void ResetLevelID(int uChapter){
		for (int i = 0; i < _lstScrAntiLevel.Count; i++) {
			_lstScrAntiLevel[i].ResetLevelID(uChapter);
		}
		
	}

	/// <summary>
	/// Acts only for the current chapter. The panel's y and its clip offset move by opposite
	/// amounts, so the clip area stays put while the content shifts. For example, a count of 3
	/// falls in the middle band and sets both to 0, and a count of 6 sets y to -720 and the offset
	/// to +720.
	/// </summary>
	public void SetAntiLevelPos(int uLevelCount,bool bCurChap = true){
		if (bCurChap) {
			if(uLevelCount < 2){
				m_vecTempPos = m_transfrom.localPosition;
				m_vecTempPos.y = 720f;
				m_transfrom.localPosition = m_vecTempPos;
				m_UIPanel.clipOffset = new Vector2(0.0f,-720f);
			}else if(uLevelCount < 5){
				m_vecTempPos = m_transfrom.localPosition;
				m_vecTempPos.y = 0f;
				m_transfrom.localPosition = m_vecTempPos;
				m_UIPanel.clipOffset = new Vector2(0.0f,0);
			}else{
				m_vecTempPos = m_transfrom.localPosition;
				m_vecTempPos.y = -720f;
				m_transfrom.localPosition = m_vecTempPos;
				m_UIPanel.clipOffset = new Vector2(0.0f,720);
			}
		}
	}

	public void SetAntiLevelBtnState(int uLevelCount){
		// Negative counts become 0. The button at the final index is unlocked but not completed,
		// and it gets a click tip unless it is the last button.
		uLevelCount = uLevelCount < 0?0:uLevelCount;
		for (int i = 0; i < uLevelCount; i++) {
			_lstScrAntiLevel[i].SetEnable(true);
		}
		_lstScrAntiLevel [uLevelCount].SetEnable(false);
		for (int i = uLevelCount + 1; i < _lstScrAntiLevel.Count; i++) {
			_lstScrAntiLevel[i].SetDisable();
		}
		if(uLevelCount != _lstScrAntiLevel.Count - 1)
			_lstScrAntiLevel[uLevelCount].CreateClickTip();
	}

	/// <summary>
	/// The matching button's list index serves as the level count for positioning. The loop stops
	/// at the first match, and no match changes nothing.
	/// </summary>
	public void CreateSkipMark(string m_sSkipFbName){
		for (int i = 0; i < _lstScrAntiLevel.Count; i++) {
			if(_lstScrAntiLevel[i]._slevelBtnID == m_sSkipFbName){
				SetAntiLevelPos(i,true);
				_lstScrAntiLevel[i].ShowSkipGuideMark();
				break;
			}
		}
	}
	
}
