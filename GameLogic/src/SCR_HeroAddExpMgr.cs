/*
 * Runs a window where heroes are fed a food item to gain experience and the gain is animated.
 * Awake loads the food item names and subscribes two handlers to static events. ShowAddExpHeroList
 * rebuilds the rows and sorts them by rank. ShowNextList then marks each row as full, short of
 * items or feedable. UpDateHeroExp records how many levels were gained and the target fill, and
 * Update animates the chosen row's bar from that shared state. DoExit returns to the screen that
 * opened the window and destroys it, which unsubscribes the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using GameLogic;
using GameLogic.Item.Hero;
using GameLogic.Item;

public class SCR_HeroAddExpMgr : MonoBehaviour
{
    public Dictionary<string, GameObject> BagItemNum = new Dictionary<string, GameObject>();
    /// <summary>
    /// Static flag shared with other scripts; each opening through ShowItemName clears it.
    /// </summary>
    public static bool ms_bFromBattleScene;

    /// <summary>
    /// Maps a running index among items of type 1 to the item name. Key 0 is the food that
    /// ShowFoodItem and ChangeList use.
    /// </summary>
    private Dictionary<int, string> m_dicAllFoodName = new Dictionary<int, string>();
    /// <summary>
    /// Hero rows keyed by their position in the incoming hero lists, not by sorted rank.
    /// ShowNextList walks keys 0..Count-1 and reads the parallel lists below with the same index.
    /// </summary>
    private Dictionary<int, GameObject> m_dicObj = new Dictionary<int, GameObject>();
    /// <summary>
    /// Names of heroes whose full-level picture has already been drawn, so ShowNextList redraws it
    /// only once per opening.
    /// </summary>
    private List<string> m_sFullLevelHeroName = new List<string>();
    /// <summary>
    /// m_HeroImg, m_HeroQuality, m_HeroLevel and m_HeroStarLevel are parallel lists filled in
    /// incoming order, so index i matches m_dicObj[i].
    /// </summary>
    private List<string> m_HeroImg = new List<string>();
    private List<string> m_HeroQuality = new List<string>();
    private List<int> m_HeroLevel = new List<int>();
    private List<int> m_HeroStarLevel = new List<int>();
    private List<int> m_HeroScale = new List<int>();
    /// <summary>
    /// Sorted rank to incoming list index, rebuilt on every list refresh.
    /// </summary>
    private static Dictionary<int, int> m_dicHeroCount = new Dictionary<int , int>();
    /// <summary>
    /// Rows in creation order; all are destroyed before each rebuild.
    /// </summary>
    private List<GameObject> m_lstAddExpHero = new List<GameObject>();
    private List<GameObject> m_lstBagItem = new List<GameObject>();
    /// <summary>
    /// Set in Awake, so the last window to wake becomes the instance.
    /// </summary>
    private static SCR_HeroAddExpMgr ms_instance;

    public GameObject _goExitBtn;

    public GameObject _goScrollPanel;

    public GameObject _goItemIndexPandel;

    public UILabel _FoodItemNameFirstNum;

    public UIGrid _Itemgrid;

    public SCR_HeroAddExp m_scrHeroAddExp;

    /// <summary>
    /// Chooses which Update branch runs; when true, the row's count label shows m_uUseItemNum
    /// during the animation.
    /// </summary>
    public bool m_bUseItems;

    public int m_uUseItemNum;

    /// <summary>
    /// Level-up effect currently shown; it is hidden two seconds later by LevelUp, or at once when
    /// another row's effect starts.
    /// </summary>
    private GameObject m_goLevelUp;

    private GameObject m_goItemNum;
    private GameObject m_goHeroAddExpRefreshObj;
    private GameObject m_goSpecialObj;
    private GameObject m_goGuideExpObj;
    private List<GameObject> m_lstUpgrade = new List<GameObject>();

    private UISprite[] m_uSpriteName;
    private UIScrollView m_scroll;
    private UIGrid m_grid;
    private UILabel m_LevelChange;
    private string m_sItemName;
    /// <summary>
    /// Read once when the object is created; the row whose hero has this name becomes the guide
    /// target.
    /// </summary>
    private string EatGuideName = GameLogic.Config.CSMainLineStrValueCfg.GetData("吃药膏指引").SContent;

    /// <summary>
    /// Latest hero level from UpDateHeroExp, written to the row's label on each full bar pass.
    /// </summary>
    private float m_fHeroLevel = 1f;
    /// <summary>
    /// Level for which level-up effects last played, compared with m_fHeroLevel so they do not
    /// repeat.
    /// </summary>
    private float m_fLevelUp = 1f;
    /// <summary>
    /// Fill fraction the bar stops at after the last full pass.
    /// </summary>
    private float m_fPercent;
    /// <summary>
    /// Float counter used as an integer dictionary key in GetItemName.
    /// </summary>
    private float m_fInDex;

    /// <summary>
    /// -1 means no bar animation, a positive value is the number of full fills left, and 0 means
    /// easing to m_fPercent.
    /// </summary>
    private int m_uFillNum = -1;
    /// <summary>
    /// Scratch counters for the rank computation, reset for every hero.
    /// </summary>
    private int ulstCounta;
    private int ulstCountb;
    private int ulstCountc;
    private int ulstCountd;
    /// <summary>
    /// Set when the hero reaches its cap; Update then shows the bar in yellow with a MAX label.
    /// </summary>
    private bool m_bExpBarMax;
    /// <summary>
    /// m_bOpenFromBag and m_bFromMainline decide where DoExit returns to.
    /// </summary>
    private bool m_bOpenFromBag;
    private bool m_bFromMainline;
    private bool m_bGuideUseItem;
    private bool m_bCheckCurState;
    private bool m_bCheckAddExpWndOpen;
    private bool m_bCheckSetFromMainHeroShow;
    private static int m_uEatGuideIndex = 0;
    private static int m_uFromHeroMainMgrHeroIndex = 0;

    private string m_HeroEatFood;
    private string m_sFromHeroMainMgrHero;
    /// <summary>
    /// Scroll panel position captured in Awake; SetShowFromHeroMainHero offsets from it.
    /// </summary>
    private Vector3 m_vecPOsParentObj = Vector3.one;
    /// <summary>
    /// Grid layout metrics shared statically, read before any rows are added.
    /// </summary>
    private static int m_uGridDivideLine = 0;
    private static float m_fGridDivideHeight = 0f;
    private static float m_fGridDivideWidth = 0f;

    #region 初始化函数
    /// <summary>
    /// GetItemName must run before any ShowFoodItem call, because that reads key 0 of the food
    /// table. Subscribing here pairs with the unsubscribes in OnDestroy.
    /// </summary>
    void Awake()
    {
        m_sFullLevelHeroName.Clear();
        ms_instance = this;
        GetItemName();
        m_bExpBarMax = false;
        m_bCheckAddExpWndOpen = true;

        // When the hero main window opened this one, its hero is remembered so that row gets a
        // marker and is scrolled into view.
        if (SCR_HeroMainMgr.f_instance != null && SCR_HeroMainMgr.f_instance.f_bFromHeroMainMgr)
        {
            m_sFromHeroMainMgrHero = SCR_HeroMainMgr.f_instance.f_sHeroName;
            m_bCheckSetFromMainHeroShow = true;
        }
    
        m_vecPOsParentObj = _goScrollPanel.transform.localPosition;
        m_uGridDivideLine = _goScrollPanel.GetComponentInChildren<UIGrid>().maxPerLine;
        m_fGridDivideHeight = _goScrollPanel.GetComponentInChildren<UIGrid>().cellHeight;
        m_fGridDivideWidth = _goScrollPanel.GetComponentInChildren<UIGrid>().cellWidth;

        SCR_Dll2Unity.ShowAddExpHeroListEvent +=new SCR_Dll2Unity.ShowAddExpHeroListDelegate(ShowAddExpHeroList);
        SCR_Dll2Unity.UpDateHeroExpEvent += new SCR_Dll2Unity.UpDateHeroExpDelegate(UpDateHeroExp);
        m_uSpriteName = new UISprite[4];
        m_scroll = _goScrollPanel.GetComponent<UIScrollView>();
        m_grid = _goScrollPanel.GetComponentInChildren<UIGrid>();
        m_bUseItems = false;
    }
    void Start()
    {
        // Assigning onClick replaces any handler already on the exit button.
        UIEventListener.Get(_goExitBtn).onClick = DoExit;
    }

    void GetItemName()
    {
        List<string> lstAllItem = GameLogic.Config.CSBaseItemCfg.GetAllItem();
        // Starting at -1 makes the first item of type 1 get key 0.
        m_fInDex = -1;

        for (int i = 0; i < lstAllItem.Count ;i++)
        {

            //如果物品类型为演出品，则加入m_dicAllFoodName表里，传进ID找物品名称
            if(GameLogic.Config.CSBaseItemCfg.GetData(lstAllItem[i]).f_uItemType == 1)
            {
                // Keys run from 0 in config order over items of type 1, so index 0 is the first
                // such item.
                m_fInDex++;
                m_dicAllFoodName.Add((int)m_fInDex, lstAllItem[i]);
            }
        }
    }

    /// <summary>
    /// With FromAddExp the passed count is shown as-is, otherwise the bag is queried; both always
    /// use the first food item found at load time.
    /// </summary>
    public void ShowFoodItem(int FoodNum = 0, bool FromAddExp = false)
    {
        //FromAddExp为真时，获得该饲料的数量
        int FoodItemCount = FromAddExp ? FoodNum : GameLogic.InitData.CSInitHeroData.GetBagItemCount(m_dicAllFoodName[0]);
        m_sItemName = m_dicAllFoodName[0];
        _FoodItemNameFirstNum.text = FoodItemCount.ToString();
    }

    /// <summary>
    /// Entry point when the window is opened. The two flags decide where DoExit returns to, and
    /// both default to true.
    /// </summary>
    public void ShowItemName(bool bFromBag = true, bool bFromMainline = true)
    {
        ms_bFromBattleScene = false;
        m_bOpenFromBag = bFromBag;
        m_bFromMainline = bFromMainline;
        // Clearing this lets full-level pictures be redrawn once on this opening.
        m_sFullLevelHeroName.Clear();

        //刷新化
        ShowFoodItem(0, false);
        // The list is refreshed after a delay so the hero rows exist before counts and states are
        // applied.
        Invoke("ChangeList", 0.2f);

        m_lstBagItem.Clear();
    }

    /// <summary>
    /// Plays the close sound, routes back to the opener, refreshes player info, ends the equip
    /// guide if active, removes objects outside this hierarchy, and then destroys the window. The
    /// open flag is cleared first so scripts polling f_bCheckAddExpWndOpen see it closed.
    /// </summary>
    private void DoExit(GameObject go)
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("返回关闭按钮");

        CSHeroMain.RetCanEquip();

        m_bCheckAddExpWndOpen = false;
       
        // Three routes: from the bag go to the main city and refresh the bag list; otherwise load
        // the level select scene, or show the mainline menu when opened from the mainline.
        if(m_bOpenFromBag)
        {
            GameLogic.Scene.CSSceneMgr.ShowMainCity(true);
            if (SCR_BagContentMgr.f_instance != null)
            {
                //刷新英雄列表
                SCR_BagContentMgr.f_instance.UpdateItemShowList();
            }
        }
        else
        {
            if (!m_bFromMainline)
            {

                GameLogic.Scene.CSLoadSceneUIRoot.LoadSceneUIRoot("selectLevelScene");
            }
            else
            {
                if (SCR_MainLineRoot.f_instance != null)
                {
                    SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
                }
            }

            // If the hero main window launched this one, it is reactivated, refreshed and reloaded
            // for its hero.
            if (SCR_HeroMainMgr.f_instance != null && SCR_HeroMainMgr.f_instance.f_bFromHeroMainMgr )
            {
                SCR_HeroMainMgr.f_instance.gameObject.SetActive(true);
                SCR_HeroMainMgr.f_instance.f_bIsRefresh = true;
                SCR_HeroMainMgr.f_instance.SetBagItemBtn();
                SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
                // Clearing this keeps the next Awake from picking up a stale hero.
                SCR_HeroMainMgr.f_instance.f_bFromHeroMainMgr = false;
                GameLogic.Framework.I_Unity2Dll.GetHeroMainData(SCR_HeroMainMgr.f_instance.f_sHeroName);
                SCR_ShowSpot.ms_goShowSpot.SetActive(true);
            }
        }
   
        // Same call as in UpDateHeroExp except that the fourth argument is true here.
        GameLogic.InitData.CSUserData.SetPlayerInfo(GameLogic.InitData.CSUserData.f_uLevel, GameLogic.InitData.CSUserData.f_uLevelExp, GameLogic.InitData.CSUserData.f_uVIPLevel, true, false);

        //指引
         if(SCR_GuideMgr.m_sCurGuide == "升级穿装备")
         {
            SCR_GuideMgr.DestroyGuideMark();

            //滑动结束以后，引导加空治装备
            SCR_HeroMainMgr.f_instance.CreateEquipeWireFrame();
         }

        // Upgrade effects and the pointer marker are not children of this window, so they are
        // destroyed separately before it goes.
        if (m_lstUpgrade != null && m_lstUpgrade.Count > 0)
        {
            for (int i = 0; i < m_lstUpgrade.Count; i++)
            {
                Destroy(m_lstUpgrade[i]);
            }
        }

        if (m_goSpecialObj != null)
        {
            Destroy(m_goSpecialObj);
        }

        // Destroying the object runs OnDestroy, which removes the event handlers.
        Destroy(gameObject);
    }

    #endregion

    #region 饲料显示函数集合
     /// <summary>
     /// Event handler that gets parallel lists, one entry per hero. It destroys the old rows, ranks
     /// the heroes, creates the rows in incoming order, reorders them by rank, resets the scroll,
     /// and then starts the guide or highlights the remembered hero.
     /// </summary>
     private void ShowAddExpHeroList(List<string> lstHeroName, List<string> lstHeroImg, List<string> lstHeroQuality, List<int> lstHeroLevel, List<int> lstHeroStarLevel, List<float> lstHeroCurExp, List<float> lstHeroMaxExp, List<int> lstHeroStage)
    {
        //升级完数值变化
        m_uFillNum = -1;

        for (int i = 0; i < m_lstAddExpHero.Count; i++)
        {
            Destroy(m_lstAddExpHero[i]);
        }

        m_lstAddExpHero.Clear();
        m_dicHeroCount.Clear();
        m_dicObj.Clear();
        m_HeroImg.Clear();
        m_HeroQuality.Clear();
        m_HeroLevel.Clear();
        m_HeroStarLevel.Clear();

        //英雄列表排序
        for (int i = 0; i < lstHeroName.Count; i++)
        {
            ulstCounta = 0;
            ulstCountb = 0;
            ulstCountc = 0;

            for (int j = 0; j < lstHeroName.Count; j++)
            {
                ulstCounta += lstHeroLevel[i] < lstHeroLevel[j] ? 1 : 0;

                if (lstHeroLevel[i] == lstHeroLevel[j])
                {
                    ulstCountb += lstHeroStage[i] < lstHeroStage[j] ? 1 : 0;
                    if (lstHeroStage[i] == lstHeroStage[j])
                    {
                        if (i > j)
                        {
                            ulstCountc += lstHeroStarLevel[i] > lstHeroStarLevel[j] ? 0 : 1;
                        }
                        if (i < j)
                        {
                            ulstCountc += lstHeroStarLevel[i] < lstHeroStarLevel[j] ? 1 : 0;
                        }
                    }
                }
            }

            ulstCountd = ulstCounta + ulstCountb + ulstCountc;
            // Add throws on a duplicate key, so this relies on the rank sum being unique per hero;
            // keys end up as 0..Count-1 and map rank to the original list index.
            m_dicHeroCount.Add(ulstCountd, i);
        }

        //排好顺序了，真正生成
        for (int i = 0; i < lstHeroName.Count; i++)
        {
            // Rows are created in incoming order at the grid origin; the grid positions them
            // later.
            GameObject scriptEat = GameLogic.Common.CSPrefabMgr.CreateGameObject("HeroExp");
            scriptEat.transform.parent = m_grid.transform;
            scriptEat.transform.localScale = Vector3.one;
            scriptEat.transform.localPosition = Vector3.zero;
            
            if (lstHeroName[i] == EatGuideName)
            {
                // Remembers the guide row for GuideUseExpItem.
                m_uEatGuideIndex = i;
                m_goGuideExpObj = scriptEat;
            }

            if(lstHeroName[i] == m_sFromHeroMainMgrHero)
            {
                m_uFromHeroMainMgrHeroIndex = i;
                m_goHeroAddExpRefreshObj = scriptEat;
            }

            m_lstAddExpHero.Add(scriptEat);
            // Keyed by incoming index to match the parallel lists filled next.
            m_dicObj.Add(i, scriptEat);
            m_HeroImg.Add(lstHeroImg[i]);
            m_HeroQuality.Add(lstHeroQuality[i]);
            m_HeroLevel.Add(lstHeroLevel[i]);
            m_HeroStarLevel.Add(lstHeroStarLevel[i]);
            //得到这个物体之后的脚本
            SCR_HeroAddExp m_scrHeroAddExp = scriptEat.GetComponent<SCR_HeroAddExp>();
            //赋值
            m_scrHeroAddExp.ShowHeroData(this, lstHeroName[i], lstHeroImg[i], lstHeroQuality[i], lstHeroLevel[i], lstHeroStarLevel[i], lstHeroCurExp[i], lstHeroMaxExp[i], lstHeroStage[i], scriptEat.transform.localPosition);

            Vector3 posChild = scriptEat.transform.localPosition;
        }

        // Re-parents each row in rank order so the grid, which lays out children in transform
        // order, shows them sorted; also turns the remembered hero's list index into its sorted
        // position.
        for (int i = 0; i < m_lstAddExpHero.Count;i++ )
        {
            m_lstAddExpHero[m_dicHeroCount[i]].transform.parent = m_grid.transform;
            m_lstAddExpHero[m_dicHeroCount[i]].transform.SetAsLastSibling();

            if (m_lstAddExpHero[m_dicHeroCount[i]] == m_goHeroAddExpRefreshObj)
            {
                m_uFromHeroMainMgrHeroIndex = i;
            }
        }

        // Asks the grid to lay out its children again, then lets the scroll view scroll and
        // returns it to its start.
        m_grid.repositionNow = true;
        m_scroll.enabled = true;
        m_scroll.ResetPosition();

        bool bFromShowMainHeroWnd = false;

        //引导过来
        if (SCR_GuideMgr.m_sCurGuide == "升级穿装备")
        {
            SCR_GuideMgr.CreateBgCollider(0.1f);
            bFromShowMainHeroWnd = true;
            Invoke("GuideUseExpItem", 0.1f);
        }

        if (!bFromShowMainHeroWnd)
        {
            SetShowFromHeroMainHero();
        }
    }

    /// <summary>
    /// Invoked by name from ShowItemName; uses the food name that ShowFoodItem stored.
    /// </summary>
    void ChangeList()
    {
        ShowNextList(m_sItemName, true, false);
    }

    /// <summary>
    /// The parameter hides the field of the same name. For every row it reads the hero name from
    /// the label, works out how many items fill the current level, and sets one of three states:
    /// full level, not enough items in the bag, or feedable.
    /// </summary>
    public void ShowNextList(string m_sItemName, bool StateForm = false, bool FromExp = false)
    {
        // The first property value of the item is the exp one item gives.
        float ItemExpValue = GameLogic.Config.CSItemPropertyCfg.GetData(m_sItemName)[0].f_uPropertyValue;
        int ItemNum = GameLogic.InitData.CSInitHeroData.GetBagItemCount(m_sItemName);

        for (int i = 0; i < m_dicObj.Count; i++)
        {
            UIButton CBtn = m_dicObj[i].GetComponent<UIButton>();
            // Relies on the prefab's third child being the hero name label.
            GameObject CLabel = m_dicObj[i].transform.GetChild(2).gameObject;
            GameObject goFather = m_dicObj[i];
            SCR_HeroAddExp scrFather = goFather.GetComponent<SCR_HeroAddExp>();
            GameObject FatherChild = scrFather.f_heroPic;
            SCR_HeroPicture scrChild = FatherChild.GetComponent<SCR_HeroPicture>();
            float fScale = GameLogic.Config.CSBaseScaleValueCfg.GetData("英雄列表头像缩放").f_fItemScale;
            UISprite usrt = goFather.GetComponent<UISprite>();

            //得到英雄的名字和级别
            UILabel uLabel = CLabel.GetComponent<UILabel>();
            string HeroName = uLabel.text;
            int uHeroCurLevel = GameLogic.InitData.CSHeroData.GetHeroData(HeroName).f_uCurHeroLevel;

            //当前英雄升到下一级需要经验值
            float HeroExp = GameLogic.InitData.CSHeroData.GetHeroData(HeroName).f_uMaxHeroLevelExp - GameLogic.InitData.CSHeroData.GetHeroData(HeroName).f_uCurHeroLevelExp;
            // Items needed is rounded up: with 250 exp missing and 100 exp per item, the integer
            // division gives 2 and the leftover 0.5 bumps it to 3.
            float NeedItemNum = HeroExp / ItemExpValue;
            // Casting both sides to int truncates before dividing, so a fractional item value
            // changes this result; the float ratio above is what decides the round-up.
            int NeedNum = (int)HeroExp / (int)ItemExpValue;

		    if(NeedItemNum - NeedNum > 0)
			{
				NeedNum++;
			}

            
            //显示数字
            if (StateForm)
            {
                //所需物品数量
                scrFather._ItemNum.gameObject.SetActive(true);
                scrFather._ItemNum.text = NeedNum.ToString();
                // Red when the bag holds fewer items than this hero needs, the normal tint
                // otherwise.
                scrFather._ItemNum.color = NeedNum > ItemNum ? new Color(1.0f, 0f, 0f, 1f) : new Color(1.0f, 0.757f, 0.603f, 1f);
            }

            // Player level selects the soldier level cap from the user level table.
            int uCurPlayerLevel = GameLogic.InitData.CSUserData.f_uLevel;

            // A hero counts as full when it reaches either its own max level or the soldier level
            // cap for the player's current level, whichever comes first.
            if (uHeroCurLevel >= GameLogic.Config.CSSoldierCfg.GetData(HeroName).f_uMaxLevel  || uHeroCurLevel >= GameLogic.Config.CSUserLevelExpCfg.GetData(uCurPlayerLevel).f_uSoliderLevel)
            {
                //升满级状态
                CBtn.enabled = false;
                usrt.spriteName = "喂食底板_灰";

                // The full-level picture is redrawn only once per hero; the list is cleared each
                // time the window is opened or refreshed from outside.
                if(!m_sFullLevelHeroName.Contains(HeroName))
                {
                    //改变立绘
                    m_sFullLevelHeroName.Add(HeroName);
                    scrChild.InitHeroPicture(m_HeroImg[i], m_HeroQuality[i], uHeroCurLevel, m_HeroStarLevel[i], fScale, true);
                }
            }
            else if (NeedNum > ItemNum)
            {
                //资源不足状态
                CBtn.enabled = false;
                usrt.spriteName = "喂食底板_灰";

                //改变立绘
                scrChild.InitHeroPicture(m_HeroImg[i], m_HeroQuality[i], uHeroCurLevel, m_HeroStarLevel[i], fScale, true); 
            }
            else
            {
                //资源充足状态
                CBtn.enabled = true;
                usrt.spriteName = "喂食底板";
                scrChild.InitHeroPicture(m_HeroImg[i], m_HeroQuality[i], uHeroCurLevel, m_HeroStarLevel[i], fScale, false);
            }
        }
    }

    /// <summary>
    /// Runs 0.1 s after the list is built during the equip guide. Scrolling is turned off so the
    /// highlighted button stays under the frame. Needs the guide hero's row to exist.
    /// </summary>
    private void GuideUseExpItem()
    {
        m_scroll.enabled = false;
        SCR_GuideMgr.DestroyGuideMark();
        m_bGuideUseItem = true;

        //先拿到该物体上的button组件上的sprite
        SCR_HeroAddExp scrEatExp = m_goGuideExpObj.GetComponent<SCR_HeroAddExp>();
        UISprite uSprt = scrEatExp._goPressSmallBtn.GetComponent<UISprite>();

        // The frame is placed in UIRoot local space, so the button's world position is converted.
        Vector3 vPos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(uSprt.transform.position);

        CSWireFrame.CreateWireFrame(vPos, uSprt.width, uSprt.height, CSWireFrame.TipPos.Up, "给这个士兵吃虾米");
    }

    /// <summary>
    /// Adds a marker under the remembered hero's row and moves the panel so the row is in view.
    /// Needs that hero's row to exist when the flag is set.
    /// </summary>
    private void SetShowFromHeroMainHero()
    {
        if(m_bCheckSetFromMainHeroShow)
        {
            SCR_HeroAddExp scrHeroAddExp = m_goHeroAddExpRefreshObj.GetComponent<SCR_HeroAddExp>();
            GameObject goSpecial = GameLogic.Common.CSPrefabMgr.CreateGameObject("SpecialDirection");
            goSpecial.transform.parent = scrHeroAddExp._goSpecialParent.transform;
            goSpecial.transform.localScale = Vector3.one;
            goSpecial.transform.localPosition = Vector3.zero;
            m_goSpecialObj = goSpecial;

            // Scrolls the panel so the hero's row is in view. Integer division happens before
            // CeilToInt, so with 4 per line index 9 gives row 2, minus 1, times cell height.
            float fTemp = (Mathf.CeilToInt(m_uFromHeroMainMgrHeroIndex / m_uGridDivideLine) - 1) * m_fGridDivideHeight;
            // Only y changes; x keeps the start position and z is set to 0.
            Vector3 vecAdjustPos = new Vector3(m_vecPOsParentObj.x, m_vecPOsParentObj.y + fTemp, 0);

            _goScrollPanel.transform.localPosition = vecAdjustPos;
        }
    }

    public bool f_bCheckSetFromMainHeroShow
    {
        get { return m_bCheckSetFromMainHeroShow; }
    }

    /// <summary>
    /// UpDateHeroExp turns scrolling back on after the guide turned it off.
    /// </summary>
    public void SetScrollViewState(bool bState)
    {
        _goScrollPanel.GetComponent<UIScrollView>().enabled = bState;
    }

    #endregion

    /// <summary>
    /// Animates the bar of the row in m_scrHeroAddExp while m_uFillNum is 0 or more. Example: from
    /// level 3 to 5 with 30 of 120 exp, m_uFillNum is 2. The bar fills twice, updating the label
    /// each time, and then stops just under 0.25, after which the row reference is cleared.
    /// </summary>
    void Update()
    {
        // The Unity object check also fails for a destroyed row.
        if (m_scrHeroAddExp && m_uFillNum >= 0)
        {
            //经验条变化
            if (!m_bUseItems)
            {
                // At 120 per second the bar fills within a frame or two, so each level-up pass is
                // close to instant.
                m_scrHeroAddExp._HeroExpBar.fillAmount += Time.deltaTime * 120;
                m_scrHeroAddExp._ItemNum.gameObject.SetActive(true);
            }
            else
            {
                m_scrHeroAddExp._HeroExpBar.fillAmount += Time.deltaTime * 120;
                m_scrHeroAddExp._ItemNum.text = m_uUseItemNum.ToString();
                m_scrHeroAddExp._ItemNum.gameObject.SetActive(true);
                m_goItemNum = m_scrHeroAddExp._ItemNum.gameObject;
            }

            //经验条变满
            if (m_uFillNum > 0 && m_scrHeroAddExp._HeroExpBar.fillAmount >= 1)
            {
                //等级变化
                if (m_scrHeroAddExp == null || m_scrHeroAddExp.f_heroLevelLabel == null || GameLogic.InitData.CSHeroData.f_AllHeroData == null || m_scrHeroAddExp.f_sHeroName == null || GameLogic.InitData.CSHeroData.f_AllHeroData.Count == 0)
                {
                    return;
                }

                // Repeated test so the level label is only touched when the null guard above has
                // passed.
                if (m_uFillNum > 0 && m_scrHeroAddExp._HeroExpBar.fillAmount >= 1)
                {
                    m_scrHeroAddExp.f_heroLevelLabel.text = m_fHeroLevel.ToString();
                    m_LevelChange = m_scrHeroAddExp.f_heroLevelLabel;
                    
                    m_scrHeroAddExp.f_heroLevelLabel.width = 60;
                    m_scrHeroAddExp.f_heroLevelLabel.height = 60;

                    // Level-up effects run only when the shown level actually changed, so several
                    // fills to the same level play the sound once.
                    if (m_fLevelUp != m_fHeroLevel)
                    {
                       //任务引导
                       m_bCheckCurState = true;

                       GameLogic.Framework.I_Unity2Dll.PlaySound("兵种升级");
                       if (m_goLevelUp != m_scrHeroAddExp._LevelUp && m_goLevelUp != null)
                       {
                          m_goLevelUp.SetActive(false);
                       }

                       m_goLevelUp = m_scrHeroAddExp._LevelUp;
                       m_goLevelUp.SetActive(true);
                       // The effect is hidden after 2 s. The label is enlarged to 60 here and
                       // returned to 30 after 0.2 s by LevelChange.
                       Invoke("LevelUp", 2f);
                       m_scrHeroAddExp.m_bUpgrade = true;

                       m_fLevelUp = m_fHeroLevel;
                       Invoke("LevelChange", 0.2f);
                    }
                }

                // Resetting the bar and counting down one level; when the count reaches 0 the next
                // block eases the bar to the final percentage.
                m_scrHeroAddExp._HeroExpBar.fillAmount = 0;
                m_uFillNum--;
            }

            //经验条变化完
            if (m_uFillNum == 0 && m_scrHeroAddExp._HeroExpBar.fillAmount >= m_fPercent)
            {
                if (m_scrHeroAddExp._HeroExpBar.fillAmount > m_fPercent)
                {
                    // Clamps just under the target so it does not overshoot.
                    m_scrHeroAddExp._HeroExpBar.fillAmount = m_fPercent - 0.001f;
                }
                // Keeps at least 0.19 of the bar visible.
                if (m_scrHeroAddExp._HeroExpBar.fillAmount <= 0.19f)
                {
                    m_scrHeroAddExp._HeroExpBar.fillAmount = 0.19f;
                }
                if (m_bExpBarMax)
                {
                    m_bExpBarMax = false;
                    m_scrHeroAddExp._HeroExpBar.color = Color.yellow;
                    m_scrHeroAddExp._ItemNum.gameObject.SetActive(true);
                    m_scrHeroAddExp._ItemNum.text = "MAX";
                }
                // Ends the animation until another row is set and UpDateHeroExp gives a new fill
                // count.
                m_scrHeroAddExp = null;
                m_uFillNum = -1;
            }
        }
    }

    /// <summary>
    /// Hides whichever effect m_goLevelUp refers to when it fires.
    /// </summary>
    private void LevelUp()
    {
        m_goLevelUp.SetActive(false);
    }

    /// <summary>
    /// Restores the label size and clears the level-up state flag that other scripts read through
    /// f_bCheckCurState.
    /// </summary>
    private void LevelChange()
    {
        m_LevelChange.width = 30;
        m_LevelChange.height = 30;
        m_bCheckCurState = false;
    }

    /// <summary>
    /// Event handler after feeding: refreshes every row's state and the player info, and stores the
    /// new level. Without bflag it stops before any bar animation is set up.
    /// </summary>
    void UpDateHeroExp(string sHeroName,int uHeroPreLevel ,int uHeroPreLevelExp, int uHeroCurLevel, int uHeroCurLevelExp, int uHeroAddExp, int uHeroMaxExp, bool bflag)
    {
        f_instance.SetScrollViewState(true);
        // A fixed item name is used here, not m_sItemName.
        string sItemName = "小饲料";
        f_instance.ShowNextList(sItemName, true, true);

        GameLogic.InitData.CSUserData.SetPlayerInfo(GameLogic.InitData.CSUserData.f_uLevel, GameLogic.InitData.CSUserData.f_uLevelExp, GameLogic.InitData.CSUserData.f_uVIPLevel, false, false);
        m_fHeroLevel = uHeroCurLevel;

        if (!bflag)
        {
            return;
        }

        //如果英雄满级
        int uHeroMaxLevel = GameLogic.Config.CSSoldierCfg.GetData(sHeroName).f_uMaxLevel;
        int uCurPlayerLevel = GameLogic.InitData.CSUserData.f_uLevel;
        // The lower of the hero's own cap and the player's soldier cap; for example caps of 60 and
        // 40 give 40.
        int uMinLVl = GameLogic.Config.CSUserLevelExpCfg.GetData(uCurPlayerLevel).f_uSoliderLevel >= uHeroMaxLevel ? uHeroMaxLevel : GameLogic.Config.CSUserLevelExpCfg.GetData(uCurPlayerLevel).f_uSoliderLevel;

        // Max state only when the hero sits at the lower of its own cap and the player's soldier
        // cap and its exp is within one point of full.
        if (uHeroCurLevel == uMinLVl && uHeroCurLevelExp + 1 >= uHeroMaxExp)
        {
            m_bExpBarMax = true;

            // With no row selected it returns before the fill count is set, so Update stays idle.
            if (m_scrHeroAddExp == null)
            {
                return;
            }
        }
        // -1 means no animation is running; otherwise the new level gains are added to the ones
        // still pending.
        if (m_uFillNum == -1)
        {
            m_uFillNum = uHeroCurLevel - uHeroPreLevel;
        }
        else
        {
            m_uFillNum += uHeroCurLevel - uHeroPreLevel;
        }

        // Target fill for the last pass, for example 30 of 120 exp gives 0.25.
        m_fPercent = (uHeroCurLevelExp * 1.0f) / (uHeroMaxExp * 1.0f);
    }

    #region

    /// <summary>
    /// Read by other scripts; false once DoExit has started closing.
    /// </summary>
    public bool f_bCheckAddExpWndOpen
    {
        get { return m_bCheckAddExpWndOpen; }
    }

    /// <summary>
    /// Ends the current guide by removing its marker, marking it finishable and finishing it, in
    /// that order.
    /// </summary>
    public void CreateClostWireFrame()
    {
        SCR_GuideMgr.DestroyGuideMark();
        SCR_GuideMgr.CanFinishGuide();
        SCR_GuideMgr.FinishedGuide();
    }

    public bool f_bGuideUseItem
    {
        get { return m_bGuideUseItem; }
    }

    /// <summary>
    /// Set from outside to choose the row whose bar Update animates.
    /// </summary>
    public SCR_HeroAddExp f_scrHeroAddExp
    {
        get { return m_scrHeroAddExp; }
        set { m_scrHeroAddExp = value; }
    }


    public string f_sItemName
    {
        get { return m_sItemName; }
    }

    public List<GameObject> f_lstBagItem
    {
        get { return m_lstBagItem; }
    }

    public static SCR_HeroAddExpMgr f_instance
    {
        get { return ms_instance; }
    }

    public List<GameObject> f_lstUpgrade
    {
        get { return m_lstUpgrade; }
    }
    
    public bool f_bCheckCurState
    {
        get { return m_bCheckCurState; }
        set { m_bCheckCurState = value; }
    }

    /// <summary>
    /// Settable from outside, so the next level change can play its effects again.
    /// </summary>
    public float f_fLevelUp
    {
        get { return m_fLevelUp; }
        set { m_fLevelUp = value; }
    }

    public string f_HeroEatFood
    {
        get { return m_HeroEatFood; }
        set { m_HeroEatFood = value; }
    }
    #endregion
    /// <summary>
    /// Runs when DoExit destroys the window, undoing the subscriptions made in Awake.
    /// </summary>
    void OnDestroy()
    {
        // Unsubscribing here keeps the static events from calling back into a destroyed window.
        SCR_Dll2Unity.ShowAddExpHeroListEvent -= new SCR_Dll2Unity.ShowAddExpHeroListDelegate(ShowAddExpHeroList);
        SCR_Dll2Unity.UpDateHeroExpEvent -= new SCR_Dll2Unity.UpDateHeroExpDelegate(UpDateHeroExp);
    }
}
