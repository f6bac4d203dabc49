/*
 * Plays a series of comic pages under the UI root. RetCartoonInfo builds each page as a
 * SCR_CartoonItem. A page after the first starts one screen to the right, and RetChangeCartoon
 * slides it in while the old page slides out and is destroyed. A page either types its own text or
 * gets picture bubbles from RetCartoonBubbleInfo, and it types each bubble's text after that
 * bubble lands. Background clicks hurry the page along until the continue button shows; after that
 * they ask for the next page.
 */
using UnityEngine;

public class SCR_Cartoon : MonoBehaviour
{
    public GameObject _goContinueBtn = null;                    //继续按钮

    public GameObject _goClickBg = null;                        //背景碰撞体

    /// <summary>
    /// SCR_CartoonItem.SetCartoonItem reads this. RetCartoonInfo sets it before that call, true
    /// only for a first page, which then starts typing at once.
    /// </summary>
    public static bool ms_bFirstCartoon = false;                //是否第一副漫画

    static SCR_Cartoon ms_instance = null;                      //实例

    /// <summary>
    /// Page on screen or sliding in; m_goRight holds the page sliding out.
    /// </summary>
    GameObject m_goLeft = null;                                 //左边

    GameObject m_goRight = null;                                //右边

    GameObject m_goCartoonItem = null;                          //漫画类

    TweenPosition m_tweenPosLeft = null;

    TweenPosition m_tweenPosRight = null;

    SCR_CartoonItem m_scrCartoonItem = null;

    Transform m_transform = null;

    string m_sPicDesc = "";                                     //图片描述

    float m_fMoveTime = 0f;                                     //移动时间

    bool m_bIsNext = false;                                     //是否是下一副漫画

    bool m_bShowWorldDesc = false;                              //是否显示漫画文本


    public static SCR_Cartoon f_instance
    {
        get { return ms_instance; }
    }

    void Awake()
    {
        ms_instance = this;

        m_fMoveTime = 0.4f;

        m_transform = transform;

        SetCartoon();
    }

    void Start()
    {
        UIEventListener.Get(_goContinueBtn).onClick = DoContinue;

        UIEventListener.Get(_goClickBg).onClick = OnClickEvent;
    }

