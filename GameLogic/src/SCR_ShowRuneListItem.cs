/*
 * Shows one rune entry in a rune list. ShowRuneItem stores the rune name and count, fills the
 * count label, builds or reuses the item model and captures the open description popup. A click
 * makes this entry f_instance, and ShowItem then requests inlaying its rune on that popup's hero
 * and part.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common.Icon;
using GameLogic.Framework;

public class SCR_ShowRuneListItem : MonoBehaviour {

    /// <summary>
    /// The first entry to wake claims this slot, and every later OnClick overwrites it, so it holds
    /// the most recently clicked entry or, before any click, the first one woken.
    /// </summary>
    static SCR_ShowRuneListItem ms_instance;
    public static SCR_ShowRuneListItem f_instance { get { return ms_instance; } }


    public UILabel _ItemCount;


    SCR_ComplexDescWnd scrRuneWnd;

    string m_sRuneName;

    /// <summary>
    /// 符文的名称
    /// </summary>
    public string f_sRuneName { get { return m_sRuneName; } }
    /// <summary>
    /// 物品数量
    /// </summary>
    public int _uItemNum;
    /// <summary>
    /// 物品类型
    /// </summary>
    public int _uItemType;

    /// <summary>
    /// 装备道具对象的父物体
    /// </summary>
    public GameObject _goCommonBaseItemParent;
    /// <summary>
    /// 通用装备道具对象
    /// </summary>
    GameObject m_commonBaseItemObj;


    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }
    void Start()
    {
        
    }

    // a click picks this rune for the rune window's inlay button (SCR_ComplexDescWnd.AddRune)
    void OnClick()
    {
        ms_instance = this;
    }

    public void ShowRuneItem(string sItemName, int uItemNum, int uItemType)
    {
        _uItemNum = uItemNum;
        _uItemType = uItemType;

        scrRuneWnd = SCR_ComplexDescWnd.f_instance;

        _ItemCount.text = uItemNum.ToString();
        m_sRuneName = sItemName;

        //------------------半身像的比例---------------------------
        float fItemScale = CSBaseScaleValueCfg.GetData("符文物品显示").f_fItemScale;

        Transform transModel = _goCommonBaseItemParent.transform;

        if (m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(transModel, fItemScale);
        }

        CSCommonBaseItem.f_instance.InitCommonBaseItem(
            m_commonBaseItemObj, sItemName, false, true, 1f, 1f, 1, false);
    }

    /// <summary>
    /// ShowRuneItem must have run first, because scrRuneWnd is set only there; the hero and part
    /// are read from the popup captured at that moment.
    /// </summary>
    public void ShowItem()
    {
        I_Unity2Dll.HeroRunInLay(scrRuneWnd.f_sHeroName, m_sRuneName, scrRuneWnd.f_uPart);
    }
}
