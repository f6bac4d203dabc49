// Stands in for NGUI's UIScrollView: the draggable content of a panel. Nothing is drawn here, so the scroll calls move nothing.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public bool considerInactive;

    public void ResetPosition()
    {
    }

    public void Scroll(float delta)
    {
    }

    public void UpdatePosition()
    {
    }
}
