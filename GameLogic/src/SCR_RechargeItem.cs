/*
 * Drives one recharge tier in the shop. f_uMoneyValue must be set before InitItem, because it is
 * the key for the config lookup. InitItem sets the money icon and shows the bonus-diamond label
 * only when it applies. The first click creates a payment order, and later clicks are ignored
 * until the flag is cleared through f_bIsClick. RefreshState hides the bonus label.
 */
using UnityEngine;

using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.Config.Recharge;

public class SCR_RechargeItem : MonoBehaviour
{
    public UISprite _goMoneyIcon;
    public UILabel _goGiverDiamondNum;

    int m_uMoneyValue = 0;
    bool m_bIsClick = false;
   
    public void InitItem()
    {
        CSRechargeCfg _rechargeCfg = CSRechargeCfg.GetData(m_uMoneyValue);
        bool _bIsHave = CSRechargeMgr.f_instance.CheckTypeIsHave(_rechargeCfg.f_uMoney);
        // The bonus label is hidden when the config bonus is 0 or when the manager reports this
        // amount as already had; otherwise it shows the bonus number.
        if (0 == _rechargeCfg.f_uGiverDiamodNum || _bIsHave)
            _goGiverDiamondNum.gameObject.SetActive(false);
        else
            _goGiverDiamondNum.text = _rechargeCfg.f_uGiverDiamodNum.ToString();

        _goMoneyIcon.spriteName = _rechargeCfg.f_sMoneyIcon;

    }

    void OnClick()
    {
        if (m_bIsClick)
        {
            return;
        }
        m_bIsClick = true;
        
        // Orders the tier's amount with the diamond type used for both item fields and a quantity
        // of 1.
        CSRechargeMgr.f_instance.CreatePaymentOrder(m_uMoneyValue, "钻石", "钻石", 1);
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    public void RefreshState()
    {
        if(_goGiverDiamondNum.gameObject.activeSelf)
        {
            // Once hidden, the label stays hidden until InitItem can no longer show it again,
            // because InitItem only sets the text.
            _goGiverDiamondNum.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 金额
    /// </summary>
    public int f_uMoneyValue
    {
        set
        {
            m_uMoneyValue = value;
        }
        get
        {
            return m_uMoneyValue;
        }
    }

    /// <summary>
    /// 是否已经点击
    /// </summary>
    public bool f_bIsClick
    {
        set
        {
            m_bIsClick = value;
        }
        get
        {
            return m_bIsClick;
        }
    }
}
