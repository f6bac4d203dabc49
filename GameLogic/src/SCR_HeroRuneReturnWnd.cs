/*
 * Shows a hero's four rune slots and lets the player return the runes. SetHeroMainRuneData picks
 * each filled slot with a 50% chance into m_uRunedexlst and records the slots' starting positions.
 * Exit sends one unload request per filled slot, starts a slide-out animation that Update plays on
 * the chosen slots, and after 1.5 s Hideother hides the window and reloads the hero's rune data.
 * m_uRunedexlst is the shared state: it sets the request flag, which slots stay visible under the
 * grid, and which slots Update moves. SetHeroMainRuneData must run before Exit, because Update and
 * RuneMove read what it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_HeroRuneReturnWnd : MonoBehaviour
{
    //static
    static SCR_HeroRuneReturnWnd ms_instance = null;
    public static SCR_HeroRuneReturnWnd f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    public GameObject _goReturnBtn;
    public GameObject _goRune;
    public GameObject[] _arrgoRune;

    public GameObject _goBackGround;
    public GameObject _goRuneReturn;
    public GameObject _goBackPack;

    /// <summary>
    /// Sized to m_uMaxCount (4) in Awake and filled by index from _arrgoRune, so _arrgoRune should
    /// hold at most four slots; the fixed 0–3 loops elsewhere also need at least four.
    /// </summary>
    private UISprite[] m_arrspriteRune;

    private int m_uMaxCount = 4;
    private Dictionary<int, string> dicRuneName = new Dictionary<int, string>();
    private Dictionary<int, int> dicRuneStage = new Dictionary<int, int>();
    /// <summary>
    /// Start positions of slots 0–3, added only while m_bIsPlayAge is false, so they are recorded
    /// once and reused after the window has been shown and hidden.
    /// </summary>
    private Dictionary<int, Vector3> DicRuneReturnPos = new Dictionary<int, Vector3>();
    /// <summary>
    /// Indexes 0–3 of the slots picked for return; used by RuneChange, by the parenting in
    /// SetHeroMainRuneData and by Update.
    /// </summary>
    private List<int> m_uRunedexlst = new List<int>();
    UIGrid m_goGrid;
    /// <summary>
    /// Working positions that Update moves each frame; reset from DicRuneReturnPos on every
    /// SetHeroMainRuneData call.
    /// </summary>
    Vector3[] arrvPos = new Vector3[4];

    string m_sHeroName;
    bool m_bIsPlay;
    bool m_bIsPlayAge;
    Transform m_UItransform;
    void Awake()
    {
        ms_instance = this;
        gameObject.SetActive(true);
        _goBackGround.SetActive(true);
        _goReturnBtn.SetActive(true);
        _goRuneReturn.SetActive(true);
        _goBackPack.SetActive(true);
        m_goGrid = _goRune.GetComponent<UIGrid>();
        for (int i = 0; i < _arrgoRune.Length; i++)
        {
            _arrgoRune[i].SetActive(true);
        }
        m_arrspriteRune = new UISprite[m_uMaxCount];
        // Slots that are not picked are moved under this root so the grid lays out only the picked
        // ones.
        m_UItransform = GameObject.FindGameObjectWithTag("UIRoot").transform;
    }
    void Start()
    {
        UIEventListener.Get(_goReturnBtn).onClick = Exit;
        
    }

    /// <summary>
    /// Reads the hero's rune parts 1–4 (slot i is part i+1); a slot named "none" shows the icon of
    /// the item named by rune config entry 1. A filled slot with a config gets Random.Range(1,
    /// 101), an integer from 1 to 100, and is picked when it is below 51: 50 of the 100 values, so
    /// a 50% chance.
    /// </summary>
    public void SetHeroMainRuneData(string sHeroName)
    {
        m_sHeroName = sHeroName;
        for (int i = 0; i < _arrgoRune.Length; i++)
        {
            m_arrspriteRune[i] = _arrgoRune[i].GetComponent<UISprite>();
        }
        dicRuneName.Clear();
        m_uRunedexlst.Clear();
        GameLogic.InitData.CSHeroRuneData HeroRuneData = GameLogic.InitData.CSHeroRuneData.GetData(m_sHeroName);
        if (HeroRuneData != null)
        {
            for (int i = 0; i < 4; i++)
            {
                string sName = HeroRuneData.GetRuneNameByPart(i + 1);
                if (sName != "none")
                {
                    GameLogic.Config.CSBaseItemCfg oBaseItemCfg = GameLogic.Config.CSBaseItemCfg.GetData(sName);
                    if (oBaseItemCfg != null)
                    {
                        dicRuneName[i] = oBaseItemCfg.f_sColorIconId;
                        //随机是否洗练
                        int uRune = UnityEngine.Random.Range(1, 101);
                        //表示可以洗练
                        _arrgoRune[i].GetComponent<UISprite>().spriteName = dicRuneName[i];
                        if (uRune < 51)
                        {
                            m_uRunedexlst.Add(i);
                        }
                    }
                }
                else
                {
                    dicRuneName[i] = GameLogic.Config.CSBaseItemCfg.GetData(GameLogic.Config.CSRuneItemCfg.GetData(1).f_sRuneName).f_sColorIconId;
                    _arrgoRune[i].GetComponent<UISprite>().spriteName = dicRuneName[i];
                }
            }
        }

        // Cleared first because Add throws on a key that is already there.
        dicRuneStage.Clear();
        for (int i = 0; i < 4; i++)
        {
            // Only the slots whose indexes are in m_uRunedexlst stay visible under the grid.
            // The rest are moved to the UI root.
            _arrgoRune[i].SetActive(m_uRunedexlst.Contains(i) ? true : false);
            _arrgoRune[i].transform.parent = m_uRunedexlst.Contains(i) ? _goRune.transform : m_UItransform;
            int uState = GameLogic.Item.Hero.CSHeroMain.RetRuneState(m_sHeroName, i + 1);
            //0:已洗练  1：已解锁  2：未解锁
            dicRuneStage.Add(i, uState);
        }

        // Both branches do the same thing: each slot's current local position is stored only on
        // the first run, and arrvPos starts from the stored value every time.
        for (int i = 0; i < dicRuneStage.Count; i++)
        {
            if(dicRuneStage[i] == 2)
            {    
                if (!m_bIsPlayAge)
                {
                    DicRuneReturnPos.Add(i, _arrgoRune[i].transform.localPosition);
                }
            }
            else
            {
                if (!m_bIsPlayAge)
                {
                    DicRuneReturnPos.Add(i, _arrgoRune[i].transform.localPosition);
                }
            }
            arrvPos[i] = DicRuneReturnPos[i];
        }
    }

    /// <summary>
    /// Order matters: the unload requests go out first, then the animation starts, then Hideother
    /// runs 1.5 s later to close the window.
    /// </summary>
    void Exit(GameObject go)
    {
        RuneChange();
        RuneMove();
        Invoke("Hideother", 1.5f);
        
    }
    void RuneMove()
	{
		
        m_bIsPlay = true;
		// With no picked slots, Update still runs the move loop but moves no slot, and only the
		// notice label is shown.
		if (m_uRunedexlst == null || m_uRunedexlst.Count < 1)
		{
			GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("无符文返还", Vector3.zero);
		}
	}

    /// <summary>
    /// Sends HeroUnLoadRune for each filled slot that has an item config, with part number i+1 and
    /// true only for slots in m_uRunedexlst; "none" slots send nothing.
    /// </summary>
    void RuneChange()
    {
     
        GameLogic.InitData.CSHeroRuneData HeroRuneData = GameLogic.InitData.CSHeroRuneData.GetData(m_sHeroName);
        if (HeroRuneData != null)
        {
            for (int i = 0; i < 4; i++)
            {
                string sName = HeroRuneData.GetRuneNameByPart(i + 1);
                if (sName != "none")
                {
                    GameLogic.Config.CSBaseItemCfg oBaseItemCfg = GameLogic.Config.CSBaseItemCfg.GetData(sName);
                    if (oBaseItemCfg != null)
                    {
                        dicRuneName[i] = oBaseItemCfg.f_sColorIconId;
                        
                        if (m_uRunedexlst.Contains(i))
                        {
                            //表示需要洗练
                            GameLogic.Rpc.CSGac2GasShellCall.HeroUnLoadRune(m_sHeroName, i + 1, true);
                        }
                        else
                        {
                            //表示不需要洗练
                            GameLogic.Rpc.CSGac2GasShellCall.HeroUnLoadRune(m_sHeroName, i + 1, false);
                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Stops the animation and sets m_bIsPlayAge so later SetHeroMainRuneData calls keep the first
    /// recorded positions; then clears the cached rune and property data and asks for the hero's
    /// main data again.
    /// </summary>
    void Hideother()
    {
        gameObject.SetActive(false);
        SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        GameLogic.InitData.CSHeroRuneData.UpdateHeroRuneDataBegin(m_sHeroName);
        GameLogic.InitData.CSHeroRuneData.ClearHeroRuneData(m_sHeroName);
        GameLogic.InitData.CSHeroProperyData.ClearData();
        GameLogic.Item.Hero.CSHeroMain.GetHeroMainData(m_sHeroName);
        m_bIsPlay = false;
        m_bIsPlayAge = true;
    }

    /// <summary>
    /// Reads DicRuneReturnPos keys 0–3 on every frame, so those keys must exist before the first
    /// frame.
    /// </summary>
    void Update()
    {
        if (m_bIsPlay)
        {
            
            for (int i = 0; i < 4; i++)
            {
                // Steps are per frame, not scaled by time: slot 0 moves 2.5 left, slot 3 moves 2.5
                // + 0.8 × 3 = 4.9 left, and each slot also moves 2 down.
                arrvPos[i].x -= 2.5f + 0.8f * i;
                arrvPos[i].y -= 2f;
                // A slot is hidden once its x reaches -318; e.g. slot 0 starting at x 0 gets there
                // after 128 frames (128 × 2.5 = 320).
                if (arrvPos[i].x <= -318)
                {
                    _arrgoRune[i].SetActive(false);
                }
                if (m_uRunedexlst.Contains(i))
                {
                    _arrgoRune[i].transform.localPosition = arrvPos[i];
                }
                
            }
        }
        // When the animation is not playing, all four slots are put back at their recorded
        // positions every frame.
        if (!m_bIsPlay)
        {
            for (int i = 0; i < 4; i++)
            {
                _arrgoRune[i].transform.localPosition = DicRuneReturnPos[i];
            }
        }
    }
    
}
