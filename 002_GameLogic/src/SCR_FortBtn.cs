using UnityEngine;
using GameLogic.Framework;

public class SCR_FortBtn : MonoBehaviour
{

    void OnClick()
    {
        // Clicking the fort button only forwards the upgrade request; the enable state is managed
        // by SCR_FortIconMgr.
        I_Unity2Dll.TechUpgrade();
    }
}
