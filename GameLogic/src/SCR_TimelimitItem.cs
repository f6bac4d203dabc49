/*
 * Fills one award row of the gift window: an icon made once and reused, the item name and the
 * amount.
 */
using UnityEngine;
using GameLogic.Common.Icon;
using GameLogic.Config;

public class SCR_TimelimitItem : MonoBehaviour {

    public GameObject _goItemIconParent;
    public UILabel _goItemName;
    public UILabel _goItemNum;

    private string m_sItemName;

    private int m_uItemNum;
    private string m_sItemType;

    //外部调用生成物品遍历(防止重复生成)
    private GameObject m_commonBaseItemObj;

    public void Init(string sItemName, int uItemNum, string sItemType)
    {
        m_sItemName = sItemName;
        m_uItemNum = uItemNum;
        m_sItemType = sItemType;

        // Icon scale comes from a named row of the scale config.
        float fScale = CSBaseScaleValueCfg.GetData("限时礼包显示缩放").f_fItemScale;
        Transform transItoru = _goItemIconParent.transform;
        if (m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(transItoru, fScale);
        }
        // Soldier awards pass the name with the "&Solider" suffix to the icon setup; other types
        // pass the bare name.
        if (sItemType == "兵种")
        {
            CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, sItemName + "&Solider");
        }
        else
        {
            CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, sItemName);
        }
        // The label shows the raw config name, not a display name.
        _goItemName.text = m_sItemName;
        _goItemNum.text = m_uItemNum.ToString();
    }
}
