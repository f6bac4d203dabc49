/*
 * Shows a tip text chosen by index and removes its own object when clicked. The index is offset
 * into the static text table, so index 3 reads entry 10035. The first instance to wake is kept as
 * f_instance.
 */
using UnityEngine;
using GameLogic.Config.ExposeToUnity;
public class SCR_HeroBagItemTips : MonoBehaviour {
    
    private static SCR_HeroBagItemTips ms_instance;
    public UILabel     _Tipslabel;
    public static SCR_HeroBagItemTips f_instance
    {
        get { return ms_instance; }
    }
    void Awake()
    {
        if(ms_instance == null)
            ms_instance = this;
    }

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = ItemTipsClick;
    }

    public void TipsContent(int uIndexNum)
    {
        int uStaticTextIndex = uIndexNum + 10032;
        string sContent = I_StaticTextCfg.GetStaticText(uStaticTextIndex);
        _Tipslabel.text = sContent;
    }

    public void ItemTipsClick(GameObject go)
    {
        // The listener sits on this object, so go is this tip itself.
        Destroy(go);
    }
}
