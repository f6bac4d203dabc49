/*
 * Holds rune objects and, in OnStart, sets OnBtnClick as each one's click handler.
 */
using UnityEngine;

public class SCR_HeroMainRuneMgr : MonoBehaviour
{
    public GameObject[] _arrGoRune;
	void OnStart()
    {
        for (int i = 0; i < _arrGoRune.Length; i++)
		{
            UIEventListener.Get(_arrGoRune[i]).onClick = OnBtnClick;
		}
    }

    void OnBtnClick(GameObject go)
    {
    }
}
