/*
 * Drives the player info panel. InitPlayerInfo writes the name, level and experience labels. Exit
 * shows the hero model and the main menu again only when their flags ask for it, then destroys the
 * panel. Settings opens one "SetWnd" under the main-line parent. Friends only shows a floating
 * notice.
 */
using UnityEngine;
using GameLogic.Common.Audio;

public class SCR_PlayerDisplayInfo : MonoBehaviour 
{
    public GameObject _goSetBtn;
    public GameObject _goFriendBtn;
    public GameObject _goExitBtn;
    public UILabel _ExpLabel;
    public UILabel _LevelLabel;
    public UILabel _NameLabel;

    GameObject m_goSetWnd;

    public void InitPlayerInfo(string sName, int uLevel, int uExp, int uNeedExp)
    {
        _NameLabel.text = sName;
        _LevelLabel.text = uLevel.ToString();
        // Shows progress as current over needed, for example 120/300.
        _ExpLabel.text = uExp + "/" + uNeedExp;
    }



	void Start () 
    {
        UIEventListener.Get(_goExitBtn).onClick = DoExit;
        UIEventListener.Get(_goSetBtn).onClick = DoSet;
        UIEventListener.Get(_goFriendBtn).onClick = DoFirend;
	}

    void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");

        // A Unity object converts to false once it has been destroyed, so a missing manager skips
        // the restore.
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }
        
        if(SCR_MainLineRoot.f_instance && SCR_MainLineRoot.ms_bNeedShowMainMenu)
        {
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, false);
        }
        GameObject.Destroy(gameObject);
    }

    void DoSet(GameObject go)
    {
        // The window reference becomes false after that window is destroyed, so a new settings
        // window can open only once the previous one is gone.
        if (m_goSetWnd)
        {
            return;
        }
        CSAudioMgr.PlaySound("点击界面正确响应");
        m_goSetWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("SetWnd");
        m_goSetWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
        m_goSetWnd.transform.localPosition = Vector3.zero;
        m_goSetWnd.transform.localScale = Vector3.one;
    }

    void DoFirend(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        // Shows the notice at the origin; no friend window is opened.
        GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("内测阶段暂不支持好友功能", Vector3.zero);
    }
}
