// Stands in for NGUI's UICamera input: the host clicks or types into an object; a click sends NGUI's OnClick message.
using UnityEngine;

public static class NGUIHost
{
    // Returns false when NGUI would not have hit the object (inactive, collider off, button disabled).
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        // A collider decides whether the touch hits; placeholder objects without one count as hit
        // unless their UIButton is disabled.
        Collider col = go.GetComponent<Collider>();
        UIButton btn = go.GetComponent<UIButton>();
        if (col != null ? !col.enabled : (btn != null && !btn.isEnabled))
        {
            return false;
        }
        go.SendMessage("OnClick");
        return true;
    }

    // Types the text into the object's UIInput and submits it (the Enter key).
    public static bool Type(GameObject go, string sText)
    {
        UIInput input = go == null ? null : go.GetComponent<UIInput>();
        if (input == null || !go.activeInHierarchy)
        {
            return false;
        }
        input.value = sText;
        input.Submit();
        return true;
    }
}
