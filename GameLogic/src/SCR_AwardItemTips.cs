/*
 * Fills an item tooltip with the item's configured name, description and icon. When the given
 * position is near the left or top, the tip is moved by the size of its own background.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Common.Icon;

//奖励展示tips
public class SCR_AwardItemTips : MonoBehaviour
{
    public UISprite _itemBg;
    public UILabel _itemName;
    public UILabel _itemDesc;
    public GameObject _goCommonBaseItemParent;

    GameObject m_commonBaseItemObj = null;

    public void Init(string sItemName, Vector3 vecPos)
    {
        int uBgWidth = _itemBg.width;
        int uBgHeight = _itemBg.height;

        Vector3 vecOffset = Vector3.zero;
        // vecPos only picks the offset. For example, with width 300, x = -200 is below -150, so
        // the tip moves 300 to the right; a y above half the height moves it down by the height.
        vecOffset = vecPos.x < -uBgWidth * 0.5f ? vecOffset + Vector3.right * uBgWidth : vecOffset;
        vecOffset = vecPos.y > uBgHeight * 0.5f ? vecOffset + Vector3.down * uBgHeight : vecOffset;
        this.transform.localPosition = vecOffset;

        _itemName.text = CSBaseItemCfg.GetData(sItemName).f_sDisPlayName;
        _itemDesc.text = CSBaseItemCfg.GetData(sItemName).f_sItemDes;

        float fScale = CSBaseScaleValueCfg.GetData("物品Tips").f_fItemScale;
        Transform transform = _goCommonBaseItemParent.transform;
        if (m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(transform, fScale);
        }
        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, sItemName, false, true, 1.0f, 1.0f, 1, false);
    }
}
