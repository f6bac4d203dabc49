/*
 * Clicking the sign reads the hero name from its label, keeps it in f_HeroName, asks CSShowHero to
 * show that hero, and destroys the sign. The static instance belongs to the first sign to wake.
 */
using UnityEngine;
using GameLogic.Item.Hero;


public class SCR_NewSoliderWarningSign : MonoBehaviour
{
    private static SCR_NewSoliderWarningSign ms_instance;

    public static SCR_NewSoliderWarningSign f_instance
    {
        get { return ms_instance; }
    }
    public UISprite       _NewSoliderWarningBg;
    public UILabel              _HeroLabel;
    string                      m_sHeroName;
    public string f_HeroName
    {
        get { return m_sHeroName; }
    }
    void Awake()
    {
        if(ms_instance == null)
        {
            ms_instance = this;
        }
    }
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = NewHeroWarn;
    }

    public void NewHeroWarn(GameObject go)
    {
        m_sHeroName = _HeroLabel.text;
        CSShowHero.f_instance.SetShowHero(1, false, m_sHeroName);
        // Destroy waits until the end of the frame, so f_HeroName is still readable in the
        // meantime.
        Destroy(this.gameObject);
    }
}
