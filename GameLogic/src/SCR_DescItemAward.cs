/*
 * Displays one award item as an icon sprite, a count label and an optional quality frame, and
 * keeps the count for f_uItemCount.
 */
using UnityEngine;

public class SCR_DescItemAward : MonoBehaviour {
    public GameObject _goItemIcon;
    public UISprite _itemQuality;
    public UILabel _itemNum;
    int m_uItemCount;

    public void Init(string sColorIconId, int uItemCount, string sQualityImgId = null)
    {
        m_uItemCount = uItemCount;

        UISprite colorIcon = _goItemIcon.GetComponent<UISprite>();
        colorIcon.spriteName = sColorIconId;

        _itemNum.text = uItemCount.ToString();
        // A null quality id leaves the frame's current sprite unchanged.
        if (sQualityImgId != null)
        {
            _itemQuality.spriteName = sQualityImgId;
        }
    }

    public int f_uItemCount
    {
        get { return m_uItemCount; }
    }
}
