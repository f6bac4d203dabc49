using UnityEngine;
using GameLogic;

public class SCR_HeroEnchactBtn : MonoBehaviour {

    public string m_sHeroName;

    /// <summary>
    /// A click does nothing.
    /// </summary>
    void OnClick()
    {
    
    }
}
