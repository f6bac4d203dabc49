// Stands in for NGUI's UISlider: a 0..1 value with an alpha passed to its foreground widget.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public UIWidget foregroundWidget;

    float m_fValue = 1f;
    float m_fAlpha = 1f;

    public float value
    {
        get { return m_fValue; }
        set { m_fValue = Mathf.Clamp01(value); }
    }

    public float alpha
    {
        get { return m_fAlpha; }
        set
        {
            m_fAlpha = value;
            if (foregroundWidget != null)
            {
                foregroundWidget.alpha = value;
            }
        }
    }
}
