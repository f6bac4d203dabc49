/*
 * Opens the bag window when this object is clicked, and offers guide helpers that outline this
 * button or the first bag cell and switch the bag's colliders. OnBtnClick builds the window under
 * the main line root; the helpers then depend on the SCR_BagContentMgr and SCR_BagWnd instances
 * that window sets up.
 */
using GameLogic.Rpc;
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Common.Audio;
using GameLogic.Common;
using GameLogic.Common.Icon;
using GameLogic.Item.Hero;
using GameLogic.Scene;

public class SCR_BagBtn : MonoBehaviour
{
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = OnBtnClick;
    }

    void DoGuide(string sGuideName)
    {
        SCR_GuideMgr.CreateBgCollider(0.2f);

        // The delayed call is made by name, so renaming InvokeDoGuide stops the outline with no
        // compile error.
        Invoke("InvokeDoGuide", 0.2f);

    }
    void InvokeDoGuide()
    {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();

        // Converts the button's world position into the main line root's local space, so the
        // outline position is relative to that root.
        Vector3 pos = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(this.transform.position);
        CSWireFrame.CreateWireFrame(pos, sprite.width, sprite.height, CSWireFrame.TipPos.Up, "进入背包", false, true);
    }
    void OnBtnClick(GameObject go)
    {
        // The refusal below runs only when a guide is active, its current step is not "升级穿装备", and
        // that step is unfinished; in every other case the bag opens.
        if(SCR_GuideMgr.m_bGuideState && SCR_GuideMgr.m_sCurGuide != "升级穿装备")
        if (I_Unity2Dll.CheckFinished("升级穿装备") == false)
        {
            I_Unity2Dll.PlaySound("点击界面错误反馈");
            GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("该功能暂时未开启", Vector3.zero, false, 1.0f);
            return;
        }
        I_Unity2Dll.PlaySound("点击界面正确响应");
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false, true);

        GameObject _goBag = CSPrefabMgr.CreateGameObject("BagWnd");
        _goBag.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        _goBag.transform.localPosition = Vector3.zero;
        _goBag.transform.localScale = Vector3.one;

        SCR_BagWnd _goBagWnd = _goBag.GetComponent<SCR_BagWnd>();
        _goBagWnd._goItemShowWnd.SetActive(false);

        SCR_MenuBtnMgr scrMenuBtnMgr = _goBagWnd._goBagMenu.GetComponent<SCR_MenuBtnMgr>();
        scrMenuBtnMgr.ShowAllItem();

        SCR_GuideMgr.DestroyGuideMark();
    }

    public void BagBtnState(bool isOpen)
    {
        // Each grid child, each bag menu child and the return button must carry a BoxCollider, or
        // the assignment throws.
        int childs = SCR_BagContentMgr.f_instance._grid.transform.childCount;
        for (int i = 0; i < childs; i++)
        {
            SCR_BagContentMgr.f_instance._grid.GetChild(i).GetComponent<BoxCollider>().enabled = isOpen;
        }

        int menuChilds = SCR_BagWnd.f_instance._goBagMenu.transform.childCount;
        for (int i = 0; i < menuChilds; i++)
        {
            SCR_BagWnd.f_instance._goBagMenu.transform.GetChild(i).GetComponent<BoxCollider>().enabled = isOpen;
        }
        SCR_BagWnd.f_instance._goReturnBtn.GetComponent<BoxCollider>().enabled = isOpen;
    }

    void CreateWireFrame()
    {


        // Needs at least one cell in the grid; GetChild(0) throws when it is empty.
        BoxCollider boxcollider = SCR_BagContentMgr.f_instance._grid.transform.GetChild(0).GetComponent<BoxCollider>();

        Vector3 pos = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(boxcollider.transform.position);
        CSWireFrame.CreateWireFrame(pos, boxcollider.size.x, boxcollider.size.y, CSWireFrame.TipPos.Left, "选中食物虾米", false, true);


        // The outlined cell is enabled first, then BagBtnState(true) enables the rest.
        boxcollider.enabled = true;
        BagBtnState(true);
    }
  
 
}
