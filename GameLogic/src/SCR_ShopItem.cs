/*
 * Shows one row of the activity or PVP points shop and handles buying it. The window manager fills
 * the item name, count, cost and 1-based config index through the properties, then calls InitItem
 * with the shop type string. InitItem builds or reuses the item icon, fills the labels and hooks
 * both the buy button and the row itself. ClickBuy checks the current points against the
 * configured cost, locks the row through m_bIsClick and asks CSShopMgr to buy; the lock stays
 * until something sets f_bIsClick back to false. Clicking the row resolves a soldier name from the
 * item name and passes it to CSShowHero.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Common.Icon;
using GameLogic.Config;
using GameLogic.Config.Shop;
using GameLogic.Item.Hero;
using GameLogic.InitData;
using GameLogic.Scene.MainlineScene.Shop;

public class SCR_ShopItem : MonoBehaviour {
    public UILabel _goItemCount;
    public UILabel _goItemName;
    public GameObject _goActivitySprite;
    public GameObject _goPVPSprite;
    public UILabel _goConsumeIntegral;
    public GameObject _goCommonBaseItemParent;
    public GameObject _goBuyBtn;


    /// <summary>
    /// Config key of the item; InitItem uses it for the icon and the display-name lookup, and the
    /// row click derives a soldier name from its first two characters.
    /// </summary>
    private string m_sItemName;

    /// <summary>
    /// Soldier name last resolved by the row click.
    /// </summary>
    private string m_sHeroName;

    private int m_uItemCount;
    private int m_uConsumeIntegral;
    /// <summary>
    /// 1-based row of the shop config table; ClickBuy reads this row's cost, and the window manager
    /// uses the same number as its dictionary key.
    /// </summary>
    private int m_uIndex;

    /// <summary>
    /// Purchase lock, set once a buy request is sent so that further clicks return early;
    /// f_bIsClick is the only shown way to clear it.
    /// </summary>
    private bool m_bIsClick = false;

    /// <summary>
    /// Shop type string passed to InitItem; it picks the points pool and cost table in ClickBuy and
    /// gates the row click.
    /// </summary>
    private string m_sType;

    public string f_sItemName
    {
        get
        {
            return m_sItemName;
        }
        set
        {
            m_sItemName = value;
            
        }
    }

    public int f_uItemCount
    {
        get
        {
            return m_uItemCount;
        }
        set
        {
            m_uItemCount = value;
        }
    }

    public int f_uConsumeIntegral
    {
        get
        {
            return m_uConsumeIntegral;
        }
        set
        {
            m_uConsumeIntegral = value;
        }
    }

    public int f_uIndex
    {
        get
        {
            return m_uIndex;
        }
        set
        {
            m_uIndex = value;
        }
    }

    public bool f_bIsClick
    {
        get
        {
            return m_bIsClick;
        }
        set
        {
            m_bIsClick = value;
        }
    }

    /// <summary>
    /// Icon created on the first InitItem and reused by later calls, so re-initialising a row does
    /// not add a second icon.
    /// </summary>
    private GameObject m_commonBaseItemObj;
    #region 羁绊
    /// <summary>
    /// 创建武将羁绊，传递hero名字
    /// </summary>
    private GameObject m_goHeroFetter;
    /// <summary>
    /// Runs when the row is clicked, and goes on only for the two shop types. The two-character
    /// prefix of the item name is matched against the comma-separated soldier list, and the last
    /// soldier name containing it wins. For example, with a list "XAB,ABC" and an item starting
    /// "AB", the name becomes "ABC". If nothing matches, the bare prefix is passed on. The item
    /// name needs at least two characters for Substring.
    /// </summary>
    void CreatHeroFetterWithShowHero(GameObject go)
    {
        if (m_sType != "玩法商店" && m_sType != "PVP商店")
        {
            return;
        }
        string iconHeroNameBefore = m_sItemName.Substring(0, 2);
        string AllSolidersName = CSSoldierCfg.GetAllSoldiersName();
        string[] ItemOrHeroName = AllSolidersName.Split(',');
        for (int i = 0; i < ItemOrHeroName.Length; i++)
        {
            if (ItemOrHeroName[i].Contains(iconHeroNameBefore))
            {
                iconHeroNameBefore = ItemOrHeroName[i];
            }
        }
        m_sHeroName = iconHeroNameBefore;
        // Hands the resolved name to the CSShowHero singleton; the other arguments are fixed.
        CSShowHero.f_instance.SetShowHero(1, false, m_sHeroName, 1, false, "Hero");
    }
    /// <summary>
    /// Builds a floating panel listing the fetter groups of one soldier: the ways to obtain it, and
    /// each group's member names, with members found in
    /// CSHeroFetterProperty.m_HeroWndAleradySetName drawn green. Any panel from a previous call is
    /// destroyed first.
    /// </summary>
    void ShowHeroFetter(string sHeroName)
    {
        // Refreshes the fetter data before CurFetterExistTotalNum and m_HeroFetterListWall are
        // read below.
        CSHeroFetterProperty.CollectHeroData();
        if (m_goHeroFetter != null)
        {
            Destroy(m_goHeroFetter);
        }
        int heroexisttime = CSHeroFetterProperty.CurFetterExistTotalNum(sHeroName);
        // With no group for this soldier, a short message is shown and nothing is built.
        if (heroexisttime <= 0)
        {
            CSShowWaveLabel.ShowWaveLabel("该兵种无相关羁绊关系", new Vector3(0, 0, 0), false, 1f);
            return;
        }
        GameObject cur = CSPrefabMgr.CreateGameObject("HeroFetterLabel");
        // The panel is parented under the PVP-tagged object when one exists, otherwise under the
        // UI root.
        GameObject temp = GameObject.FindGameObjectWithTag("PVP");
        if (temp == null)
        {
            temp = GameObject.FindGameObjectWithTag("UIRoot");
        }
        cur.transform.parent = temp.transform;
        cur.transform.localScale = Vector3.one;
        cur.transform.localPosition = Vector3.zero;

        // Offset from the zeroed position, ending at local (80, 42, 0).
        Vector3 temppo = cur.transform.localPosition;
        temppo.x += 80;
        temppo.y += 42;
        cur.transform.localPosition = temppo;

        SCR_HeroCurFetterLabel hero = cur.GetComponent<SCR_HeroCurFetterLabel>();
        hero._goGrid.transform.localPosition = new Vector3(-20, 135, 0);
        hero._goNextFunction.SetActive(true);
        hero._HeroName.text = sHeroName.ToString();
        hero._ColliderBg.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        // One load-way row is created per entry configured for this soldier.
        string[] strNormalGetWayInfo = CSHeroFetterCfg.GetData(sHeroName).f_ArrsGetLoadWay;
        for (int i = 0; i < strNormalGetWayInfo.Length; i++)
        {
            GameObject LoadWay = CSPrefabMgr.CreateGameObject("HeroFetterLoadWay");
            LoadWay.transform.parent = hero._LoadWayGrid.transform;
            LoadWay.transform.localScale = Vector3.one;
            SCR_HeroFetterLoadWay HeroLoadwayCS = LoadWay.GetComponent<SCR_HeroFetterLoadWay>();
            HeroLoadwayCS.HeroGetWay(strNormalGetWayInfo[i]);
        }

        // One small window per group; group i is read from m_HeroFetterListWall[i], so that list
        // must hold at least heroexisttime entries.
        for (int i = 0; i < heroexisttime; i++)
        {
            GameObject heroexist = CSPrefabMgr.CreateGameObject("HeroFetterListSmallWnd");
            heroexist.transform.parent = hero._goGrid.transform;
            heroexist.transform.localScale = Vector3.one;
            heroexist.transform.localPosition = Vector3.zero;
            BoxCollider heroexistBox = heroexist.GetComponent<BoxCollider>();
            heroexistBox.enabled = false;
            SCR_HeroFetterListSmallWnd herofetterCS = heroexist.GetComponent<SCR_HeroFetterListSmallWnd>();

            int tempCount = CSHeroFetterProperty.m_HeroFetterListWall[i].Count;
            if (tempCount == 5)
            {
                herofetterCS._HeroFetterWallSpecialEffect.gameObject.SetActive(false);
            }
            else
            {
                herofetterCS._HeroFetterWallSpecialEffect.gameObject.SetActive(false);
            }
            herofetterCS._HeroFetterLabel.text = "元素" + tempCount + "人组";
            herofetterCS._HeroFetterLabel.gameObject.SetActive(false);

            //羁绊特效数值获取
            float LeadershipValue = 0;
            List<string> titleList = CSHeroFetterExtraPropertyCfg.GetFetterSkillName();
            // The bonus row is picked by group size: a group of n members reads title n − 2, so a
            // 3-member group uses the second title. The stored fraction is scaled by 100 for the
            // percent label, so 0.05 shows as 5.
            LeadershipValue = CSHeroFetterExtraPropertyCfg.GetData(titleList[tempCount - 2]).f_uExtraValue * 100;
            herofetterCS._HeroFetterTriggerEffectlabel.text = "触发效果: 领导力+" + LeadershipValue + "%";
            herofetterCS._HeroFetterTriggerEffectlabel.transform.gameObject.transform.localPosition = new Vector3(-110, -44, 0);

            for (int j = 0; j < CSHeroFetterProperty.m_HeroFetterListWall[i].Count; j++)
            {
                GameObject NameItem = CSPrefabMgr.CreateGameObject("HeroCurFetterChip");
                NameItem.transform.parent = herofetterCS._goGrid.transform;
                NameItem.transform.localScale = Vector3.one;
                NameItem.transform.localPosition = Vector3.zero;
                SCR_HeroCurFetterClip HeroFetterChip = NameItem.GetComponent<SCR_HeroCurFetterClip>();

                string strHeroName = CSHeroFetterProperty.m_HeroFetterListWall[i][j];
                HeroFetterChip._HeroNameLabel.text = CSSoldierCfg.GetData(strHeroName).f_sDisplayName;
                HeroFetterChip._StagePointsprite.gameObject.SetActive(false);

                int templenth = strHeroName.Length;
                // Underline width grows with name length at 28 per character; a 3-character name
                // gives 84.
                HeroFetterChip._goStageLine.GetComponent<UISprite>().width = templenth * 28;

                //if判断添加绿色 set true 使绿色moshi显示出来
                if (null != CSHeroFetterProperty.m_HeroWndAleradySetName)
                {
                    if (CSHeroFetterProperty.m_HeroWndAleradySetName.Contains(strHeroName))
                    {
                        HeroFetterChip._HeroNameLabel.color = Color.green;
                        HeroFetterChip._StagePointsprite.gameObject.SetActive(true);
                    }
                    else
                    {
                        HeroFetterChip._HeroNameLabel.color = new Color(0.77f, 0.77f, 0.77f, 1f);
                        HeroFetterChip._StagePointsprite.gameObject.SetActive(false);
                    }
                }
            }
            // The grid lays out the chips again after they are added.
            herofetterCS._goGrid.GetComponent<UIGrid>().repositionNow = true;
            m_goHeroFetter = cur;
        }
    }
    #endregion
    /// <summary>
    /// Must run after the properties are set, since it reads the item name, count and cost. The
    /// activity badge shows only for the activity shop type; any other type string shows the PVP
    /// badge.
    /// </summary>
    public void InitItem(string sType)
    {
        m_sType = sType;
        // Icon scale comes from a named row of the scale config.
        float fScale = CSBaseScaleValueCfg.GetData("积分商店物品缩放").f_fItemScale;
        Transform transItoru = _goCommonBaseItemParent.transform;
        if(m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(transItoru, fScale);
        }
        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, m_sItemName);

        _goItemName.text = GameLogic.Config.CSBaseItemCfg.GetData(m_sItemName).f_sDisPlayName;
        _goItemCount.text = m_uItemCount.ToString();
        _goConsumeIntegral.text = m_uConsumeIntegral.ToString();
        bool bIsAct = false;

        if (sType == "玩法商店")
        {
            bIsAct = true;
        }

        _goActivitySprite.SetActive(bIsAct);
        _goPVPSprite.SetActive(!bIsAct);

        UIEventListener.Get(_goBuyBtn).onClick = ClickBuy;

        // Clicking anywhere on the row triggers the soldier lookup; the buy button has its own
        // handler.
        UIEventListener.Get(gameObject).onClick = CreatHeroFetterWithShowHero;
    }

    /// <summary>
    /// Returns at once while a purchase is pending. For each shop type, the cost is read again from
    /// that shop's config by m_uIndex and compared with the matching points pool. A cost of 100
    /// with 80 points shows a message and returns without locking, while a cost of 100 with exactly
    /// 100 points goes on. A type string matching neither case skips the check.
    /// </summary>
    void ClickBuy(GameObject go)
    {
        if (m_bIsClick)
        {
            return;
        }
        int integral = 0;
        int consumeIntegral = 0;

        switch (m_sType)
        {
            case "玩法商店":
                integral = CSInitIntegral.f_uActivityIntegral;
                consumeIntegral = CSActivityShopCfg.GetData(m_uIndex).f_uConsumeIntegral;
                if (consumeIntegral > integral)
                {
                    GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("玩法积分不足", Vector3.zero);
                    return;
                }
                break;
            case "PVP商店":
                integral = CSInitIntegral.f_uPVPIntegral;
                consumeIntegral = CSPVPShopCfg.GetData(m_uIndex).f_uConsumeIntegral;
                if (consumeIntegral > integral)
                {
                    GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("PVP积分不足", Vector3.zero);
                    return;
                }
                break;

        }
        // The row is locked before the request so that repeated clicks cannot send a second buy
        // for it.
        m_bIsClick = true;
        CSShopMgr.f_instance.DoBuyItem(m_sType, m_uIndex);
    }
}
