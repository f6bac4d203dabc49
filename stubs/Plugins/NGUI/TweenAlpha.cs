// Stands in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on the object (or, failing that, below it).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect m_rect;

    UIRect rect
    {
        get
        {
            if (m_rect == null)
            {
                m_rect = GetComponent<UIRect>();
                if (m_rect == null)
                {
                    m_rect = GetComponentInChildren<UIRect>();
                }
            }
            return m_rect;
        }
    }

    public float value
    {
        get { return rect != null ? rect.alpha : 1f; }
        set
        {
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
