/*
 * Popup list for the logic-update level, offering four choices whose labels state their update
 * rate. Start fills the list and preselects from the stored client setting, defaulting to the full
 * level. OnChange maps the picked label to the enum and passes its integer to
 * I_Unity2Dll.OnLogicLevelChanged. No Unity setting is changed here. Labels in Start, OnChange and
 * GetLogicLevel must stay identical because they are matched as strings.
 */
using UnityEngine;

using GameLogic;
using GameLogic.Framework;

public class SCR_LogicLevelSelection : MonoBehaviour
{
    /// <summary>
    /// The integer values 0 to 3 are what is stored and what OnLogicLevelChanged receives.
    /// </summary>
    private enum ELogicLevel
    {
        eLL_Full = 0, // 全(每次update)
        eLL_High = 1, // 高(50%update)
        eLL_Mid = 2, // 中(25%update)
        eLL_Low = 3, // 低(12.5%update)
    };

	// Use this for initialization
	void Start ()
    {
        UIPopupList goLLSelection = this.GetComponent<UIPopupList>();
        goLLSelection.items.Clear();
        goLLSelection.items.Add("全(每次update)");
        goLLSelection.items.Add("高(50%update)");
        goLLSelection.items.Add("中(25%update)");
        goLLSelection.items.Add("低(12.5%update)");

        // Set before OnChange is subscribed, so preselection does not report a change.
        goLLSelection.value = GetLogicLevel();

        EventDelegate.Add(goLLSelection.onChange, OnChange);
	}

    void OnChange()
    {
        string sValue = UIPopupList.current.value;
        // A label that matches no case keeps eLL_Full, so 0 is reported.
        ELogicLevel eLogicLevel = ELogicLevel.eLL_Full;
        switch (sValue)
        {
            case "全(每次update)":
                eLogicLevel = ELogicLevel.eLL_Full;
                break;
            case "高(50%update)":
                eLogicLevel = ELogicLevel.eLL_High;
                break;
            case "中(25%update)":
                eLogicLevel = ELogicLevel.eLL_Mid;
                break;
            case "低(12.5%update)":
                eLogicLevel = ELogicLevel.eLL_Low;
                break;       
        }
        I_Unity2Dll.OnLogicLevelChanged((int)eLogicLevel);
    }

    string GetLogicLevel()
    {
        string sLogicLevel = I_Unity2Dll.RetClientDataInfo("运算精度设置");
        int iLL = 0;
        if((sLogicLevel != null) && (sLogicLevel != ""))
        {
            // int.Parse throws if the stored text is not numeric.
            iLL = int.Parse(sLogicLevel);
        }
        else
        {
            iLL = 0;
        }
        // A number outside 0 to 3 reaches the default case and shows the full level.
        ELogicLevel eLogicLevel = (ELogicLevel)iLL;
        string sRet = "";
       switch (eLogicLevel)
       {
           case ELogicLevel.eLL_Full:
                sRet = "全(每次update)";
                break;
            case ELogicLevel.eLL_High:
                sRet = "高(50%update)";
                break;
            case ELogicLevel.eLL_Mid:
                sRet = "中(25%update)";
                break;
            case ELogicLevel.eLL_Low:
                sRet = "低(12.5%update)";
                break;
            default :
                sRet = "全(每次update)";
                break;
       }
       return sRet;
    }
}
