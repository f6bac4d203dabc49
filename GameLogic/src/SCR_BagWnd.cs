/*
 * Root of the bag window: it exposes the return button, detail window and menu to other scripts
 * through f_instance, and the return button restores the main line menu and destroys the window.
 */
using GameLogic.Framework;
using GameLogic.InitData;
using UnityEngine;
using GameLogic.Item.Hero;
using GameLogic.Rpc;

public class SCR_BagWnd : MonoBehaviour
{
    public GameObject _goReturnBtn;
    public GameObject _goItemShowWnd;
    public GameObject _goBagMenu;

    #region Instance 

    private static SCR_BagWnd ms_instance;
    private void Awake()
    {
        ms_instance = this;
    }
    public static SCR_BagWnd f_instance
    {
        get { return ms_instance; }
    }

    #endregion

    void Start()
    {
        UIEventListener.Get(_goReturnBtn).onClick += OnReturnBtnClick;
    }

    /// <summary>
    /// 点击回去
    /// </summary>
    void OnReturnBtnClick(GameObject go)
    {
        CSGac2GasShellCall.RetSkillPointNum();
        CSHeroMain.RetCanEquip();
        I_Unity2Dll.PlaySound("返回关闭按钮");
        CSRefreshGrid.RemoveParent();
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
        // The hero experience window may not exist; when it does, the objects in its bag item list
        // are destroyed too.
        if (SCR_HeroAddExpMgr.f_instance != null)
        {
            for(int i = 0; i < SCR_HeroAddExpMgr.f_instance.f_lstBagItem.Count; i++)
            {
                Destroy(SCR_HeroAddExpMgr.f_instance.f_lstBagItem[i]);
            }
        }

        // After this, f_instance compares equal to null under Unity's rules until another bag
        // window runs Awake.
        Destroy(this.gameObject);
    }

    

}