    /// <summary>
    /// 设置漫画
    /// </summary>
    void SetCartoon()
    {
        Transform trans = GameObject.FindGameObjectWithTag("UIRoot").transform;

        m_transform.parent = trans;

        m_transform.localPosition = Vector3.zero;

        m_transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 点击继续
    /// </summary>
    void DoContinue(GameObject go)
    {
        GameLogic.Framework.I_Unity2Dll.ShowNextCartoon();
    }

    /// <summary>
    /// 图片播完，点击帧上
    /// </summary>
    void OnClickEvent(GameObject go)
    {
        // While the continue button is hidden, the page is still typing or pausing, so the click
        // skips that stage. Once the button shows, the click advances like the continue button.
        if (!_goContinueBtn.activeSelf)
        {
            m_scrCartoonItem.DoClickEvent();
        }
        else
        {
            GameLogic.Framework.I_Unity2Dll.ShowNextCartoon();
        }
    }

    /// <summary>
    /// 切换漫画
    /// </summary>
    public void RetChangeCartoon()
    {
        m_tweenPosLeft = m_goLeft.GetComponent<TweenPosition>();
        m_tweenPosRight = m_goRight.GetComponent<TweenPosition>();

        // Moves the new page from x = 1280 to 0 and the old one from 0 to -1280, one screen width
        // each, over m_fMoveTime (0.4 s). This needs m_goRight, which RetCartoonInfo sets only
        // when bIsNext is true.
        m_tweenPosLeft.from = new Vector3(1280f, 0f, 0f);
        m_tweenPosLeft.to = Vector3.zero;
        m_tweenPosLeft.duration = m_fMoveTime;
        m_tweenPosLeft.ResetToBeginning();

        m_tweenPosRight.from = Vector3.zero;
        m_tweenPosRight.to = new Vector3(-1280f, 0f, 0f);
        m_tweenPosRight.duration = m_fMoveTime;
        m_tweenPosRight.ResetToBeginning();

        m_tweenPosLeft.PlayForward();
        m_tweenPosRight.PlayForward();
        
        // Timed to the tween length, so the outgoing page is destroyed only after it has left the
        // screen.
        Invoke("DestroyRight", m_fMoveTime);
    }

    /// <summary>
    /// 切换漫画
    /// </summary>
    void DestroyRight()
    {
        //销毁右边对象
        Destroy(m_goRight);

        if (m_bIsNext)
        {
            // A later page was created with typing off, so its typing or bubble request starts
            // only here, once the slide is over.
            if (m_bShowWorldDesc)
            {
                m_scrCartoonItem.f_bShowWord = true;
            }
            else
            {
                //请求创建资讯气泡
                GameLogic.Framework.I_Unity2Dll.CreateCartoonBubble();
            }
        }
    }

    /// <summary>
    /// 返回漫画信息
    /// </summary>
    public void RetCartoonInfo(string sCartoonID, string sWorldDesc, bool bShowWorldDesc, bool bIsNext)
    {
        m_bIsNext = bIsNext;

        ms_bFirstCartoon = m_bIsNext ? false : true;

        m_bShowWorldDesc = bShowWorldDesc;

        _goContinueBtn.SetActive(false);

        m_goCartoonItem = GameLogic.Framework.I_Unity2Dll.CreateGameObject("CartoonItem");
        m_goCartoonItem.transform.parent = m_transform;
        m_goCartoonItem.transform.localScale = Vector3.one;
        m_goCartoonItem.transform.localPosition = bIsNext ? new Vector3(1280f, 0f, 0f) : Vector3.zero;

        if (bIsNext)
        {
            // The page that was on screen becomes the outgoing page for RetChangeCartoon.
            m_goRight = m_goLeft;
        }
        else//首副漫画显示的时候创建图片生成的气泡
        {
            // The first page has no slide, so its bubbles are requested after a 0.1 s delay
            // instead of from DestroyRight.
            Invoke("CreateCartoonBubble", 0.1f);
        }

        m_goLeft = m_goCartoonItem;

        m_scrCartoonItem = m_goCartoonItem.GetComponent<SCR_CartoonItem>();

        m_scrCartoonItem.SetCartoonItem(this, sWorldDesc, bShowWorldDesc);
    }

    void CreateCartoonBubble()
    {
        if (!m_bShowWorldDesc)
        {
            //请求创建资讯气泡
            GameLogic.Framework.I_Unity2Dll.CreateCartoonBubble();
        }
    }

    /// <summary>
    /// 返回气泡信息
    /// </summary>
    public void RetCartoonBubbleInfo(Vector2 vecSize, Vector3 vecPrePos, Vector3 vecPos, string sSprite, string sContent)
    {
        // Each '#n' becomes a line break. The text waits in m_sPicDesc until the bubble lands and
        // SetCartoonPicDesc hands it to the page, so a second bubble built before then would
        // replace it.
        m_sPicDesc = sContent.Replace("#n", "\n");

        GameObject go = GameLogic.Framework.I_Unity2Dll.CreateGameObject("CartoonBubble");
        go.transform.parent = m_goCartoonItem.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = vecPos;

        SCR_CartoonBubble scrCartoonBubble = go.GetComponent<SCR_CartoonBubble>();

        scrCartoonBubble.SetBubbleInfo(this, vecPrePos, vecPos, vecSize, sSprite, m_sPicDesc);
    }

    public void SetCartoonPicDesc()
    {
        m_scrCartoonItem.SetCartoonPicDesc(m_sPicDesc);
    }

    /// <summary>
    /// 显示图片播放完毕后的信息
    /// </summary>
    public void RetShowCartoonBubbleEnd()
    {
        _goContinueBtn.SetActive(true);
    }
}
