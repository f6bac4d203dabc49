/*
 * Keeps a static reference to the first instance to wake, exposed through f_instance, and holds
 * two labels; Start and Update do nothing.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Config.HeroSkillRandom;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Framework;
public class SCR_HeroUpgradeMgr : MonoBehaviour {

    private static SCR_HeroUpgradeMgr ms_instance;
    public static SCR_HeroUpgradeMgr f_instance
    {
        get { return ms_instance; }
    }

    public UILabel _lablePre3;
    public UILabel _lableCur4;

	void Awake() {

        // Later instances leave the first one in place.
        if (ms_instance == null)
        {
            ms_instance = this;
        }

    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
