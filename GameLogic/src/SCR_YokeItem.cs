/*
 * Fills the title and description labels of one list entry.
 */
using UnityEngine;

public class SCR_YokeItem : MonoBehaviour {
	public UILabel _labelTitle;
	public UILabel _labelDes;

	public void InitShow(string sTitle,string sDes){
		_labelTitle.text = sTitle;
		_labelDes.text = sDes;
	}
	
}
