/*
 * Shows the items won in a ten-draw and offers either closing or drawing again. ShowItem fills the
 * grid with one award item per entry and shows the configured diamond cost. Both buttons stay
 * blocked until f_bIsCanClick is set to true, and each one destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Scene.selectLevelScene.card;

/// <summary>
/// 十连抽的结果页面
/// </summary>
public class SCR_DrawCardTenTimes : MonoBehaviour 
{

    public GameObject _goGrid;

    public GameObject _goOkBtn;
    public GameObject _goContinue;
    public UILabel _goConsumeDiamond;

    private bool m_bIsCanClick;

    public bool f_bIsCanClick
    { 
        get{return m_bIsCanClick;}
        set{m_bIsCanClick = value;}
    }

    void Start() 
    {
        UIEventListener.Get(_goContinue).onClick = ClickContinue;
        UIEventListener.Get(_goOkBtn).onClick = ClickOkBtn;
        
    }

    /// <summary>
    /// sTenTimesItemStr holds "name,count,type" entries separated by '&amp;'. For example "X,5,兵种"
    /// becomes the key "X&amp;Solider" with count 5. Null or empty input only updates the cost
    /// label.
    /// </summary>
    public void ShowItem(string sTenTimesItemStr)
    {
        m_bIsCanClick = false;
        _goConsumeDiamond.text = CSMainLineValueCfg.GetData("十连抽消耗钻石").num.ToString();

        Dictionary<int, Dictionary<string, int>> acItem = new Dictionary<int, Dictionary<string, int>>();
        if (sTenTimesItemStr != null && sTenTimesItemStr != "")
        {
            string[] items = sTenTimesItemStr.Split('&');

            for (int index = 0; index < items.Length; ++index)
            {
                string[] nameAndcount = items[index].Split(',');

                string name = nameAndcount[0];
                int count = int.Parse(nameAndcount[1]);
                string itemType = nameAndcount[2];

                if (itemType == "兵种")
                {
                    name += "&Solider";
                }
                Dictionary<string, int> itemNameAndCount = new Dictionary<string, int>();
                itemNameAndCount[name] = count;

                // Keyed by entry position, with one name per inner dictionary, so the same name
                // can appear more than once and each entry gets its own award item.
                acItem[index] = itemNameAndCount;
            }
        }

        foreach (KeyValuePair<int, Dictionary<string, int>> kv in acItem)
        {
            GameObject go = CSPrefabMgr.CreateGameObject("AwardItem");
            go.transform.parent = _goGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            SCR_AwardItem csItem = go.GetComponent<SCR_AwardItem>();
            Dictionary<string, int> item = kv.Value;
            foreach (KeyValuePair<string, int> temp in item)
            {
                string name = temp.Key;
                int count = temp.Value;
                csItem.Init(name, count, true, 0f);
            }
        }
    }

    void ClickOkBtn(GameObject obj)
    {
        if (!m_bIsCanClick)
        {
            return;
        }
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the new ten-draw request below is still
    /// sent after this panel is scheduled for removal.
    /// </summary>
    void ClickContinue(GameObject obj)
    {
        if (!m_bIsCanClick)
        {
            return;
        }
        GameObject.Destroy(this.gameObject);
        CSCardMgr.f_instance.SaveTenTimesDrawCard();
    }
}
