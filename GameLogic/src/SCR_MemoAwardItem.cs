/*
 * Fills one award row: it creates the shared base item icon under its parent once, reuses it on
 * later calls, and labels the row with the display name followed by the count.
 */
using GameLogic.Common.Icon;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
public class SCR_MemoAwardItem : MonoBehaviour
{
    public UILabel _goItemDesc;
    public GameObject _goCommonBaseItemParent;

    private string m_sItemName;
    private GameObject m_commonBaseItemObj;
    public void Init(string sItemName, int uItemCount, float fScale, bool bIsAddDragComponent = false)
    {
        m_sItemName = sItemName;
        Transform mParentTran = _goCommonBaseItemParent.transform;
        if (m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(mParentTran, fScale);
        }
        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, m_sItemName, true, true, 1, 1, 1, bIsAddDragComponent);
        string m_sDisplayItemName = m_sItemName;
        // The five listed literal names are shown as they are; any other name is looked up in
        // CSBaseItemCfg.
        if (sItemName != "金钱" && sItemName != "金币" && sItemName != "经验" && sItemName != "钻石" && sItemName != "VIP")
        {
            m_sDisplayItemName = CSBaseItemCfg.GetData(sItemName).f_sDisPlayName;
        }
        // Name and count are joined with no separator; a count of 5 appends "5" straight after the
        // name.
        _goItemDesc.text = m_sDisplayItemName + uItemCount;
    }
}
