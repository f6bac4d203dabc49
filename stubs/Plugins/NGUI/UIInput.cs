// Stands in for NGUI's UIInput: an input field whose value is shown by its label; Submit runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string m_sValue = "";

    public string value
    {
        get { return m_sValue; }
        set
        {
            m_sValue = value ?? "";
            if (label != null)
            {
                label.text = m_sValue;
            }
        }
    }

    void Awake()
    {
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
        }
    }

    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }
}
