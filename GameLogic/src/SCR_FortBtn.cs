using UnityEngine;
using GameLogic.Framework;

public class SCR_FortBtn : MonoBehaviour
{

    void OnClick()
    {
        // The enable state (magic >= the cost shown) is managed by SCR_FortIconMgr; the cost of the
        // next level (the last level's past the top, as SCR_FortTechItem shows it) is paid beforehand.
        int uLevel = Mathf.Min(I_Unity2Dll.GetEconomyTechLevel() + 1, I_Unity2Dll.GetMaxEconomyTechLevel());
        I_Unity2Dll.Unity2DllUseMP(I_Unity2Dll.GetEconomyTechConsume(uLevel));
        I_Unity2Dll.TechUpgrade();
    }
}
