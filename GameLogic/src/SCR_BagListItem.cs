/*
 * One cell of the bag grid: it stores an item's name, count and type and, when clicked, hands them
 * to the detail panel through SCR_BagItemShow.f_instance.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Common.Icon;
using GameLogic.Common;

public class SCR_BagListItem : MonoBehaviour {

    public GameObject _goItemParent;
    public UILabel _ItemCount;

    private string m_sItemName;
    private int m_uItemNum;
    private int m_uItemType;

    void Awake()
    {
        // Added with += so any other click handler already on this object still runs.
        UIEventListener.Get(this.gameObject).onClick += ShowItem;
    }


    /// <summary>
    /// 显示到背包内
    /// </summary>
    /// <param name="go">背包item</param>
    public void ShowBagItem(GameObject go, string sItemName, int uItemNum, int uItemType)
    {
        m_sItemName = sItemName;
        m_uItemNum = uItemNum;
        m_uItemType = uItemType;

        _ItemCount.text = uItemNum.ToString();

        // Only reinitializes an icon already under _goItemParent; if there is none, no icon is
        // created and only the count label changes.
        if (_goItemParent.GetComponentInChildren<SCR_CommonBaseItem>() != null)
        {
            GameObject go1 = _goItemParent.GetComponentInChildren<SCR_CommonBaseItem>().gameObject;
            CSCommonBaseItem.f_instance.InitCommonBaseItem(go1, sItemName, false, true, 1.0f, 1.0f, 2, false);
        }

    }


    void ShowItem(GameObject go)
    {
        //播放选中效果
        CSAudioMgr.PlaySound("选择道具");
        SCR_BagItemShow.f_instance.ShowBagItem(m_sItemName, m_uItemNum, m_uItemType);
    }



}
