/*
 * Runs the quantity dialog for selling one bag item. InitSellInfo fills the labels, defaults the
 * count to the full sellable amount and shows the dialog. OnInputFinish, hooked to the input's
 * submit in Start, turns typed text into a count between 1 and the maximum and refreshes the
 * total. The sell button hides this dialog and the bag item panel, then sends the item name and
 * current count over RPC.
 */
using UnityEngine;
using GameLogic.Rpc;

public class SCR_BagItemSell : MonoBehaviour
{
    public UILabel _Content;
    public UILabel _ItemSellPrice;
    public UIInput _inputNum;
    public GameObject _goSellBtn;
    public GameObject _goCanaleBtn;

    private string m_sItemName;
    private int m_uMaxItemNum = 0;
    private int m_uCurItemNum = 0;
    private int m_uItemPrice = 0;

    void Start()
    {
        UIEventListener.Get(_goSellBtn).onClick = SellBtn;
        UIEventListener.Get(_goCanaleBtn).onClick = CanaleBtn;
        EventDelegate.Add(_inputNum.onSubmit, OnInputFinish);
    }

    /// <summary>
    /// uMaxItemNum:可出售的物品最大数量   uItemPrice：物品售价
    /// </summary>
    public void InitSellInfo(string sItemName, int uMaxItemNum, int uItemPrice)
    {
        m_sItemName = sItemName;
        m_uMaxItemNum = uMaxItemNum;
        m_uItemPrice = uItemPrice;
        // The count starts at the full amount, so with 5 sellable at a price of 20 the field shows
        // 5 and the total shows 100.
        m_uCurItemNum = m_uMaxItemNum;

        // The [ffff00]…[-] pairs are NGUI colour markup, so the price and name are drawn in
        // yellow.
        _Content.text = "确定以单价[ffff00]" + uItemPrice + "[-]出售[ffff00]" + sItemName + "[-]";  //出售
        _inputNum.value = m_uCurItemNum.ToString();
        _ItemSellPrice.text = (m_uCurItemNum * uItemPrice).ToString();

        gameObject.SetActive(true);
    }

    private void SellBtn(GameObject go)
    {
        gameObject.SetActive(false);
        SCR_BagItemShow.f_instance.gameObject.SetActive(false);

        // m_uCurItemNum changes only in InitSellInfo and on submit, so text typed but not
        // submitted is not what gets sold.
        CSGac2GasShellCall.SellItem(m_sItemName, m_uCurItemNum);
    }

    private void CanaleBtn(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 控制物品出售的数量
    /// </summary>
    public void OnInputFinish()
    {
        string sInputValue = _inputNum.value;
        int uInputValue = 0;
        // Empty or non-numeric text counts as 1.
        if (sInputValue.Length == 0 || sInputValue == "")
        {
            uInputValue = 1;
        }
        else if (!int.TryParse(sInputValue, out uInputValue))
        {
            uInputValue = 1;
        }
        
        m_uCurItemNum = uInputValue;
       
        // Clamp the count: with a maximum of 5, "0" or "-3" becomes 1 and "9" becomes 5.
        if (m_uCurItemNum < 1)
        {
            m_uCurItemNum = 1;
        }
        else if (uInputValue > m_uMaxItemNum)
        {
            m_uCurItemNum = m_uMaxItemNum;
        }

        // The clamped value is written back so the field shows the amount that will actually be
        // sold.
        _inputNum.value = m_uCurItemNum.ToString();
        _ItemSellPrice.text = (m_uCurItemNum * m_uItemPrice).ToString();
    }
}
