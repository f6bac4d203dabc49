// Stands in for NGUI's UIRoot: the top of the UI, sized to a fixed virtual height whatever the screen.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 640;

    public int activeHeight
    {
        get { return manualHeight; }
    }

    // Virtual UI units per screen pixel.
    public float pixelSizeAdjustment
    {
        get { return (float)activeHeight / Screen.height; }
    }

    // The UI spans two world units in height, as NGUI scales the root.
    void Update()
    {
        float fSize = 2f / activeHeight;
        transform.localScale = new Vector3(fSize, fSize, fSize);
    }
}
