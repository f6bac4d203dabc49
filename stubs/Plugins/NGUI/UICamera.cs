// Stands in for NGUI's UICamera: the UI raycast. Nothing is drawn here, so no UI collider lies under a screen point.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;

    public static bool Raycast(Vector3 inPos, out RaycastHit hit)
    {
        hit = new RaycastHit();
        return false;
    }
}
