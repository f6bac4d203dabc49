/*
 * Writes the map description from SCR_Dll2Unity's SetMapDescEvent into this object's UILabel.
 */
using UnityEngine;

public class SCR_SetMapDesc : MonoBehaviour 
{
    private UILabel m_MapLabel;

	// Use this for initialization
	void Awake () 
    {
        SCR_Dll2Unity.SetMapDescEvent += new SCR_Dll2Unity.SetMapDescDelegate(SetMapDescLabel);
        m_MapLabel = GetComponent<UILabel>();
	}

    private void SetMapDescLabel(string sDesc,int uCurLevel,int uAllLevel)
    {
        // Builds the description, two spaces, then progress, such as "desc  3/10".
        m_MapLabel.text = sDesc + "  " + uCurLevel + "/" + uAllLevel;
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.SetMapDescEvent -= new SCR_Dll2Unity.SetMapDescDelegate(SetMapDescLabel);
    }
}
