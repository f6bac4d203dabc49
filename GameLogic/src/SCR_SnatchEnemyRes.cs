/*
 * Sets a resource icon from the type name and writes the count; an unknown type keeps the current
 * sprite but still writes the count.
 */
using UnityEngine;

public class SCR_SnatchEnemyRes : MonoBehaviour
{
	public UISprite				_spriteResIcon;
	public UILabel				_labelResCount;

	public void Init(string sResType, int uResCount)
	{
		switch(sResType)
		{
		case "食物":
			_spriteResIcon.spriteName = "科研所产出物";
			break;
		case "金币":
			_spriteResIcon.spriteName = "训练馆产出物";
			break;
		case "卷轴":
			_spriteResIcon.spriteName = "游戏厅产出物";
			break;
		}
		_labelResCount.text		  = uResCount.ToString();
	}
}
