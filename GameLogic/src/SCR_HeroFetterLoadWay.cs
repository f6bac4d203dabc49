/*
 * Puts a hero's way-to-get text on a label. The static instance is claimed in Start, not Awake, so
 * it stays null until this object's first frame.
 */
using UnityEngine;
public class SCR_HeroFetterLoadWay : MonoBehaviour
{
    
    private static SCR_HeroFetterLoadWay ms_instance;
    public UILabel                      _HeroGetWayLabel;
    public static SCR_HeroFetterLoadWay f_instance
    {
        get{return ms_instance;}
    }

    void Start()
    {
        if(ms_instance == null)
            ms_instance = this;
    }

    public void HeroGetWay(string LoadWay)
    {
        _HeroGetWayLabel.text = LoadWay.ToString();
    }
}
