/*
 * Logs this object's name at start; the two inspector references are not used here.
 */
using GameLogic.Framework;

using UnityEngine;

public class SCR_UIRootMgr : MonoBehaviour
{
    public GameObject _CountdownStar;
    public GameObject _ShiftPanel;

	// Use this for initialization
	void Start ()
    {
        Debug.Log(gameObject.name);

    }

}
