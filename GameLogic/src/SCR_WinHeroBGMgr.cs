/*
 * Shows a card for a newly won hero. SetValueWinHeroBg hides the hero list, moves this object
 * under the main-line root and fills in the card sprite and name. The OK button destroys it, shows
 * the hero list again and updates the heroes.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.InitData;

public class SCR_WinHeroBGMgr : MonoBehaviour {
	private Transform uiRoot;

	// Use this for initialization
	void Awake ()
    {
		uiRoot = SCR_MainLineRoot.f_instance.f_transfrom;
		// Assigning with = replaces any earlier click handler on the OK button.
		UIEventListener.Get(transform.FindChild("OKBtn").gameObject).onClick = DoClick;
    }
	
	private void DoClick(GameObject go)
	{
		Destroy(gameObject);
		SCR_HeroListWnd.f_instance.gameObject.SetActive(true);
		I_Unity2Dll.UpdateHero();
	}
	
	public void SetValueWinHeroBg(string sHeroName,string sHeroCard)
	{
		SCR_HeroListWnd.f_instance.gameObject.SetActive(false);
						transform.parent = uiRoot;
						transform.localPosition = Vector3.zero;
						transform.localScale = Vector3.one;

                        UISprite HeroCard = transform.FindChild("HeroSp").GetComponent<UISprite>();
						HeroCard.spriteName = sHeroCard;

						UILabel HeroName =transform.FindChild("NameBox").GetChild(0).GetComponent<UILabel>();
						HeroName.text=sHeroName;
	}
}
