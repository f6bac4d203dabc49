/*
 * Runs the salvage count prompt, a panel with a single-throw button and a ten-throw button. The
 * owner passes both click actions through InitFunc and opens the panel with OpenPromptBoxWnd.
 * Opening re-enables both buttons, plays the Birth animation, writes the cost text and, during the
 * salvage guide, frames the OK button. Each button runs its action and then disables itself until
 * the next open.
 */
using UnityEngine;


//打开打捞次数选择窗口
public class SCR_PromptBoxWnd : MonoBehaviour
{
    public delegate void PromptBoxDelegate();

    /// <summary>
    /// 抛一次救生圈
    /// </summary>
    public GameObject _goOkBtn;

    /// <summary>
    /// 抛十次救生圈
    /// </summary>
    public GameObject _goNoBtn;

    /// <summary>
    /// 提示内容
    /// </summary>
    public UILabel _goContentLabel;

    /// <summary>
    /// 抛一次和抛十次面板动画
    /// </summary>
    private Animation m_aniPromptBox;

    /// <summary>
    /// 抛一次救生圈
    /// </summary>
    private PromptBoxDelegate m_clickOkFunc;

    /// <summary>
    /// 抛十次救生圈
    /// </summary>
    private PromptBoxDelegate m_clickNoFunc;

    /// <summary>
    /// 抛一次和抛十次面板子物体
    /// </summary>
    public GameObject _goChild;

    /// <summary>
    /// 抛一次和抛十次面板动画
    /// </summary>
    public Animation f_aniPromptBox
    {
        get { return m_aniPromptBox; }
    }

    void Start()
    {
        Init();
        UIEventListener.Get(_goOkBtn).onClick = ClickOkBtn;
        UIEventListener.Get(_goNoBtn).onClick = ClickNoBtn;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Init is lazy and is called from both Start and OpenPromptBoxWnd, so opening works even
        // if it happens before Start has run.
        if (m_aniPromptBox == null)
        {
            m_aniPromptBox = _goChild.GetComponent<Animation>();
        }
    }

    /// <summary>
    /// 打开打捞选择次数窗口
    /// </summary>
    /// <param name="bIsTenTimes"></param>
    public void OpenPromptBoxWnd(bool bIsTenTimes = false)
    {
        Init();
        _goOkBtn.GetComponent<UIButton>().isEnabled = true;
        _goNoBtn.GetComponent<UIButton>().isEnabled = true;
        m_aniPromptBox.Play("Birth");
        SetText(bIsTenTimes);
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入打捞":
                {
                    DoGuide("确认打捞");
                    break;
                }
        }
    }

    private void SetText(bool bIsTenTimes = false)
    {
        string sFinalText = "";
        // Ten throws always show the diamond cost from config. One throw shows one salvage ticket
        // when the bag holds at least one, otherwise the diamond cost.
        if (bIsTenTimes)
        {
            sFinalText = "消耗:" + GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgNum("十连抽消耗钻石") + "钻石";
        }
        else
        {
            sFinalText = "抛救生圈";
            int uItemCount = GameLogic.InitData.CSBagItemData.GetItemCount("打捞券");
            if (uItemCount > 0)
            {
                sFinalText = "消耗: 1个打捞券," + sFinalText;
            }
            else
            {
                sFinalText = "消耗:" + GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgNum("钻石抽消耗") + "钻石," + sFinalText;
            }
        }
        _goContentLabel.text = sFinalText;
    }

    private void DoGuide(string sGuideName)
    {
        // The frame is placed in UIRoot space around the OK button, sized to its sprite.
        Vector3 vec = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(_goOkBtn.transform.position);
        UISprite csSprite = _goOkBtn.GetComponent<UISprite>();
        float width = csSprite.width;
        float height = csSprite.height;
        CSWireFrame.CreateWireFrame(vec, width, height, CSWireFrame.TipPos.Center, "");
    }

    /// <summary>
    /// 抛一次
    /// </summary>
    /// <param name="go"></param>
    private void ClickOkBtn(GameObject go)
    {
        // With no action set, the click does nothing and the button stays enabled; otherwise the
        // button is disabled after the action returns.
        if (m_clickOkFunc != null)
        {
            m_clickOkFunc();
            _goOkBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    /// <summary>
    /// 抛十次
    /// </summary>
    /// <param name="go"></param>
    private void ClickNoBtn(GameObject go)
    {
        if (m_clickNoFunc != null)
        {
            m_clickNoFunc();
            _goNoBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    /// <summary>
    /// 抛一次和抛十次
    /// </summary>
    /// <param name="clickOkFunc"></param>
    /// <param name="clickNoFunc"></param>
    public void InitFunc(PromptBoxDelegate clickOkFunc, PromptBoxDelegate clickNoFunc)
    {
        m_clickOkFunc = clickOkFunc;
        m_clickNoFunc = clickNoFunc;
    }
}
