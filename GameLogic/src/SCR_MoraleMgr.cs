/*
 * A morale bar driven by Dll2Unity events. Awake clears the fill, subscribes to the value and
 * visibility events, and reads the maximum from the "士气杀怪数量" config. SetMoraleValue sets the fill
 * to value divided by that maximum, and SetMoraleActive shows or hides the bar.
 */
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.Fort;
using System.Collections.Generic;
using UnityEngine;

public class SCR_MoraleMgr : MonoBehaviour
{
    public UISprite _Up;
    private float m_fMaxMoraleNum;
    private Dictionary<string, string> m_dicUserFinalOwn;

    private void Awake()
    {
        _Up.fillAmount = 0f;

        // Subscribed in Awake and removed in OnDestroy, so events still reach the handlers while
        // the object is inactive.
        SCR_Dll2Unity.SetMoraleValueEvent += SetMoraleValue;
        SCR_Dll2Unity.SetMoraleActiveEvent += SetMoraleActive;
        m_fMaxMoraleNum = I_Unity2Dll.RetBattleValueCfgFloatNum("士气杀怪数量");
    }
    void Start()
    {
        m_dicUserFinalOwn = SCR_AccountDataMgr.f_dicUserFinalOwn;

        if (!m_dicUserFinalOwn.ContainsKey("加速") || m_dicUserFinalOwn.ContainsKey("加速"))
        {
            gameObject.SetActive(false);
        }
    }

    private void SetMoraleActive(bool bIsActive)
    {
        gameObject.SetActive(bIsActive);
    }

    private void SetMoraleValue(float m_fMoraleNum)
    {
        // A value of 25 with a maximum of 50 fills half the bar; a maximum of 0 gives an infinite
        // or NaN fill.
        _Up.fillAmount = m_fMoraleNum / m_fMaxMoraleNum;
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.SetMoraleValueEvent -= SetMoraleValue;
        SCR_Dll2Unity.SetMoraleActiveEvent -= SetMoraleActive;
    }
}
