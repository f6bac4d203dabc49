/*
 * Types a comic page's text one character at a time. In world-text mode the page types its own
 * text. In picture mode the label waits for SetCartoonPicDesc, which is called once per landed
 * bubble. Update runs two timed stages, typing and then a configured pause, and DoClickEvent can
 * cut either stage short. When the pause ends, DelayEnd shows the continue button or requests the
 * next bubble.
 */
using UnityEngine;

public class SCR_CartoonItem : MonoBehaviour
{
    public GameObject _goWorldDesc = null;        //资讯描述父节点

    public GameObject _goPicDesc = null;            //图片描述父节点

    //组件
    UISprite  m_spriteCartoonItem = null;           //图片

    UILabel m_labelWorldDesc = null;                //资讯

    UILabel m_labelPicDesc = null;                  //图片

    UILabel m_labelDesc = null;     

    //字符串
    string m_sWorldDesc = "";                       //整段话

    //时间
    float m_fTimeCount = 0f;                        //计时器

    float m_fShowTime = 0f;                         //显示时间

    float m_fOneWordTime = 0f;                      //单个文字显示时长

    float m_fBubbleWordTime = 0f;                   //单个气泡文字显示时长
       
    float m_fDelayTime = 0f;                        //延时时间

    //bool
    bool m_bShowWorldDesc = false;                  //显示资讯文本

    bool m_bShowWord = false;                       //显示文本

    bool m_bDelay = false;                          //延时显示文本

    int m_uLength = 0;                              //文本长度

    int m_uTextLength = 0;                          //文本总长度

    //类
    SCR_Cartoon m_scrCartoon = null;


    void Awake()
    {
        m_uLength = 0;

        m_bDelay = false;

        m_bShowWord = false;

        m_fOneWordTime = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgFloatNum("串场漫画单个文字显示时长");

        m_fBubbleWordTime = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgFloatNum("串场漫画单个气泡文字显示时长");

        m_fDelayTime = GameLogic.Framework.I_Unity2Dll.RetMainLineValueCfgFloatNum("串场漫画延时");

        m_spriteCartoonItem = GetComponent<UISprite>();

        m_labelWorldDesc = _goWorldDesc.GetComponent<UILabel>();
        m_labelPicDesc = _goPicDesc.GetComponent<UILabel>();
    }

    /// <summary>
    /// 设置漫画单个页面
    /// </summary>
    public void SetCartoonItem(SCR_Cartoon scrCartoon, string sWorldDesc, bool bShowWorldDesc)
    {
        m_scrCartoon = scrCartoon;        

        m_bShowWorldDesc = bShowWorldDesc;

        if (bShowWorldDesc)
        {
            _goWorldDesc.SetActive(true);
            _goPicDesc.SetActive(false);

            // '#n' marks a line break. Empty text skips straight to DelayEnd, which shows the
            // continue button.
            m_sWorldDesc = sWorldDesc.Replace("#n", "\n");

            m_uTextLength = m_sWorldDesc.Length;

            m_labelWorldDesc.text = "";

            m_labelDesc = m_labelWorldDesc;

            if (m_uTextLength <= 0)
            {
                ShowCompleteText();

                DelayEnd();
            }
            else
            {
                m_fShowTime = m_fOneWordTime;

                // Only the first page types at once. Later pages wait for SCR_Cartoon.DestroyRight
                // to set f_bShowWord after the slide.
                m_bShowWord = SCR_Cartoon.ms_bFirstCartoon ? true : false;
            }
        }
        else
        {
            _goWorldDesc.SetActive(false);
            _goPicDesc.SetActive(true);

            m_labelPicDesc.text = "";
        }
    }

    void Update()
    {
        if (m_bShowWord)
        {
            m_fTimeCount += Time.deltaTime;

            if (m_fTimeCount >= m_fShowTime && m_uLength < m_uTextLength)
            {
                m_fTimeCount = 0f;
                // A '[' jumps to its matching ']' so a bracketed tag appears whole. With "[b]Hi",
                // index 0 jumps to 2 and the label shows "[b]", then "[b]H", then "[b]Hi". The
                // scan relies on each '[' having a later ']'.
                if (m_sWorldDesc[m_uLength] == '[')
                {
                    while (m_sWorldDesc[++m_uLength] != ']') ;
                }
                m_labelDesc.text = m_sWorldDesc.Substring(0, ++m_uLength);

                if (m_uLength == m_uTextLength)
                {
                    // Typing is done. The pause counts from zero because the timer was just reset.
                    m_bDelay = true;
                    m_bShowWord = false;

                    ShowCompleteText();
                }
            }
        }
        else if (m_bDelay)
        {
            m_fTimeCount += Time.deltaTime;

            if (m_fTimeCount >= m_fDelayTime)
            {
                m_bDelay = false;

                DelayEnd();
            }
        }
    }

    /// <summary>
    /// Write-only. SCR_Cartoon uses it to start typing on a page that was created with typing off.
    /// </summary>
    public bool f_bShowWord
    {
        set { m_bShowWord = value; }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public void DoClickEvent()
    {
        // The first click finishes the text and starts the pause, and a click during the pause
        // ends it at once. Clicks at other times do nothing.
        if (m_bShowWord)
        {
            m_bDelay = true;
            m_bShowWord = false;

            ShowCompleteText();
        }
        else if (m_bDelay)
        {
            m_bDelay = false;

            DelayEnd();
        }
    }

    /// <summary>
    /// 显示完整语句
    /// </summary>
    public void ShowCompleteText()
    {
        m_labelDesc.text = m_sWorldDesc;
    }

    public void DelayEnd()
    {
        if (m_bShowWorldDesc)
        {
            m_scrCartoon._goContinueBtn.SetActive(true);
        }
        else
        {
            //显示图片气泡
            GameLogic.Framework.I_Unity2Dll.ShowNextCartoonBubble();
        }
    }

    /// <summary>
    /// The same picture label is reused for each bubble. The count restarts at 0, so the new text
    /// replaces the previous text, and empty text finishes at once.
    /// </summary>
    public void SetCartoonPicDesc(string sDesc)
    {
        m_sWorldDesc = sDesc;

        m_labelDesc = m_labelPicDesc;

        m_uTextLength = m_sWorldDesc.Length;

        m_uLength = 0;

        if (m_uTextLength <= 0)
        {
            ShowCompleteText();

            DelayEnd();
        }
        else
        {
            m_fShowTime = m_fBubbleWordTime;

            m_bShowWord = true;
        }
    }
}
