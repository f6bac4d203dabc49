/*
 * Handles the buy button of the technology shop. SetValue supplies the selected item and its
 * successor. A press snapshots them, and a release that passes the debounce and unlock checks
 * sends the item name to CheckBuyItem and locks purchases through a static flag. Buy receives the
 * outcome: it re-enables clicks and then reports an existing purchase, shows a shortage tip, or
 * calls UpdateUserPower. UpdateItem marks the item bought, unlocks its successor and the items
 * named in its open term, and shows the success popup, with object names used as config keys.
 */
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Common.Audio;

public class SCR_BuyTechBtn : MonoBehaviour
{
    /// <summary>
    /// Star balance captured at release time. Buy compares the item cost against this snapshot.
    /// </summary>
    static int m_uStarCount = 0;
    /// <summary>
    /// Static, so one pending purchase blocks every instance. It is reset by Buy and
    /// ShopDisConnectionClear.
    /// </summary>
    static bool m_bIsClick = true;
    static bool m_bIsUnLocked = false;
    float m_fOldStartTime;
    /// <summary>
    /// Minimum seconds between accepted releases. For example, releases at 5.00 and 5.05 differ by
    /// 0.05, which is less than 0.1, so the second release is dropped.
    /// </summary>
    float m_fClickInterval = 0.1f;
    public GameObject _goShopWnd;
    /// <summary>
    /// Static and assigned in Start, so SetBtnState relies on Start having run on some instance.
    /// </summary>
    static GameObject m_self;
    static SCR_TechMgr m_scrShopMgr;
    public GameObject _successPanel;
    public static SCR_BuyTechBtn f_instance;

    void Start()
    {
        m_scrShopMgr = _goShopWnd.GetComponent<SCR_TechMgr>();

        UIEventListener.Get(this.gameObject).onPress = OnPressBuyBtn;
        m_self = this.gameObject;
        f_instance = this;
    }

    /// <summary>
    /// Clears the selection and the press snapshots, so releases are ignored until SetValue runs
    /// again.
    /// </summary>
    public void Init()
    {
        m_itemObj = null;
        m_pressItemObj = null;
        m_nextItemObj = null;
        m_pressNextItemObj = null;
    } 
    public void CreateBuyBtnWireFrame()
    {

            UIRoot uIRoot = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIRoot>();
            UISprite btnSprite = this.GetComponent<UISprite>();
            // Places the tip to the left, at the button position converted into UIRoot local
            // space.
            CSWireFrame.CreateWireFrame(uIRoot.transform.InverseTransformPoint(btnSprite.transform.position), btnSprite.width, btnSprite.height, CSWireFrame.TipPos.Left, "购买科技", false, true, true, false);
        
    }
    GameObject m_itemObj;
    GameObject m_pressItemObj;
    GameObject m_nextItemObj;
    GameObject m_pressNextItemObj;

    void OnPressBuyBtn(GameObject go, bool bIsPress)
    {
        // With no selected item, both presses and releases are ignored.
        if (m_itemObj == null)
        {
            return;
        }
        if (bIsPress)
        {
            //点击界面正确响应
            GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");
            // Snapshotting on press means a selection change before release does not change what
            // gets bought.
            m_pressItemObj = m_itemObj;
            m_pressNextItemObj = m_nextItemObj;
        }
        else
        {
            SCR_GuideMgr.DestroyGuideMark();
            if (m_bIsClick && m_bIsUnLocked)
            {
                // A value of 0 means no earlier release was accepted, so the first release always
                // passes.
                if (m_fOldStartTime != 0 && Time.realtimeSinceStartup - m_fOldStartTime < m_fClickInterval)
                {
                    return;
                }
                // The lock is set before the snapshot check, so returning below still leaves
                // m_bIsClick false until Buy or ShopDisConnectionClear runs.
                m_bIsClick = false;
                m_fOldStartTime = Time.realtimeSinceStartup;
                if (m_pressItemObj == null)
                {
                    return;
                }
                string sItemName = m_pressItemObj.name;
                m_uStarCount = GameLogic.Scene.SCR_AccountDataMgr.f_uAccountStarCount;

                // Clicks stay locked after this call. In this class, only Buy and
                // ShopDisConnectionClear unlock them.
                GameLogic.Framework.I_Unity2Dll.CheckBuyItem(sItemName);
            }
        }
    }

