/*
 * A button that opens the hero exp window. Awake stores the newest instance and uses a gray or a
 * normal sprite depending on whether the "喂食" action is open; Start binds the click.
 * ShowHeroAddExp lets other code open the window when SCR_HeroAddExpMgr.ms_bFromBattleScene is set
 * and an instance exists. Opening checks the action again, clears the guide mark, re-applies
 * player info, spawns HeroAddExpWnd under UIRoot, requests the hero list and hides the mainline
 * menu.
 */
using UnityEngine;

public class SCR_HeroExpBtn : MonoBehaviour
{
    private static SCR_HeroExpBtn ms_instance;

    void Awake()
    {
        
        // Unlike the similar scripts, every Awake overwrites the instance, so the newest button
        // wins.
        ms_instance = this;

        // The sprite is chosen only once, at Awake.
        if (GameLogic.Guide.CSActionOpen.IsOpenAction("喂食" ) == false)
        {
            this.GetComponent<UISprite>().spriteName = "喂食_灰";
        }
        else
        {
            this.GetComponent<UISprite>().spriteName = "喂食_正常";
        }
    }
	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(this.gameObject).onClick = ShowHeroAddExpWnd;
	}

    public static void ShowHeroAddExp()
    {
        if (SCR_HeroAddExpMgr.ms_bFromBattleScene == false || f_instance == null)
        {
            return;
        }
        //用ShowHeroAddExpWnd画面，先是为了从选关界面进入加经验界面，封装里啊可以避免关卡结束时从封装到脚本的频繁调用
        f_instance.ShowHeroAddExpWnd();

    }

    /// <summary>
    /// go defaults to null so that the static ShowHeroAddExp can call this without a clicked
    /// object.
    /// </summary>
    void ShowHeroAddExpWnd(GameObject go = null)
    {
        //open操作会打马赛克，所以这里不用push
        if (GameLogic.Guide.CSActionOpen.IsOpenAction("喂食", true) == false)
        {
            return;
        }

        SCR_GuideMgr.DestroyGuideMark();

        GameLogic.Framework.I_Unity2Dll.PlaySound("点击确认");

        GameLogic.InitData.CSUserData.SetPlayerInfo(GameLogic.InitData.CSUserData.f_uLevel, GameLogic.InitData.CSUserData.f_uLevelExp, GameLogic.InitData.CSUserData.f_uVIPLevel, true);
        GameObject HeroExpBOx = GameLogic.Common.CSPrefabMgr.CreateGameObject("HeroAddExpWnd");
        HeroExpBOx.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        HeroExpBOx.transform.localPosition = Vector3.zero;
        HeroExpBOx.transform.localScale = Vector3.one;
        SCR_HeroAddExpMgr Mgr = HeroExpBOx.GetComponent<SCR_HeroAddExpMgr>();
        Mgr.ShowItemName(false,true);
        GameLogic.Framework.I_Unity2Dll.ShowAddExpHeroList();
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false, true);
    }

    public static SCR_HeroExpBtn f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    /// <summary>
    /// Raises the "选关界面" guide event.
    /// </summary>
    public void OpenEatFood()
    {
        SCR_GuideMgr.TriggerEvent("选关界面");
    }
}
