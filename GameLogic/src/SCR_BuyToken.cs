/*
 * Drives a pop-up for getting one resource type by buying it with tickets, using an item or going
 * to a play mode. The static BuyTokenWnd creates the prefab once and reuses it while it exists. It
 * passes callbacks and counts to InitBuyTokenWnd, which stores them and calls SetTokenPanel to
 * redraw labels and button states for the type. Refresh methods change part of that state and
 * redraw. Cancel and DestroyTokenPanel play the "Die" animation and destroy the object when it
 * ends, clearing both static references so the next call creates a new window.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Guide;
using GameLogic.InitData;

public class SCR_BuyToken : MonoBehaviour
{
    public GameObject _goBuyBtn;
    public GameObject _goGetBtn;
    public GameObject _goUseBtn;
    public GameObject _goCancelBtn;
    public Animation _animation;
    public UISprite _TokenIcon;
    public UILabel _TicketLabel;
    public UILabel _BuyLabel;
    public UILabel _BuyDesc;
    public UILabel _GetLable;
    public UILabel _GetDesc;
    public UILabel _UseDesc;
    public UILabel _Title;

    public delegate void BuyTokenCallBackDelegate();
    /// <summary>
    /// Supplied by the caller; each button acts only when its callback is non-null, otherwise the
    /// click is silent.
    /// </summary>
    private BuyTokenCallBackDelegate m_BuyFunc = null;
    private BuyTokenCallBackDelegate m_UseFunc = null;
    private BuyTokenCallBackDelegate m_GetFunc = null;
    private BuyTokenCallBackDelegate m_CanaleFunc = null;
    /// <summary>
    /// Set in Awake and cleared on every destroy path, so it is null whenever no window exists.
    /// </summary>
    private static SCR_BuyToken ms_instance = null;
    /// <summary>
    /// Cached window object; BuyTokenWnd creates a new one only while this is null.
    /// </summary>
    private static GameObject ms_goToken = null;

    private int m_uTicket;
    private int m_uToken;
    private int m_uItemCount;
    private int m_uBuyCount;
    private int m_uLimitCount;
    private string m_sTokenType;
    public static SCR_BuyToken f_instance
    {
        get { return ms_instance; }
    }

    private void Awake()
    {
        ms_instance = this;
    }

    void Start()
    {
        UIEventListener.Get(_goBuyBtn).onClick = DoBuy;
        UIEventListener.Get(_goGetBtn).onClick = DoGet;
        UIEventListener.Get(_goUseBtn).onClick = DoUse;
        UIEventListener.Get(_goCancelBtn).onClick = DoCancel;
    }

    void DoBuy(GameObject go)
    {
        if (null != m_BuyFunc)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            m_BuyFunc();

        }
    }

    void DoGet(GameObject go)
    {
        if (null != m_GetFunc)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            m_GetFunc();
        }
    }

    void DoUse(GameObject go)
    {
        if (null != m_UseFunc)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            m_UseFunc();
        }
    }

    void DoCancel(GameObject go)
    {
        if (null != m_CanaleFunc)
        {
            // The cancel callback runs only after the close animation, because the Invoke delay
            // equals the "Die" clip length.
            _animation.Play("Die");
            CSAudioMgr.PlaySound("返回关闭按钮");
            Invoke("InvokeDoCancle", _animation["Die"].clip.length);
        }
    }

    void InvokeDoCancle()
    {
        if (null != SCR_HeroMainSkill.f_instance)
        {
            // Clears the hero skill window's flag for this window so that it can open the window
            // again.
            SCR_HeroMainSkill.f_instance.f_bCreatBuySkillPointWnd = false;
        }
        // Runs before the object is destroyed; DoCancel has already checked that it is non-null.
        m_CanaleFunc();
        ms_goToken = null;
        ms_instance = null;
        GameObject.Destroy(gameObject);
    }

    public void InitBuyTokenWnd(BuyTokenCallBackDelegate BuyFunc, BuyTokenCallBackDelegate UseFunc, BuyTokenCallBackDelegate GetFunc,
        BuyTokenCallBackDelegate CanaleFunc, int uTicket, int uToken, int uItemCount, int uBuyCount, int uLimitCount, string sType)
    {
        m_BuyFunc = BuyFunc;
        m_GetFunc = GetFunc;
        m_UseFunc = UseFunc;
        m_CanaleFunc = CanaleFunc;
        m_uTicket = uTicket;
        m_uToken = uToken;
        m_uItemCount = uItemCount;
        m_uBuyCount = uBuyCount;
        m_uLimitCount = uLimitCount;
        m_sTokenType = sType;
        SetTokenPanel();
    }

    private void SetTokenPanel()
    {
        // An unknown type leaves the type-specific widgets unchanged, but the buy count, ticket
        // label and buy button below are still updated.
        switch(m_sTokenType)
        {
            case "金币":
                bool bGoldEnable = CSActionOpen.IsOpenAction("FightGoldHill");
                _TokenIcon.spriteName = "训练馆产出物";
                _Title.text = "金币获取";
                _BuyLabel.text = "购买" + m_uToken + "金币";
                _GetDesc.text = "金币训练";
                // When the gold action is closed, the label shows the config condition text for
                // that action followed by the "open" suffix, and the go button is disabled.
                _GetLable.text = bGoldEnable ? "前往金矿" :  CSActionOpenCfg.GetData("FightGoldHill").f_sConditionDesc + "开启";
                _UseDesc.text = "没有物品兑换";
                _goUseBtn.SetActive(false);
                _goGetBtn.GetComponent<UIButton>().isEnabled = bGoldEnable;
                break;
            case "体力":
                _TokenIcon.spriteName = "主界面_体力";
                _Title.text = "体力获取";
                _BuyLabel.text = "购买" + m_uToken + "体力";
                // A count of zero is drawn in red with NGUI color tags, and the use button is
                // disabled.
                _UseDesc.text = "使用小体力药水（拥有" + (m_uItemCount > 0 ? m_uItemCount.ToString() : "[ff0000]0[-]") + "）";
                _GetDesc.text = "没有玩法产出";
                _goUseBtn.GetComponent<UIButton>().isEnabled = m_uItemCount > 0;
                _goGetBtn.SetActive(false);
                break;
            case "耐力":
                _TokenIcon.spriteName = "耐力";
                _Title.text = "耐力值获取";
                _BuyLabel.text = "购买" + m_uToken + "耐力";
                _GetDesc.text = "没有玩法产出";
                _UseDesc.text = "使用耐力药水（拥有" + (m_uItemCount > 0 ? m_uItemCount.ToString() : "[ff0000]0[-]") + "）";
                _goUseBtn.GetComponent<UIButton>().isEnabled = m_uItemCount > 0;
                _goGetBtn.SetActive(false);
                break;
            case "技能点":
                bool bEnable = CSActionOpen.IsOpenAction("掠夺");
                _TokenIcon.spriteName = "book";
                _Title.text = "魔法树叶获取";
                _BuyLabel.text = "购买" + m_uToken + "魔法树叶";
                _GetDesc.text = "采集玩法";
                _GetLable.text = "前往采集";
                _UseDesc.text = "使用魔法树枝（拥有" + (m_uItemCount > 0 ? m_uItemCount.ToString() : "[ff0000]0[-]") + "）";
                _goUseBtn.GetComponent<UIButton>().isEnabled = m_uItemCount > 0;
                _goGetBtn.GetComponent<UIButton>().isEnabled = bEnable;
                break;
            case "精英本次数":
                _TokenIcon.spriteName = "透明贴图";
                _Title.text = "精英本次数获取";
                _BuyLabel.text = "购买" + m_uToken + "精英本次数";
                _UseDesc.text = "没有物品兑换";
                _GetDesc.text = "没有玩法产出";
                _goUseBtn.SetActive(false);
                _goGetBtn.SetActive(false);
                break;
        }

        // With 3 bought out of a limit of 5 the buy button is enabled and shows (3/5). At 5 of 5
        // it is disabled and the 5 is red.
        bool bCount = (m_uBuyCount < m_uLimitCount);
        _goBuyBtn.GetComponent<UIButton>().isEnabled = bCount;
        _TicketLabel.text = m_uTicket.ToString();
        _BuyDesc.text = "VIP" + CSUserData.f_uVIPLevel + "今日可购买(" + (bCount == true ? m_uBuyCount.ToString() : ("[ff0000]" + m_uBuyCount + "[-]")) + "/" + m_uLimitCount + ")次";
    }

    public void RefreshItemCount(string sItemName)
    {
        // Re-reads the count from the bag by item name, for example after a potion is used.
        m_uItemCount = CSBagItemData.GetItemCount(sItemName);
        SetTokenPanel();
    }

    public void RefreshTicketCount(int uTicket, int uToken, int uButCount)
    {
        m_uToken = uToken;
        m_uTicket = uTicket;
        m_uBuyCount = uButCount;
        SetTokenPanel();
    }

    /// <summary>
    /// 销毁购买面板
    /// </summary>
    public void DestroyTokenPanel()
    {
        _animation.Play("Die");
        // Same deferred destroy as cancel, but no callback is invoked.
        Invoke("InvokeDoDestroy", _animation["Die"].clip.length);
    }

    void InvokeDoDestroy()
    {
        ms_goToken = null;
        ms_instance = null;
        GameObject.Destroy(gameObject);
    }

    public static void BuyTokenWnd(BuyTokenCallBackDelegate BuyFunc, BuyTokenCallBackDelegate UseFunc, BuyTokenCallBackDelegate GetFunc,
        BuyTokenCallBackDelegate CanaleFunc, int uTicket, int uToken, int uItem, int uBuyCount, int uLimitCount, string sType)
    {
        if (null == ms_goToken)
        {
            // Only the first call creates and parents the window; later calls re-initialize the
            // same one in place.
            ms_goToken = GameLogic.Common.CSPrefabMgr.CreateGameObject("BuyTokenWnd");
            ms_goToken.transform.parent = SCR_MainLineRoot.GetTransformParent();
            ms_goToken.transform.localPosition = Vector3.zero;
            ms_goToken.transform.localScale = Vector3.one;
        }
        SCR_BuyToken _buyToken = ms_goToken.GetComponent<SCR_BuyToken>();
        _buyToken.InitBuyTokenWnd(BuyFunc, UseFunc, GetFunc, CanaleFunc, uTicket, uToken, uItem, uBuyCount, uLimitCount, sType);
    }

    void OnDestroy()
    {
        // Clears the statics on any destruction, for example when a parent object is destroyed.
        ms_goToken = null;
        ms_instance = null;
        Destroy(gameObject);
    }
}
