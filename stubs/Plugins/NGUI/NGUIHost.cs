// Stands in for NGUI's UICamera input: the host clicks, presses, releases or types into an object; a click sends
// NGUI's OnClick message, a press OnPress(true) and a release OnPress(false) (a release here does not click).
using UnityEngine;

public static class NGUIHost
{
    // Returns false when NGUI would not have hit the object (inactive, collider off, button disabled).
    public static bool Click(GameObject go)
    {
        if (!Hits(go))
        {
            return false;
        }
        go.SendMessage("OnClick");
        return true;
    }

    // a finger goes down on the object (bPressed) or lifts from it; false when NGUI would not have hit it
    public static bool Press(GameObject go, bool bPressed)
    {
        if (!Hits(go))
        {
            return false;
        }
        go.SendMessage("OnPress", bPressed);
        return true;
    }

    // drags the slider that the object (its thumb or the slider itself) belongs to: press, the value, release
    public static bool Slide(GameObject go, float fValue)
    {
        UISlider slider = go == null ? null : go.GetComponentInParent<UISlider>();
        if (slider == null || !Press(go, true))
        {
            return false;
        }
        slider.value = fValue;
        return Press(go, false);
    }

    // A collider decides whether the touch hits; placeholder objects without one count as hit
    // unless their UIButton is disabled.
    static bool Hits(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        Collider col = go.GetComponent<Collider>();
        UIButton btn = go.GetComponent<UIButton>();
        return col != null ? col.enabled : (btn == null || btn.isEnabled);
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
