/*
 * Tab buttons pick which bag list is shown: Awake hooks the first five buttons to OnBtnClick and
 * marks tab 0 selected, and a click on another tab records its index, asks SCR_BagContentMgr to
 * show that list and moves the selected marker.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Item.Hero;
using GameLogic.Item;

public class SCR_MenuBtnMgr : MonoBehaviour
{
    private int m_uBtnNum = 5;


    public GameObject m_goContentMgr;
    public GameObject[] m_arrGoBtn;
    /// <summary>
    /// Indexed in step with m_arrGoBtn, so it needs at least as many entries.
    /// </summary>
    public GameObject[] m_arrGoSelected;

    public GameObject _ItemShow;

    private int             m_uCurBagType ;
    void Awake()
    {
        for (int i = 0; i < m_uBtnNum; i++)
        {
            GameObject ChildGameObject = m_arrGoBtn[i];
            UIEventListener.Get(ChildGameObject).onClick += OnBtnClick;
        }
        m_uCurBagType = 0;
        ChangeBtnSprite(0);   

    }

    private void OnBtnClick(GameObject go)
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("切换界面");
        // Runs on every click, even on the tab already shown.
        _ItemShow.SetActive(false);
        for (int i = 0; i < m_arrGoBtn.Length; i++)
        {
            if (go == m_arrGoBtn[i])
            {
                //切换列表
                if (i != m_uCurBagType)
                {
                    m_uCurBagType = i;
                    SCR_BagContentMgr.f_instance.ShowBagItemList(i);
                    ChangeBtnSprite(i);   
                }
            }
        }
    }

    private void ChangeBtnSprite(int uIndex)
    {
        for (int i = 0; i < m_arrGoBtn.Length; i++)
        {
            // For uIndex 2, only marker 2 stays active.
            m_arrGoSelected[i].SetActive(uIndex == i ? true : false);
        }
    }

    public void ShowAllItem()
    {
        ChangeBtnSprite(0);     
    }

}
