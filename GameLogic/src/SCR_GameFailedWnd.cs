/*
 * Runs the defeat window. Start wires the buttons, hides every UI root child except Camera and
 * GameOverFail, and sets time back to normal speed. Every button ends in RetScene, which destroys
 * the window, saves auto-fight data and returns to the scene chosen from the current field ID. The
 * feeding and hero buttons set a flag on the target window first, and do nothing while their
 * action is closed.
 */
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Guide;
using GameLogic.Item.Hero;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Snatch;
using GameLogic.InitData;
using UnityEngine;

public class SCR_GameFailedWnd : MonoBehaviour {

    public  GameObject _goGameOverBtn;
    public  GameObject _goEatFood;      //喂食
    public  GameObject _goEquip;        //装备
    public  GameObject _goRisingStar;   //升星
    public  GameObject _goSkillPromote; //技能晋升
    public GameObject   _goAccountWnd;
    void Awake() {
        // The account panel stays hidden until ShowAccountWnd is called.
        _goAccountWnd.SetActive(false);
    }
	
	void Start() {
        UIEventListener.Get(_goGameOverBtn).onClick = GameOverExit;
        UIEventListener.Get(_goEatFood).onClick = OpenEatFood;
        UIEventListener.Get(_goEquip).onClick = OpenHeroList;
        UIEventListener.Get(_goRisingStar).onClick = OpenHeroList;
        UIEventListener.Get(_goSkillPromote).onClick = OpenHeroList;
        HideOther();
	}

    void HideOther()
    {
        Transform trans = GameObject.FindGameObjectWithTag("UIRoot").transform;
        foreach(Transform transChild in trans)
        {
            string sName = transChild.name;
            if(sName != "Camera" && sName != "GameOverFail")
                transChild.gameObject.SetActive(false);
        }
        SCR_GameMain.SetTimeScale(1.0f);
    }

    public void ShowAccountWnd()
    {
        _goAccountWnd.SetActive(true);
    }

    void OpenEatFood(GameObject go)
    {
        if(CSActionOpen.IsOpenAction("喂食"))
        {
            CSAudioMgr.PlaySound("点击界面正确响应");

            SCR_HeroAddExpMgr.ms_bFromBattleScene = true;
            RetScene(true);
        }
    }

    void OpenHeroList(GameObject go)
    {
        if(CSActionOpen.IsOpenAction("兵种"))
        {
            CSAudioMgr.PlaySound("点击界面正确响应");

            SCR_HeroListWnd.ms_bFromBattleScene = true;
            RetScene(true);
        }
    }

    void GameOverExit(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        RetScene();
    }

    void RetScene(bool bPromoteHero = false)
    {
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(gameObject);
        CSAutoFightData.SaveAutoFightData();
        string sCurField = CSSceneMgr.f_sCurFieldId;
        // Field IDs are matched by substring. A "普通" field returns to the normal level select and
        // a "竞技精英" field to the elite one; anything else resets snatch data and goes to the main
        // line.
        if (sCurField.Contains("普通"))
        {
            I_Unity2Dll.RetSelectLevelScene("主线普通");
        }
        else if (sCurField.Contains("竞技精英"))
        {
            I_Unity2Dll.RetSelectLevelScene("主线精英");
        }
        else
        {
            CSSnatch.ResetSnatchData();
            I_Unity2Dll.RetMainLineScene();
            if (CSBattlefieldSceneCfg.GetData(sCurField).f_sFieldType == "玩法")
            {
                // For "玩法" fields, the activity type is passed to the activity manager, but it is
                // left empty when the player left to promote a hero.
                SCR_ActivityMgr.ms_sActivityType = bPromoteHero ? "" : CSActivitiesInfoPanelCfg.GetData(sCurField).f_sActivityType;
            }
        }

        // The HP bar manager on the Main object is reset only if that object exists.
        GameObject goMain = GameObject.Find("Main");
        if(goMain != null)
        {
            goMain.GetComponent<SCR_HpBarMgr>().Reset();
        }
    }
}
