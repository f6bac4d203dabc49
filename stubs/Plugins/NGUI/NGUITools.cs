// Stands in for NGUI's NGUITools helpers.
using UnityEngine;

public static class NGUITools
{
    // The component on the object or on the nearest of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
