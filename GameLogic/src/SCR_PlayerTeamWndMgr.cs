/*
 * Runs the PVP player setup window: a name input with a random-name button, and two carousels of
 * avatars and team names built from the team ids sent through
 * SCR_Dll2Unity.ShowPlayerTeamOrderEvent. Both carousels are grids shifted by whole cell widths
 * from the start positions captured in Awake. Each carousel has a counter that holds the shown
 * index and wraps at both ends. The team selection follows its carousel, while the avatar
 * selection is set by clicking an SCR_PlayerPicture entry through f_goSelectPlayerPicture. The
 * confirm button sends the name, the selected avatar sprite and the team name to the server, then
 * hides the window.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;
using GameLogic.Common.Audio;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene;
using GameLogic.InitData;


/// <summary>
/// ClassName:SCR_PlayerTeamWndMgr
/// Desc:    玩家头像队列
/// Time：   2013/10/12
/// </summary>
public class SCR_PlayerTeamWndMgr : MonoBehaviour
{
    // Instance
    private static SCR_PlayerTeamWndMgr ms_instance;
    // 头像UIScrollview移动物体
    public GameObject _goPlayerPictureScrollView;
    // 阵营名称UIScrollview物体
    public GameObject _goPlayerTeamScrollView;
    // 头像向左点击按钮
    public GameObject _goPlayerPictureLeftTag;
    // 头像向右点击按钮
    public GameObject _goPlayerpictureRightTag;
    // 阵营名称向左
    public GameObject _goPlayerTeamLeftTag;
    // 阵营名称向右
    public GameObject _goPlayerTeamRightTag;
    //确认设置按钮
    public GameObject _goPlayerEnSureBtn;
    //阵营字段底板
    public GameObject _goPlayerTeamBg;
    //随机ID按钮
    public GameObject _goPlayerIdRandom;
    //ID玩家头像物体
    public GameObject _goPlayerPictureGridObj;
    //ID玩家阵营物体
    public GameObject _goPlayerTeamGridObj;
    //注意事项内容1.
    public UILabel _goExplainContentOne;
    //2.
    public UILabel _goExplainContentTwo;
    //3.
    public UILabel _goExplainContentThree;
    //4.
    public UILabel _goExplainContentFour;
    //玩家Id
    public UILabel _goInputAreaLabel;

    //玩家头像Grid
    private UIGrid m_goPlayerPictureGrid;
    // 玩家阵营Grid
    private UIGrid m_goplayerTeamGrid;
    // 玩家头像ScrollView
    private UIScrollView m_goPlayerPictureScrollView;
    // 玩家阵营ScrollView
    private UIScrollView m_goPlayerTeamScrollView;
    // 玩家头像实例物体数组
    private List<GameObject> m_goPlayerPicturelst;
    // 玩家阵营实例物体数组
    private List<GameObject> m_goPlayTeamNamelst;
    //当前玩家头像点击物体
    private GameObject m_goSelectPlayerPicture;
    //当前玩家阵营点击物体
    private GameObject m_goSelectPlayerTeam;
    // 临时存储玩家的头像点击深度值
    private float m_fPlayerPictureClickNum = 0;
    // 临时存储玩家的阵营点击深度值
    private float m_fPlayerTeamNameClickNum = 0;
    // 存储玩家头像grid的初始位置
    private Vector3 m_vecPlayerPicture;
    /// <summary>
    /// Start position of the team-name grid; like the avatar position, it is the origin that every
    /// shift is measured from.
    /// </summary>
    private Vector3 m_VecPlayerTeamName;

    void Awake()
    {
        if (ms_instance == null)
        {
            // Only the first instance becomes the static one.
            ms_instance = this;
        }
        // The lists are created here so ShowPlayerPicture and the list properties work before any
        // data arrives.
        m_goPlayerPicturelst = new List<GameObject>();
        m_goPlayTeamNamelst = new List<GameObject>();
        UIEventListener.Get(_goPlayerPictureLeftTag).onClick = PlayerPictureLeftTag;
        UIEventListener.Get(_goPlayerpictureRightTag).onClick = PlayerpictureRighttag;
        UIEventListener.Get(_goPlayerTeamLeftTag).onClick = PlayerTeamLeftTag;
        UIEventListener.Get(_goPlayerTeamRightTag).onClick = PlayerTeamRightTag;
        UIEventListener.Get(_goPlayerTeamBg).onClick = PlayerTeamBg;
        UIEventListener.Get(_goPlayerEnSureBtn).onClick = ClickEnsureBtn;
        UIEventListener.Get(_goPlayerIdRandom).onClick = ClickPlayerIdRandomBtn;

        // The grids' cellWidth is the step used when the carousels shift.
        m_goPlayerPictureGrid = _goPlayerPictureScrollView.GetComponentInChildren<UIGrid>();
        m_goplayerTeamGrid = _goPlayerTeamScrollView.GetComponentInChildren<UIGrid>();
        m_goPlayerPictureScrollView = _goPlayerPictureScrollView.GetComponent<UIScrollView>();
        m_goPlayerTeamScrollView = _goPlayerTeamScrollView.GetComponent<UIScrollView>();

        // Subscribed here and removed in OnDestroy; each event rebuilds both carousels.
        SCR_Dll2Unity.ShowPlayerTeamOrderEvent += ShowPlayerPicture;
        // Captured before any shift, so each rebuild and each button press measures from the same
        // origin.
        m_vecPlayerPicture = _goPlayerPictureGridObj.transform.localPosition;
        m_VecPlayerTeamName = _goPlayerTeamGridObj.transform.localPosition;
    }

    /// <summary>
    /// Shows the player picture.
    /// 
    /// </summary>
    public void ShowPlayerPicture(List<int> PlayerTeamlst)
    {
        // Objects from an earlier call are destroyed before the lists are cleared.
        foreach (GameObject goOld in m_goPlayerPicturelst) Destroy(goOld);
        foreach (GameObject goOld in m_goPlayTeamNamelst) Destroy(goOld);
        m_goPlayerPicturelst.Clear();
        m_goPlayTeamNamelst.Clear();
        // Counters and grid positions go back to the first entry on each rebuild.
        m_fPlayerPictureClickNum = 0;
        m_fPlayerTeamNameClickNum = 0;
        _goPlayerPictureGridObj.transform.localPosition = m_vecPlayerPicture;
        _goPlayerTeamGridObj.transform.localPosition = m_VecPlayerTeamName;
        // One avatar is built per team id, with its sprite name taken from CSPlayTeamCfg; only the
        // first is highlighted.
        for (int i = 0; i < PlayerTeamlst.Count; i++)
        {
            GameObject PlayerPctGo = CSPrefabMgr.CreateGameObject("PlayerPicture");
            PlayerPctGo.transform.parent = _goPlayerPictureGridObj.transform;
            PlayerPctGo.transform.localScale = Vector3.one;
            PlayerPctGo.transform.localPosition = Vector3.zero;
            SCR_PlayerPicture scrPlayerPct = PlayerPctGo.GetComponent<SCR_PlayerPicture>();
            scrPlayerPct._goPlayerPictureObj.GetComponent<UISprite>().spriteName = CSPlayTeamCfg.GetData(PlayerTeamlst[i]).f_fPlayerTeamSprite;
            scrPlayerPct._goPlayerPictureClickBg.SetActive(false);
            if (i == 0)
            {
                scrPlayerPct._goPlayerPictureClickBg.SetActive(true);
            }
            m_goPlayerPicturelst.Add(PlayerPctGo);
        }
        // Drag scrolling is turned off, so the arrow buttons are the only way to move the grids.
        m_goPlayerPictureScrollView.enabled = false;

        // Team names are built in the same order, so index i in both lists refers to the same team
        // id.
        for (int i = 0; i < PlayerTeamlst.Count; i++)
        {
            GameObject PlayerPctGo = CSPrefabMgr.CreateGameObject("PlayerTeamName");
            PlayerPctGo.transform.parent = _goPlayerTeamGridObj.transform;
            PlayerPctGo.transform.localScale = Vector3.one;
            PlayerPctGo.transform.localPosition = Vector3.zero;
            SCR_PlayerTeamName scrPlayerPct = PlayerPctGo.GetComponent<SCR_PlayerTeamName>();
            scrPlayerPct._goPlayerTeamNameLabel.text = CSPlayTeamCfg.GetData(PlayerTeamlst[i]).f_sPlayerTeamName;
            m_goPlayTeamNamelst.Add(PlayerPctGo);
        }
        m_goPlayerTeamScrollView.enabled = false;
        // Both selections default to the first entry, so the incoming list must be non-empty for
        // these lookups.
        m_goSelectPlayerPicture = m_goPlayerPicturelst[0];
        m_goSelectPlayerTeam = m_goPlayTeamNamelst[0];
    }
    /// <summary>
    /// 玩家头像右按钮
    /// </summary>
    /// <param name="go"></param>
    void PlayerpictureRighttag(GameObject go)
    {
        // Moves back one entry and wraps from 0 to the last; e.g. with 3 entries, 0 becomes 2.
        if (m_fPlayerPictureClickNum - 1 >= 0)
        {
            m_fPlayerPictureClickNum--;
        }
        else
        {
            m_fPlayerPictureClickNum = m_goPlayerPicturelst.Count - 1;
        }
        // 切换Generater的实际位置
        Vector3 pos = m_vecPlayerPicture;
        // The grid moves left one cell width per index; with cellWidth 100 and index 2, it sits
        // 200 left of its start.
        pos.x = pos.x + m_goPlayerPictureGrid.cellWidth * m_fPlayerPictureClickNum * -1;
        _goPlayerPictureGridObj.transform.localPosition = pos;
    }
    /// <summary>
    /// 玩家头像左按钮
    /// </summary>
    /// <param name="go"></param>
    void PlayerPictureLeftTag(GameObject go)
    {
        // Moves forward one entry and wraps from the last back to 0; with 3 entries, 2 + 1 fails
        // the check and the counter resets to 0.
        if (Mathf.Abs(m_fPlayerPictureClickNum + 1) <= m_goPlayerPicturelst.Count - 1)
        {
            m_fPlayerPictureClickNum++;
        }
        else
        {
            m_fPlayerPictureClickNum = 0;
        }
        // 切换Generater的实际位置
        Vector3 pos = m_vecPlayerPicture;
        pos.x = pos.x + m_goPlayerPictureGrid.cellWidth * m_fPlayerPictureClickNum * -1;
        _goPlayerPictureGridObj.transform.localPosition = pos;
    }
    /// <summary>
    /// 玩家阵营右按钮
    /// </summary>
    /// <param name="go"></param>
    void PlayerTeamRightTag(GameObject go)
    {
        if (m_fPlayerTeamNameClickNum - 1 >= 0)
        {
            m_fPlayerTeamNameClickNum--;
        }
        else
        {
            m_fPlayerTeamNameClickNum = m_goPlayTeamNamelst.Count - 1;
        }
        // 切换Generater的实际位置
        Vector3 pos = m_VecPlayerTeamName;
        pos.x = pos.x + m_goplayerTeamGrid.cellWidth * m_fPlayerTeamNameClickNum * -1;
        _goPlayerTeamGridObj.transform.localPosition = pos;
        // The counter stays between 0 and Count - 1, so Abs and the cast only turn it into a list
        // index.
        m_goSelectPlayerTeam = m_goPlayTeamNamelst[(int)Mathf.Abs(m_fPlayerTeamNameClickNum)];
    }

    void PlayerTeamLeftTag(GameObject go)
    {
        // Uses the same wrap as the avatar left button, and also updates the selected team.
        if (Mathf.Abs(m_fPlayerTeamNameClickNum + 1) <= m_goPlayTeamNamelst.Count - 1)
        {
            m_fPlayerTeamNameClickNum++;
        }
        else
        {
            m_fPlayerTeamNameClickNum = 0;
        }
        // 切换Generater的实际位置
        Vector3 pos = m_VecPlayerTeamName;
        pos.x = pos.x + m_goplayerTeamGrid.cellWidth * m_fPlayerTeamNameClickNum * -1;
        _goPlayerTeamGridObj.transform.localPosition = pos;
        m_goSelectPlayerTeam = m_goPlayTeamNamelst[(int)Mathf.Abs(m_fPlayerTeamNameClickNum)];
    }

    //玩家阵营字段Bg
    void PlayerTeamBg(GameObject go)
    {
        return;
    }
    /// <summary>
    /// 随机玩家id 
    /// </summary>
    /// <param name="go"></param>
    void ClickPlayerIdRandomBtn(GameObject go)
    {
        string strTotalName = "";
        // Random.Range with ints excludes the upper bound, so the first part ranges from 1 to
        // PartOnelst.Count - 1, the second from 1 to 3 and the third from 1 to 37.
        int uFirstName = Random.Range(1, CSPVPRandomNameCfg.PartOnelst.Count);
        int uSecondName = Random.Range(1, 4);
        int uThirdName = Random.Range(1, 38);
        // The three parts are joined without separators and written into the input label.
        strTotalName += CSPVPRandomNameCfg.GetData(uFirstName).f_sIndexPVPFirstName + CSPVPRandomNameCfg.GetData(uSecondName).f_sIndexPVPSecondName + CSPVPRandomNameCfg.GetData(uThirdName).f_sIndexPVPThirdName;
        _goInputAreaLabel.text = strTotalName;
    }
    /// <summary>
    /// 玩家设置Id 与 头像以及阵营名称
    /// </summary>
    /// <param name="go"></param>
    void ClickEnsureBtn(GameObject go)
    {
        // The placeholder text and an empty label both count as no input.
        if (_goInputAreaLabel.text == "请输入Id" || _goInputAreaLabel.text == "")
        {
            // 显示 请玩家输入Id
            CSShowWaveLabel.ShowWaveLabel("请输入Id", Vector3.zero, false, 1.0f);
            return;
        }
        // 当前玩家Id名
        string strPlayerId = _goInputAreaLabel.text;
        // 当前头像名
        SCR_PlayerPicture scrPlayerPic = m_goSelectPlayerPicture.GetComponent<SCR_PlayerPicture>();
        // The avatar is sent as its sprite name and the team as its label text.
        string strPlayerPic = scrPlayerPic._goPlayerPictureObj.GetComponent<UISprite>().spriteName;
        // 当前阵营名
        SCR_PlayerTeamName scrPlayerTeamName = m_goSelectPlayerTeam.GetComponent<SCR_PlayerTeamName>();
        string strPlayerTeamName = scrPlayerTeamName._goPlayerTeamNameLabel.text;
        // 将玩家Id发送服务器 
        CSPlayerTeam.GetPlayerTeamRelateedData(strPlayerId, strPlayerPic, strPlayerTeamName);
        // The window is hidden and the PVP state is reset to 0 right after the request is sent.
        gameObject.SetActive(false);
        CSPVPMgr._uPlayerPVPState = 0;
        //主城模块接入.
        if (SCR_PVPMgr._instace != null)
        {
            // SCR_PVPMgr refreshes its PVP display when an instance exists.
            SCR_PVPMgr._instace.ShowPVPChangeState();
        }
        //战斗模块PVP接入
        else if (SCR_PVPMgr._instace != null)
        {
            SCR_PVPMgr._instace.GetPVPAward();
        }
    }
    /// <summary>
    /// 玩家设置Id候显示头像以及阵营名称
    /// </summary>
    public void SendToGetPlayerTeamData()
    {
        // Forwards the request to CSPlayerTeam.
        CSPlayerTeam.SendToGetPlayerTeamData();
    }

    void OnDestroy()
    {
        // Unsubscribes so the static event no longer reaches this destroyed window.
        SCR_Dll2Unity.ShowPlayerTeamOrderEvent -= ShowPlayerPicture;
    }
    /// <summary>
    /// Gets the f_go player picture              
    /// lst.
    /// 玩家头像数据
    /// </summary>
    /// <value>
    /// The f_go player pictureelst.
    /// </value>
    public List<GameObject> f_goPlayerPicturelst
    {
        // Shared with SCR_PlayerPicture, which walks the list on each click.
        get { return m_goPlayerPicturelst; }
    }

    /// <summary>
    /// Gets the f_go play team name lst.
    /// 玩家阵营名称数据
    /// </summary>
    /// <value>
    /// The f_go play team name lst.
    /// </value>
    public List<GameObject> f_goPlayTeamNamelst
    {
        get { return m_goPlayTeamNamelst; }
    }

    /// <summary>
    /// Gets the f_instance.
    /// </summary>
    /// <value>
    /// The f_instance.
    /// </value>
    public static SCR_PlayerTeamWndMgr f_instance
    {
        get { return ms_instance; }
    }

    /// <summary>
    /// Gets or sets the f_go select player picture.
    /// </summary>
    /// <value>
    /// The f_go select player picture.
    /// </value>
    public GameObject f_goSelectPlayerPicture
    {
        get { return m_goSelectPlayerPicture; }
        // Set by SCR_PlayerPicture on click and read by the confirm button.
        set { m_goSelectPlayerPicture = value; }
    }
}
