/*
 * Two-stop slider for the HP bar, where 0 is "OFF" and 1 is "ON". Start and every release read the
 * saved string through I_Unity2Dll, defaulting to "ON". On release GetCurPart picks the stop from
 * the drag direction, and the matching string is saved with CSSaveData under the same key it is
 * read from.
 */
using UnityEngine;

using GameEngine.SaveData;
using GameLogic.Framework;
using GameLogic.Settings;

public class SCR_HPBarSelection : MonoBehaviour
{
    public GameObject _goThumb;
    public int _goPart = 2;

    float m_fSaveValue = 0.0f;  // 读取的设定
    UISlider m_goSlider;

	// Use this for initialization
	void Start ()
    {
        m_goSlider = this.GetComponent<UISlider>();
        m_fSaveValue = GetHPSetValue();
        m_goSlider.value = m_fSaveValue;

        UIEventListener.Get(_goThumb).onPress = PressSlider;
    }

    void PressSlider(GameObject go, bool bIsPress)
    {
        if (bIsPress == false)
        {
            m_fSaveValue = GetHPSetValue();
            float fCurValue = m_goSlider.value;
            string sSaveData = "";
            float fTargetValue = 0;
            GetCurPart(fCurValue, out sSaveData, out fTargetValue);
            // Saved on every release, even when the snapped stop has not changed.
            CSSaveData.saveData("血条设置", sSaveData, "逻辑数据");
            m_goSlider.value = fTargetValue;
        }
    }

    void GetCurPart(float fCurValue, out string sSaveData, out float fTargetValue)
    {
        // For example, stored 1 (ON) and released at 0.4 gives bIsLeft true, and GetTargetPart
        // chooses the stop from that.
        bool bIsLeft = fCurValue < m_fSaveValue;

        int uPartIndex = CSSystemSetting.f_instance.GetTargetPart(fCurValue, bIsLeft, _goPart);
        switch (uPartIndex)
        {
            case 0:
                sSaveData = "OFF";
                fTargetValue = 0.0f;
                break;
            case 1:
                sSaveData = "ON";
                fTargetValue = 1.0f;
                break;
            default:
                sSaveData = "ON";
                fTargetValue = 1.0f;
                break;
        }
    }

    int GetHPSetValue()
    {
        string sValue = I_Unity2Dll.RetClientDataInfo("血条设置");
        if ((sValue == null) || (sValue == ""))
        {
            sValue = "ON";
        }

        // Any stored value other than exactly "ON" counts as off.
        if (sValue == "ON")
            return 1;
        else
            return 0;
    }
}
