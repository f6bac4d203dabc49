/*
 * A button tied to the studied "加速" tech. Start hides the button unless the tech manager's
 * studied-tech dictionary holds that key. Bomb uses up the tech by removing the key and hiding the
 * button. m_csBomb holds the last instance that started.
 */
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using System.Collections.Generic;
using UnityEngine;

public class SCR_BombBtn : MonoBehaviour
{
    public UISprite _Filled;
    public SCR_FortLevelTechMgr _scrFortLevelTechMgr;

    public static SCR_BombBtn m_csBomb;

    private void Awake()
    {

    }

    void Start()
    {
        m_csBomb = this;
        // _scrFortLevelTechMgr must be set in the inspector; only its dictionary is checked for
        // null here.
        if (_scrFortLevelTechMgr.f_dicStudiedTech == null || !_scrFortLevelTechMgr.f_dicStudiedTech.ContainsKey("加速"))
        {
            gameObject.SetActive(false);
        }
    }

    public void SetBombActive(bool bActive = true)
    {
        gameObject.SetActive(bActive);
    }

    public void Bomb()
    {
        if (_scrFortLevelTechMgr && _scrFortLevelTechMgr.f_dicStudiedTech != null)
        {
            if (_scrFortLevelTechMgr.f_dicStudiedTech.ContainsKey("加速"))
            {
                _scrFortLevelTechMgr.f_dicStudiedTech.Remove("加速");
            }

            // The button is hidden whenever the dictionary exists, even if the key was already
            // gone.
            gameObject.SetActive(false);
        }
        
    }

    void OnDestroy()
    {
        
    }
}
