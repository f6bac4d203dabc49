/*
 * Drives the AddupLogin window. Start registers the window as ms_instance and wires the close and
 * collect buttons. Init saves the left panel's original position and clip offset, builds one item
 * per configured order key, initialises the items, and then fills the right side. InitRight picks
 * the current index: the clicked one, otherwise the first collectable one, otherwise the entry
 * after the finished ones. It then sets the collect button, marks the selection and respawns the
 * award labels. DoCollect records the index and forwards it to CSAddupLoginMgr. UpdateWnd
 * refreshes both sides and pops up the collected rewards through ShowAward.
 */
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Config.AddupLogin;
using GameLogic.Item.Hero;
using GameLogic.Scene.MainlineScene.AddupLogin;
using System.Collections.Generic;
using UnityEngine;

public class SCR_AddupLoginMgr : MonoBehaviour
{
    public GameObject _closeBtn;
    public GameObject _collectBtn;
    public UILabel _collectLabel;
    public UILabel _goDescTitle;
    public UILabel _goDescContent;
    public UIGrid _goAwardGrid;
    public UIGrid _goLeftItemGrid;
    public GameObject _goLeftItemPanel;

    public static SCR_AddupLoginMgr ms_instance;
    private List<GameObject> m_lstLabelObj;
    private List<GameObject> m_lstItem;
    private UIPanel m_leftItemPanel;
    private Vector3 m_vecOriginalPos;
    private Vector2 m_vecOriginalOffset;
    /// <summary>
    /// Index currently shown on the right side; DoCollect collects this one.
    /// </summary>
    private string m_sCurCollectIndex = "";
    /// <summary>
    /// Index last sent for collection. It stays null until the first DoCollect, so ShowAward does
    /// nothing before that.
    /// </summary>
    private string m_sCollectIndex;
    /// <summary>
    /// Replaced in Init by the config order list; item i in m_lstItem is paired with entry i here.
    /// </summary>
    private List<string> m_lstAllItemOrder = new List<string>();


    void Start()
    {
        ms_instance = this;
        UIEventListener.Get(_closeBtn).onClick = DoExit;
        UIEventListener.Get(_collectBtn).onClick = DoCollect;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        m_leftItemPanel = _goLeftItemPanel.GetComponent<UIPanel>();
        m_lstAllItemOrder = CSAddupLoginCfg.f_lstOrderItem;

        // Baselines are captured once so that RefreshSelectedState scrolls from the original place
        // each time instead of adding to an earlier scroll.
        m_vecOriginalPos = _goLeftItemPanel.transform.localPosition;
        m_vecOriginalOffset = m_leftItemPanel.clipOffset;

        CreateLeft();
        InitLeft();

        InitRight();
    }

    /// <summary>
    /// 创建左侧列表
    /// </summary>
    private void CreateLeft()
    {
        // Destroys items left from an earlier Init so that a repeated Init does not duplicate the
        // list.
        if (m_lstItem != null)
        {
            for (int i = 0; i < m_lstItem.Count;i++ )
            {
                Destroy(m_lstItem[i]);
            }
            m_lstItem.Clear();
        }
        m_lstItem = new List<GameObject>();
        if (m_lstAllItemOrder.Count > 0)
        {
            for (int i = 0; i < m_lstAllItemOrder.Count; i++)
            {
                GameObject goItem = CSPrefabMgr.CreateGameObject("AddupLoginItem");
                Transform goItemTransform = goItem.transform;
                goItemTransform.parent = _goLeftItemGrid.transform;
                goItemTransform.localPosition = Vector3.zero;
                goItemTransform.localScale = Vector3.one;
                // Asks the grid to lay its children out again on its next update, so the zero
                // positions set above are temporary.
                _goLeftItemGrid.repositionNow = true;

                m_lstItem.Add(goItem);
            }
        }
    }

    private void InitLeft()
    {
        for (int i = 0; i < m_lstItem.Count; i++)
        {
            SCR_AddupLoginItem item = m_lstItem[i].GetComponent<SCR_AddupLoginItem>();
            // Relies on m_lstItem having been built from the same order list, so both lists match
            // in length and order.
            item.Init(m_lstAllItemOrder[i]);
        }
    }

