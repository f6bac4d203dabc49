using UnityEngine;
using GameLogic;

public class SCR_HeroEnchactBtn : MonoBehaviour {

    public string m_sHeroName;
    public string m_sEquipName;

    /// <summary>
    /// Asks the server to enchant the part chosen in the enchant window for its hero.
    /// </summary>
    void OnClick()
    {
        GameLogic.Rpc.CSGac2GasShellCall.HeroEquipEnchant(m_sHeroName, m_sEquipName, "");
    }
}
