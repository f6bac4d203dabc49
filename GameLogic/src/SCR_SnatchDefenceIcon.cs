/*
 * Shows one hero slot in a fight log: hidden, empty, or a hero portrait with a stage frame, level
 * text and up to five stars.
 */
using UnityEngine;

public class SCR_SnatchDefenceIcon : MonoBehaviour {

    public GameObject _goHero;
    public GameObject _goHideMark;
    public UISprite _spriteHeroStage;
    public UILabel _labelHeroLevel;
    public GameObject[] _arrGoStarLevel;


    public void CreateHero(string sHeroName, string sLevel, string sHeroStage, int uStarLevel, bool bHideHero = false)
    {
        // A hidden hero shows only the mark; the other fields keep whatever they held.
        if (bHideHero)
        {
            _goHideMark.SetActive(true);
            _goHero.SetActive(false);
            return;
        }
        _goHideMark.SetActive(false);
        _goHero.SetActive(true);
        _goHero.GetComponent<UISprite>().spriteName = GameLogic.Framework.I_Unity2Dll.RetSelectSprite(sHeroName);
        _spriteHeroStage.spriteName = "卡牌_" + sHeroStage;
        _labelHeroLevel.text = sLevel;
        // There are five star slots and the first uStarLevel are turned on. A value of 3 lights
        // slots 0–2 and clears 3–4, while 0 or less clears all. The array needs at least five
        // entries.
        for (int i = 0; i < 5; ++i)
        {
            if (i < uStarLevel)
            {
                _arrGoStarLevel[i].SetActive(true);
            }
            else
            {
                _arrGoStarLevel[i].SetActive(false);
            }
        }
    }

    public void CreateEmptyHero()
    {
        _goHero.SetActive(false);
        _goHideMark.SetActive(false);
    }
}