    public void SetValue(GameObject curObj, GameObject nextObj)
    {
        m_itemObj = curObj;
        m_nextItemObj = nextObj;
    }
    public void SetBtnState(bool bIsUnLocked)
    {
        // Stored statically, so it governs release handling on every instance.
        m_bIsUnLocked = bIsUnLocked;
        m_self.GetComponent<UIButton>().isEnabled = m_bIsUnLocked;
    }
    public void UpdateItem()
    {
        //更新当前科技
        m_pressItemObj.GetComponent<SCR_TechItem>().SetIsEnabled(true);
        //更新下一科技
        if (m_pressNextItemObj != null && m_pressNextItemObj != m_pressItemObj)
        {
            // The successor is skipped when it is the bought item itself, since
            // SetIsEnabled(false) would undo the true just set.
            m_pressNextItemObj.GetComponent<SCR_TechItem>().f_bIsUnLocked = true;
            m_pressNextItemObj.GetComponent<SCR_TechItem>().SetIsEnabled(false);
        }
        PlayAni();
        FreeLock();
    }

    void PlayAni()
    {
        //播放自身动画
        SCR_BuySuccesdWnd scrSuccesd = _successPanel.GetComponent<SCR_BuySuccesdWnd>();
        scrSuccesd.f_sTechIndex = m_pressItemObj.name;
        scrSuccesd.Init();
        // The bought item's own animation plays only when it has a successor.
        if (m_pressNextItemObj != null)
            m_pressItemObj.GetComponent<Animation>().Play();
    }

    void FreeLock()
    {
        string sOpenTerm = GameLogic.Framework.I_Unity2Dll.GetItemOpenTerm(m_pressItemObj.name);
        // Any open term other than these two literals is parsed as a bracketed comma list.
        if (sOpenTerm != "默认开启" && sOpenTerm != "无")
        {
            // Strips the first and last characters. The loop below stops before the last split
            // element, so "[1_2,3_4,]" yields 1_2 and 3_4 and skips the trailing empty entry.
            sOpenTerm = sOpenTerm.Substring(1, sOpenTerm.Length - 2);
            string[] arr = sOpenTerm.Split(',');
            for (int i = 0; i < arr.Length - 1; i++)
            {
                GameObject obj = m_scrShopMgr.GetObjByName(arr[i]);
                SCR_TechItem scrItem = obj.GetComponent<SCR_TechItem>();
                // The row is the number after the first '_' in the object name, so "3_1" gives row
                // 1.
                int iRow = int.Parse(obj.name.Split('_')[1]);
                //如果当前item的nextobj不包含在已经购买的科技中
                if (m_pressItemObj.GetComponent<SCR_TechItem>().f_bIsEnabled && !GameLogic.Scene.SCR_AccountDataMgr.f_dicRowitem.ContainsKey(iRow))
                {
                    // A listed item is unlocked only when the bought item is enabled and no
                    // purchase is recorded for its row in f_dicRowitem.
                    scrItem.f_bIsUnLocked = true;
                    scrItem.SetIsEnabled(false);
                    
                }
            }
        }
    }

    public void Buy(bool bIsbuy)
    {
        // Every outcome releases the purchase lock first, including the already-bought case.
        m_bIsClick = true;
        if (bIsbuy)
        {
            CSShowWaveLabel.ShowWaveLabel("已经购买过了", Vector3.zero, false, 1f);
            return;
        }
        string sItemName = m_pressItemObj.name;
        string sType = GameLogic.Framework.I_Unity2Dll.GetItemType(sItemName);
        int iConsume = GameLogic.Framework.I_Unity2Dll.GetItemConsume(sItemName);

        // Compared against the star snapshot taken on release, not the live balance.
        if (iConsume > m_uStarCount)
        {
            //提示游戏币不足
            Transform tranRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
            SCR_TipsWnd.CreateTipsWnd(GameLogic.Config.ExposeToUnity.I_StaticTextCfg.GetStaticText(10010),false,"");
        }
        else
        {
            GameLogic.Framework.I_Unity2Dll.PlaySound("星星商店购买成功");
            // Reads m_pressNextItemObj.name, so this path needs a successor object to be set.
            GameLogic.Framework.I_Unity2Dll.UpdateUserPower(iConsume, m_pressNextItemObj.name, sItemName, sType);
        }
    }

    public void ShopDisConnectionClear()
    {
        // Releases the purchase lock without waiting for a Buy outcome.
        m_bIsClick = true;
    }
}
