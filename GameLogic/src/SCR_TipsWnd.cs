/*
 * Shows one tip dialog at a time. CreateTipsWnd builds it under the main-line root and sets the
 * text, the warning or normal OK button, and the icon. Either button plays "Die", then destroys
 * the window once that clip has run. The static field blocks a second window while the first
 * exists.
 */
using UnityEngine;
using GameEngine.Pool;
using GameLogic.Common.Audio;

public class SCR_TipsWnd : MonoBehaviour
{
    public GameObject _goWarnOK;
    public GameObject _goNormalOK;

    public UILabel _TipLabel;

    public Animation _animation;

    public UISprite _TipSp;

    static GameObject ms_goTipsWnd = null;

	void Start () 
    {
        UIEventListener.Get(_goWarnOK).onClick = DoOK;
        UIEventListener.Get(_goNormalOK).onClick = DoOK;
	}

    void Init(string sContent, bool bIsWarm, string sIcon)
    {
        _TipLabel.text = sContent;

        _goWarnOK.SetActive(bIsWarm);
        _goNormalOK.SetActive(!bIsWarm);

        // An empty sIcon falls back to a fixed transparent sprite.
        _TipSp.spriteName = sIcon != "" ? sIcon : "透明贴图";
    }

    void DoOK(GameObject go)
    {
        _animation.Play("Die");

        CSAudioMgr.PlaySound("点击界面正确响应");

        // Waits for the length of the "Die" clip, so the window is removed only after the
        // animation ends.
        Invoke("InvokeDoOK", _animation["Die"].clip.length);
    }

    void InvokeDoOK()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        CSPoolManager.Despawn(gameObject);
    }

    static public void CreateTipsWnd(string sContent, bool bIsWarm = false, string sIcon = "")
    {
        // Unity's bool conversion is false once the earlier window has been destroyed, so a new
        // one can then be created.
        if (ms_goTipsWnd)
        {
            return;
        }

        ms_goTipsWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("TipsWnd");

        ms_goTipsWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();

        ms_goTipsWnd.transform.localPosition = new Vector3(0, 0, 0);
        ms_goTipsWnd.transform.localScale = new Vector3(1, 1, 1);

        SCR_TipsWnd tipScr = ms_goTipsWnd.GetComponent<SCR_TipsWnd>();

        tipScr.Init(sContent, bIsWarm, sIcon);
    }
}
