/*
 * Fills a hero portrait made of a quality frame, a colour icon and a grey overlay. Init stacks
 * them at the configured base depth, +1 and +2. The grey overlay's sprite name is never set here.
 */
using GameLogic.Config;
using UnityEngine;

/// <summary>
/// 英雄基础脚本
/// </summary>
public class SCR_CommonBaseHero : MonoBehaviour
{
    public GameObject _goHeroQuality;
    public GameObject _goHeroColorIcon;
    public GameObject _goHeroGreyIcon;
    private UISprite m_goHeroQualitySp;
    private UISprite m_goHeroColorIconSp;
    private UISprite m_goHeroGreyIconSp;
    /// <summary>
    /// bIsColorIcon 是否使用彩色英雄的图片
    /// </summary>
    public void Init(string sQuality, string sIcon,int uDepthGears =1, bool bIsColorIcon = true,bool ChangeCurStage = false)
    {

        m_goHeroQualitySp = _goHeroQuality.GetComponent<UISprite>();
        m_goHeroColorIconSp = _goHeroColorIcon.GetComponent<UISprite>();
        m_goHeroGreyIconSp = _goHeroGreyIcon.GetComponent<UISprite>();

        CSBaseItemDepthCfg DepthCfg = CSBaseItemDepthCfg.GetData(uDepthGears);
        m_goHeroQualitySp.depth = DepthCfg.f_uDepth;
        m_goHeroColorIconSp.depth = DepthCfg.f_uDepth+1;
        m_goHeroGreyIconSp.depth = DepthCfg.f_uDepth+2;


        m_goHeroQualitySp.spriteName = sQuality;
        m_goHeroColorIconSp.spriteName = sIcon;
      
        // The overlay shows only when the colour icon is not wanted, unless ChangeCurStage forces
        // it on.
        _goHeroGreyIcon.SetActive(!bIsColorIcon);
        if (ChangeCurStage)
        {

            _goHeroGreyIcon.SetActive(true);
            // Depth 100 replaces the configured depth, lifting the overlay above the usual layers.
            m_goHeroGreyIconSp.depth = 100;
        }
 
    }

}
