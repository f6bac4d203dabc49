/*
 * Runs a panel for picking soldiers into up to three defence lineups, whose names and order come
 * from a comma-separated config value read in Awake. RetPlayerDefenceLine stores each lineup's
 * saved soldier list and calls Init for the first lineup. Init builds one button per unlocked
 * soldier, sorts the buttons into type buckets, marks saved soldiers on their buttons and shows
 * the current lineup. The buttons call AddToQueue and RemoveFromQueue, which update
 * m_dictQueueHero and refresh the grey state and "n/5" count. DoSure checks the lineup order,
 * saves each lineup as a comma-joined list and destroys the panel.
 */
using GameLogic;
using GameLogic.Config;
using GameLogic.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Snatch;

public class SCR_SnatchSelectHeroMgr : MonoBehaviour
{
    public GameObject _goExit;
    public GameObject _goGrid;
    public UIScrollView _scrollView;
    public GameObject _goSure;

    public GameObject[] _goQueueBtn;
    public GameObject[] _goQueueSelected;
    public UILabel[] _labelQueueCount;
    public GameObject[] _goMenuBtn;
    public GameObject[] _goMenuSelected;

    private UIGrid m_Grid;
    private string[] m_arrQueue;
    /// <summary>
    /// Index i here must match the order of _goMenuBtn and of the buckets in m_UnlockedHeroArr.
    /// Index 0 is the "show every type" filter, so bucket 0 is never filled.
    /// </summary>
    private string[] m_arrType = new string[] { "全部", "前排", "后排", "空军" };
    private Dictionary<string, SCR_SnatchHero> m_dictUnlockedHeroBtn = new Dictionary<string, SCR_SnatchHero>();
    /// <summary>
    /// Lineup name to the soldier names chosen for it in this panel. A lineup gets an entry on its
    /// first add or remove, so a missing key and an empty list both count as empty.
    /// </summary>
    private Dictionary<string, List<string>> m_dictQueueHero = new Dictionary<string, List<string>>();
    private Dictionary<string, string> m_dictDefenceLine = new Dictionary<string, string>();
    /// <summary>
    /// Four buckets of button GameObjects, indexed like m_arrType. Soldiers whose type name matches
    /// none of the three switch cases stay in the grid but sit in no bucket.
    /// </summary>
    private ArrayList[] m_UnlockedHeroArr;

    private string m_sCurQueue;
    /// <summary>
    /// This is 1-based: lineup index i is stored as i + 1, matching the number passed to AddHero.
    /// </summary>
    private int m_uCurQueue;
    private int m_uCurQueueType;

    private List<string> m_sPrefabsName = new List<string>();

    void Awake()
    {
        m_Grid = this._goGrid.GetComponent<UIGrid>();

        // Awake sets m_arrQueue, so it must run before RetPlayerDefenceLine or Init index into
        // that array.
        string sQueue = CSActivitiesStrValueCfg.GetData("可掠夺资源顺序").f_sValue;
        m_arrQueue = sQueue.Split(',');
    }

    void Start()
    {
        UIEventListener.Get(_goExit).onClick = DoExit;
        UIEventListener.Get(_goSure).onClick = DoSure;

        for (int i = 0; i < _goQueueBtn.Length; i++)
        {
            UIEventListener.Get(_goQueueBtn[i]).onClick = OnQueueBtnClick;
        }

        for (int i = 0; i < _goMenuBtn.Length; i++)
        {
            UIEventListener.Get(_goMenuBtn[i]).onClick = OnMenuBtnClick;
        }
    }

    /// <summary>
    /// Shows the selected marker only at uIndex. bQueue picks the lineup tabs instead of the type
    /// filter tabs. Each marker array is parallel to its button array.
    /// </summary>
    private void ChangeBtnSprite(int uIndex, bool bQueue = false)
    {
        if (bQueue)
        {
            for (int i = 0; i < _goQueueBtn.Length; i++)
            {
                _goQueueSelected[i].SetActive(uIndex == i);
            }
        }
        else
        {
            for (int i = 0; i < _goMenuBtn.Length; i++)
            {
                _goMenuSelected[i].SetActive(uIndex == i);
            }
        }
    }

