/*
 * One row of the post-battle damage summary. SetDamageStatistics reads a hero's total damage from
 * CSDamageStatistics and starts a 0.02 s repeating ShowDamage. ShowDamage counts the shown value
 * up in 25 equal steps, updating the value label, the share of all damage and the progress bar.
 * SetEmptyDamageStatistics shows the placeholder instead, and clicking the icon opens a HeroShow
 * card for the stored hero.
 */
using UnityEngine;
using GameEngine.Tick;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Statistics;
using System;

public class SCR_GameDamageStatistics : MonoBehaviour 
{
    public GameObject _goDamage;
    public GameObject _goEmpty;
    public GameObject _goIcon;
    public UISprite _goHeroNameSprite;
    public UISprite _goDamageProgressBar;
    public UISprite _Feat;
    public UILabel _goDamageLabelHero;
    public UILabel _goDamageLabelTotal;
    
    private string m_sHeroName;
    private float m_fShowDamageHero;
    /// <summary>
    /// If the hero is absent from ms_HeroNameList this keeps its earlier value, which is 0 on a
    /// fresh row.
    /// </summary>
    private float m_fDamageHero;
    private float m_fDamagePreChange;
	
	void Start () 
    {
        UIEventListener.Get(_goIcon).onClick = ShowHeroCard;   
	}
    
    private void ShowHeroCard(GameObject go)
    {
        string sCamp = "Hero";
        int uLevel = 1;
        CSHeroData data = CSHeroData.GetHeroData(m_sHeroName);
        // Without hero data the card is shown at quality 1.
        int uQuality = data != null ? data.f_uStarLevel : 1;
      
        GameObject objHeroShow = CSPrefabMgr.CreateGameObject("HeroShow");
        SCR_ShowHero scrHeroShow = objHeroShow.GetComponent<SCR_ShowHero>();
        scrHeroShow.f_bExitDoNothing = true;
        scrHeroShow._goTexture.SetActive(false);
        scrHeroShow._goHeroCard.GetComponent<TweenScale>().enabled = false;
        scrHeroShow.SetShowHero(m_sHeroName, sCamp, uLevel, uQuality, false, false, true, false, false, true, Vector3.zero);
        scrHeroShow._goExit.GetComponent<BoxCollider>().enabled = true;
    }

	/// <summary>
    /// 设置空的统计信息
    /// </summary>
    public void SetEmptyDamageStatistics()
    {
        _goEmpty.SetActive(true);
        _goDamage.SetActive(false);
    }

    /// <summary>
    /// 算总伤害量
    /// </summary>
    /// <param name="sHeroName">卡片名</param>
    public void SetDamageStatistics(string sHeroName)
    {
        _goEmpty.SetActive(false);
        _goDamage.SetActive(true);
        m_sHeroName = sHeroName;
        _goHeroNameSprite.spriteName = CSCardSpriteCfg.GetData(sHeroName).f_sDeathSprite;

        if (CSDamageStatistics.ms_HeroNameList.Contains(sHeroName))
            m_fDamageHero = CSDamageStatistics.ms_dicHeroDamage[sHeroName];

        // Step size for the count-up: 500 damage gives 20 per tick, reaching the total after 25
        // ticks.
        m_fDamagePreChange = m_fDamageHero / 25;

        InvokeRepeating("ShowDamage", 0.02f, 0.02f);
    }

    private void ShowDamage()
    {
        m_fShowDamageHero += m_fDamagePreChange;
        
        // Clamps the last step onto the exact total and stops the repeat; a total of 0 stops on
        // the first tick.
        if (m_fShowDamageHero >= m_fDamageHero)
        {
            m_fShowDamageHero = m_fDamageHero;
            CancelInvoke("ShowDamage");
        }

        float fPercentHero = 0f;
        // Skipped when total damage is 0 to avoid dividing by zero; otherwise the result is a
        // whole percent, e.g. 120 of 400 gives 30.
        if (CSDamageStatistics.ms_fAllDamage != 0)
            fPercentHero = Mathf.Round(m_fShowDamageHero / CSDamageStatistics.ms_fAllDamage * 100f);
        
        _goDamageLabelTotal.text = m_fShowDamageHero.ToString("#0.0#");
        _goDamageLabelHero.text = (fPercentHero) + "%";
        _goDamageProgressBar.fillAmount = fPercentHero / 100f;
    }

    void OnDestroy()
    {
        // Stops the count-up if the row is destroyed mid-animation.
        CancelInvoke();
    }
}
