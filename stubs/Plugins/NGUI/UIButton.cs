// Stands in for NGUI's UIButton: onClick runs when clicked while enabled; disabling turns its collider (or, lacking one, itself) off.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>
    /// pressedSprite is never shown in this stub, unlike NGUI's UIButton, which swaps to it while
    /// the button is held down.
    /// </summary>
    public string pressedSprite;

    string m_sNormalSprite;

    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && (col == null || col.enabled);
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            else
            {
                enabled = value;
            }
            if (value)
            {
                ShowSprite(m_sNormalSprite);
            }
        }
    }

    public string normalSprite
    {
        get { return m_sNormalSprite; }
        set
        {
            m_sNormalSprite = value;
            if (isEnabled)
            {
                ShowSprite(value);
            }
        }
    }

    void ShowSprite(string sName)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sName))
        {
            sprite.spriteName = sName;
        }
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
