// Stands in for NGUI's UIPanel: a clipping area (centre x, y and size z, w in local space) moved by a clip offset.
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public int depth;               // draw order among panels

    float m_fAlpha = 1f;
    Vector2 m_clipOffset;

    public override float alpha
    {
        get { return m_fAlpha; }
        set { m_fAlpha = Mathf.Clamp01(value); }
    }

    // Moving the clip offset tells onClipMove, as a scroll does.
    public Vector2 clipOffset
    {
        get { return m_clipOffset; }
        set
        {
            if (Mathf.Abs(m_clipOffset.x - value.x) > 0.001f || Mathf.Abs(m_clipOffset.y - value.y) > 0.001f)
            {
                m_clipOffset = value;
                if (onClipMove != null)
                {
                    onClipMove(this);
                }
            }
        }
    }

    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + m_clipOffset.x, baseClipRegion.y + m_clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x, y, width, height);
    }

    public Vector2 GetViewSize()
    {
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }
}