    /// <summary>
    /// 刷新选中状态，未指定点击项时滚动到当前项
    /// </summary>
    /// <param name="sClickIndex"></param>
    private void RefreshSelectedState(string sClickIndex="")
    {
        for (int i = 0; i < m_lstItem.Count; i++)
        {
            SCR_AddupLoginItem item = m_lstItem[i].GetComponent<SCR_AddupLoginItem>();
            if (item.f_sIndex == m_sCurCollectIndex)
            {
                item.f_goSelected.SetActive(true);
                // Only an automatic selection scrolls the list; a click keeps the current scroll
                // position.
                if (sClickIndex=="")
                {
                    // Clamps the scroll so the last three entries never scroll past the end. For
                    // example, with 10 entries, i=4 gives offset 4 and i=8 gives offset 7.
                    int offset = (i <= m_lstAllItemOrder.Count - 3) ? i : m_lstAllItemOrder.Count - 3;
                    UIPanel panel = _goLeftItemGrid.GetComponent<UIPanel>();
                    Vector3 pos = m_vecOriginalPos;
                    // The panel moves up by cellHeight*offset-9 while its clip offset moves down
                    // by the same amount, which scrolls the view. For example, cellHeight 100 and
                    // offset 2 shift both by 191.
                    pos.y += (_goLeftItemGrid.cellHeight * offset - 9);
                    _goLeftItemPanel.transform.localPosition = pos;
                    Vector2 offsetV = m_vecOriginalOffset;
                    offsetV.y -= (_goLeftItemGrid.cellHeight * offset-9);
                    m_leftItemPanel.clipOffset = offsetV;
                }
                
                
            }
            else
            {
                item.f_goSelected.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 初始化右侧信息
    /// </summary>
    public void InitRight(string sClickIndex="")
    {
        // Removes the previous award labels before new ones are spawned below.
        Clear();
        List<string> lstFinish = CSAddupLoginMgr.f_instance.f_lstFinish;
        List<string> lstCanCollect = CSAddupLoginMgr.f_instance.f_lstCanCollect;
        if (sClickIndex == "")
        {
            if(lstCanCollect!=null && lstCanCollect.Count>0)//有可领取的
            {
                // Selects the first collectable entry and enables collecting.
                m_sCurCollectIndex = lstCanCollect[0];
                _collectBtn.GetComponent<UIButton>().isEnabled = true;
                _collectLabel.text = "领取";
            }
            else//没有可领取的 显示第一个可以领取而又没领取的
            {
                if(lstFinish!=null)
                {
                    //所有item都已领取完了
                    int iIndex = (lstFinish.Count == m_lstAllItemOrder.Count) ? lstFinish.Count - 1 : lstFinish.Count;
                    m_sCurCollectIndex = m_lstAllItemOrder[iIndex];
                    if (lstFinish.Contains(m_sCurCollectIndex))
                    {
                        _collectLabel.text = "已领取";
                    }
                    else
                    {
                        _collectLabel.text = "时间未到";
                    }
                }
                else//今天都没领取
                {
                    // A null finished list falls back to the first entry.
                    m_sCurCollectIndex = m_lstAllItemOrder[0];
                    _collectLabel.text = "时间未到";
                }
                // The button is disabled in both branches that have nothing to collect.
                _collectBtn.GetComponent<UIButton>().isEnabled = false;
            }
            RefreshSelectedState(sClickIndex);
        }
        else//点了哪个显示哪个
        {
            m_sCurCollectIndex = sClickIndex;
            // As in the item's Init, finished takes priority over collectable.
            if(lstFinish!=null && lstFinish.Contains(m_sCurCollectIndex))
            {
                _collectBtn.GetComponent<UIButton>().isEnabled = false;
                _collectLabel.text = "已领取";
            }
            else if(lstCanCollect != null && lstCanCollect.Contains(m_sCurCollectIndex))
            {
                _collectBtn.GetComponent<UIButton>().isEnabled = true;
                _collectLabel.text = "领取";
            }
            else
            {
                _collectBtn.GetComponent<UIButton>().isEnabled = false;
                _collectLabel.text = "时间未到";
            }
            RefreshSelectedState(sClickIndex);
        }

        //显示标题和描述
        _goDescTitle.text = CSAddupLoginCfg.GetData(m_sCurCollectIndex).f_sDescTitle;
        _goDescContent.text = CSAddupLoginCfg.GetData(m_sCurCollectIndex).f_sDescContent;
        //显示奖励
        Dictionary<string, int> dictItem = CSAddupLoginAwardCfg.GetAward(m_sCurCollectIndex);
        // Created on first use; it keeps the spawned labels so that Clear can destroy them.
        if (m_lstLabelObj == null)
        {
            m_lstLabelObj = new List<GameObject>();
        }
        foreach (KeyValuePair<string, int> kp in dictItem)
        {
            GameObject goItem = CSPrefabMgr.CreateGameObject("AddupLoginAwardLabel");
            goItem.transform.parent = _goAwardGrid.transform;
            goItem.transform.localPosition = Vector3.zero;
            goItem.transform.localScale = Vector3.one;
            UILabel ThumblingAwardDiscriptLabel = goItem.GetComponent<UILabel>();
            // Each award is shown as "name*count".
            ThumblingAwardDiscriptLabel.text = kp.Key + "*" + kp.Value;
            m_lstLabelObj.Add(goItem);
        }
        // The grid lays out the new labels on its next update.
        _goAwardGrid.repositionNow = true;
    }

    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="go"></param>
    private void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("关闭界面");
        // Resets outside state so that the window can be opened again and the mainline menu comes
        // back.
        SCR_AddupLogin.f_instance.f_bIsClick = false;
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
        Destroy(gameObject);
        // Clears the manager's reference to this window, which is being destroyed.
        CSAddupLoginMgr.f_instance.f_addupLoginWnd = null;
        CSHeroMain.RetCanEquip();
    }

    /// <summary>
    /// 领取
    /// </summary>
    /// <param name="go"></param>
    private void DoCollect(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        // Keeps the collected index apart from the selection, so ShowAward shows the right rewards
        // even if the selection changes before UpdateWnd.
        m_sCollectIndex = m_sCurCollectIndex;
        CSAddupLoginMgr.f_instance.AddupLoginCollect(m_sCurCollectIndex);
        // Grays the button right away; UpdateWnd recomputes its state later.
        _collectBtn.GetComponent<UIButton>().isEnabled = false;//领完了之后置灰
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    public void UpdateWnd()
    {
        // Reuses the existing items and only re-initialises them; InitRight with no argument
        // re-selects automatically and scrolls.
        InitLeft();
        InitRight();
        ShowAward();
    }

    private void ShowAward()
    {
        if (string.IsNullOrEmpty(m_sCollectIndex))
        {
            return;
        }

        Dictionary<string, int> dictTest = CSAddupLoginAwardCfg.GetAward(m_sCollectIndex);
        Dictionary<string, string> dictType = CSAddupLoginAwardCfg.GetAwardByType(m_sCollectIndex);
        Dictionary<string, int> dictOther = new Dictionary<string, int>();
        Dictionary<string, int> dictHero = new Dictionary<string, int>();

        foreach (KeyValuePair<string, int> kp in dictTest)
        {
            string sName = kp.Key;
            int iNum = kp.Value;

            // Awards of types 物品, VIP, 钻石 and 金钱 go into one reward window, and every other type
            // is shown as a hero. Every award key must be present in dictType, or the indexer
            // throws KeyNotFoundException.
            if (dictType[sName] == "物品" || dictType[sName] == "VIP" || dictType[sName] == "钻石" || dictType[sName] == "金钱")
            {
             	dictOther.Add(sName, iNum);
            }
            else
            {
                dictHero.Add(sName, iNum);
            }
        }

        // The reward window is created only when there is at least one award that is not a hero.
        if (dictOther.Count > 0)
        {
            GameObject goRewardWnd = CSPrefabMgr.CreateGameObject("RewardWnd");
            goRewardWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            goRewardWnd.transform.localPosition = Vector3.zero;
            goRewardWnd.transform.localScale = Vector3.one;
            SCR_RewardMgr scrReward = goRewardWnd.GetComponent<SCR_RewardMgr>();
            scrReward.ShowReward(dictOther);
        }
        // Each hero award gets its own ShowHero call, with a one-entry list that maps the name to
        // "Hero" and passes the count separately.
        foreach (KeyValuePair<string, int> kp in dictHero)
        {
            List<Dictionary<string, string>> lstHeroList = new List<Dictionary<string, string>>();
            Dictionary<string, string> dictPonit = new Dictionary<string, string>();
            dictPonit.Add(kp.Key, "Hero");
            int heroNum = kp.Value;
            lstHeroList.Add(dictPonit); //List里注意要将每个字典单独添加，调用AddRange接口会出错

            CSShowHero.f_instance.ShowHero(lstHeroList, heroNum);
        }
    }

    /// <summary>
    /// Destroys only the award labels; the left items are left alone.
    /// </summary>
    public void Clear()
    {
        if (m_lstLabelObj != null)
        {
            for (int i = 0; i < m_lstLabelObj.Count; ++i)
            {
                Destroy(m_lstLabelObj[i]);
            }
            m_lstLabelObj.Clear();
        }
    }
}
