/*
 * Shows a modal confirm window with a message and OK and Cancel buttons, and runs an optional
 * callback for whichever is pressed. CreateConfirmWnd builds the window from the "ConfirmWnd"
 * prefab under the main UI root and passes the text, button style and callbacks to Init. A static
 * reference allows only one window at a time. Either button plays the "Die" animation and a sound,
 * then, once the clip has finished, runs the matching callback and destroys the window, whose
 * OnDestroy returns it to the pool.
 */
using UnityEngine;
using GameLogic.Common.Audio;

public class SCR_ConfirmWnd : MonoBehaviour
{
    //------------------------------------------------------------------
    public GameObject _goWarnOK;
    public GameObject _goNormalOK;
    public GameObject _goCancel;

    public UILabel _TipLabel;

    public Animation _animation;

    public delegate void ConfirmWndCallBackDelegate();

    private ConfirmWndCallBackDelegate m_OKFunc;
    private ConfirmWndCallBackDelegate m_CanaleFunc;

    void Start()
    {
        // Both OK buttons lead to the same handler; Init decides which one is visible.
        UIEventListener.Get(_goWarnOK).onClick = DoOK;
        UIEventListener.Get(_goNormalOK).onClick = DoOK;
        UIEventListener.Get(_goCancel).onClick = DoCancel;
    }

    /// <summary>
    /// 初始化提示内容、确认按钮样式和回调
    /// </summary>
    void Init(string sContent, bool bIsWarm, ConfirmWndCallBackDelegate OKFunc = null, ConfirmWndCallBackDelegate CanaleFunc = null)
    {
        _TipLabel.text = sContent;

        // Either callback may be null, in which case the button only closes the window.
        m_OKFunc = OKFunc;
        m_CanaleFunc = CanaleFunc;

        _goWarnOK.SetActive(bIsWarm);
        _goNormalOK.SetActive(!bIsWarm);
    }

    /// <summary>
    /// 点击确认按钮   销毁
    /// </summary>
    void DoOK(GameObject go)
    {
        _animation.Play("Die");
        CSAudioMgr.PlaySound("点击界面正确响应");
        // The callback is delayed by the length of the "Die" clip so it runs after the closing
        // animation ends.
        Invoke("InvokeDoOK", _animation["Die"].clip.length);
    }
    /// <summary>
    /// 界面动画响应函数
    /// </summary>
    private void InvokeDoOK()
    {
        if (m_OKFunc != null)
        {
            m_OKFunc.Invoke();
        }
        // The callback runs before Destroy, so it can still read the window's state in the same
        // call.
        Destroy(gameObject);
    }

    /// <summary>
    /// 取消按钮 销毁
    /// </summary>
    void DoCancel(GameObject go)
    {
        _animation.Play("Die");
        CSAudioMgr.PlaySound("返回关闭按钮");
        Invoke("InvokeDoCancle", _animation["Die"].clip.length);
    }
    /// <summary>
    /// 界面动画响应函数
    /// </summary>
    private void InvokeDoCancle()
    {
        if (m_CanaleFunc != null)
        {
            m_CanaleFunc.Invoke();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// 回池
    /// </summary>
    void OnDestroy()
    {
        GameEngine.Pool.CSPoolManager.Despawn(gameObject);
    }


    //------------------------------------------------------------------
    /// <summary>
    /// 创建确认界面 
    /// </summary>
    /// <param name="sContent">按钮需要显示的内容</param>
    /// <param name="bIsWarm"> true 显示警告样式的确认按钮  false 显示普通确认按钮 </param>
    /// <param name="OKFunc"> 确认按钮点击后 调用的委托  可以为空 </param>
    /// <param name="CanaleFunc"> 取消按钮点击后 调用的委托  可以为空 </param>
    static private GameObject ms_goConfirm = null;
    /// <summary>
    /// Init is called straight after creation, before Start has run; Start wires the buttons before
    /// the first frame, so clicks are handled from then on.
    /// </summary>
    static public void CreateConfirmWnd(string sContent, bool bIsWarm, ConfirmWndCallBackDelegate OKFunc = null, ConfirmWndCallBackDelegate CanaleFunc = null)
    {
        // Unity's overloaded bool test is false once the previous window has been destroyed, so a
        // new one can be created only after the earlier one closes.
        if (ms_goConfirm)
        {
            return;
        }
        ms_goConfirm = GameLogic.Common.CSPrefabMgr.CreateGameObject("ConfirmWnd");
        ms_goConfirm.transform.parent = SCR_MainLineRoot.GetTransformParent();
        ms_goConfirm.transform.localPosition = Vector3.zero;
        ms_goConfirm.transform.localScale = Vector3.one;

        SCR_ConfirmWnd scrConfirmWnd = ms_goConfirm.GetComponent<SCR_ConfirmWnd>();
        scrConfirmWnd.Init(sContent, bIsWarm, OKFunc, CanaleFunc);
    }
    //------------------------------------------------------------------
}
