/*
 * Shows the reward prompt window and handles its two exits. Awake publishes the instance in
 * f_instance, and Init hides the main line menu, resets the reward sprite and plays the Birth
 * animation. Entering requests a random card, restarts the sprite's scale and alpha tweens, then
 * after 0.5 s hides the main city and destroys the window. Closing brings the main line menu back
 * and destroys the window at once.
 */
using UnityEngine;

/// <summary>
/// 获取奖励提示窗口
/// </summary>
public class SCR_ShowCardWnd : MonoBehaviour
{
    /// <summary>
    /// 背景按钮
    /// </summary>
    public GameObject _bg;

    /// <summary>
    /// 进入游戏按钮
    /// </summary>
    public GameObject _enterGame;

    /// <summary>
    /// 奖励提示窗口
    /// </summary>
    public GameObject _showSprite;

    /// <summary>
    /// 背景动画
    /// </summary>
    private Animation m_ani;

    /// <summary>
    /// 类静态实例
    /// </summary>
    public static SCR_ShowCardWnd f_instance;

    void Awake()
    {
        f_instance = this;
        m_ani = _bg.GetComponent<Animation>();
    }

    void Start()
    {
        UIEventListener.Get(_enterGame).onClick = OnClickEnterGame;
        UIEventListener.Get(_closeBtn).onClick = OnClickCloseBtn;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void Init()
    {
        // Cancelling a pending HideWnd lets Init reopen the window without an earlier timer
        // destroying it.
        CancelInvoke("HideWnd");
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false);

        TweenScale csTweenScale = _showSprite.GetComponent<TweenScale>();
        TweenAlpha csTweenAlpha = _showSprite.GetComponent<TweenAlpha>();
        // The tweens are disabled and the sprite is set back to full alpha and unit scale, which
        // undoes any earlier exit tween so the sprite shows fully.
        csTweenScale.enabled = false;
        csTweenAlpha.enabled = false;
        UISprite csSprite = _showSprite.GetComponent<UISprite>();
        csSprite.alpha = 1f;
        _showSprite.transform.localScale = Vector3.one;
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入打捞":
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    Vector3 vec = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(_enterGame.transform.position);
                    float width = _enterGame.GetComponent<UISprite>().width;
                    float height = _enterGame.GetComponent<UISprite>().height;
                    CSWireFrame.CreateWireFrame(vec, width, height, CSWireFrame.TipPos.Center, "");
                    break;
                }
        }
        // StopAll stops any other clip on the background before Birth plays.
        m_ani.Play("Birth", PlayMode.StopAll);
    }

    private float m_fOldStartTime;

    private float m_fClickInterval = 0.1f;
    /// <summary>
    /// 点击进入游戏开启过场动画
    /// </summary>
    /// <param name="go"></param>
    private void OnClickEnterGame(GameObject go)
    {
        // Clicks while HideWnd is pending are dropped; otherwise the same guard as the help button:
        // the first click always passes, and repeats within 0.1 s are dropped.
        if (IsInvoking("HideWnd") || (m_fOldStartTime != 0 && Time.realtimeSinceStartup - m_fOldStartTime < m_fClickInterval))
        {
            return;
        }
        m_fOldStartTime = Time.realtimeSinceStartup;
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("弹出二级菜单");
        GameLogic.Framework.I_Unity2Dll.GetRandomCard();
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入打捞":
                {
                    SCR_GuideMgr.DestroyGuideMark();
                    SCR_GuideMgr.CanFinishGuide();
                    break;
                }
        }
        TweenScale csTweenScale = _showSprite.GetComponent<TweenScale>();
        TweenAlpha csTweenAlpha = _showSprite.GetComponent<TweenAlpha>();
        // ResetToBeginning before enabling makes both tweens play from their start on each
        // accepted click.
        csTweenScale.ResetToBeginning();
        csTweenScale.enabled = true;
        csTweenAlpha.ResetToBeginning();
        csTweenAlpha.enabled = true;
        // The 0.5 s delay lets the tweens play before HideWnd destroys the window, and the
        // IsInvoking check on this name blocks a second click in the meantime.
        Invoke("HideWnd", 0.5f);
    }

    /// <summary>
    /// 隐藏窗口
    /// </summary>
    private void HideWnd()
    {
        GameLogic.Scene.CSSceneMgr.ShowMainCity(false);
        GameObject.Destroy(gameObject);
    }


    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject _closeBtn;
    /// <summary>
    /// 点击关闭按钮退出窗口
    /// </summary>
    /// <param name="go"></param>
    private void OnClickCloseBtn(GameObject go)
    {
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("返回关闭按钮");
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true);
        // This path destroys the window at once and skips HideWnd's ShowMainCity call.
        GameObject.Destroy(gameObject);
    }
}
