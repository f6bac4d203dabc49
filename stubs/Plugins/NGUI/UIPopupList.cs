// Stands in for NGUI's UIPopupList: a drop-down of strings; choosing a new value runs onChange with current set to the list.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string m_sValue;

    public string value
    {
        get { return m_sValue; }
        set
        {
            if (m_sValue == value)
            {
                return;
            }
            m_sValue = value;
            UIPopupList old = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = old;
        }
    }
}
