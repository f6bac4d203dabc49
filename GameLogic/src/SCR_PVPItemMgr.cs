/*
 * Fills one ranking row with rank, name, score and tier sprite, and sizes and colours its labels
 * by rank.
 */
using UnityEngine;

public class SCR_PVPItemMgr : MonoBehaviour 
{
	public UILabel _Pos;
	public UISprite _Level;
	public UILabel _Name;
	public UILabel _Score;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetPVPItem(int uPos,string sLevel,string sName,string sScore)
	{
		_Pos.text = uPos.ToString ();
		_Name.text = sName;
		_Score.text = sScore;
		string sLv = "";
		// Throws FormatException when the level text is not an integer; values outside 1-4 leave
		// the sprite name empty.
		int uLv = int.Parse(sLevel);
		switch(uLv)
		{
		case 1:
			 sLv = "青铜级";
			break;
		case 2:
			 sLv = "白银级";
			break;
		case 3:
			 sLv = "黄金级";
			break;
		case 4:
			 sLv = "钻石级";
			break;
		}
		_Level.spriteName = sLv;
		// Rank 1 gets the largest yellow text and rank 2 smaller grey text. Rank 3 gets smaller
		// sizes with no colour set, and every other rank gets the smallest sizes.
		switch(uPos)
		{
		case 1:
			_Pos.fontSize = 40;
			_Name.fontSize = 30;
			_Score.fontSize = 30;
		
			_Pos.color = Color.yellow;
			_Name.color = Color.yellow;
			_Score.color = Color.yellow;
			break;
		case 2:
			_Pos.fontSize = 35;
			_Name.fontSize = 26;
			_Score.fontSize = 26;
		
			_Pos.color = Color.gray;
			_Name.color = Color.gray;
			_Score.color = Color.gray;
		
			break;
		case 3:
			_Pos.fontSize = 30;
			_Name.fontSize = 22;
			_Score.fontSize = 22;
			break;
		default:
			_Pos.fontSize = 25;
			_Name.fontSize = 20;
			_Score.fontSize = 20;
			break;
		}
	}
}
