/*
 * Toggle button that starts disabled and sets its child UILabel to "精英". Each click passes the
 * label's current text to SCR_SelectLevelMgr.SwitchMapType and then flips the label between "精英"
 * and "普通".
 */
using UnityEngine;

public class SCR_MapTypeBtn : MonoBehaviour
{
    public SCR_SelectLevelMgr _selectLevelMgr;

    private UILabel m_nameLabel;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<UIButton>().isEnabled = false;
        // If several children carry a UILabel, the last one found is kept.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject goChild = transform.GetChild(i).gameObject;
            UILabel label = goChild.GetComponent<UILabel>();
            if (label != null)
            {
                m_nameLabel = label;
                m_nameLabel.text = "精英";
            }
        }
    }

    void OnClick()
    {
        // The manager gets the text from before the flip.
        _selectLevelMgr.SwitchMapType(m_nameLabel.text);        
        if (m_nameLabel.text == "精英")
        {
            m_nameLabel.text = "普通";
        }
        else
        {
            m_nameLabel.text = "精英";
        }
    }
}
