/*
 * Clicking this object opens a leadership-bonus panel. It destroys the objects listed in
 * SCR_CurFetterStateWndMgr.f_HeroFetterList, spawns a HeroFetterLabel under that window and adds
 * it to the list. It then creates one HeroLeaderShipValue row per tier in the label's leader grid.
 * Each row shows the tier threshold, skill name and bonus. Rows whose threshold the current extra
 * value reaches turn red and are recorded in m_dicHeroHaveGetLeaderShip; other rows turn black and
 * are removed from it.
 */
using GameLogic.Common;
using System.Collections.Generic;
using UnityEngine;

public class SCR_HeroLeaderShipWnd : MonoBehaviour
{
    private static SCR_HeroLeaderShipWnd ms_instance;
    public UnityEngine.GameObject _goHeroLeaderShipGrade;
    public UISprite _CircularProgressBar;
    public UILabel _HeroLeaderValueLabel;
    public UIGrid _Grid;

    private List<UnityEngine.GameObject> m_HeroLeaderShipValueList = new List<UnityEngine.GameObject>(); 

    void Awake()
    {
        if (null == ms_instance)
        {
            ms_instance = this;
        }
    }

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = ShowHeroLeaderShipEffect;
    }
    public void ShowHeroLeaderShipEffect(UnityEngine.GameObject go)
    {
        if (null != SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList)
        {
            for (int i = 0; i < SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList.Count; i++)
            {
                Destroy(SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList[i]);
            }
        }

        UnityEngine.GameObject goHeroFetterLabel = CSPrefabMgr.CreateGameObject("HeroFetterLabel");
        goHeroFetterLabel.transform.parent = SCR_CurFetterStateWndMgr.f_instance.gameObject.transform;
        goHeroFetterLabel.transform.localScale = Vector3.one;
        goHeroFetterLabel.transform.localPosition = Vector3.zero;

        int uHeroLeaderShipTotal = SCR_CurFetterStateWndMgr.f_instance.f_uHeroLeaderShipTotal;

        // Extra value derived from the total leadership; each tier's threshold is compared against
        // it below.
        int iCurExArrttibuteValue =  GameLogic.InitData.CSHeroFetterProperty.GetHeroLeaderShipExtraValue(uHeroLeaderShipTotal);
        
        GameLogic.InitData.CSHeroFetterProperty.GetHeroLeaderShipNextValue(uHeroLeaderShipTotal);

        

        SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList.Add(goHeroFetterLabel);

        SCR_HeroCurFetterLabel HeroFetterLabel = goHeroFetterLabel.GetComponent<SCR_HeroCurFetterLabel>();

        // The label panel is reused for this view, so its next-function part and hero name are
        // blanked.
        HeroFetterLabel._goNextFunction.SetActive(false);

        HeroFetterLabel.transform.localPosition = Vector3.zero;
        HeroFetterLabel._HeroName.text = "";

       
        //生成领导力额外加成个个档次的预设
        for (int i = 0; i < GameLogic.InitData. CSHeroFetterProperty.m_dicHeroLeaderShipValueData.Count; i++)
        {
            UnityEngine.GameObject goHeroLeaderShipValue;

                goHeroLeaderShipValue = CSPrefabMgr.CreateGameObject("HeroLeaderShipValue");
                goHeroLeaderShipValue.transform.parent = HeroFetterLabel._goLeaderGrid.transform;
                goHeroLeaderShipValue.transform.localScale = Vector3.one;

            SCR_HeroLeaderShipValue LeaderShipValue = goHeroLeaderShipValue.GetComponent<SCR_HeroLeaderShipValue>();

            //拼接显示属性的字符串
            float sEffectValueTenDigits = GameLogic.Config.CSHeroLeaderShipValueEffectCfg.GetData(GameLogic.InitData.CSHeroFetterProperty.m_dicHeroLeaderShipValueData[i]).f_sSkillEffectValue;

            // A whole number is shown as is, such as "+5". A fraction is scaled by 100 and shown
            // as a percent, so 0.15 becomes "+15%".
            if (Mathf.CeilToInt(sEffectValueTenDigits) - sEffectValueTenDigits == 0)
            {
                LeaderShipValue._EffectValueLabel.text = GameLogic.InitData.CSHeroFetterProperty.m_dicHeroLeaderShipValueData[i] + "领导力：" + GameLogic.Config.CSHeroLeaderShipValueEffectCfg.GetData(GameLogic.InitData.CSHeroFetterProperty.m_dicHeroLeaderShipValueData[i]).f_sNewSkill + "+" + sEffectValueTenDigits;

            }
            else
            {
                sEffectValueTenDigits *= 100;
                LeaderShipValue._EffectValueLabel.text = GameLogic.InitData.CSHeroFetterProperty.m_dicHeroLeaderShipValueData[i] + "领导力：" + GameLogic.Config.CSHeroLeaderShipValueEffectCfg.GetData(GameLogic.InitData.CSHeroFetterProperty.m_dicHeroLeaderShipValueData[i]).f_sNewSkill + "+" + sEffectValueTenDigits + "%";

            }
            m_HeroLeaderShipValueList.Add(goHeroLeaderShipValue);



            // A tier counts as reached when the extra value is at least its threshold. The
            // have-got dictionary is kept in step, keyed by tier position i.
            if (iCurExArrttibuteValue >= GameLogic.InitData.CSHeroFetterProperty.m_dicHeroLeaderShipValueData[i])
            {
                LeaderShipValue._EffectValueLabel.color = Color.red;

                if (!GameLogic.InitData.CSHeroFetterProperty.m_dicHeroHaveGetLeaderShip.ContainsKey(i))
                {
                    GameLogic.InitData.CSHeroFetterProperty.m_dicHeroHaveGetLeaderShip[i] = GameLogic.InitData.CSHeroFetterProperty.m_dicHeroLeaderShipValueData[i];
                }
            }
            else
            {
                // Opaque black for tiers that are not reached yet.
                LeaderShipValue._EffectValueLabel.color = new Color(0,0,0,1);

                if (GameLogic.InitData.CSHeroFetterProperty.m_dicHeroHaveGetLeaderShip.ContainsKey(i))
                {
                    GameLogic.InitData.CSHeroFetterProperty.m_dicHeroHaveGetLeaderShip.Remove(i);
                }
            }

        }
        
       
        _Grid.repositionNow = true;
    }

    /// <summary>
    /// 获取领导力界面实例
    /// </summary>
    public static SCR_HeroLeaderShipWnd f_instance
    {
        get
        {
            return ms_instance;
        }
    }
}
