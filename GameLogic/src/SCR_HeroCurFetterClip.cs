/*
 * On click, turns the hero's display name on the label back into a soldier ID and asks
 * SCR_HeroPicture to refresh the fetter wall for it. It splits the comma-separated list of all
 * soldier IDs and compares each entry's display name with the label text. Nothing happens if no
 * name matches or no picture instance exists.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Config;
public class SCR_HeroCurFetterClip : MonoBehaviour {
    
    private static SCR_HeroCurFetterClip ms_instance;
    public   UILabel        _HeroNameLabel;
    public   UISprite       _StagePointsprite;
    public GameObject                       _goStageLine;
    public static SCR_HeroCurFetterClip f_instance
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
        UIEventListener.Get(this.gameObject).onClick = ShowHeroFetetrWall;
    }
    void ShowHeroFetetrWall(GameObject go)
    {
        Dictionary<int , string> dict = new Dictionary<int,string>();
        string sName = this._HeroNameLabel.text;
        dict.Clear();
        string  sSoldierName = CSSoldierCfg.GetAllSoldiersName();
        string[]    sArrSoldierName = sSoldierName.Split(',');
        for(int i = 0; i < sArrSoldierName.Length; i++)
        {
            dict.Add(i, sArrSoldierName[i]);
        }
        for(int i = 0; i < dict.Count; i++)
        {
            // After a match, sName holds the ID, so later entries are compared against that ID
            // rather than the display name.
            if(CSSoldierCfg.GetData(dict[i]).f_sDisplayName == sName)
            {
                sName = dict[i];
                if(SCR_HeroPicture.f_instance != null)
                {
                    SCR_HeroPicture.f_instance.UpdateHeroFetterWall(sName);
                }
            }
        }
    }
}
