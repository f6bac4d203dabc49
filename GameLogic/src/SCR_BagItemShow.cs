/*
 * Shows the details of the bag item picked in the list: icon, name, description, count and sell
 * price, with the use and sell buttons enabled from the item's config. ShowBagItem must run before
 * either button is pressed, since it stores the name, count and price the handlers read. Using an
 * item dispatches on its property type, and an experience item swaps this panel for the hero
 * experience window.
 */
using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Rpc;
using GameLogic.Config;
using UnityEngine;
using GameLogic.Common.Icon;
using GameLogic.Item.Hero;
using GameLogic.InitData;
using GameLogic.Scene;


public class SCR_BagItemShow : MonoBehaviour {

    private static SCR_BagItemShow ms_instance;

    public UILabel _ItemName;
    public UILabel _ItemNum;
    public UILabel _ItemDesc;
    public UILabel _ItemSellPrice;

    public GameObject _useBtn;
    public GameObject _sellBtn;
    public SCR_BagItemSell _scrItemSell;

    public GameObject _goCommonBaseItemParent;

    UISprite m_spriteUseBtn;
    UIButton m_buttonUseBtn;
    UIButton m_buttonSellBtn;

    private string m_sItemName;
    private string m_sItemIcon;
    private int m_uItemSellCount;
    private int m_uItemSellPrice;

    private GameObject m_commonBaseItem;
    
    public void RefreshBagItemCount(string sItemName)
    {
        // Rereads the count from bag data; any positive count enables the use button, so 0
        // disables it while 3 enables it and shows "3".
        m_uItemSellCount = CSBagItemData.GetItemCount(sItemName);

        m_buttonUseBtn.isEnabled = (m_uItemSellCount > 0 );
        _ItemNum.text = m_uItemSellCount.ToString();
        
    }


    #region Start

    void Awake()
    {
        ms_instance = this;

        // Components are cached in Awake so RefreshBagItemCount and ShowBagItem can run before
        // Start.
        m_spriteUseBtn = _useBtn.GetComponent<UISprite>();
        m_buttonUseBtn = _useBtn.GetComponent<UIButton>();

        m_buttonSellBtn = _sellBtn.GetComponent<UIButton>();

    }
    void Start()
    {
        UIEventListener.Get(_useBtn).onClick = UseBtn;
        UIEventListener.Get(_sellBtn).onClick = SellBtn;
    }

    #endregion

    #region 卖道具

    void SellBtn(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");

        // Passes the values kept from the last ShowBagItem or RefreshBagItemCount; nothing is
        // reread here.
        _scrItemSell.InitSellInfo(m_sItemName, m_uItemSellCount, m_uItemSellPrice);

    }

    #endregion

    #region 道具的使用

    void UseBtn(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        

        string sItemType = I_Unity2Dll.GetItemPropertyType(m_sItemName);

        // A property type not listed matches no case, so the click only plays the sound.
        switch (sItemType)
        {
            case "体力":
                I_Unity2Dll.UsePhysicalItem(m_sItemName);
                break;
            case "耐力":
                I_Unity2Dll.UseStaminaItem(m_sItemName);
                break;
            case "经验":
                // The panel hides itself before the hero experience window opens.
                gameObject.SetActive(false);
                ShowHeroAddExpWnd();

                break;
            case "技能点":
                I_Unity2Dll.UseSkillBookItem(m_sItemName);
                break;
            
        }


    }

    void ShowHeroAddExpWnd()
    {
        CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, true, false);


        GameObject _goHeroAdd = CSPrefabMgr.CreateGameObject("HeroAddExpWnd");
        // Parented to the object tagged "UIRoot", which must exist, not to the main line root.
        _goHeroAdd.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        _goHeroAdd.transform.localPosition = Vector3.zero;
        _goHeroAdd.transform.localScale = Vector3.one;

        SCR_HeroAddExpMgr scrHeroAddExpMgr = _goHeroAdd.GetComponent<SCR_HeroAddExpMgr>();
        scrHeroAddExpMgr.ShowItemName(true, true);

        I_Unity2Dll.ShowAddExpHeroList();

        // The main city is hidden while the experience window is shown.
        CSSceneMgr.ShowMainCity(false);

        
    }
    
    #endregion

    #region 显示道具

    //接收显示道具
    public void ShowBagItem(string sItemName, int uItemNum, int uItemType)
    {
        float fScale = CSBaseScaleValueCfg.GetData("背包物品详细").f_fItemScale;

        Transform tf = _goCommonBaseItemParent.transform;

        // The icon object is created once and reused, reinitialized for the new item on each call.
        if(m_commonBaseItem == null)
        {
            m_commonBaseItem = CSCommonBaseItem.f_instance.CreateCommonBaseItem(tf, fScale);
        }

        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItem, sItemName, false, true, 1.0f, 1.0f, 2, false);

        CSBaseItemCfg cfg = CSBaseItemCfg.GetData(sItemName);
        
        m_uItemSellCount = uItemNum;
        m_uItemSellPrice = cfg.f_uPrice;
        
        m_sItemName = sItemName;
        m_sItemIcon = CSBaseItemCfg.GetData(sItemName).f_sColorIconId;


        _ItemName.text = cfg.f_sDisPlayName;
        _ItemDesc.text = cfg.f_sItemDes;
        _ItemNum.text = uItemNum.ToString();
        // A price of -1 marks an unsellable item: it shows "0" and the sell button is disabled
        // below; a price of 50 shows "50" and enables selling.
        _ItemSellPrice.text = m_uItemSellPrice == -1 ? "0" : m_uItemSellPrice.ToString();

        // Use is allowed for PAPER items, and for COMMON items only when they have a property
        // config entry.
        m_buttonUseBtn.isEnabled = uItemType == (int)ItemType.PAPER || (uItemType == (int)ItemType.COMMON && CSItemPropertyCfg.GetData(sItemName) != null);

        m_buttonSellBtn.isEnabled = m_uItemSellPrice == -1 ? false : true;

        
        // Activated last, so the panel appears with every field already filled.
        this.gameObject.SetActive(true);

        

    }

    #endregion


    public static SCR_BagItemShow f_instance
    {
        get { return ms_instance; }
    }
    public string f_sItemName
    {
        get { return m_sItemName; }
    }
}
