/*
 * Hosts the item composition browser. Each ShowComplexWnd call replaces the one child window with
 * a ComplexMidWnd when I_Unity2Dll.ShowComplexWnd reports the item as a composed item, and with a
 * ComplexWayWnd listing ways to obtain it otherwise. It also keeps a trail of SCR_ComplexItem
 * entries in a grid, one per item visited. Returning to an item already in the trail cuts the
 * trail back to it, and a new item is appended. The last entry is marked, and the return button
 * exits through SCR_ComplexDescWnd.
 */
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Framework;
using System.Collections.Generic;


public class SCR_ComplexWnd : MonoBehaviour
{
    public GameObject _goReturnBtn;

    /// <summary>
    /// The current child window, destroyed before the next is created so only one sits under this
    /// object.
    /// </summary>
    private GameObject m_goComplexWnd;
    private UIGrid m_gridMidItem;
    private string m_sItemName;
    private List<SCR_ComplexItem> m_lstMidItem = new List<SCR_ComplexItem>();

    void Awake()
    {
        // The first UIGrid found among the children holds the trail entries; it must exist before
        // ShowComplexWnd runs.
        m_gridMidItem = gameObject.GetComponentInChildren<UIGrid>();
        UIEventListener.Get(_goReturnBtn).onClick = Exit;
    }

    void Exit(GameObject go)
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");
        SCR_ComplexDescWnd.f_instance.DoExit(null);
    }

    public void ShowComplexWnd(bool bFromHeroMain, string sHeroName, string sItemName, int uNeedItemCount)
    {
        if(m_goComplexWnd)
        {
            GameObject.Destroy(m_goComplexWnd);
        }
        m_sItemName = sItemName;
        bool bIsComplexItem = I_Unity2Dll.ShowComplexWnd(m_sItemName);
        if (bIsComplexItem)
        {
            m_goComplexWnd = I_Unity2Dll.CreateGameObject("ComplexMidWnd");
            SCR_ComplexMidWnd scr = m_goComplexWnd.GetComponent<SCR_ComplexMidWnd>();
            scr.SetComplexMidWnd(m_sItemName);
        }
        else
        {
            m_goComplexWnd = I_Unity2Dll.CreateGameObject("ComplexWayWnd");
            SCR_ComplexWayWnd scr = m_goComplexWnd.GetComponent<SCR_ComplexWayWnd>();
            scr.SetComplexWayWnd(bFromHeroMain, sHeroName, m_sItemName, uNeedItemCount);
        }

        m_goComplexWnd.transform.parent = transform;
        m_goComplexWnd.transform.localPosition = Vector3.zero + Vector3.down * 45;
        m_goComplexWnd.transform.localScale = Vector3.one;
        CreateMidItem();
    }

    /// <summary>
    /// Searches the trail for the current item name and stops at the first match, so a name is
    /// never added twice. Example: trail A, B, C; showing B removes C, leaving A, B; showing D then
    /// gives A, B, D.
    /// </summary>
    void CreateMidItem()
    {
        bool bCreate = true;
        int index = 0;
        for (int i = 0; i < m_lstMidItem.Count; i++)
        {
            if (m_lstMidItem[i].f_sItemName == m_sItemName)
            {
                bCreate = false;
                index = i;
                break;
            }
        }
        if (bCreate)
        {
            GameObject obj = I_Unity2Dll.CreateGameObject("ComplexItem");
            obj.transform.parent = m_gridMidItem.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            SCR_ComplexItem scr = obj.GetComponent<SCR_ComplexItem>();
            scr.SetComplexMidItem(m_sItemName);
            m_lstMidItem.Add(scr);
        }
        else
        {
            // Walks from the end down to the entry after the match, so each removal leaves the
            // entries still to visit at unchanged indices.
            for (int i = m_lstMidItem.Count - 1; i > index; i--)
            {
                GameObject.Destroy(m_lstMidItem[i].gameObject);
                m_lstMidItem.Remove(m_lstMidItem[i]);
            }
        }
        SetComplexItemMark();
        m_gridMidItem.repositionNow = true;
    }

    /// <summary>
    /// Unmarks every entry but the last and marks the last. The list is never empty here, because
    /// CreateMidItem always either finds the item or adds it.
    /// </summary>
    void SetComplexItemMark()
    {
        for (int i = 0; i < m_lstMidItem.Count - 1; i++)
        {
            m_lstMidItem[i].SetComplexItemMark(false);
        }
        m_lstMidItem[m_lstMidItem.Count - 1].SetComplexItemMark(true);
    }
}
