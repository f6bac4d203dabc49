/*
 * Shows one unsummoned hero with its soul-stone progress and handles its click: with too few
 * stones it opens a stone-source window, otherwise it closes any open show-hero or stone-source
 * windows and asks the logic layer to summon the hero once. The static f_instance starts as the
 * first item awoken and moves to an item when that item sends a summon; SCR_HeroListWnd reads its
 * f_goHeroObj. It also attaches a win-hero background manager when SCR_Dll2Unity raises that
 * event.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Config;
using GameLogic.Common.Icon;
using GameLogic.Common.Audio;
using GameLogic.Item.Hero;
using GameLogic.Item;
using GameEngine.Pool;

public class SCR_HeroListUnSummonItem : MonoBehaviour
{
    private static SCR_HeroListUnSummonItem ms_instance;
    public static SCR_HeroListUnSummonItem f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    public Transform _goHeroPicParent;

    public UILabel _DisName;
    public UILabel _Level;

    public UILabel _SliderLabel;
    public UISlider _SoulStone;

	GameObject m_goHeroObj;
    public GameObject f_goHeroObj
    {
        get
        {
            return m_goHeroObj;
        }
    }

    string m_sHeroName;

    int m_uStone;
    int m_uNeed;

	GameObject m_goCommonHero;

    /// <summary>
    /// Set on the first summon request and blocks further requests until changed through
    /// f_bIsClickSummon.
    /// </summary>
    bool m_bIsClickSummon = false;
    public bool f_bIsClickSummon
    {
        get
        {
            return m_bIsClickSummon;
        }
        set
        {
            m_bIsClickSummon = value;
        }
    }

    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }

        UIEventListener.Get(gameObject).onClick += OnBtnClick;

        //设置英雄图片背景
        SCR_Dll2Unity.SetWinHeroBgEvent += new SCR_Dll2Unity.SetWinHeroBgDelegate(SetWinHeroBg);
    }

    public void ShowItem(string sHeroName, string sHeroDisname, string sImgId, int uStone, int uNeedStone)
    {
        m_sHeroName = sHeroName;

        _DisName.text = sHeroDisname;
        // E.g. 12 of 30 stones gives a bar value of 0.4 and the label "12/30".
        _SoulStone.value = (float)uStone / (float)uNeedStone;
        m_uStone = uStone;
        m_uNeed = uNeedStone;

        _SliderLabel.text = uStone + "/" + uNeedStone;

        float fScale = CSBaseScaleValueCfg.GetData("英雄列表头像缩放").f_fItemScale;

        // The base hero picture is created once and re-initialised for each hero shown.
        if (m_goCommonHero == null)
        {
            m_goCommonHero = CSCommonBaseHero.f_instance.CreateCommonBaseHero(_goHeroPicParent, fScale);
        }

        string sQuality = CSStageCfg.GetData(1).f_sOutBattleQuality;
        CSCommonBaseHero.f_instance.InitCommonBaseHero(m_goCommonHero, sQuality, sImgId, 1, false, false);
    }

    void OnBtnClick(GameObject go)
    {
		CSAudioMgr.PlaySound ("点击界面正确响应");
        //英雄召唤引导开始
        if (SCR_GuideMgr.m_sCurGuide == "灵魂石解锁")
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_GuideMgr.FinishedGuide("灵魂石解锁");
            SCR_GuideMgr.m_sCurGuide = "";
        }
        // The grandparent is the scroll list; this re-enables dragging if a guide was active.
        transform.parent.parent.GetComponent<SCR_HeroListScroll>().GuideFinish();
        //英雄召唤引导结束

        if (m_uStone < m_uNeed)
        {
            CreatGui();
            
            return;
        }


        SCR_HeroListWnd.f_instance.SetBtnClickReturnState();

        if (m_bIsClickSummon == false)
        {
            // Makes this item the static instance before the summon request goes out.
            ms_instance = this;
            m_bIsClickSummon = true;
            I_Unity2Dll.SummonHero(m_sHeroName);
        }
    }
    
    void CreatGui()
    {
        // Opens only while no stone-source window is recorded, so repeated clicks don't stack
        // windows; GetStoneWay then records this one.
        if (SCR_HeroListWnd.f_instance.f_lstStoneway.Count == 0)
        {
            CSShowHero.f_instance.SetShowHero(1, false, m_sHeroName, 1, true, 
                "Hero", 
                false, true, false, false, default(Vector3));

            GameObject HeroObj = I_Unity2Dll.CreateGameObject("HeroStoneWay");
            HeroObj.transform.parent = SCR_HeroListWnd.f_instance.gameObject.transform;
            HeroObj.transform.localPosition = Vector3.zero;
            HeroObj.transform.localScale = Vector3.one;

            GameObject theTestHeroObj = HeroObj.transform.GetChild(0).gameObject;
            theTestHeroObj.SetActive(false);
            SCR_HeroStoneWay theTestHeroMain = HeroObj.GetComponent<SCR_HeroStoneWay>();
            theTestHeroMain.SetHeroStoneInfo(m_sHeroName, false);
            m_goHeroObj = HeroObj;
            SCR_HeroListWnd.f_instance.GetStoneWay();
        }
    }

	void SetWinHeroBg(string sHeroName, string sHeroCard, GameObject winHeroBg)
	{
		// Unity's bool conversion treats a missing component as false, so each background object
		// gets the manager only once.
		if(winHeroBg.GetComponent<SCR_WinHeroBGMgr>() == false)
		{
			SCR_WinHeroBGMgr winHeroBgMgr = winHeroBg.AddComponent<SCR_WinHeroBGMgr>();
			winHeroBgMgr.SetValueWinHeroBg(sHeroName, sHeroCard);
		}
	}

    void OnDestroy()
    {
        //设置英雄图片背景
        SCR_Dll2Unity.SetWinHeroBgEvent -= SetWinHeroBg;

        m_goCommonHero = null;
    }
}
