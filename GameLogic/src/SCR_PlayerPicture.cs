/*
 * Holds the references of one avatar entry in the team setup window and handles its clicks. A
 * click walks SCR_PlayerTeamWndMgr's avatar list, turns on the highlight of the clicked entry,
 * stores it as the selected avatar, and turns off every other highlight.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;

/// <summary>
/// ClassName:SCR_PlayerPicture
/// Desc:   玩家头像队列
/// Time：   2013/10/12
/// </summary>
public class SCR_PlayerPicture : MonoBehaviour {

	// Instance
    private static SCR_PlayerPicture ms_instance;
    //玩家头像对象
    public GameObject _goPlayerPictureObj;
    //玩家头像按钮点击效果
    public GameObject _goPlayerPictureClickBg;

    void Awake() 
    {
        if (ms_instance == null)
        {
            // Several entries are created from the same prefab, so f_instance keeps only the first
            // one that wakes.
            ms_instance = this;
        }
    }

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(gameObject).onClick = GetplayerPictureData;
	}

    void GetplayerPictureData(GameObject go)
    {
        for (int i = 0; i < SCR_PlayerTeamWndMgr.f_instance.f_goPlayerPicturelst.Count;i++ )
        {
            SCR_PlayerPicture scrPlayerPic = SCR_PlayerTeamWndMgr.f_instance.f_goPlayerPicturelst[i].GetComponent<SCR_PlayerPicture>();
            // The comparison uses the clicked object, so the handler of any entry updates the
            // whole list in the same way.
            if (SCR_PlayerTeamWndMgr.f_instance.f_goPlayerPicturelst[i] == go)
            {
                scrPlayerPic._goPlayerPictureClickBg.SetActive(true);
                //点中的当前数据
                SCR_PlayerTeamWndMgr.f_instance.f_goSelectPlayerPicture = SCR_PlayerTeamWndMgr.f_instance.f_goPlayerPicturelst[i];
            }
            else
            {
                scrPlayerPic._goPlayerPictureClickBg.SetActive(false);
            }
        }
    }
		
    /// <summary>
    /// Gets the f_instance.
    /// </summary>
    /// <value>The f_instance.</value>
    public static SCR_PlayerPicture f_instance
    {
        get { return ms_instance; }
    }
}
