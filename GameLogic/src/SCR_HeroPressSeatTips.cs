/*
 * Shows the fight value needed for the unlock, followed by the unlock text.
 */
using UnityEngine;
public class SCR_HeroPressSeatTips : MonoBehaviour {

    public  UILabel     _HeroSeatTips;
    public void ShowHeroTips(float FightValue)
    {
        _HeroSeatTips.text = FightValue + "战斗力解锁";
    }
}
