/*
 * Drives one field button on an elite tournament chapter map. The chapter manager calls
 * InitTournamentLevelBtn, which builds the field ID from chapter and field index, fills the name
 * label and champion marker, and picks a complete, unlocked or locked state from the completed
 * count. m_bIsEnable, set by those states, decides what a click does: either it reports field info
 * and hands the field index to the manager, or it plays an error sound and shows a hint naming the
 * previous field.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Map;

public class SCR_TournamentEliteLevelBtn : MonoBehaviour {
	public GameObject _goFieldComplete;
	public GameObject _goChild;
	public GameObject _goFieldBtn;
	public GameObject _goChoosedMark;
	public GameObject _goComplete;
	public UILabel _labelFieldDesc;
	public GameObject _goChampoin;
	public GameObject _goChampoinComplete;

	private SCR_TournamentEliteChapMgr m_scrTouranmentEliteChapMgr;
	private GameObject m_goSkipGuideMark;

	private string m_sLevelBtnID;
	private string m_sPreFieldID;
	private int m_uFieldIndex;
	private int m_uLevelCount;
	private bool m_bIsEnable;
	private bool m_bEliteFirstField;
	private bool m_bIsSkip;

	/// <summary>
	/// Every button starts disabled, with its field-complete marker hidden, until
	/// InitTournamentLevelBtn picks a state.
	/// </summary>
	void Awake(){
		m_bIsEnable = false;
		_goFieldComplete.SetActive(false);
	}

	void Start(){
		UIEventListener.Get(_goFieldBtn).onClick = ClickFieldBtn; 
	}

	public void ShowSkipGuideMark(){
		// Allows one guide mark per button, so a repeated call returns before the field info is
		// reported and the mark is set again.
		if(m_goSkipGuideMark)
			return;

		m_goSkipGuideMark = GameLogic.Framework.I_Unity2Dll.CreateGameObject("SkipGuideMark");
		m_goSkipGuideMark.transform.parent = _goFieldBtn.transform;
		m_goSkipGuideMark.transform.localPosition = new Vector3(0, 50, 0);
		m_goSkipGuideMark.transform.localScale = Vector3.one;

		CSTournamentEliteChap.GetTournamentEliteFieldInfo(m_sLevelBtnID,m_bIsEnable);
		SetChoosedMark();
	
	}

	public void DestroySkipGuideMark(){
		if(m_goSkipGuideMark)
			Destroy(m_goSkipGuideMark);
	}

	/// <summary>
	/// With uCompleteCount 2, fields 1 and 2 are complete. Field 3 is unlocked only when
	/// bUnlockEliteMap is true, and fields 4 and above are locked.
	/// </summary>
	public void InitTournamentLevelBtn(SCR_TournamentEliteChapMgr scrTouranmentEliteChapMgr, int uChapter, int uFieldIndex, int uCompleteCount, int uLevelCount, bool bUnlockEliteMap, bool bIsSkip){
		_goChild.SetActive(true);
		_goChoosedMark.SetActive(false);
		_goChampoinComplete.SetActive(false);
		m_bIsSkip = bIsSkip;
		m_uLevelCount = uLevelCount;
		m_uFieldIndex = uFieldIndex;
		m_bEliteFirstField = (uChapter == 1 && uFieldIndex == 1);
		m_scrTouranmentEliteChapMgr = scrTouranmentEliteChapMgr;
		m_sLevelBtnID = "竞技精英" + uChapter + "_" + uFieldIndex;
		m_sPreFieldID = CSBattlefieldSceneCfg.GetPreFieldID(m_sLevelBtnID);

		_labelFieldDesc.text = CSBattlefieldSceneCfg.GetData(m_sLevelBtnID).f_sFieldName;

		_goChampoin.SetActive(CSTournamentEliteChapCfg.GetData(m_sLevelBtnID).f_bIsLast);

		if(uFieldIndex <= uCompleteCount){
			SetComplete();
			// Selects a completed field only when skipping is off and this is the chapter's last
			// field with every field done, e.g. uLevelCount 5, uCompleteCount 5, uFieldIndex 5.
			if(!m_bIsSkip && uLevelCount == uCompleteCount && uCompleteCount == uFieldIndex){
				CSTournamentEliteChap.GetTournamentEliteFieldInfo(m_sLevelBtnID,m_bIsEnable);
				this.SetChoosedMark();
				return;
			}
				

		}else{
			// The next field falls through to SetLocked when the elite map is not unlocked.
			if(uFieldIndex == uCompleteCount+1){
				if(bUnlockEliteMap){
					SetUnLocked();
					return;
				}
			}
			
			SetLocked();
		}

	}
	
	public void ClickFieldBtn(GameObject go = null){
		if(!m_bIsEnable){
			string sText = "";
			// This hint shows the raw previous-field ID, while the other hint looks up that
			// field's configured name.
			if(m_bEliteFirstField){
				sText = "通关 " + m_sPreFieldID + " 才能解锁精英本";
			}else{
				sText = "要先获得 " + CSBattlefieldSceneCfg.GetData(m_sPreFieldID).f_sFieldName + " 赛胜利！";
			}

			CSAudioMgr.PlaySound("点击界面错误反馈");
			GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel(sText, Vector3.zero, false, 1f);
			return;
		}
		CSAudioMgr.PlaySound("点击界面正确响应");
		CSTournamentEliteChap.GetTournamentEliteFieldInfo(m_sLevelBtnID,m_bIsEnable);
		
		// This needs the manager reference set by InitTournamentLevelBtn, so it must not run
		// before initialisation.
		m_scrTouranmentEliteChapMgr.EnemyIconFlyOut(m_uFieldIndex);
		m_scrTouranmentEliteChapMgr.ChoosedMark(m_uFieldIndex);
		DestroySkipGuideMark();

	}
	
	public void DeleteChoosedMark(){
		_goChoosedMark.SetActive(false);
	}

	public void SetChoosedMark(){
		_goChoosedMark.SetActive(true);

		// The manager's f_uPreChoosedIndex holds the selection state shared between buttons.
		m_scrTouranmentEliteChapMgr.f_uPreChoosedIndex = m_uFieldIndex;
	}

	private void SetLocked(){
		m_bIsEnable = false;
		_goComplete.SetActive(false);

	}

	private void SetUnLocked(){
		m_bIsEnable = true;
		_goComplete.SetActive(true);
		if(!m_bIsSkip)
			this.SetChoosedMark();

		CSTournamentEliteChap.GetTournamentEliteFieldInfo(m_sLevelBtnID,m_bIsEnable);
	}

	private void SetComplete(){
		m_bIsEnable = true;
		_goComplete.SetActive(true);
		_goChampoinComplete.SetActive(true);
		_goFieldComplete.SetActive(true);
	}

	public string f_sLevelBtnID{
		get{return m_sLevelBtnID;}
	}
}
