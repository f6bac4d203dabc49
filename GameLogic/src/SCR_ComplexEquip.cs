/*
 * Runs the hero-equipment slot UI, made of four MonoBehaviours. SCR_ComplexEquip draws one
 * equipment slot from a state string and opens the equip detail window when clicked.
 * SCR_ComplexMidWnd lists the materials for a crafted item and enables its craft button from
 * begin/item/end callbacks raised on SCR_Dll2Unity. It builds one SCR_ComplexItem per material
 * and, after a successful craft, asks for the chip info again. SCR_ComplexWayItem is one row in a
 * list of places that drop an item; clicking it either shows an activity tip or jumps to the level
 * and tears down the hero windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Item.Hero;
using GameLogic.Config;
using GameLogic.Common.Icon;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Scene;

public class SCR_ComplexEquip : MonoBehaviour 
{
    /// <summary>
    /// Each instance's Awake overwrites this, so f_instance returns whichever SCR_ComplexEquip woke
    /// last.
    /// </summary>
    private static SCR_ComplexEquip ms_instance;

    public GameObject _goRune;
    public GameObject _goAdd;
    public GameObject _goCommonBaseItemParent;
    public GameObject _promptLabel;
    /// <summary>
    /// Slot index set in the inspector. Start copies it into m_uID, which the f_uID setter can
    /// later replace.
    /// </summary>
    public int _uID;
    private int    m_uID;
    private string m_sHeroName;
    private string m_sItemName;

    private SCR_ComplexDescWnd m_scrComplexDesc;
    private SCR_HeroMainMgr m_scrHeroMainMgr;
    private GameObject m_commonBaseItemObj;




    void Awake()
    {
        // Set in Awake rather than Start so that other scripts' Start methods can already read
        // f_instance.
        ms_instance = this;
    }


    
    void Start()
    {
        // From here on, clicks and CreateComplexDescWnd use m_uID. _uID is still read directly in
        // Init and SetBtnLabel.
        m_uID = _uID;
        m_scrHeroMainMgr = SCR_HeroMainMgr.f_instance;

        UIEventListener.Get(gameObject).onClick = ClickFunc;
        UIEventListener.Get(_goRune).onClick = ClickFunc;
    }


    /// <summary>
    /// sEquipState picks both the "+" badge and the icon look. A string that matches none of the
    /// five cases leaves the icon as it was. uPart is the equipment index passed to
    /// GetNeedItemName.
    /// </summary>
    public void Init(string sHeroName, string sEquipState, int uHeroLevel, int uHeroStage, int uPart)
    {
        // Init can run before this object's Start has cached the manager, so the manager is
        // fetched here when the field is still empty.
        if (m_scrHeroMainMgr == null)
        {
            m_scrHeroMainMgr = SCR_HeroMainMgr.f_instance;
        }

        // Must be set before SetAddState, which builds its config key from m_sHeroName.
        m_sHeroName = sHeroName;
        m_sItemName = I_Unity2Dll.RetAdvanceNeedItem(sHeroName, _uID);//根据id得到装备名字
        float fScale = CSBaseScaleValueCfg.GetData( "英雄主界面装备" ).f_fItemScale;
        Transform parent = _goCommonBaseItemParent.transform;

        //创建icon
        if( m_commonBaseItemObj == null )
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem( parent, fScale );
        }

        // Hidden by default. Only the 无装备 branch below can turn it back on.
        _promptLabel.SetActive( false );

        SetAddState( sEquipState, uHeroLevel, uHeroStage, uPart );

        switch (sEquipState)
        {
            case "无装备":
                // Every state passes false, false, 0.4f, 0.4f except 已装备, which passes false,
                // true, 1f, 1f.
                CSCommonBaseItem.f_instance.InitCommonBaseItem( m_commonBaseItemObj, m_sItemName, false, false, 0.4f, 0.4f );
                m_scrHeroMainMgr.CheckEquip();

                // The prompt shows when RetPromptState finds that every base material can be
                // farmed right now.
                _promptLabel.SetActive( RetPromptState() );

                break;

            case "已装备":
                CSCommonBaseItem.f_instance.InitCommonBaseItem( m_commonBaseItemObj, m_sItemName, false, true, 1f, 1f );
                m_scrHeroMainMgr.CheckEquip();

                break;
            case "未装备":
                CSCommonBaseItem.f_instance.InitCommonBaseItem( m_commonBaseItemObj, m_sItemName, false, false, 0.4f, 0.4f );
                m_scrHeroMainMgr.CheckEquip();
                break;
            case "可装备":
                CSCommonBaseItem.f_instance.InitCommonBaseItem( m_commonBaseItemObj, m_sItemName, false, false, 0.4f, 0.4f );
                m_scrHeroMainMgr.CheckEquip();
                break;
            case "可合成":
                CSCommonBaseItem.f_instance.InitCommonBaseItem( m_commonBaseItemObj, m_sItemName, false, false, 0.4f, 0.4f );
                m_scrHeroMainMgr.CheckEquip();
                break;
        }



        
    }

    //设置+标志
    private void SetAddState(string sEquipState, int uHeroLevel, int uHeroStage, int uPart)
    {
        switch (sEquipState)
        {
            case "无装备":
                _goAdd.SetActive(false);
                break;
            case "已装备":
                _goAdd.SetActive(false);
                break;
            case "未装备":
                _goAdd.SetActive(true);
                // The advance config key is hero name plus "_" plus stage, so hero "A" at stage 3
                // looks up "A_3". The part's item name from that entry then gives its required
                // level.
                int uNeedLevel = CSBaseItemCfg.GetData( CSHeroAdvanceCfg.GetData( m_sHeroName + "_" + uHeroStage ).GetNeedItemName(uPart) ).f_uNeedLevel;
                bool bIsHeroLevelArrive = uHeroLevel >= uNeedLevel;

                // Example: hero level 30 with a required level of 32 gives 30 >= 32 false, so the
                // _不正常 sprite is used.
                _goAdd.GetComponent<UISprite>().spriteName = bIsHeroLevelArrive ? "英雄进阶技能_正常" : "英雄进阶技能_不正常";
                break;
            case "可装备":
                _goAdd.SetActive(true);
                int uAdvNeedLevel = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(m_sHeroName + "_" + uHeroStage).GetNeedItemName(uPart)).f_uNeedLevel;
                bool bIsArrive = uHeroLevel >= uAdvNeedLevel;

                _goAdd.GetComponent<UISprite>().spriteName = bIsArrive ? "英雄进阶技能_正常" : "英雄进阶技能_不正常";
                break;
            case "可合成":
                _goAdd.SetActive(true);
                int uTmpNeedLevel = CSBaseItemCfg.GetData(CSHeroAdvanceCfg.GetData(m_sHeroName + "_" + uHeroStage).GetNeedItemName(uPart)).f_uNeedLevel;
                bool bTmpIsArrive = uHeroLevel >= uTmpNeedLevel;

                _goAdd.GetComponent<UISprite>().spriteName = bTmpIsArrive ? "英雄进阶技能_正常" : "英雄进阶技能_不正常";
                break;
        }
    }

     /// <summary>
     /// Returns true only if every base material of m_sItemName passes IsOpenCondition. It stops at
     /// the first failure. When the item has no base-material list, or an empty one, the item
     /// itself is tested instead.
     /// </summary>
     public bool RetPromptState()
     {
         bool bRet = false;
         List<string> list = CSEquipComplexCfg.RetBottomItem(m_sItemName);
         if( null != list && list.Count > 0 )
         {
             for( int i=0; i<list.Count; i++ )
             {
                 bool bTmp = IsOpenCondition( list[i] );
                 if( !bTmp )
                 {
                     bRet = false;
                     break;
                 }
                 else
                 {
                     bRet = true;
                 }
             }
         }
         else
         {
             bRet = IsOpenCondition( m_sItemName );
         }

         return bRet;
     }

     public bool IsOpenCondition(string sItemName)
     {
          bool bRet = false;
          // IsOpenCondition returns false outright when no drop-level list exists or the account
          // lacks the 解锁扫荡 key.
          List<string> lst = CSInitFbItemAward.RetItemAwardFbList(sItemName);
          if( null != lst && SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey( "解锁扫荡" ) )
          {
              for( int i=0; i<lst.Count; i++ )
              {
                  // A level qualifies if its name marks one of the three activity types. It also
                  // qualifies if it has star data and either contains 竞技精英 or contains 普通 with
                  // exactly 3 stars. RetSweepState in SCR_ComplexWayItem applies the same star
                  // rule.
                  if( lst[i].Contains( "NewGamingType" ) ||
                      lst[i].Contains( "threeMinutes" ) ||
                      lst[i].Contains( "FightGoldHill" ) ||
                      ( SCR_AccountDataMgr.f_dicStarInfo != null &&
                      SCR_AccountDataMgr.f_dicStarInfo.ContainsKey( lst[i] ) &&
                      ( lst[i].Contains("竞技精英") || ( lst[i].Contains( "普通" ) && SCR_AccountDataMgr.f_dicStarInfo[lst[i]] == 3 ) ) ) )
                  {
                      bRet = true;
                      break;
                  }
              }
          }

          return bRet;
     }




     private void ClickFunc(GameObject go)
     {
         // Sound and guide-mark removal happen before the checks below, so a blocked click still
         // gives feedback.
         I_Unity2Dll.PlaySound( "点击界面正确响应" );
         SCR_GuideMgr.DestroyGuideMark();


         bool bIsCanInlay = I_Unity2Dll.RetbIsCanInlay();
         // When I_Unity2Dll reports that inlaying is not possible, the click does nothing more.
         if( !bIsCanInlay )
         {
             return;
         }


         // While a guide is running, the slot opens only during the 穿装备 guide or after that guide
         // has been finished.
         if( SCR_GuideMgr.m_bGuideState && SCR_GuideMgr.m_sCurGuide != "穿装备" && !I_Unity2Dll.CheckFinished( "穿装备" ) )
         {
             CSShowWaveLabel.ShowWaveLabel( "该功能暂时未开启", Vector3.zero);
             return;
         }

         CreateComplexDescWnd( m_uID );
     }

     
     

     /// <summary>
     /// The parameter shadows the m_uID field. ClickFunc passes the field, so the two hold the same
     /// value.
     /// </summary>
     private void CreateComplexDescWnd(int m_uID)
     {

         // The hero model is flagged off and hidden before the window is built over it.
         SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel = false;

         m_scrHeroMainMgr.ShowOrHideModel( false );
         int uEquipState = I_Unity2Dll.RetEquipState( m_sHeroName, m_uID );

         // The window is parented to the hero main manager's parent and reset to zero position and
         // unit scale, which keeps it aligned in that UI space.
         GameObject go = I_Unity2Dll.CreateGameObject( "EquipWnd");
         go.transform.parent = SCR_HeroMainMgr.f_instance.transform.parent;
         go.transform.localPosition = Vector3.zero;
         go.transform.localScale = Vector3.one;

         m_scrComplexDesc = go.GetComponent<SCR_ComplexDescWnd>();
         // Passes _uID, the inspector value, while the state lookup above and the rune setup below
         // use the m_uID argument.
         m_scrComplexDesc.SetBtnLabel( m_sHeroName, _uID, m_sItemName, uEquipState, go.transform );
         m_scrComplexDesc.SetEquipItemInfo( m_sItemName );


         // Rune setup runs only when the slot's state code equals 4.
         if( 4 == uEquipState )
         {
             SetRuneIcon( go );
             I_Unity2Dll.GetRuneWndInfo( go, m_sHeroName, m_uID );

         }

         // Records which slot opened the window on the shared hero manager.
         SCR_HeroMainMgr.f_instance.f_uEquipIndex = m_uID;




         switch( SCR_GuideMgr.m_sCurGuide )
         {
             case "穿装备":
                 SCR_GuideMgr.CreateBgCollider( 0.1f );
                 // Invoke finds CreateWireFrame by its name string, so renaming that method stops
                 // the guide frame from appearing without any compile error. The 0.1s delay
                 // matches the background collider's delay.
                 base.Invoke( "CreateWireFrame", 0.1f );

                 break;
             case "升级穿装备":
                 SCR_GuideMgr.CreateBgCollider( 0.1f );
                 base.Invoke( "CreateWireFrame", 0.1f );

                 break;
             case "扫荡":
                 SCR_GuideMgr.CreateBgCollider( 0.1f );
                 base.Invoke( "CreateWireFrame", 0.1f );

                 break;
         }
             
     }



     private void SetRuneIcon(GameObject go)
     {
         // Heroes below stage 4 skip all rune logic, and RunObj is hidden in both branches.
         int uStage = CSHeroData.GetHeroData( m_sHeroName ).f_uHeroStage;
         // The window's first child must contain a child named RunObj, otherwise this line throws.
         GameObject runObj = go.transform.GetChild(0).FindChild( "RunObj" ).gameObject;
         if( uStage >= 4 )
         {
             Dictionary<int, string> dicHeroEquip = new Dictionary<int, string>();//第一个参数为第几个装备，第二个参数，是装备的状态
             Dictionary<int, string> dicHeroRuneIcon = new Dictionary<int, string>();//第一个参数为第几个装备，第二个参数，是装备的icon

             dicHeroRuneIcon.Clear();
             dicHeroEquip.Clear();

             CSHeroData dataItem = CSHeroData.GetHeroData( m_sHeroName );
             int uHeroAdvance = dataItem == null ? 1 : dataItem.f_uHeroStage;
             // Walks equipment slots 1 to 4 and stores each one under key i, so slot 1 is key 0.
             for( int i=0; i<4; i++ )
             {
                 int uState = I_Unity2Dll.RetEquipState( m_sHeroName, i + 1 );
                 dicHeroEquip.Add( i, CSHeroMain.GetEquipLabel( uState ) );
                 string sValue1 = "";
                 // Each slot uses the grey icon by default and switches to the colour icon only
                 // when its state code is 4.
                 sValue1 = CSBaseItemCfg.GetData( CSHeroAdvanceCfg.GetData( m_sHeroName + "_" + uHeroAdvance ).GetNeedItemName( i + 1 ) ).f_sGreyIconId;
                 if( 4 == uState )
                 {
                     sValue1 = CSBaseItemCfg.GetData( CSHeroAdvanceCfg.GetData( m_sHeroName + "_" + uHeroAdvance ).GetNeedItemName( i + 1 ) ).f_sColorIconId;
                 }
                 
                 dicHeroRuneIcon.Add( i, sValue1 );
             }

             

             I_Unity2Dll.RetMainLineValueCfgNum( "装备个数" );

             runObj.SetActive( false );
             // m_uID must be between 1 and 4, because the dictionaries only have keys 0 to 3. Slot
             // 2, for example, reads key 1. Any other value throws KeyNotFoundException.
             if( dicHeroRuneIcon[m_uID - 1] != "none" )
             {
                 switch( dicHeroEquip[m_uID - 1] )
                 {
                     case "已装备":
                         // Only an equipped slot with a real icon, meaning one that is not "none",
                         // triggers a rune change in the detail window.
                         SCR_ComplexDescWnd.f_instance.RuneChange( null );
                         break;
                     case "未装备":
                         break;
                     case "可装备":
                         break;
                     case "可合成":
                         break;
                     case "无装备":
                         break;
                 }
             }
         }
         else
         {
             runObj.SetActive( false );
         }
         
     }


     /// <summary>
     /// Target of the delayed Invoke in CreateComplexDescWnd. It needs m_scrComplexDesc to have
     /// been set there first.
     /// </summary>
     private void CreateWireFrame()
     {
         m_scrComplexDesc.CreateWireFrame();
     }



     public int f_uID
     {
         set { m_uID = value; }
     }

     public static SCR_ComplexEquip f_instance
     {
         get { return ms_instance; }
     }


     //设置英雄名字
     public void SetComplexItem(string sHeroName)
     {
         m_sHeroName = sHeroName;
     }





     /// <summary>
     /// Drops only the reference. The icon object is a child of this hierarchy and is not destroyed
     /// here.
     /// </summary>
     void OnDestroy()
     {
         m_commonBaseItemObj = null;
     }
}













/// <summary>
/// 装备界面
/// </summary>



public class SCR_ComplexItem : MonoBehaviour 
{
    public GameObject _goArrow;
    public GameObject _goMark;
    public GameObject _goLabel;
    public GameObject _goCommonBaseItemParent;

    private string m_sItemName;
    /// <summary>
    /// Needed and owned counts for this material. Only the needed count is sent on when the item is
    /// clicked.
    /// </summary>
    private int    m_uNeedItem;
    private int    m_uOwnItem;
    private GameObject m_commonBaseItemObj;



    void Awake()
    {
        // Mark, arrow and count label all start hidden. SetComplexChip shows the label and
        // SetComplexItemMark chooses between mark and arrow.
        _goMark.SetActive(false);
        _goArrow.SetActive(false);
        _goLabel.SetActive(false);
    }


    
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = ClickFunc;
    }


    private void ClickFunc(GameObject go)
    {
        // The guide mark is removed only during the 扫荡 guide. Clicks at other times keep it.
        if( SCR_GuideMgr.m_sCurGuide == "扫荡" )
        {
            SCR_GuideMgr.DestroyGuideMark();
        }

        CSAudioMgr.PlaySound("点击界面正确响应");
        // Opens the mid window for this material. It relies on SCR_ComplexDescWnd.f_instance
        // already existing.
        SCR_ComplexDescWnd.f_instance.ShowComplexMidWnd( m_sItemName, m_uNeedItem );
    }

    public void SetComplexChip(string sItemName, int uNeedCount, int uOwnCount)
    {
        m_uNeedItem = uNeedCount;
        m_uOwnItem = uOwnCount;
        m_sItemName = sItemName;

        
        CreateCommonBaseItem();

        _goLabel.SetActive(true);
        // Shows owned over needed, so owning 3 of 5 displays "3/5".
        _goLabel.GetComponent<UILabel>().text = uOwnCount.ToString() + "/" + uNeedCount.ToString();
    }


    /// <summary>
    /// Same icon set-up as SetComplexChip, but the count label keeps whatever visibility it had.
    /// </summary>
    public void SetComplexMidItem( string sItemName )
    {
        m_sItemName = sItemName;

        CreateCommonBaseItem();
    }

    /// <summary>
    /// Creates the icon once per item, then re-initialises it with the current m_sItemName on every
    /// call.
    /// </summary>
    private void CreateCommonBaseItem()
    {
        float fScale = CSBaseScaleValueCfg.GetData( "装备物品查看途径上" ).f_fItemScale;
        Transform parent = _goCommonBaseItemParent.transform;

        //创建icon
        if( m_commonBaseItemObj == null )
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem( parent, fScale );
        }

        CSCommonBaseItem.f_instance.InitCommonBaseItem( m_commonBaseItemObj, m_sItemName, false, true, 0.5f, 1f, 2 );
    }


    public void SetComplexItemMark(bool bIsMark)
    {
        // Mark and arrow are exclusive: a marked item shows the mark and no arrow, and an unmarked
        // item shows the reverse.
        if (bIsMark)
        {
            _goMark.SetActive(true);
            _goArrow.SetActive(false);
        }
        else
        {
            _goMark.SetActive(false);
            _goArrow.SetActive(true);
        }
    }




    public string f_sItemName
    {
        get { return m_sItemName; }
    }
}
















/// <summary>
/// 装备界面合成详情界面
/// </summary>


public class SCR_ComplexMidWnd : MonoBehaviour 
{
    public UIGrid _gridChip;//碎片列表
    public UILabel _labelName;//碎片名
    public UILabel _labelCost;//碎片合成所需金币
    public GameObject _goComplexBtn;//合成btn
    public Transform _goCommonBaseItemParent;

    private GameObject m_commonBaseItemObj;
    private SCR_ComplexDescWnd m_scrComplexDesc;
    private UIButton m_button;
    private List<SCR_ComplexItem> m_lstComplexItem = new List<SCR_ComplexItem>();
    private string m_sItemName;
    /// <summary>
    /// Cleared when any reported material is short. The craft button's enabled state copies it at
    /// the end of each info batch.
    /// </summary>
    private bool   m_bCanComplex;



    void Awake()
    {
        m_bCanComplex = true;
        m_button = _goComplexBtn.GetComponent<UIButton>();
        // Needs an object tagged ComplexChipDescWnd to be present at Awake, otherwise GetComponent
        // is called on null.
        m_scrComplexDesc = GameObject.FindGameObjectWithTag( "ComplexChipDescWnd" ).GetComponent<SCR_ComplexDescWnd>();

        UIEventListener.Get( _goComplexBtn ).onClick = ClickComplexBtn;
        // These handlers are registered on static events and removed in OnDestroy. Without that
        // removal the events would keep calling into a destroyed window.
        SCR_Dll2Unity.RetComplexChipInfoBeginEvent += RetComplexChipInfoBegin;
        SCR_Dll2Unity.RetComplexChipInfoEvent += RetComplexChipInfo;
        SCR_Dll2Unity.RetComplexChipInfoEndEvent += RetComplexChipInfoEnd;
        SCR_Dll2Unity.RetEquipComplexResEvent += RetEquipComplexRes;
        SCR_Dll2Unity.CanUpdateHeroMainDataEvent += CanUpdateHeroMainData;
    }

    public void CanUpdateHeroMainData()
    {
        I_Unity2Dll.GetHeroMainData( m_scrComplexDesc.f_sHeroName );
    }

    /// <summary>
    /// Sets the name label and asks for chip info. The answer arrives later through the Begin, Info
    /// and End handlers.
    /// </summary>
    public void SetComplexMidWnd(string sItemName)
    {
        m_sItemName = sItemName;

        _labelName.text = sItemName;
        I_Unity2Dll.RetComplexChipInfo( sItemName );

        float fScale = CSBaseScaleValueCfg.GetData( "装备合成物品" ).f_fItemScale;

        //创建icon
        if( m_commonBaseItemObj == null )
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem( _goCommonBaseItemParent, fScale );
        }
        CSCommonBaseItem.f_instance.InitCommonBaseItem( m_commonBaseItemObj, sItemName, false, true, 1f, 1f );

        switch( SCR_GuideMgr.m_sCurGuide )
        {
            case "扫荡":
                // During the 扫荡 guide, the wire frame is drawn 0.1s later around the first
                // material. By then at least one material item must exist.
                Invoke( "CreateSweepWireFrame", 0.1f );
                SCR_GuideMgr.CreateBgCollider( 0.1f );
                break;
        }
    }

    private void CreateSweepWireFrame()
    {
        UISprite sp = m_lstComplexItem[0].GetComponent<UISprite>();
        Transform wndRoot = GameObject.FindGameObjectWithTag( "UIRoot" ).transform;

        // Converts the sprite's world position into UIRoot local space, which is where the frame
        // is placed. The frame is 30 units wider and taller than the sprite.
        Vector3 vec = wndRoot.InverseTransformPoint( sp.transform.position );
        CSWireFrame.CreateWireFrame( vec, sp.width + 30, sp.height + 30, CSWireFrame.TipPos.Up, "扫荡" );
    }
    

    private void ClickComplexBtn(GameObject go)
    {
        // Even if the button is clicked while m_bCanComplex is false, the player gets an error
        // sound and the 材料不足 message instead of a craft request.
        if( m_bCanComplex )
        {
            I_Unity2Dll.HeroEquipComplex( m_sItemName );
        }
        else
        {
            I_Unity2Dll.PlaySound( "点击界面错误反馈" );
            CSShowWaveLabel.ShowWaveLabel( "材料不足，集齐材料方可合成", Vector3.zero);
        }
    }

    /// <summary>
    /// Starts a new info batch: old material items are destroyed and crafting is allowed again
    /// until some material turns out to be short.
    /// </summary>
    private void RetComplexChipInfoBegin()
    {
        for( int i=0; i<m_lstComplexItem.Count; i++ )
        {
            Destroy( m_lstComplexItem[i].gameObject );
        }

        m_lstComplexItem.Clear();

        m_bCanComplex = true;
    }

    private void RetComplexChipInfo(string sItemName, int uNeedCount, int uOwnCount)
    {
        CreateMidItem( sItemName, uNeedCount, uOwnCount );

        // A material counts as short only when need is greater than owned. Needing 5 and owning 3
        // blocks crafting, while needing 2 and owning 2 does not.
        if( uNeedCount > uOwnCount )
        {
            m_bCanComplex = false;
        }
    }

    private void RetComplexChipInfoEnd()
    {
        // Runs once per batch, after all material callbacks, so the button reflects every material
        // in it.
        m_button.isEnabled = m_bCanComplex;
    }


    private void RetEquipComplexRes(bool bIsSuc)
    {
        // A failed craft changes nothing in this window.
        if( bIsSuc )
        {
            ComplexEnd();
        }
    }


    private void ComplexEnd()
    {
        // Asks for chip info again so the material counts redraw after materials have been used,
        // then tells the description window about the success.
        I_Unity2Dll.RetComplexChipInfo( m_sItemName );

        m_scrComplexDesc.ComplexSucceed( m_sItemName );
    }

    //创建合成物品
    private void CreateMidItem(string sItemName, int uNeedCount, int uOwnCount)
    {
        GameObject go = I_Unity2Dll.CreateGameObject( "ComplexItem" );
        go.transform.parent = _gridChip.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        SCR_ComplexItem scr = go.GetComponent<SCR_ComplexItem>();
        scr.SetComplexChip( sItemName, uNeedCount, uOwnCount );
        m_lstComplexItem.Add(scr);


        // Asks the grid to lay out its children again now that one more item has been added.
        _gridChip.repositionNow = true;
    }



    void OnDestroy()
    {
        SCR_Dll2Unity.RetComplexChipInfoBeginEvent -= RetComplexChipInfoBegin;
        SCR_Dll2Unity.RetComplexChipInfoEvent -= RetComplexChipInfo;
        SCR_Dll2Unity.RetComplexChipInfoEndEvent -= RetComplexChipInfoEnd;
        SCR_Dll2Unity.RetEquipComplexResEvent -= RetEquipComplexRes;
        SCR_Dll2Unity.CanUpdateHeroMainDataEvent -= CanUpdateHeroMainData;
    }




}

















public class SCR_ComplexWayItem : MonoBehaviour 
{

    public UILabel _labelFieldName;
    public UILabel _labelChapState;
    public UILabel _labelOdds;
    public UISprite _spChapIcon;
    public UISprite _spBgIcon;

    /// <summary>
    /// Chapter numbers 0 to 15 are shown as Chinese numerals, so m_uChapter has to stay in that
    /// range for the label in SetWayInfo.
    /// </summary>
    private string[] m_arrChapName = new string[16]{"零", "一", "二", "三", "四", "五", "六", "七", 
                                                    "八", "九", "十", "十一", "十二", "十三", "十四", "十五"};
    private string m_sEquipName;
    private string m_sHeroName;
    private string m_sFbName;
    private int    m_uChapter;
    private int    m_uNeedItemCount;
    private bool   m_bFromHeroMain;
    private bool   m_bChapIsUnLocked;
    /// <summary>
    /// Set in SetWayInfo when the level name contains one of the three activity markers. Clicks
    /// then show tips instead of jumping to a level.
    /// </summary>
    private bool   m_bActivity;

    void Start()
    {
        UIEventListener.Get( gameObject ).onClick =  DoClick;
        UIEventListener.Get( gameObject ).onPress = DoPress;
    }

    private void DoPress(GameObject go, bool IsPress)
    {
        if( IsPress )
        {
            // The pressed look ignores the lock state. On release, the sprites are put back to
            // match m_bChapIsUnLocked as SetWayInfo set them.
            _spChapIcon.spriteName = "装备合成普通_按下";
            _spBgIcon.spriteName = "装备合成条目底_按下"; 
        }
        else
        {
            _spChapIcon.spriteName = m_bChapIsUnLocked ? "装备合成普通_正常" : "装备合成普通_不可用";
            _spBgIcon.spriteName = m_bChapIsUnLocked ? "装备合成条目底" : "装备合成条目底_不可用";
        }
    }

    private void DoClick(GameObject go)
    {
        if (m_bChapIsUnLocked)
        {
            switch (SCR_GuideMgr.m_sCurGuide)
            {
                case "扫荡":
                    SCR_GuideMgr.DestroyGuideMark();
                    SCR_TournamentChapMgr.f_instance.CreateSweepWireFrame();
                    break;
            }

            I_Unity2Dll.PlaySound("点击界面正确响应");
            // An unlocked activity shows the tip for where to play it. An unlocked level jumps
            // there and closes the hero windows.
            if (m_bActivity)
            {
                ActivityOpenTips(m_sFbName, true);
            }
            else
            {
                // The jump comes first. Each window after it is closed only if its singleton still
                // exists.
                I_Unity2Dll.GuideToLevel(m_uChapter, m_sFbName, m_bFromHeroMain, m_sHeroName, m_sEquipName, m_uNeedItemCount);
                if (SCR_ComplexDescWnd.f_instance != null)
                {
                    SCR_ComplexDescWnd.f_instance.DestroyEquipWnd();
                }
                if (SCR_HeroStoneWay.f_instance != null)
                {
                    SCR_HeroStoneWay.f_instance.DestroyStoneWnd();
                }
                if (SCR_HeroMainMgr.f_instance != null)
                {
                    SCR_HeroMainMgr.f_instance.gameObject.SetActive(false);
                }
                if (SCR_HeroListWnd.f_instance != null)
                {
                    SCR_HeroListWnd.f_instance.gameObject.SetActive(false);
                    SCR_HeroListWnd.f_instance.ClearList();
                    // The hero list is cleared and returned to the pool instead of being
                    // destroyed.
                    GameEngine.Pool.CSPoolManager.Despawn( SCR_HeroListWnd.f_instance.gameObject );
                }

                if (SCR_ShowHero.f_instance != null)
                {
                    GameObject.Destroy(SCR_ShowHero.f_instance.gameObject);
                    // Resets the static show-hero flag together with destroying the show-hero
                    // object.
                    GameLogic.Item.Hero.CSShowHero.ms_bControlShowHero = false;
                }
            }
        }
        else
        {
            I_Unity2Dll.PlaySound("点击界面错误反馈");
            if (m_bActivity)
            {
                ActivityOpenTips(m_sFbName, false);
            }
            else
            {
                CSShowWaveLabel.ShowWaveLabel("尚未解锁", Vector3.zero);
            }
        }

    }

    private void ActivityOpenTips(string sActivityType, bool bOpen)
    {
        // The activity's display name is taken from the label that SetWayInfo filled in.
        string sActivityName = _labelFieldName.text;
        string sBulid = CSActivitiesPanelCfg.GetData( sActivityType ).f_sBuilding;

        if (bOpen)
        {
            string sItemIcon = CSActivitiesStudyAwardCfg.GetData( sActivityType, 1 ).f_sProductionItemIcon;
            // [00ff00] and [-] are NGUI colour tags, so the building name is shown in green.
            string sTips = "请从[00ff00]主界面的    " + sBulid + "[-]建筑进入" + sActivityName + "玩法获取";

            SCR_TipsWnd.CreateTipsWnd(sTips, false, sItemIcon);
        }
        else
        {
            string sCond = CSActionOpenCfg.GetData( sActivityType ).f_sConditionDesc;
            string sTips = "通关 " + sCond + " 在" + sBulid + "中" + sActivityName + "获得";

            SCR_TipsWnd.CreateTipsWnd(sTips, false, "");
        }
    }

    public void SetWayInfo(string sFbName, bool bFromHeroMain, string sHeroName, string sEquipName, int uNeedItemCount)
    {
        // The branches below read m_bChapIsUnLocked. Within this class it changes only through the
        // f_bChapIsUnLocked setter, so it has to be set before that check runs.
        I_Unity2Dll.RetChapUnlockedState( gameObject, sFbName );

        m_sFbName = sFbName;
        m_bFromHeroMain = bFromHeroMain;
        m_sHeroName = sHeroName;
        m_sEquipName = sEquipName;
        m_uNeedItemCount = uNeedItemCount;

        string sCond = "";
        // Uses the same three activity markers as IsOpenCondition in SCR_ComplexEquip. Activity
        // rows get their name and unlock condition from the activity configs instead of chapter
        // data.
        if ( sFbName.Contains( "NewGamingType" ) || sFbName.Contains( "threeMinutes" ) || sFbName.Contains( "FightGoldHill" ))
        {
            m_bActivity = true;
            _labelFieldName.text = CSActivitiesPanelCfg.GetData( sFbName ).f_sActivityName;
            sCond = CSActionOpenCfg.GetData( sFbName ).f_sConditionDesc;
        }
        else
        {
            m_bActivity = false;
            m_uChapter = I_Unity2Dll.RetChapter( sFbName );
            string sField = I_Unity2Dll.RetChapterField( sFbName );
            // The chapter is shown in Chinese numerals before the field name, so chapter 3 reads
            // "第 三 章" followed by the field.
            _labelFieldName.text = "第 " + m_arrChapName[m_uChapter] + " 章  " + sField;
        }



        if( m_bChapIsUnLocked )
        {
            bool bIsCanSweep = RetSweepState( sFbName, sEquipName );

            _spChapIcon.spriteName = "装备合成普通_正常";
            _spBgIcon.spriteName = "装备合成条目底";

            // An unlocked level reads 可扫荡 in white when RetSweepState allows sweeping, or 可战斗 in
            // green otherwise. Both show the drop chance.
            _labelChapState.text = bIsCanSweep ? "可扫荡" : "可战斗";
            _labelOdds.text = "几率:" + CSFbItemAwardCfg.RetSweepOdds( sFbName, sEquipName ) + "%";
            _labelChapState.color = bIsCanSweep ? Color.white : Color.green;
        }
        else
        {
            _spChapIcon.spriteName = "装备合成普通_不可用";
            _spBgIcon.spriteName = "装备合成条目底_不可用";

            // A locked activity shows its unlock condition and no drop chance. A locked level
            // shows 未解锁 and still shows the drop chance.
            _labelChapState.text = m_bActivity ? "通关" + sCond + "解锁" : "未解锁";
            _labelOdds.text = m_bActivity ? "" : "几率:" + CSFbItemAwardCfg.RetSweepOdds( sFbName, sEquipName ) + "%";
            _labelChapState.color = Color.red;
        }
    }

    /// <summary>
    /// Sweeping needs the account's 解锁扫荡 key and star data for the level. Then either the name
    /// contains 竞技精英, or it contains 普通 and has exactly 3 stars, so a 普通 level with 2 stars returns
    /// false.
    /// </summary>
    private bool RetSweepState(string sFieldName, string sItemName)
    {
        bool bIsCanSweep = false;
        if( SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey( "解锁扫荡" ) && SCR_AccountDataMgr.f_dicStarInfo != null && SCR_AccountDataMgr.f_dicStarInfo.ContainsKey( sFieldName ) )
        {
            if( sFieldName.Contains( "竞技精英" ) || ( sFieldName.Contains( "普通" ) && SCR_AccountDataMgr.f_dicStarInfo[sFieldName] == 3 ) )
            {
                bIsCanSweep = true;
            }
        }

        return bIsCanSweep;
    }




    public bool f_bChapIsUnLocked
    {
        get { return m_bChapIsUnLocked; }
        set { m_bChapIsUnLocked = value; }
    }



}
