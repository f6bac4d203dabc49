/*
 * Two-stop slider for shadows, stored as integer 0 or 1. Start and every release read the value
 * through I_Unity2Dll, defaulting to 0. A release exactly at the stored position returns early.
 * Otherwise GetCurPart picks the stop from the drag direction, the integer is saved with
 * CSSaveData and the slider is snapped.
 */
using UnityEngine;

using GameEngine.SaveData;
using GameLogic;
using GameLogic.Framework;
using GameLogic.Settings;

public class SCR_ShadowSelection : MonoBehaviour
{
    public GameObject _goThumb;
    public int _goPart = 2;

    float m_fSaveValue = 0.0f;  // 读取的设定
    UISlider m_goSlider;

    // Use this for initialization
    void Start()
    {
        m_goSlider = this.GetComponent<UISlider>();
        m_fSaveValue = GetShadowSet();
        m_goSlider.value = m_fSaveValue;

        UIEventListener.Get(_goThumb).onPress = PressSlider;
    }

    void PressSlider(GameObject go, bool bIsPress)
    {
        if (bIsPress == false)
        {
            m_fSaveValue = GetShadowSet();
            float fCurValue = m_goSlider.value;
            // Exact float comparison: releasing the thumb where it started skips both the save and
            // the snap.
            if (fCurValue == m_fSaveValue)
            {
                return;
            }
            int uSaveData = 0;
            float fTargetValue = 0;
            GetCurPart(fCurValue, out uSaveData, out fTargetValue);
            CSSaveData.saveData("阴影设置", uSaveData, "逻辑数据");
            m_goSlider.value = fTargetValue;
        }
    }

    void GetCurPart(float fCurValue, out int uSaveData, out float fTargetValue)
    {
        // For example, stored 1 and released at 0.3 gives bIsLeft true for GetTargetPart.
        bool bIsLeft = fCurValue < m_fSaveValue;

        int uPartIndex = CSSystemSetting.f_instance.GetTargetPart(fCurValue, bIsLeft, _goPart);
        switch (uPartIndex)
        {
            case 0:
                uSaveData = 0;
                fTargetValue = 0.0f;
                break;
            case 1:
                uSaveData = 1;
                fTargetValue = 1.0f;
                break;
            default:
                uSaveData = 0;
                fTargetValue = 1.0f;
                break;
        }
    }

    int GetShadowSet()
    {
        string sValue = I_Unity2Dll.RetClientDataInfo("阴影设置");
        int uShadowValue;
        if ((sValue != null) && (sValue != ""))
        {
            // int.Parse throws if the stored text is not numeric.
            uShadowValue = int.Parse(sValue);
        }
        else
        {
            uShadowValue = 0;
        }

        return uShadowValue;
    }
}
