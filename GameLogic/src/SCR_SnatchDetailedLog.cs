/*
 * Shows the detailed log of one snatch fight. Callers use f_instance and must call in order:
 * RetFightDetailedBegin for the two sides, RetFightDetailed once per round to add a row to the
 * grid, then RetFightDetailedEnd to lay the rows out. The exit button destroys the window.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Common.Audio;

public class SCR_SnatchDetailedLog : MonoBehaviour {
    
    public GameObject _goExit;
    public GameObject _goGrid;
    public GameObject _goMasterMark;
    public GameObject[] _goVS;
    public UISprite _spDefenceIcon;
    public UISprite _spSnatchIcon;
    public UILabel _labelDefenceInfo;
    public UILabel _labelSnatchInfo;

    private static SCR_SnatchDetailedLog ms_instance = null;


    #region 初始化
    void Awake()
    {
        // Every new window replaces the stored instance.
        ms_instance = this;
    }

    void Start()
    {
        UIEventListener.Get(_goExit).onClick = DoExit;
    }

    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="go"></param>
    void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        GameObject.Destroy(this.gameObject);
    }
    #endregion

    #region 属性
    public static SCR_SnatchDetailedLog f_instance
    {
        get
        {
            return SCR_SnatchDetailedLog.ms_instance;
        }
    }
    #endregion

    #region 逻辑方法

    /// <summary>
    /// The info labels read "name/level". Of the three VS markers, those at an index of uDataCount
    /// or higher are shown, so uDataCount 1 shows markers 1 and 2 and hides marker 0. bSalve
    /// toggles the master mark.
    /// </summary>
    public void RetFightDetailedBegin(int uDataCount, string sDefenceName, string sDefenceIcon, int uDefenceLevel, string sSnatchName, string sSnatchIcon, int uSnatchLevel, bool bSalve)
    {
        _labelDefenceInfo.text = sDefenceName + "/" + uDefenceLevel;
        _labelSnatchInfo.text = sSnatchName + "/" + uSnatchLevel;

        _spDefenceIcon.spriteName = sDefenceIcon;
        _spSnatchIcon.spriteName = sSnatchIcon;
        _goMasterMark.SetActive(bSalve);
        for (int i = 0; i < 3; ++i)
        {
            _goVS[i].SetActive(i >= uDataCount);
        }
    }

    public void RetFightDetailed(int uResType, string sFightHero, string sDefenceHero, bool bResult)
    {
        // Rows are added without layout; RetFightDetailedEnd repositions them once.
        GameObject go = CSPrefabMgr.CreateGameObject("SnatchDetailedItem");
        go.transform.parent = _goGrid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        SCR_SnatchDetailedLogItem item = go.GetComponent<SCR_SnatchDetailedLogItem>();
        item.Init(uResType, sFightHero, sDefenceHero, bResult);
    }

    public void RetFightDetailedEnd()
    {
        _goGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    #endregion
}