    void OnMenuBtnClick(GameObject go)
    {
        CSAudioMgr.PlaySound("点击前中后排按钮");
        for (int i = 0; i < _goMenuBtn.Length; i++)
        {
            // Clicking the filter that is already shown only plays the sound and does not rebuild
            // or scroll.
            if (go == _goMenuBtn[i] && i != m_uCurQueueType)
            {
                ChangeShowHeroType(m_arrType[i]);
                _scrollView.ResetPosition();
                break;
            }
        }
    }

    /// <summary>
    /// An unknown sType leaves m_uCurQueueType unchanged and reapplies the current filter.
    /// </summary>
    public void ChangeShowHeroType(string sType)
    {
        for (int i = 0; i < m_arrType.Length; i++)
        {
            if (sType == m_arrType[i])
            {
                m_uCurQueueType = i;
                break;
            }
        }

        for (int i = 1; i < m_UnlockedHeroArr.Length; i++)
        {
            // With filter 0, every bucket 1 to 3 is shown. Otherwise only the bucket at the filter
            // index is shown.
            if (m_uCurQueueType == i || m_uCurQueueType == 0)
            {
                for (int j = 0; j < m_UnlockedHeroArr[i].Count; j++)
                {
                    GameObject goTemp = (GameObject)m_UnlockedHeroArr[i][j];
                    goTemp.transform.parent = _goGrid.transform;
                    goTemp.transform.localScale = Vector3.one;
                    goTemp.SetActive(true);
                }
            }
            else
            {
                for (int j = 0; j < m_UnlockedHeroArr[i].Count; j++)
                {
                    GameObject goTemp = (GameObject)m_UnlockedHeroArr[i][j];
                    // Detaching hidden buttons takes them out of the grid's children, so
                    // Reposition lays out only the visible ones. Shown buttons are re-parented and
                    // have their scale reset.
                    goTemp.transform.parent = null;
                    goTemp.SetActive(false);
                }
            }
        }

        ChangeBtnSprite(m_uCurQueueType);
        m_Grid.Reposition();
        m_Grid.repositionNow = true;
    }

