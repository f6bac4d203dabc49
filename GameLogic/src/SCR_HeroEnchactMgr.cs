/*
 * Drives an enchant panel step by step: EnchactChooseBtn requests heroes, SetEnchactHeroList
 * builds clickable hero entries, a hero click calls SetEnchactHero to request that hero's
 * equipment, SetEnchactHeroEquip fills the slots, and EquipOnClick highlights one slot and passes
 * its item name to the child SCR_HeroEnchactBtn. Both list handlers are SCR_Dll2Unity events
 * subscribed in Awake and removed in OnDestroy. m_lstItemName is shared by the equipment handler
 * and the slot click, and is set only once equipment data has arrived.
 */
using UnityEngine;
using GameLogic.Load;
using GameLogic.Config;
using GameLogic.InitData;
using System.Collections.Generic;
using GameLogic.Item;

public class SCR_HeroEnchactMgr : MonoBehaviour {

	public UILabel _tipLabel;
	
	public UILabel _nameLabel;

	public UISprite _heroSp;

	public UIGrid _heroListGrid;

	public GameObject _Equip;

	public GameObject[] _arrEquip;

	public GameObject _goHeroList;

	/// <summary>
	/// Hero entries now in the grid; they are destroyed and rebuilt for every new hero list.
	/// </summary>
	List<GameObject> m_lstHeroClick;
	/// <summary>
	/// Item names indexed by slot, in the same order as _arrEquip.
	/// </summary>
	List<string> m_lstItemName;

	void Awake()
	{
		SCR_Dll2Unity.SetEnchactHeroListEvent += new SCR_Dll2Unity.SetEnchactHeroListDelegate (SetEnchactHeroList);
		SCR_Dll2Unity.SetEnchactHeroEquipEvent += new SCR_Dll2Unity.SetEnchactHeroEquipDelegate (SetEnchactHeroEquip);

		m_lstHeroClick = new List<GameObject>();

		_tipLabel.text = "请选择英雄";

		for(int i = 0; i < _arrEquip.Length; i++)
		{
			// The click target is each slot's first child, so EquipOnClick finds the slot through
			// go's parent.
			UIEventListener.Get(_arrEquip[i].transform.GetChild(0).gameObject).onClick += EquipOnClick;
		}
	}

	void SetEnchactHeroList(List<string> lstHeroName, List<string> lstImgID, List<int> lstStarLevel, List<int> lstLevel)
	{
		// Old entries are removed first so a repeated list request does not stack duplicates.
		for(int i = 0; i < m_lstHeroClick.Count; i++)
		{
			Destroy(m_lstHeroClick[i]);
		}
		m_lstHeroClick.Clear();
		_heroListGrid.Reposition();

		SCR_ResourcesLoad.ResourcesLoadCallback OnGampLoadFinished = delegate(UnityEngine.Object resLoaded) {
			for (int i = 0; i < lstImgID.Count; i++) {
				// The list was just cleared, so its count equals i on each pass; lstHeroName,
				// lstLevel and lstStarLevel need at least as many entries as lstImgID.
				int nGuideNum = m_lstHeroClick.Count;
				GameObject goHeroClick = Instantiate(resLoaded) as GameObject;
				// The object name carries the hero name, which OnBtnClick passes on as go.name.
				goHeroClick.name = lstHeroName[nGuideNum];
				m_lstHeroClick.Add(goHeroClick);

				goHeroClick.transform.parent = _heroListGrid.transform;
				goHeroClick.transform.localScale = Vector3.one;

				goHeroClick.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = lstLevel[nGuideNum].ToString();

				goHeroClick.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = lstImgID[nGuideNum];
				GameObject goHeroStar = goHeroClick.transform.GetChild(0).GetChild(0).gameObject;
				// All star children are hidden, then the first star-level ones shown, e.g. level 3
				// leaves stars 0 to 2 visible; the level must not exceed the child count.
				for(int j = 0; j < goHeroStar.transform.childCount; j++)
				{
					goHeroStar.transform.GetChild(j).gameObject.SetActive(false);
				}
				
				for(int j = 0; j < lstStarLevel[nGuideNum]; j++)
				{
					goHeroStar.transform.GetChild(j).gameObject.SetActive(true);
				}

				goHeroClick.AddComponent<UIDragScrollView>();
				UIEventListener.Get(goHeroClick).onClick +=OnBtnClick;
				
				_heroListGrid.repositionNow = true;
			}
		};
		
		SCR_ResourcesLoad.ResourcesLoad(OnGampLoadFinished, "Prefabs/Gui/Hero/PRE_HeroClick", typeof(GameObject));
	}

