/*
 * Runs one hero card in a selection list and toggles the hero into and out of queues kept by
 * SCR_SnatchSelectHeroMgr. The hero data list and name must be set through their properties before
 * Init, which reads fixed indexes of that list for the attack icon, level and star count. A click
 * plays a sound and either adds the hero to the manager's current queue or removes it from the
 * queue it joined. When the card is disabled, a click shows a message instead.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
public class SCR_SnatchHero : MonoBehaviour {
	public GameObject _goCheckMark;
	public GameObject _goStar;
	public GameObject _goHeroColorIcon;
	public GameObject _goHeroGreyIcon;
	public GameObject _goQueue;
	public UISprite _AttackType;
	public UISprite _QueueType;
	public UILabel _labelQueueType;
	public UILabel _Level;
	
	/// <summary>
	/// Needs at least six entries: index 3 is the level text, 4 the star count and 5 the
	/// attack-type sprite suffix.
	/// </summary>
	List<string> m_lstSelectHeroData;
	SCR_SnatchSelectHeroMgr m_SelectHeroMgr;

	bool m_bEnable = true;
	string m_sQueueType;
	string m_sHeroName;
	int m_uQueueType;
	bool m_bSelected;

	void Start () {
		UIEventListener.Get(gameObject).onClick = DoSelectHero;
	}

	public void Init(SCR_SnatchSelectHeroMgr scrMgr) {
		m_sQueueType = "";
		m_SelectHeroMgr = scrMgr;
		
		_goCheckMark.SetActive(false);
		_goHeroGreyIcon.SetActive(false);
		_goQueue.SetActive(false);
		_AttackType.spriteName = "卡牌_" + m_lstSelectHeroData[5];
		_Level.text = m_lstSelectHeroData[3];

		// All five star children are hidden first, then the first Uint are shown; for example, "3"
		// shows children 0 to 2. The entry must parse as an int.
		int Uint = int.Parse(m_lstSelectHeroData[4]);
		for (int i = 0; i < 5; i++) {
			_goStar.transform.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = 0; i < Uint; i++) {
			_goStar.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	void DoSelectHero(GameObject go) {
		if (m_bEnable) {
			GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
			if (m_bSelected) {
				RemoveHero();
			} else {
				AddHero();
			}
		} else {
			GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面错误反馈");
			GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("不可操作", Vector3.zero, false, 1.0f);
		}
	}
	
	/// <summary>
	/// Passes the queue name stored by AddHero, so the hero leaves the queue it joined.
	/// </summary>
	void RemoveHero() {
		m_bSelected = false;
		
		_goQueue.SetActive(false);
		_goCheckMark.SetActive(false);
		_goHeroGreyIcon.SetActive(false);
		
		m_SelectHeroMgr.RemoveFromQueue(m_sQueueType, m_sHeroName);
		m_sQueueType = "";
	}
	
	/// <summary>
	/// An empty name or -1 means the manager's current queue is used. A caller can pass both to
	/// restore a saved placement.
	/// </summary>
	public void AddHero(string sQueue = "", int uQueue = -1) {
		m_bSelected = true;
		
		m_sQueueType = (sQueue == "" ? m_SelectHeroMgr.f_sCurQueue: sQueue);
		m_uQueueType = (uQueue == -1 ? m_SelectHeroMgr.f_uCurQueue : uQueue);
		
		_goQueue.SetActive(true);
		_goCheckMark.SetActive(true);
		_goHeroGreyIcon.SetActive(true);
		
		SetQueueType();
		m_SelectHeroMgr.AddToQueue(m_sQueueType, m_sHeroName);
	}
	
	/// <summary>
	/// The label shows the queue number, not the queue name.
	/// </summary>
	void SetQueueType() {
		_labelQueueType.text = m_uQueueType.ToString();
	}

	#region 属性
	public string f_sHeroName {
		set {
			m_sHeroName = value;
		}
	}
	
	public string f_sQueueType {
		get {
			return m_sQueueType;
		}
		set {
			m_sQueueType = value;
		}
	}
	
	public bool f_bEnable {
		get {
			return m_bEnable;
		}
		set {
			m_bEnable = value;
		}
	}
	
	public bool f_bSelected {
		get {
			return m_bSelected;
		}
	}
	
	public List<string> f_lstSelectHeroData {
		set {
			m_lstSelectHeroData = value;
		}
	}
	#endregion
}
