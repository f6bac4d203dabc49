/*
 * Fills the hero detail panel. SetHeroDetailInfo shows the window and sets the level label and the
 * attack-type badge from the soldier config. Draw then loads five property scales into the radar
 * graph. ShowSelectWnd writes the numeric labels and positions the attack-way label by the digit
 * count of the damage-per-second value. A hero with no saved data is treated as level 1.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Config.ExposeToUnity;
using GameLogic.Framework;
using GameLogic.InitData;

public class SCR_HeroDetailWnd : MonoBehaviour {

    public GameObject _property;

    public GameObject _goShowType;

    public GameObject _goAttackWaylabel;

    public UILabel _HPValue;

    public UILabel _attackValue;

    public UILabel _recoveryValue;

    public UILabel _mpConsumeValue;

    public UILabel _hurtSecondValue;

    public UILabel _heroDescValue;

    public UILabel _goTypeLabel;

    public UILabel _goLevelLabel;

    public UISprite _goTypeIcon;

    public UISprite _goSingleAttack;

    public UISprite _goAttackGroup;

    private string m_sHeroName;

    private List<float> m_fColorScale = new List<float>();

    private List<GameObject> m_skillList;

    public void SetHeroDetailInfo(string sHeroName)
    {
        m_skillList = new List<GameObject>();

        gameObject.SetActive(true);

        m_sHeroName = sHeroName;

        var soldierData = CSSoldierCfg.GetData(sHeroName);
        string sDisplayName = soldierData.f_sDisplayName;

        var cardData = CSCardSpriteCfg.GetData(m_sHeroName);
        CSHeroData _heroData = CSHeroData.GetHeroData(m_sHeroName);
        // Missing hero data falls back to 1 for stage, level and star level.
        int iStarLevel = _heroData == null ? 1 : _heroData.f_uHeroStage;
        string spriteName = cardData.f_sSelectSprite;

        string sColor = CSStageCfg.GetData(iStarLevel).f_sOutBattleQuality;

        int ilv = _heroData == null ? 1 : _heroData.f_uCurHeroLevel;
        int iStage = _heroData == null ? 1 : _heroData.f_uStarLevel;
        _goLevelLabel.text = ilv.ToString();

        _goShowType.SetActive(false);
        string sAttackMode = soldierData.f_sSpecificAttack;
        string sDeliveryMode = soldierData.f_sSpecificDefense;
        // The two checks cannot both hold. Group attack on a non-air unit shows the group badge,
        // and an air unit without group attack shows the other text with a transparent icon. Any
        // other combination leaves the badge hidden.
        if (sAttackMode == "群攻" && sDeliveryMode != "空军")
        {
            _goShowType.SetActive(true);
            _goTypeLabel.text = I_StaticTextCfg.GetStaticText(10016);
            _goTypeIcon.spriteName = "详细_群";
        }
        if (sAttackMode != "群攻" && sDeliveryMode == "空军")
        {
            _goShowType.SetActive(true);
            _goTypeLabel.text = I_StaticTextCfg.GetStaticText(10017);
            _goTypeIcon.spriteName = "透明贴图";
        }

        Draw();
    }

    /// <summary>
    /// 加载英雄信息并使其在雷达图显示
    /// </summary>
    private void Draw()
    {
        List<float> fScale = I_Unity2Dll.GetPropertyScale(m_sHeroName);              
        RadarGraph radarGraph = _property.GetComponent<RadarGraph>();
        // Old values are cleared so that repeated opens do not append. Exactly the first five
        // scales are copied, so the returned list needs at least five entries.
        if (radarGraph.m_fNum.Count != 0)
        {
            radarGraph.m_fNum.Clear();
        }
        for (int i = 0; i < 5; i++)
        {
            radarGraph.m_fNum.Add(fScale[i]);
        }

        // The flag passed to Draw depends on the loaded scene; in any other scene the graph is not
        // drawn here.
        if (SCR_InitGame.LoadedLevelName == "mainlineScene")
        {
            radarGraph.Draw(true);
        }
        else if (SCR_InitGame.LoadedLevelName == "selectLevelScene")
        {
            radarGraph.Draw(false);
        }

        m_fColorScale = fScale;
        ShowSelectWnd();
    }

    private void ShowSelectWnd()
    {
        I_Unity2Dll.GetHeroSkillDesc(m_sHeroName);
        CSHeroProperyData heroPropertyData = CSHeroProperyData.GetData(m_sHeroName, true);
        List<float> _propertyValue = I_Unity2Dll.GetCurProperty(m_sHeroName);

        _attackValue.text = heroPropertyData.f_fATK.ToString("#0.0");
        _HPValue.text = heroPropertyData.f_fMaxHP.ToString("#0.0");
        _recoveryValue.text = _propertyValue[5].ToString("#0.0");
        _mpConsumeValue.text = CSSoldierCfg.GetData(m_sHeroName).f_uArmsDamageFortMP.ToString();
        int iHurtCount = CSHeroProperyData.GetData(m_sHeroName,true).f_uHurtCount;
        // Attack times hits divided by attack speed, times 1000. With ATK 50, 2 hits and speed
        // 1000, the result is 50 * 0.002 * 1000 = 100.
        float fHurtSecond = heroPropertyData.f_fATK * (iHurtCount / (float)heroPropertyData.f_uAttackSpeed) * 1000;
        float _fNum = fHurtSecond * 100;
        // The value is scaled by 100, cast to int and then integer-divided by 100, which drops the
        // fraction: 123.456 becomes 12345 and then 123.
        float _iNum = (int)_fNum / 100;
        _hurtSecondValue.text = _iNum.ToString();

        // The digit count of the shown damage, used below to shift the attack-way label.
        int iNum = _iNum.ToString().Length;

        float fAttackWay = CSSoldierCfg.GetData(m_sHeroName).f_sAttackWay;

        _goSingleAttack.gameObject.SetActive(false);
        _goAttackGroup.gameObject.SetActive(false);

        if (fAttackWay == 1)
        {
            _goSingleAttack.gameObject.SetActive(false);
        }
        else
        {
            Vector3 v3 = _goAttackWaylabel.transform.localPosition;

            v3.x = 312f;
            // The label starts at x 312 and moves 15 left for each digit short of six. A
            // three-digit value places it at 312 - 45 = 267.
            v3.x = v3.x - (6-iNum) * 15f;
            _goAttackWaylabel.transform.localPosition = v3;
            _goAttackGroup.gameObject.SetActive(true);
        }

        _heroDescValue.text = CSSoldierCfg.GetData(m_sHeroName).f_sDescribe;
    }
}
