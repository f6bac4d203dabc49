// Stands in for NGUI's UIWidget: a drawn rectangle with colour, alpha, size and depth (pivot at its centre).
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Left, bottom, right, top in local space.
    public virtual Vector4 drawingDimensions
    {
        get { return new Vector4(-0.5f * width, -0.5f * height, 0.5f * width, 0.5f * height); }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
