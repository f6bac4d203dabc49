/*
 * Destroys whatever bubble CSBubble currently holds, a configured number of seconds ("气泡显示时间")
 * after this object wakes.
 */
using GameLogic.Framework;
using UnityEngine;

public class SCR_BubbleTimingDestory : MonoBehaviour
{
    void Awake()
    {
        int nTime = I_Unity2Dll.RetBattleValueCfgNum("气泡显示时间");
        Invoke("DestoryBubble", nTime);
    }

    private void DestoryBubble()
    {
        CSBubble.DestoryBubble();
    }
}
