/*
 * Drives a popup list of anti-aliasing choices. Start fills four fixed labels and preselects the
 * one matching the stored client setting, or the current QualitySettings value when nothing is
 * stored. It then subscribes OnChange, which maps the picked label back to a sample count, applies
 * it to QualitySettings and reports it through I_Unity2Dll. Values are compared as strings, so the
 * labels in Start, OnChange and GetAntiAliasingLevel must stay identical.
 */
using UnityEngine;

using GameLogic.Framework;
using GameLogic.Config.MultiLevelMatEffect;

public class SCR_AntiAliasingSelection : MonoBehaviour
{
    /// <summary>
    /// Each enum value equals its multisample count, so casting to int feeds
    /// QualitySettings.antiAliasing directly.
    /// </summary>
    private enum EAntiAliasing
    {
        eAA_Disabled = 0, // Disabled
        eAA_2X = 2, // 2x Multi Sampling
        eAA_4X = 4, // 4x Multi Sampling
        eAA_8X = 8 // 8x Multi Sampling
    };

	// Use this for initialization
	void Start ()
    {
        UIPopupList goAASelection = this.GetComponent<UIPopupList>();
        goAASelection.items.Clear();
        goAASelection.items.Add("Disabled");
        goAASelection.items.Add("2x Multi Sampling");
        goAASelection.items.Add("4x Multi Sampling");
        goAASelection.items.Add("8x Multi Sampling");

        // The selection is assigned before OnChange is added on the next statement, so
        // preselecting does not run the handler.
        goAASelection.value = GetAntiAliasingLevel();
        
        EventDelegate.Add(goAASelection.onChange, OnChange);

        // On iPhone players anti-aliasing is switched off here, whatever label the popup shows.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        { 
        QualitySettings.antiAliasing = 0;
        }
	}

    /// <summary>
    /// Only Windows editor or Windows player builds get 8 samples here; on other platforms
    /// QualitySettings is left as it is.
    /// </summary>
    public static void SetAntiAliasing(EEffectComplexLevel eEffectComplexLevel)
    {
        if ((Application.platform == RuntimePlatform.WindowsEditor) ||
            (Application.platform == RuntimePlatform.WindowsPlayer))
        {
            QualitySettings.antiAliasing = 8;
        }
    }

    void OnChange()
    {
        // A label that matches no case keeps eAA_Disabled, so 0 samples are applied.
        string sValue = UIPopupList.current.value;
        EAntiAliasing eAntiAliasing = EAntiAliasing.eAA_Disabled;
        switch (sValue)
        {
            case "Disabled":
                eAntiAliasing = EAntiAliasing.eAA_Disabled;
                break;
            case "2x Multi Sampling":
                eAntiAliasing = EAntiAliasing.eAA_2X;
                break;
            case "4x Multi Sampling":
                eAntiAliasing = EAntiAliasing.eAA_4X;
                break;
            case "8x Multi Sampling":
                eAntiAliasing = EAntiAliasing.eAA_8X;
                break;
        }
        UnityEngine.QualitySettings.antiAliasing = (int)eAntiAliasing;
        I_Unity2Dll.OnAntiAliasingChanged((int)eAntiAliasing);
    }

    string GetAntiAliasingLevel()
    {
        string sAntiAliasing = I_Unity2Dll.RetClientDataInfo("抗锯齿设置");
        int iAA = 0;
        if ((sAntiAliasing != null) && (sAntiAliasing != ""))
        {
            // int.Parse throws if the stored text is not numeric.
            iAA = int.Parse(sAntiAliasing);
        }
        else
        {
            iAA = UnityEngine.QualitySettings.antiAliasing;
        }
        // A number outside 0, 2, 4 and 8, for example 3, reaches the default case and selects
        // "Disabled".
        EAntiAliasing eAntiAliasing = (EAntiAliasing)iAA;
        string sRet = "";
        switch (eAntiAliasing)
        {
            case EAntiAliasing.eAA_Disabled:
                sRet = "Disabled";
                break;
            case EAntiAliasing.eAA_2X:
                sRet = "2x Multi Sampling";
                break;
            case EAntiAliasing.eAA_4X:
                sRet = "4x Multi Sampling";
                break;
            case EAntiAliasing.eAA_8X:
                sRet = "8x Multi Sampling";
                break;
            default:
                sRet = "Disabled";
                break;
        }
        return sRet;
    }
}
