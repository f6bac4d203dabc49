/*
 * Builds the shop window for either the activity or the PVP points shop and keeps one SCR_ShopItem
 * per config row. InitWnd sets the title and badge sprites, shows the matching points total and
 * calls CreateItem. CreateItem creates one row per config entry and registers it under its 1-based
 * index. Other code reaches the window through f_instance, using RefreshState to unlock a row
 * after a purchase and RefreshWnd to update the points label. The close button hands destruction
 * to CSShopMgr, and the fetter button replaces the window with the hero state window.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config.Shop;
using GameLogic.InitData;
using GameLogic.Scene.MainlineScene.Shop;
using GameLogic.Common;
using GameLogic.Common.Audio;

public class SCR_ShopWndMgr : MonoBehaviour {

    /// <summary>
    /// Only the first instance to wake is stored; later instances leave it unchanged.
    /// </summary>
    private static SCR_ShopWndMgr ms_instance = null;
    public UILabel _goTotalIntegral;
    public GameObject _goActivitySprite;
    public GameObject _goPVPSprite;
    public GameObject _goGrid;
    public GameObject _goCloseBtn;
    public GameObject _goPVPTitleSp;
    public GameObject _goActivityTitleSp;

    public GameObject _goHeroFetterBtn;

    /// <summary>
    /// Rows keyed by 1-based config index, the same value each row holds in f_uIndex.
    /// </summary>
    private Dictionary<int, SCR_ShopItem> m_dicCSItem;

    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }

    void Start()
    {
        UIEventListener.Get(_goCloseBtn).onClick = DoExit;
        UIEventListener.Get(_goHeroFetterBtn).onClick = AdvanceToHeroFetter;
    }

    //英雄列表界面
    public void AdvanceToHeroFetter(GameObject go)
    {
        // Creates the hero state window under the PVP-tagged object, or under the UI root when
        // none exists. It then calls I_Unity2Dll.ShowAddExpHeroList and destroys the shop window
        // held in f_instance.
        CSAudioMgr.PlaySound("点击确认");

        GameObject obj = CSPrefabMgr.CreateGameObject("HeroCurStateWnd");
        GameObject pvpWnd = GameObject.FindGameObjectWithTag("PVP");
        if (pvpWnd == null)
        {
            pvpWnd = GameObject.FindGameObjectWithTag("UIRoot");
        }
        obj.transform.parent = pvpWnd.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        GameLogic.Framework.I_Unity2Dll.ShowAddExpHeroList();
        Destroy(SCR_ShopWndMgr.f_instance.gameObject);
    }

    /// <summary>
    /// The dictionary is emptied on each call so that the indexes added by CreateItem cannot
    /// collide with an earlier fill. A type string matching neither shop only sets the sprites, as
    /// for PVP, and creates no rows.
    /// </summary>
    public void InitWnd(string sType)
    {
        if (m_dicCSItem == null)
        {
            m_dicCSItem = new Dictionary<int, SCR_ShopItem>();
        }

        if (m_dicCSItem.Count > 0)
        {
            m_dicCSItem.Clear();
        }
        int count = 0;
        bool bIsAct = false;

        if (sType == "玩法商店")
        {
            bIsAct = true;
        }
        _goPVPTitleSp.SetActive(!bIsAct);
        _goActivityTitleSp.SetActive(bIsAct);
        _goActivitySprite.SetActive(bIsAct);
        _goPVPSprite.SetActive(!bIsAct);

        switch (sType)
        {
            case "玩法商店":
                _goTotalIntegral.text = CSInitIntegral.f_uActivityIntegral.ToString();
                count = CSActivityShopCfg.GetItemCount();
                CreateItem(sType, count);
                break;
            case "PVP商店":
                _goTotalIntegral.text = CSInitIntegral.f_uPVPIntegral.ToString();
                count = CSPVPShopCfg.GetItemCount();
                CreateItem(sType, count);
                break;
        }
    }

    private string m_sFromTypeWay = "";
    public string f_sFromTypeWay
    {
        get
        {
            return m_sFromTypeWay;
        }
    }

    

    /// <summary>
    /// Config rows are read as 1 to uCount, so row i + 1 fills the i-th created item; uCount 3
    /// creates rows 1, 2 and 3. The type is recorded in m_sFromTypeWay first, and the grid is
    /// repositioned once after all rows exist.
    /// </summary>
    void CreateItem(string sType, int uCount)
    {
        m_sFromTypeWay = sType;
        for (int i = 0; i < uCount; i++)
        {
            GameObject go = CSPrefabMgr.CreateGameObject("ShopWndItem");
            Transform transItoru = go.transform;
            transItoru.parent = _goGrid.transform;
            transItoru.localScale = Vector3.one;
            transItoru.localPosition = Vector3.zero;

            string sItemName = "";
            int uItemCount = 0;
            int uConsumeInetgral = 0;
            switch (sType)
            {
                case "玩法商店":
                    GameLogic.Config.Shop.CSActivityShopCfg data = CSActivityShopCfg.GetData(i + 1);
                    sItemName = data.f_sItemName;
                    uItemCount = data.f_uItemCount;
                    uConsumeInetgral = data.f_uConsumeIntegral;
                    break;
                case "PVP商店":
                    GameLogic.Config.Shop.CSPVPShopCfg data2 = CSPVPShopCfg.GetData(i + 1);
                    sItemName = data2.f_sItemName;
                    uItemCount = data2.f_uItemCount;
                    uConsumeInetgral = data2.f_uConsumeIntegral;
                    break;
            }

            SCR_ShopItem item = go.GetComponent<SCR_ShopItem>();
            item.f_sItemName = sItemName;
            item.f_uItemCount = uItemCount;
            item.f_uConsumeIntegral = uConsumeInetgral;
            item.f_uIndex = i + 1;
            item.InitItem(sType);
            // Add throws on a repeated key, which is why InitWnd clears the dictionary first.
            m_dicCSItem.Add(i + 1, item);
        }
        _goGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 刷新购买物品状态
    /// </summary>
    /// <param name="uIndex">物品ID</param>
    public void RefreshState(int uIndex)
    {
        // Unknown indexes and an unfilled window are ignored.
        if (m_dicCSItem != null && m_dicCSItem.ContainsKey(uIndex))
        {
            SCR_ShopItem item = m_dicCSItem[uIndex];
            item.f_bIsClick = false;
        }
    }

    /// <summary>
    /// 刷新窗口,目前刷新可用积分
    /// </summary>
    /// <param name="sType"></param>
    public void RefreshWnd(string sType)
    {
        // Other type strings leave the label unchanged.
        switch (sType)
        {
            case "玩法商店":
                _goTotalIntegral.text = CSInitIntegral.f_uActivityIntegral.ToString();
                break;
            case "PVP商店":
                _goTotalIntegral.text = CSInitIntegral.f_uPVPIntegral.ToString();
                break;
        }
    }
    void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("关闭界面");
        // The shop manager destroys the window rather than this script.
        CSShopMgr.f_instance.DestroyWnd();
    }

    public static SCR_ShopWndMgr f_instance
    {
        get
        {
            return SCR_ShopWndMgr.ms_instance;
        }
    }
}
