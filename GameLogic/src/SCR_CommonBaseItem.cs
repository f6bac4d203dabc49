/*
 * Sets up an item slot made of a quality frame, a flash texture, a type badge and an icon. Init
 * must run first: it caches the sprites, stacks them at the configured base depth +0 to +3, hides
 * the frame and badge, and then picks the icon. Names containing "&Solider" show the matching
 * soul-stone icon. Currency-like names get fixed sprites. All other names are looked up in
 * CSBaseItemCfg for the icon, frame, alpha and badge. f_instance holds the first instance that
 * awakened.
 */
using UnityEngine;
using GameLogic.Config;
using System;
/// <summary>
/// 物体基础脚本
/// </summary>
public class SCR_CommonBaseItem : MonoBehaviour
{
    private static SCR_CommonBaseItem ms_instance;

    public GameObject _goItemQuality;
    public GameObject _goItemFlashTexture;
    public GameObject _goItemIcon;
    public GameObject _goItemTypeIcon;
    private string m_sItemName;
    private UISprite m_goItemQualitySp;
    private UITexture m_goItemFlashTexture;
    private UISprite m_goItemIconSp;
    private UISprite m_goItemTypeIcomSp;
  
    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }

    public void Init(string sItemName, bool bIsNeedShowTips = false, bool bIsColorIcon = true, float fQualityAlpha = 1.0f, float fItemAlpha = 1.0f, int uDepthGears = 1,bool bIsAddDragComponent = false)
    {
        if (bIsAddDragComponent)
        {
            // Each call with this flag set adds another UIDragScrollView to the icon.
            _goItemIcon.AddComponent<UIDragScrollView>();
        }

        m_goItemQualitySp = _goItemQuality.GetComponent<UISprite>();
        m_goItemFlashTexture = _goItemFlashTexture.GetComponent<UITexture>();
        m_goItemIconSp = _goItemIcon.GetComponent<UISprite>();
        m_goItemTypeIcomSp = _goItemTypeIcon.GetComponent<UISprite>();

        CSBaseItemDepthCfg ItemDepthCfg= CSBaseItemDepthCfg.GetData(uDepthGears);
        m_goItemQualitySp.depth = ItemDepthCfg.f_uDepth;
        m_goItemFlashTexture.depth = ItemDepthCfg.f_uDepth+1;
        m_goItemTypeIcomSp.depth = ItemDepthCfg.f_uDepth+2;
        m_goItemIconSp.depth = ItemDepthCfg.f_uDepth+3;

        _goItemQuality.SetActive(false);
        _goItemTypeIcon.SetActive(false);
        // The name is kept as passed, before the soldier rewrite below, and ShowTypeIcon and the
        // tips use this stored name.
        m_sItemName = sItemName;

        if (sItemName.Contains("&Solider"))
        {
            // Only the text before the first '&' is kept, then the soul-stone suffix is added.
            // This branch leaves the frame hidden and applies no alpha.
            string[] strItemNameSplit = sItemName.Split('&');
            sItemName = strItemNameSplit[0] + "灵魂石";
            m_goItemIconSp.spriteName = CSBaseItemCfg.GetData(sItemName).f_sColorIconId;
        }
        else
        {
        // These fixed names get a sprite of their own. The frame stays hidden, alphas are not
        // applied, and the flash texture keeps its prefab state.
        switch (sItemName)
        {
            case "金钱":
            case "金币":
                m_goItemIconSp.spriteName = "金币";
                break;
            case "经验":
                m_goItemIconSp.spriteName = "EXP";
                break;
            case "钻石":
                m_goItemIconSp.spriteName = "钻石";
                break;
            case "VIP":
                m_goItemIconSp.spriteName = "VIP";
                break;
            case "PVP积分":
                m_goItemIconSp.spriteName = "PVP积分";
                break;
                case "玩法积分":
                m_goItemIconSp.spriteName = "玩法积分";
                break;
            default:
                if (bIsColorIcon)
                    m_goItemIconSp.spriteName = CSBaseItemCfg.GetData(sItemName).f_sColorIconId;
                else
                    m_goItemIconSp.spriteName = CSBaseItemCfg.GetData(sItemName).f_sGreyIconId;
                m_goItemQualitySp.spriteName = CSBaseItemCfg.GetData(sItemName).f_sQualityImageId;
                _goItemQuality.SetActive(true);
                m_goItemIconSp.alpha = fItemAlpha;
                m_goItemQualitySp.alpha = fQualityAlpha;
                    // Only this one item name shows the flash texture. Every other configured item
                    // hides it.
                    if (sItemName == "打捞券") m_goItemFlashTexture.gameObject.SetActive(true);
                    else m_goItemFlashTexture.gameObject.SetActive(false);


                    ShowTypeIcon();
                break;
            }
        }
        if (bIsNeedShowTips)
        {
            // 添加item的icon按下触发方式
            UIEventListener.Get(_goItemIcon.gameObject).onPress = ShowItemTips;  
        }
        else
        {
            // Without tips the icon's collider is switched off, so it takes no presses. The icon
            // must carry a BoxCollider.
            _goItemIcon.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void ShowTypeIcon()
    {
        int type = CSBaseItemCfg.GetData(m_sItemName).f_uItemType;
        // Only soldier and cooperative-skill items get a badge, whose sprite name is a fixed
        // prefix plus the item's quality image id.
        switch (type)
        {
            case (int)ItemType.Solider:
            case (int)ItemType.CooperativeSkill:
                _goItemTypeIcon.SetActive(true);
                m_goItemTypeIcomSp.spriteName = "碎片框_"+CSBaseItemCfg.GetData(m_sItemName).f_sQualityImageId;
                break;
        }
    }

    private void ShowItemTips(GameObject go, bool isPressed)
    {
        if (isPressed)
        {

            // While pressed, the tips appear at this slot's position in UIRoot local space.
            // Releasing removes them.
            Vector3 pos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(transform.position);
            CSItemTips.CreateItemTips(transform.parent, pos, m_sItemName);
        }
        else
        {
            CSItemTips.DestroyTips();
        }

    }

    public static SCR_CommonBaseItem f_instance
    {
        get { return ms_instance; }
    }

}
