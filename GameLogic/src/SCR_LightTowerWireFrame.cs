/*
 * Sets up one clickable main-city building. It registers the building under its tag, works out
 * where its guide wire frame goes in UI space, and spawns a floating name label plus, for some
 * buildings, an activity award bubble under the UI root. It also handles the salvage-entry guide
 * and plays a click animation that returns to the stand clip. On destruction it unregisters the
 * guide and empties both static registries.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Scene.MainlineScene.MainCity;

public class SCR_LightTowerWireFrame : MonoBehaviour
{
    /// <summary>
    /// Keyed by GameObject tag, so a second building with the same tag replaces the first entry.
    /// </summary>
    public static Dictionary<string, SCR_LightTowerWireFrame> ms_dictBulidingWireFrames = new Dictionary<string, SCR_LightTowerWireFrame>();
    /// <summary>
    /// Only the label of the ActivesFive building is stored here, keyed by its activity name.
    /// </summary>
    public static Dictionary<string, SCR_MainCityName> ms_dictMainCityName = new Dictionary<string, SCR_MainCityName>();
    public Animation _aniClickBuilding;
    private string m_sActivityType = "";

    /// <summary>
    /// Index 0 is the idle clip that OnPlayStandAni returns to. OnPlayerClickAni takes an index
    /// into this array.
    /// </summary>
    string[] m_arrBuildingAni = { "zhucheng@stand01", "zhucheng@huoshan", "zhucheng@tong",
                                 "zhucheng@jinkuang", "zhucheng@jianba", "zhucheng@boat", "zhucheng@qiqiu" };        

    Vector3 m_LighrTowerPos;//灯塔墙的位置
    Camera mainCamera;
    Camera GuiCamera;

    Transform m_transUIRoot;

    private void Awake()
    {
        SCR_GuideMgr.RegisterGuide("进入打捞", DoGuide);
        // Registering in Awake puts the guide handler and the registry entry in place before any
        // Start runs.
        ms_dictBulidingWireFrames[gameObject.tag] = this;
    }

    void Start()
    {
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        GuiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();

        // The building's screen point from the main camera is mapped back to the world through the
        // GUI camera, then made local to UIRoot.
        Vector3 pos1 = new Vector3();
        pos1 = mainCamera.WorldToScreenPoint(transform.position);
        pos1.z = 0f;
        Vector3 pos2 = GuiCamera.ScreenToWorldPoint(pos1);
        //把pos2转成相对于uiroot的位置
        pos2 = m_transUIRoot.InverseTransformPoint(pos2);
        m_LighrTowerPos = GetWireFrame(pos2);

        // This must run before the next line because it sets m_sActivityType, which is used as the
        // key there. It also needs m_transUIRoot to be set above.
        CreateBuildingInfo();
        CSBuildStudyAwardMgr.f_instance.f_dicBuildObj[m_sActivityType] = gameObject;
    }

    private void CreateBuildingInfo()
    {
        string sObjName = gameObject.tag;
        string sActivityName = CSBuildingNamePosCfg.GetData(sObjName).f_sActivityName;
        bool bShowFlag = false;
        // ActivesFive only flags its label for the name registry. ActivesOne to ActivesThree set
        // the activity type and get an award bubble. Other tags get just a label.
        switch (sObjName)
        {
            case "ActivesFive":
                bShowFlag = true;
                break;
            case "ActivesOne":
            case "ActivesTwo":
            case "ActivesThree":
                m_sActivityType = sActivityName;
                CreateAwardBubble();
                break;
        }
        CreateBuildingName(gameObject, sObjName, sActivityName, bShowFlag);
    }

    private void CreateBuildingName(GameObject gameObj, string sTag, string sActivityName, bool bShowFlag)
    {
        Transform transTitle = gameObj.transform.FindChild("Title");
        // Buildings without a Title child get no label.
        if (transTitle == null) return;

        GameObject goName = CSPrefabMgr.CreateGameObject("ZhuchengName");
        goName.transform.parent = m_transUIRoot;
        // Scaled up 25x and turned to the main camera, so the label sits at the building's title
        // point facing the screen.
        goName.transform.localScale = Vector3.one * 25;
        goName.transform.position = transTitle.transform.position;
        goName.transform.rotation = Camera.main.transform.rotation;
        SCR_MainCityName scrMainCityName = goName.GetComponent<SCR_MainCityName>();
        scrMainCityName.Init(sTag, sActivityName);
        if (bShowFlag)
        {
            ms_dictMainCityName[sActivityName] = scrMainCityName;
        }
    }

    private void CreateAwardBubble()
    {
        Transform transBubble = transform.FindChild("AwardParent");
        // With no AwardParent child, there is no bubble and no bubble entry in the award manager.
        if (transBubble == null) return;

        GameObject goName = CSPrefabMgr.CreateGameObject("ActivitiesAwardBubble");
        goName.transform.parent = m_transUIRoot;
        goName.transform.localScale = Vector3.one * 22;
        goName.transform.position = transBubble.transform.position;
        goName.transform.rotation = Camera.main.transform.rotation;
        // The award component sits on the registered root (its Init shows or hides that object). Its type must be
        // set before Init.
        var scrMainCityName = goName.GetComponentInChildren<SCR_BuildStudyAward>();
        scrMainCityName.f_sActibityType = m_sActivityType;
        scrMainCityName.Init();
        // The bubble is registered under the activity type, next to the building object that Start
        // registers under the same key.
        CSBuildStudyAwardMgr.f_instance.f_dicBuildBubble[m_sActivityType] = goName;
    }

    private Vector3 GetWireFrame(Vector3 pos2)
    {
        // Shifts the point up by the root's pixel size adjustment, so 1.5 moves it 1.5 UIRoot
        // units.
        UIRoot root = m_transUIRoot.GetComponent<UIRoot>();
        //根节点补偿
        pos2 += Vector3.up * root.pixelSizeAdjustment;

        return pos2;
    }

    public void CreateTowerWireFrame(string sTips, bool bLeft = true)
    {
        CSWireFrame.TipPos uDir = (bLeft) ? CSWireFrame.TipPos.Left : CSWireFrame.TipPos.Right;
        // The frame is fixed at 180 by 250 around the tower's UI position. bLeft picks which side
        // the tip sits on.
        CSWireFrame.CreateWireFrame(m_LighrTowerPos, 180f, 250, uDir, sTips, false, true, true);
    }

    private void DoGuide(string sGuideName)
    {
        // With at least one salvage ticket, the guide dialog opens. Otherwise the server is asked
        // to grant the item.
        int itemCount = CSBagItemData.GetItemCount("打捞券");
        if (itemCount > 0)
        {
            I_Unity2Dll.ShowCommunicationWnd(sGuideName);
        }
        else
        {
            CSGac2GasShellCall.SlaveGuideAddItem();
        }
    }

    public void OnPlayerClickAni(int uAniIndex)
    {
        string sAniName = m_arrBuildingAni[uAniIndex];
        // Setting time to 0 restarts the clip even if it is already playing. The stand clip is
        // scheduled after exactly the clip's length.
        float fLength = _aniClickBuilding[sAniName].clip.length;
        _aniClickBuilding[sAniName].time = 0;
        _aniClickBuilding.Play(sAniName);
        Invoke("OnPlayStandAni", fLength);
    }

    void OnPlayStandAni()
    {
        _aniClickBuilding.Play(m_arrBuildingAni[0]);
    }

    void OnDestroy()
    {
        // Clears every entry in both static registries, including entries added by other
        // buildings.
        SCR_GuideMgr.UnRegisterGuide("进入打捞");

        ms_dictBulidingWireFrames.Clear();
        ms_dictMainCityName.Clear();
    }
}
