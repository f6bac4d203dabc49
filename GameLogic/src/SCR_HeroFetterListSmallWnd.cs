/*
 * Exposes a hero fetter list window's UI references through a static instance held by the first
 * object to wake. It also registers ShowNext for clicks on its own object.
 */
using UnityEngine;
public class SCR_HeroFetterListSmallWnd : MonoBehaviour
{
    
    private static SCR_HeroFetterListSmallWnd ms_instance;
    public GameObject                   _goGrid;
    public UILabel                      _HeroFetterLabel;
    public UILabel                      _HeroFetterTriggerEffectlabel;
    public UISprite                     _HeroFetterWallSpecialEffect;

    public static SCR_HeroFetterListSmallWnd f_instance
    {
        get { return ms_instance; }
    }
    
    void Awake()
    {
        if (ms_instance == null)
            ms_instance = this;
    }

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = ShowNext;
    }

    void ShowNext(GameObject go)
    {

    }

}