	void SetEnchactHeroEquip(List<string> lstItemName, List<string> lstImg, List<string> lstQuality, List<int> lstEnchantLevel, List<bool> lstHaveEquip)
	{
		_Equip.SetActive(true);
		m_lstItemName = lstItemName;
		
		// Each list is indexed by slot and needs at least _arrEquip.Length entries; slots flagged
		// false in lstHaveEquip stay hidden.
		for (int i = 0; i < _arrEquip.Length; i++) 
		{
			SCR_EnchantEquip enchantEquip = _arrEquip[i].GetComponent<SCR_EnchantEquip>();
			enchantEquip.InitEquipInfo(lstImg[i], lstQuality[i], lstEnchantLevel[i]);
			
			_arrEquip[i].SetActive(lstHaveEquip[i]);
		}
	}

	void EquipOnClick(GameObject go)
	{
		for (int i = 0; i < _arrEquip.Length; i++) 
		{
			SCR_EnchantEquip enchantEquip = _arrEquip[i].GetComponent<SCR_EnchantEquip>();
			enchantEquip._Mask.SetActive(true);			
		}

		// After masking every slot, the clicked one is unmasked; a click on slot 2's child finds
		// index 2 and sends m_lstItemName[2] to the enchant button.
		SCR_EnchantEquip nowLevel = go.transform.parent.GetComponent<SCR_EnchantEquip>();
		nowLevel._Mask.SetActive(false);
		GetComponentInChildren<SCR_HeroEnchactBtn>().m_sEquipName = m_lstItemName[System.Array.IndexOf(_arrEquip, nowLevel.gameObject)];
	}

	public void SetEnchactHero(string sHeroName, string sHeroSprite)
	{
		_goHeroList.SetActive(false);

		// SetEnchactHeroEquip is the handler subscribed for the equipment data.
		GameLogic.Framework.I_Unity2Dll.RetHeroEnchantEquip(sHeroName);
		GetComponentInChildren<SCR_HeroEnchactBtn>().m_sHeroName = sHeroName;
		
		_nameLabel.text = sHeroName;
		_heroSp.spriteName = sHeroSprite;
		_tipLabel.text = "请选择装备";
	}

	void OnBtnClick(GameObject go)
	{
		if(go != null)
		{
			string imgName = go.transform.FindChild("Sprite").GetChild(0).GetComponent<UISprite>().spriteName;
			SetEnchactHero(go.name, imgName);
		}

	}

	void OnDestroy()
	{
		SCR_Dll2Unity.SetEnchactHeroListEvent -= SetEnchactHeroList;
		SCR_Dll2Unity.SetEnchactHeroEquipEvent -= SetEnchactHeroEquip;

		for(int i = 0; i < m_lstHeroClick.Count; i++)
		{
			UIEventListener.Get(m_lstHeroClick[i]).onClick -= OnBtnClick;
		}
	}

	public void MainLineEnchactBtn()
	{
		GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");
		gameObject.SetActive(true);
		// Equipment stays hidden until a hero is chosen.
		_Equip.SetActive(false);
	}


	//附魔界面返回按钮
	public void EnchactBackBtn()
	{
		GameLogic.Framework.I_Unity2Dll.PlaySound("返回关闭按钮");

		gameObject.SetActive(false);
	}

	public void EnchactChooseBtn()
	{
		GameLogic.Framework.I_Unity2Dll.SetEnchactHeroList();

		_goHeroList.SetActive(true);
	}
}
