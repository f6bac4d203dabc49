/*
 * Panel for a seven-stage challenge mode. InitOneVSSevenPanel reads the win count and enemy data
 * from static fields on CSOneVSSeven, fills the names, rebuilds the enemy hero icons, and rebuilds
 * the stage buttons plus one reward box button. The fight button opens a shared hero selection
 * panel and hides this panel and the main-line menu; CloseSelectHero destroys the selection panel
 * and shows them again. The static instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_OneVSSeven : MonoBehaviour
{
    public GameObject _goCloseBtn;
    public GameObject _goFightBtn;
    public GameObject _goFieldGrid;
    public GameObject _goHeroGrid;
    public GameObject _goRule;
    public GameObject _goRefresh;

    public Transform _BoxParent;

    public UILabel _labelChapterName;
    public UILabel _labelFieldName;
    public UILabel _labelPlayerName;
    public UILabel _labelEnemyName;

    /// <summary>
    /// Kept between openings so ShowSelectHero can reuse one selection panel until CloseSelectHero
    /// destroys it.
    /// </summary>
    private GameObject m_goSelectHero;

    private int m_uCurCompleteCount;

    List<GameObject> m_lstGoFieldBtn = new List<GameObject>();
    List<GameObject> m_lstGoHeroIcon = new List<GameObject>();

    static SCR_OneVSSeven ms_instance;

    void Awake()
    {
        ms_instance = this;
        UIEventListener.Get(_goCloseBtn).onClick = DoExit;
        UIEventListener.Get(_goFightBtn).onClick = DoFight;
        UIEventListener.Get(_goRule).onClick = ShowRule;
        UIEventListener.Get(_goRefresh).onClick = DoRefresh;
    }

    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    void DoRefresh(GameObject go)
    {
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
    }

    /// <summary>
    /// Each click creates a new rule panel under the UI root.
    /// </summary>
    void ShowRule(GameObject go)
    {
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        GameObject goRule = GameLogic.Common.CSPrefabMgr.CreateGameObject("OneVSSevenRule");
        goRule.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        goRule.transform.localPosition = Vector3.zero;
        goRule.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The win count is capped at 6, so it indexes ms_sEnemyName from 0 to 6 (seven entries
    /// needed); e.g. ms_uWinNum 9 gives 6, and the stage label then shows stage 7.
    /// </summary>
    public void InitOneVSSevenPanel()
    {
        //初始化数据
        //当前已经赢得局数
        m_uCurCompleteCount = GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_uWinNum > 6 ? 6 : 
                              GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_uWinNum;

        _labelPlayerName.text = GameLogic.InitData.CSUserData.f_sPlayerName;
        _labelEnemyName.text = GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sEnemyName[m_uCurCompleteCount];
        // The PVP manager is given the same enemy name as the label.
        GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_sEnemyName = GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sEnemyName[m_uCurCompleteCount];

        // Old icons are destroyed before rebuilding so repeated calls do not stack icons.
        for (int i = 0; i < m_lstGoHeroIcon.Count; i++)
        {
            Destroy(m_lstGoHeroIcon[i]);
        }
        m_lstGoHeroIcon.Clear();

        //英雄列表
        if (GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sEnemyHeros.Length > 0)
        {
            // Only reached for a non-empty string, since splitting "" would give one empty entry
            // that CreateHeroIcon could not parse.
            string[] vecString = GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_sEnemyHeros.Split(',');
            for (int i = 0; i < vecString.Length; i++)
            {
                CreateHeroIcon(vecString[i]);
            }
            _goHeroGrid.GetComponent<UIGrid>().repositionNow = true;
        }



        RefreshFeildInfo();
    }

    /// <summary>
    /// Each entry is split on '/', needs at least four fields, and field 2 must parse as an
    /// integer; the fields are passed in the order 0, 1, 3, 2. Icons are shown at 0.7 scale.
    /// </summary>
    void CreateHeroIcon(string sHeroInfo)
    {
        GameObject goHeroIcon = GameLogic.Common.CSPrefabMgr.CreateGameObject("SnatchDefenceIcon");
        goHeroIcon.transform.parent = _goHeroGrid.transform;
        goHeroIcon.transform.localPosition = Vector3.zero;
        goHeroIcon.transform.localScale = Vector3.one * 0.7f;
        m_lstGoHeroIcon.Add(goHeroIcon);
        string[] vecString = sHeroInfo.Split('/');
        SCR_SnatchDefenceIcon sscriprt = goHeroIcon.GetComponent<SCR_SnatchDefenceIcon>();
        sscriprt.CreateHero(vecString[0], vecString[1], vecString[3], int.Parse(vecString[2]), false);
    }

    /// <summary>
    /// Stage number is wins + 1 capped at 7; e.g. 3 wins gives stage 4, and each stage button gets
    /// that number to compare with its own index 0–6.
    /// </summary>
    void RefreshFeildInfo()
    {
        int uField = m_uCurCompleteCount + 1;
        if (uField > 7)
        {
            uField = 7;
        }
        _labelFieldName.text = "第" + uField + "关";

        //到了最后一关，挑战按钮不能再按
        _goFightBtn.GetComponent<UIButton>().isEnabled = m_uCurCompleteCount < 7;

        for (int i = 0; i < m_lstGoFieldBtn.Count; i++)
        {
            Destroy(m_lstGoFieldBtn[i]);
        }
        m_lstGoFieldBtn.Clear();

        for (int i = 0; i < 7; i++)
        {
            CreateFieldBtn(false, i, uField);
        }
        // The box button goes into m_lstGoFieldBtn too, so the next refresh destroys it along with
        // the stage buttons.
        CreateFieldBtn(true);

        _goFieldGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Box buttons are placed under _BoxParent at double scale and keep the default index and level
    /// of -1.
    /// </summary>
    void CreateFieldBtn(bool bBox, int uIndex = -1, int uCurLevel = -1)
    {
        GameObject goFieldBtn = GameLogic.Common.CSPrefabMgr.CreateGameObject("OneVSSevenFieldBtn");
        if (!bBox)
        {
            goFieldBtn.transform.parent = _goFieldGrid.transform;
            goFieldBtn.transform.localScale = Vector3.one;
            goFieldBtn.transform.localPosition = Vector3.zero;
        }
        else
        {
            goFieldBtn.transform.parent = _BoxParent;
            goFieldBtn.transform.localScale = Vector3.one * 2;
            goFieldBtn.transform.localPosition = Vector3.zero;
        }
        SCR_OneVSSevenFieldBtn sFieldBtn = goFieldBtn.GetComponent<SCR_OneVSSevenFieldBtn>();
        sFieldBtn.Init(uIndex, uCurLevel, bBox);
        m_lstGoFieldBtn.Add(goFieldBtn);
    }

    void DoFight(GameObject go)
    {
        //全部关卡已经打通
        if (GameLogic.Scene.BattleScene.OneVSSeven.CSOneVSSeven.ms_uFinish == 2)
        {
            return;
        }
        //战斗开始
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        ShowSelectHero();
    }

    void DoExit(GameObject go)
    {
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("返回关闭按钮");
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
        Destroy(gameObject);
    }

    /// <summary>
    /// The panel is moved under the UI root on every call, and the type is set before Init(0) so
    /// Init runs with the OneVSSeven type already in place.
    /// </summary>
    public void ShowSelectHero()
    {
        //打开选择界面
        if (m_goSelectHero == null)
        {
            m_goSelectHero = GameLogic.Common.CSPrefabMgr.CreateGameObject("SelectHero");
        }
        m_goSelectHero.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        m_goSelectHero.transform.localPosition = Vector3.zero;
        m_goSelectHero.transform.localScale = Vector3.one;
        m_goSelectHero.SetActive(true);
        //添加参数
        SCR_SelectHeroMgr sHeroMgr = m_goSelectHero.GetComponent<SCR_SelectHeroMgr>();
        sHeroMgr.m_sSelectType = "OneVSSeven";
        sHeroMgr.Init(0);
        ShowOrHidePanel(false);
    }

    public void CloseSelectHero()
    {
        Destroy(m_goSelectHero);
        m_goSelectHero = null;
        ShowOrHidePanel(true);
    }

    void ShowOrHidePanel(bool bShow)
    {
        // The main-line root may be absent; only this panel is toggled then.
        if (SCR_MainLineRoot.f_instance)
        {
            SCR_MainLineRoot.f_instance._goPlayerInfo.SetActive(bShow);
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(bShow, true);
        }
        gameObject.SetActive(bShow);
    }

    public static SCR_OneVSSeven f_instance
    {
        get { return ms_instance; }
    }

    void OnDestroy()
    {
        ms_instance = null;
    }

}
