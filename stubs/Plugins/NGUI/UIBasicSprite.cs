// Stands in for NGUI's UIBasicSprite: base of UISprite and UITexture (fill amount, flip).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
    }

    public Flip flip = Flip.Nothing;

    float m_fFillAmount = 1f;

    public float fillAmount
    {
        get { return m_fFillAmount; }
        set { m_fFillAmount = Mathf.Clamp01(value); }
    }
}
