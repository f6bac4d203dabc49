/*
 * Shows a reward icon and count in one of two layouts. bLongIcon chooses the long icon and its
 * label and hides the other layout; the chosen sprite gets sIconName and its label gets uCount.
 */
using UnityEngine;

public class SCR_AwardToken : MonoBehaviour {

    public GameObject _goIcon;
    public GameObject _goIconLong;      //长的icon
    public UILabel _labelCount;
    public UILabel _labelCountLong;

    public void Init(string sIconName, int uCount, bool bLongIcon) {
        if (bLongIcon)
        {
            _goIcon.SetActive(false);
            _goIconLong.SetActive(true);

            _goIconLong.GetComponent<UISprite>().spriteName = sIconName;
            _labelCountLong.text = uCount.ToString();
        }
        else
        {
            _goIcon.SetActive(true);
            _goIconLong.SetActive(false);

            _goIcon.GetComponent<UISprite>().spriteName = sIconName;
            _labelCount.text = uCount.ToString();
        }
    }
}