    void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        GameObject.Destroy(this.gameObject);
    }

    void DoSure(GameObject go)
    {
        bool bSure = true;

        // Assumes m_arrQueue has at least three names.
        bool[] bQueueExist = new bool[3] { false, false, false };
        for (int i = 0; i < 3; i++)
        {
            string sQueue = m_arrQueue[i];
            if (m_dictQueueHero.ContainsKey(sQueue) && m_dictQueueHero[sQueue].Count > 0)
            {
                bQueueExist[i] = true;
            }
        }

        // Lineup 1 must not be empty. Lineup 2 may be empty only if lineup 3 is too. For example,
        // lineups [a], [], [b] are rejected with the lineup 2 message, while [a], [], [] pass.
        if (!bQueueExist[0])
        {
            CSShowWaveLabel.ShowWaveLabel("防守阵容1不得为空", Vector3.one);
            bSure = false;
        }
        else if (!bQueueExist[1] && bQueueExist[2])
        {
            CSShowWaveLabel.ShowWaveLabel("防守阵容2不得为空", Vector3.one);
            bSure = false;
        }

        if (bSure)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            // Only lineups present in m_dictQueueHero are saved. A lineup emptied by removals is
            // saved as "". For example, ["x","y"] becomes "x,y".
            foreach (KeyValuePair<string, List<string>>  kvp in m_dictQueueHero)
            {
                string sQueue = kvp.Key;
                string sValue = "";
                List<string> sHero = kvp.Value;
                for (int i = 0; i < sHero.Count; i++)
                {
                    sValue += sHero[i];
                    if (i < sHero.Count - 1)
                    {
                        sValue += ",";
                    }
                }
                CSSnatch.SaveSnatchDefenceHero(sQueue, sValue);
            }
            GameObject.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// An empty unlocked list adds nothing. Soldiers whose config type equals the system-soldier
    /// label are skipped. Names are appended to m_sPrefabsName without clearing it first.
    /// </summary>
    private void SetPrafabsName()
    {
        string sSoldierName = I_Unity2Dll.RetUnlockedSoldierName();
        if (sSoldierName.Length != 0)
        {
            string[] sArr = sSoldierName.Split(',');
            for (int j = 0; j < sArr.Length; j++)
            {
                if (CSSoldierCfg.GetData(sArr[j]).f_sSystemSoldierType != "系统兵种")
                {
                    m_sPrefabsName.Add(sArr[j]);
                }
            }
        }
    }

    /// <summary>
    /// The config lineup names must equal these three keys, because SetSnatchHeroState looks up
    /// m_dictDefenceLine by each name in m_arrQueue.
    /// </summary>
    public void RetPlayerDefenceLine(string sFoodHero, string sGoldHero, string sScrollHero)
    {
        m_dictDefenceLine["食物"] = sFoodHero;
        m_dictDefenceLine["金币"] = sGoldHero;
        m_dictDefenceLine["卷轴"] = sScrollHero;

        Init(m_arrQueue[0], 1);
    }

    /// <summary>
    /// The order matters: buttons are created and bucketed first, then the type filter is applied,
    /// then saved soldiers are marked, and finally the enable and grey state for sQueue is
    /// computed.
    /// </summary>
    public void Init(string sQueue, int uQueue)
    {
        m_sCurQueue = sQueue;
        m_uCurQueue = uQueue;
        SetPrafabsName();

        m_UnlockedHeroArr = new ArrayList[4];
        for (int i = 0; i < m_UnlockedHeroArr.Length; i++)
        {
            m_UnlockedHeroArr[i] = new ArrayList();
        }

        for (int i = 0; i < m_sPrefabsName.Count; i++)
        {
            GameObject go = I_Unity2Dll.CreateGameObject("SnatchHero");
            go.transform.parent = _goGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            SCR_SnatchHero shSnatchHero = go.GetComponent<SCR_SnatchHero>();
            shSnatchHero.f_lstSelectHeroData = I_Unity2Dll.GetSelectHeroData(m_sPrefabsName[i]);
            shSnatchHero.f_sHeroName = m_sPrefabsName[i];
            shSnatchHero._goHeroColorIcon.GetComponent<UISprite>().spriteName = 
                I_Unity2Dll.RetSelectSprite(m_sPrefabsName[i]);
            shSnatchHero.Init(this);

            // Keyed by soldier name, so SetSnatchHeroState can find the button for each saved
            // name.
            m_dictUnlockedHeroBtn[m_sPrefabsName[i]] = shSnatchHero;

            string sType = I_Unity2Dll.GetSoldierTypeName(m_sPrefabsName[i]);
            switch (sType)
            {
                case "前排":
                    m_UnlockedHeroArr[1].Add(go);
                    break;
                case "后排":
                    m_UnlockedHeroArr[2].Add(go);
                    break;
                case "空军":
                    m_UnlockedHeroArr[3].Add(go);
                    break;
                default:
                    break;
            }
        }

        m_Grid.repositionNow = true;
        ChangeShowHeroType("全部");

        SetSnatchHeroState();

        ChangeShowQueue(m_sCurQueue);
    }

    private void SetSnatchHeroState()
    {
        for (int i = 0, length = m_arrQueue.Length; i < length; i++)
        {
            // An empty saved string means the lineup has no soldiers. Otherwise every
            // comma-separated name must have a button in m_dictUnlockedHeroBtn. AddHero gets the
            // lineup name and its 1-based number.
            string sHeros = m_dictDefenceLine[m_arrQueue[i]];
            if (sHeros.Length > 0)
            {
                string[] arrHero = sHeros.Split(',');
                for (int j = 0, length1 = arrHero.Length; j < length1; j++)
                {
                    m_dictUnlockedHeroBtn[arrHero[j]].AddHero(m_arrQueue[i], i + 1);
                }
            }
        }
    }

    void OnQueueBtnClick(GameObject go)
    {
        CSAudioMgr.PlaySound("点击前中后排按钮");
        for (int i = 0, length = _goQueueBtn.Length; i < length; i++)
        {
            // A tab switches only when CanChangeQueue allows it. Otherwise the current lineup
            // stays and a warning is shown.
            if (go == _goQueueBtn[i] && CanChangeQueue(i))
            {
                m_sCurQueue = m_arrQueue[i];
                m_uCurQueue = i + 1;

                ChangeShowQueue(m_sCurQueue);
                break;
            }
        }
    }

    /// <summary>
    /// Lineup index uCurQueue can be opened only if every earlier lineup has at least one soldier.
    /// For example, index 2 needs lineups 0 and 1 to be non-empty. Index 0 is always allowed.
    /// </summary>
    private bool CanChangeQueue(int uCurQueue)
    {
        bool bQueue = true;
        if (uCurQueue > 0)
        {
            // Walks backwards and stops at the first empty lineup, leaving bQueue false.
            for (int i = uCurQueue - 1; i >= 0; i--)
            {
                string sQueue = m_arrQueue[i];
                if (m_dictQueueHero.ContainsKey(sQueue) && m_dictQueueHero[sQueue].Count > 0)
                {
                    bQueue = true;
                }
                else
                {
                    bQueue = false;
                    break;
                }
            }
        }

        if (!bQueue)
        {
            CSShowWaveLabel.ShowWaveLabel("前一个防守阵容至少要上阵一个士兵", Vector3.one);
        }
        return bQueue;
    }

    private void ChangeShowQueue(string sType)
    {
        for (int i = 0, length = m_arrQueue.Length; i < length; i++)
        {
            if (sType == m_arrQueue[i])
            {
                ChangeBtnSprite(i, true);
                break;
            }
        }

        SetSnatchHero(sType);
    }

    /// <summary>
    /// A button is usable if its soldier is already in sType, or is unassigned (empty f_sQueueType)
    /// while sType holds fewer than 5. For example, when a lineup holds 5 soldiers, every
    /// unassigned button is disabled. A button is greyed when disabled or already selected. Only
    /// bucketed buttons are updated.
    /// </summary>
    private void SetSnatchHero(string sType)
    {
        // True while the current lineup has room: it has no entry yet or holds fewer than 5
        // soldiers.
        bool bHasRoom = !m_dictQueueHero.ContainsKey(sType) || m_dictQueueHero[sType].Count < 5;
        for (int i = 1; i < m_UnlockedHeroArr.Length; i++)
        {
            for (int j = 0; j < m_UnlockedHeroArr[i].Count; j++)
            {
                GameObject go = (GameObject)m_UnlockedHeroArr[i][j];
                SCR_SnatchHero shSnatchHero = go.GetComponent<SCR_SnatchHero>();
                if (bHasRoom)
                {
                    shSnatchHero.f_bEnable = shSnatchHero.f_sQueueType == sType || shSnatchHero.f_sQueueType == "";
                }
                else
                {
                    shSnatchHero.f_bEnable = shSnatchHero.f_sQueueType == sType;
                }

                shSnatchHero._goHeroGreyIcon.SetActive(!shSnatchHero.f_bEnable || shSnatchHero.f_bSelected);
            }
        }

    }

    /// <summary>
    /// A soldier already in the lineup is not added twice. The limit of 5 is enforced only by
    /// SetSnatchHero disabling buttons, not here.
    /// </summary>
    public void AddToQueue(string sQueue, string sHero)
    {
        if (!m_dictQueueHero.ContainsKey(sQueue))
        {
            m_dictQueueHero[sQueue] = new List<string>();
        }
        if (!m_dictQueueHero[sQueue].Contains(sHero))
        {
            m_dictQueueHero[sQueue].Add(sHero);
        }
        SetSnatchHero(sQueue);
        SetQueueCount(sQueue);
    }

    public void RemoveFromQueue(string sQueue, string sHero)
    {
        // Creating the empty entry lets SetQueueCount index m_dictQueueHero without a missing key.
        if (!m_dictQueueHero.ContainsKey(sQueue))
        {
            m_dictQueueHero[sQueue] = new List<string>();
        }
        if (m_dictQueueHero[sQueue].Contains(sHero))
        {
            m_dictQueueHero[sQueue].Remove(sHero);
        }
        SetSnatchHero(sQueue);
        SetQueueCount(sQueue);
    }

    /// <summary>
    /// Updates the label at the lineup's index in m_arrQueue. Both callers make sure the dictionary
    /// entry exists first.
    /// </summary>
    private void SetQueueCount(string sQueue)
    {
        for (int i = 0, length = m_arrQueue.Length; i < length; i++)
        {
            if (sQueue == m_arrQueue[i])
            {
                _labelQueueCount[i].text = m_dictQueueHero[sQueue].Count + "/5";
                break;
            }
        }
    }

    public string f_sCurQueue
    {
        get { return m_sCurQueue; }
    }

    public int f_uCurQueue
    {
        get { return m_uCurQueue; }
    }
}
