/*
 * Opens the hero fetter window when this object is clicked. Awake greys its sprite while the "羁绊"
 * action is not open, and Start requests the fetter seat data.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Guide;
public class SCR_CurFetterStateBtn :MonoBehaviour
{
    /// <summary>
    /// Holds the first instance that ran Awake; later instances do not replace it.
    /// </summary>
    private static SCR_CurFetterStateBtn ms_instance;
    public static bool ms_bClickCurState=false;
    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }
        UISprite hero_lock = GetComponent<UISprite>();
        hero_lock.spriteName = CSActionOpen.IsOpenAction("羁绊", false, null) ? "羁绊_正常" : "羁绊_灰";
    }
    void Start()
    {
        CSHeroFetterProperty.SendToGetSoliderSetData();
        UIEventListener.Get(this.gameObject).onClick = HeroCurState;
    }

    private void HeroCurState(GameObject go)
    {
        // A running "羁绊" guide step is finished here even if the open check below then returns
        // early.
        if (SCR_GuideMgr.m_sCurGuide == "羁绊")
        {
            SCR_GuideMgr.DestroyGuideMark();
            I_Unity2Dll.ShowCommunicationWnd("羁绊1");
        }

        if (!CSActionOpen.IsOpenAction("羁绊", true, null))
        {
            return;
        }


        CSAudioMgr.PlaySound("点击确认");
        // The window is placed under the UIRoot-tagged object with unit scale and zero offset.
        // ShowAddExpHeroList is then called to feed it its hero list.
        GameObject recurit = CSPrefabMgr.CreateGameObject("HeroCurStateWnd");
        recurit.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        recurit.transform.localScale = Vector3.one;
        recurit.transform.localPosition = Vector3.zero;
        I_Unity2Dll.ShowAddExpHeroList();

    }

    public static SCR_CurFetterStateBtn f_instance
    {
        get
        {
            return ms_instance;
        }
    }

}
