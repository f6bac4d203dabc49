/*
 * Runs the snatch battle-report window, which has a defence tab and a snatch tab. Start wires the
 * exit and tab buttons. Report data arrives in three steps: RetSnatchLogBegin with a count and a
 * side, one RetSnatchLog call per entry, and then RetSnatchLogEnd. Each entry creates a log item
 * under that side's grid. Every created item is kept in one list shared by both sides. The static
 * instance set in Awake lets log items reach this window, for example to hide it before a fight.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Snatch;
using GameLogic.Common;
using GameLogic.Common.Audio;

public class SCR_SnatchLog : MonoBehaviour
{
    /// <summary>
    /// 退出按钮
    /// </summary>
    public GameObject _goExit;

    /// <summary>
    /// 防守战报按钮
    /// </summary>
    public GameObject _goDefence;

    /// <summary>
    /// 掠夺战报按钮
    /// </summary>
    public GameObject _goSnatch;

    /// <summary>
    /// 防守战报按钮选中
    /// </summary>
    public GameObject _goDefenceSelected;

    /// <summary>
    /// 掠夺战报按钮选中
    /// </summary>
    public GameObject _goSnatchSelected;

    /// <summary>
    /// 防守战报数量为0
    /// </summary>
    public GameObject _goNoDefenceLog;

    /// <summary>
    /// 掠夺战报数量为0
    /// </summary>
    public GameObject _goNoSnatchLog;

    /// <summary>
    /// 防守战报界面根节点
    /// </summary>
    public GameObject _goDefenceLogPanel;

    /// <summary>
    /// 掠夺战报界面根节点
    /// </summary>
    public GameObject _goSnatchLogPanel;

    /// <summary>
    /// 防守战报滚动列表
    /// </summary>
    public GameObject _goDefenceGrid;

    /// <summary>
    /// 掠夺战报滚动列表
    /// </summary>
    public GameObject _goSnatchGrid;

    /// <summary>
    /// Set in Awake and exposed read-only through f_instance; SCR_SnatchLogItem hides this window
    /// through it when a revenge fight starts.
    /// </summary>
    private static SCR_SnatchLog ms_instance;
    public static SCR_SnatchLog f_instance
    {
        get { return ms_instance; }
    }

    /// <summary>
    /// Holds every item made by RetSnatchLog, from both the defence grid and the snatch grid.
    /// </summary>
    private List<GameObject> m_lstSnatchLog = new List<GameObject>();

    void Awake()
    {
        ms_instance = this;
    }
        
	void Start()
	{
        UIEventListener.Get(_goExit).onClick = DoExit;
        UIEventListener.Get(_goDefence).onClick = ShowDefenceLog;
        UIEventListener.Get(_goSnatch).onClick = ShowSnatchLog;
	}

    /// <summary>
    /// Destroys the window, then reactivates the SCR_SnatchMgr object if one exists.
    /// </summary>
    void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("关闭界面");
        Destroy(gameObject);

        if (SCR_SnatchMgr.f_instance != null)
            SCR_SnatchMgr.f_instance.gameObject.SetActive(true);        
    }

    /// <summary>
    /// Switches both the tab highlight and the visible panel at once; ShowLogSwithBtn and
    /// ShowLogPanel each do only one half of this.
    /// </summary>
    void ShowDefenceLog(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        _goDefenceSelected.SetActive(true);
        _goSnatchSelected.SetActive(false);

        _goDefenceLogPanel.SetActive(true);
        _goSnatchLogPanel.SetActive(false);    
    }

    void ShowSnatchLog(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        _goDefenceSelected.SetActive(false);
        _goSnatchSelected.SetActive(true);

        _goDefenceLogPanel.SetActive(false);
        _goSnatchLogPanel.SetActive(true); 
    }

    /// <summary>
    /// Starting a defence batch destroys every tracked item, snatch items included.
    /// CSSnatch.UnRegisest runs for either side. The empty-list placeholder for that side shows
    /// only when uDataCount is 0; for example, (0, true) shows _goNoDefenceLog.
    /// </summary>
    public void RetSnatchLogBegin(int uDataCount, bool bDefence)
    {
        if(bDefence)
        {            
            for(int i = 0; i < m_lstSnatchLog.Count; i++)
            {
                Destroy(m_lstSnatchLog[i]);
            }
            m_lstSnatchLog.Clear();
        }
       
        CSSnatch.UnRegisest(bDefence);

        if (bDefence)
            _goNoDefenceLog.SetActive(uDataCount == 0);
        else
            _goNoSnatchLog.SetActive(uDataCount == 0);
    }

    /// <summary>
    /// Spawns a SnatchLogItem prefab under the grid for its side. Local position and scale are
    /// reset so the grid layout controls placement. The item is tracked for the next defence Begin
    /// and then filled through InitLogItem.
    /// </summary>
    public void RetSnatchLog(int uBattleID, string sFightHeroId, string sDenfenceHeroId, string sName, string sIcon, int uLevel,
        int uTime, bool bResult, int uFood, int uGold, int uScroll, string sMsg, string sReply, bool bAvenger, bool bDefence)
    {
        GameObject goLogItem = CSPrefabMgr.CreateGameObject("SnatchLogItem");
        goLogItem.transform.parent = bDefence ? _goDefenceGrid.transform : _goSnatchGrid.transform;
        goLogItem.transform.localPosition = Vector3.zero;
        goLogItem.transform.localScale = Vector3.one;
        m_lstSnatchLog.Add(goLogItem);

        SCR_SnatchLogItem script = goLogItem.GetComponent<SCR_SnatchLogItem>();
        script.InitLogItem(uBattleID, sFightHeroId, sDenfenceHeroId, sName, sIcon, uLevel, uTime,
            bResult, uFood, uGold, uScroll, sMsg, sReply, bAvenger, bDefence);

        // Both grids are flagged for relayout on every entry, whichever side the item went to.
        _goDefenceGrid.GetComponent<UIGrid>().repositionNow = true;
        _goSnatchGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Only the end of a snatch batch changes panels, and it switches to the defence panel.
    /// </summary>
    public void RetSnatchLogEnd(bool bDefence)
    {
        if(!bDefence)
            ShowLogPanel(true);
    }

    /// <summary>
    /// Changes only the selected-tab markers; the panels are left as they are.
    /// </summary>
    public void ShowLogSwithBtn(bool bDefence)
    {
         // 切换选中按钮样式
        if(bDefence)
        {
            _goDefenceSelected.SetActive(true);
            _goSnatchSelected.SetActive(false);
        }
        else
        {
            _goDefenceSelected.SetActive(false);
            _goSnatchSelected.SetActive(true);
        }
    }

    /// <summary>
    /// Changes only which panel is active; the tab markers are left as they are.
    /// </summary>
    public void ShowLogPanel(bool bDefence)
    {
        // 切换log面板游戏对象
        if(bDefence)
        {
            _goDefenceLogPanel.SetActive(true);
            _goSnatchLogPanel.SetActive(false);
        }
        else
        {
            _goDefenceLogPanel.SetActive(false);
            _goSnatchLogPanel.SetActive(true);
        }
    }

}
