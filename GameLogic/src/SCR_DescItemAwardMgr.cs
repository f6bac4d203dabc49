/*
 * Fills the level description window's reward grid from events raised by SCR_Dll2Unity. A begin
 * event destroys the previous award entries, and each item event that follows adds one
 * "FbAwardItem" object under the grid. The return button hides the description window, and the OK
 * button asks SCR_SelectLevelRoot to open hero selection for its stored current field. Both event
 * handlers are attached in Awake and detached in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_DescItemAwardMgr : MonoBehaviour
{
    public GameObject _goGrid;
    public GameObject _goMoney;
    public GameObject _goExp;
    public GameObject _goReturnBtn;
    public GameObject _goOKBtn;
    public GameObject _LevelDescWnd;

    private UIGrid m_grid;

    /// <summary>
    /// Holds every award entry created since the last begin event, so the next batch can remove
    /// them.
    /// </summary>
    private List<GameObject> m_lstAwardItem = new List<GameObject>();

    // Use this for initialization
    void Awake()
    {
        // Subscribing in Awake, before Start, means events raised between these two callbacks are
        // still handled.
        SCR_Dll2Unity.RetFbAwardItemBeginEvent += new SCR_Dll2Unity.RetFbAwardItemBeginDelegate(RetFbAwardItemBegin);
        SCR_Dll2Unity.RetFbAwardItemEvent += new SCR_Dll2Unity.RetFbAwardItemDelegate(RetFbAwardItem);
        m_grid = _goGrid.GetComponent<UIGrid>();
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(_goReturnBtn).onClick = DoClose;
        UIEventListener.Get(_goOKBtn).onClick = DoOk;
    }

    private void DoClose(GameObject go)
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("返回关闭按钮");    
        _LevelDescWnd.SetActive(false);
    }

    private void DoOk(GameObject go)
    {
        // Uses whatever field was last stored in f_sCurField on the root singleton.
        SCR_SelectLevelRoot.f_instance.ShowSelectHeroWnd(SCR_SelectLevelRoot.f_instance.f_sCurField);
    }

    private void RetFbAwardItemBegin()
    {
        for (int i = 0; i < m_lstAwardItem.Count; i++ )
        {
            // Destroy takes effect at the end of the frame, and clearing the list drops the
            // references straight away.
            Destroy(m_lstAwardItem[i]);
        }
        m_lstAwardItem.Clear();
    }

    private void RetFbAwardItem(string sColorIconId, string sStageImgId, int uItemCount)
    {
        CreateAwardItem(sColorIconId, uItemCount, sStageImgId);
    }

    private void CreateAwardItem(string sColorIconId, int uItemCount,string sStageImgId = null)
    {
        GameObject goAwardItem = GameLogic.Framework.I_Unity2Dll.CreateGameObject("FbAwardItem");
        // Assigning parent keeps the world transform, so the local position and scale are reset
        // afterwards.
        goAwardItem.transform.parent = _goGrid.transform;
        goAwardItem.transform.localPosition = Vector3.zero;
        goAwardItem.transform.localScale = Vector3.one;
        SCR_DescItemAward scrItemAward = goAwardItem.GetComponent<SCR_DescItemAward>();
        scrItemAward.Init(sColorIconId, uItemCount, sStageImgId);        
        m_lstAwardItem.Add(goAwardItem);
        // Makes UIGrid lay out its children again on its next update, so each new entry gets a
        // position.
        m_grid.repositionNow = true;
    }

    void OnDestroy()
    {
        // Removing a newly built delegate works because delegate equality compares the target and
        // the method.
        SCR_Dll2Unity.RetFbAwardItemBeginEvent -= new SCR_Dll2Unity.RetFbAwardItemBeginDelegate(RetFbAwardItemBegin);
        SCR_Dll2Unity.RetFbAwardItemEvent -= new SCR_Dll2Unity.RetFbAwardItemDelegate(RetFbAwardItem);
    }
}
