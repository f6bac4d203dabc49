/*
 * Fills the bag grid with the entries of one category and remembers that category so the list can
 * be rebuilt; the instance set in Awake is exposed through f_instance.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.Common.Icon;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Item.Hero;
using GameLogic.Scene;

public class SCR_BagContentMgr : MonoBehaviour
{
    private static SCR_BagContentMgr ms_instance;

    //物品容器
    public UIGrid _grid;

    //类型
    //0、道具  1、食材  2、材料  3、任务物品
    private int m_uShowTpye = 0;

    #region Create Instance

    private void Awake()
    {
        ms_instance = this;
    }

    public static SCR_BagContentMgr f_instance
    {
        get { return ms_instance; }
    }    

    #endregion

    void Start()
    {
        //默认展示道具列表
        ShowBagItemList(0);
    }

    //显示物品列表
    public void ShowBagItemList(int uShowType)
    {
        // Stored so UpdateItemShowList rebuilds the same tab; a list shown with type 2 is
        // refreshed with type 2.
        m_uShowTpye = uShowType;

        //先删除之前已有对象
        RemoveChild(_grid.transform);
        
        
        // uShowType：0、道具  1、食材  2、材料  3、任务物品
        I_Unity2Dll.ShowBagList(_grid.gameObject, uShowType);
        // Repositions at once and also flags the grid to reposition again on its next update.
        _grid.Reposition();
        _grid.repositionNow = true;

    }

    public void UpdateItemShowList()
    {
        ShowBagItemList(m_uShowTpye);

     
    }

    //删除子物体
    void RemoveChild(Transform goParent)
    {
        // Children are collected first because detaching one lowers childCount and shifts the
        // indices of the rest; they are hidden and unparented, not destroyed.
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < goParent.childCount; i++)
        {
            list.Add(goParent.GetChild(i).gameObject);

        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(false);
            list[i].transform.parent = null;
        }
    }    
    
}
