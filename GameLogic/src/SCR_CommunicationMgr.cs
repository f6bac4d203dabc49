/*
 * Plays one guide conversation when the external SetCommunicationEvent fires. It builds a dialog
 * box and, when a portrait style is given, a character portrait, then runs birth animations and
 * types the text out. It then waits for a release on the dialog collider or an optional show-time
 * timeout, runs die animations and reports the close through I_Unity2Dll.ClickTalkDialogCallBack.
 * Animations advance by setting clip time from Time.realtimeSinceStartup and calling Sample, so
 * they keep moving while the game is paused. Boolean phase flags read by Update decide which step
 * runs each frame.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Common.Audio;

public class SCR_CommunicationMgr : MonoBehaviour
{
    public Transform _transParent;

    public GameObject _goDialog;
    public GameObject _goDialogLeft;
    public GameObject _goDialogRight;
    public GameObject _goDialogMiddle;

    public GameObject _goClickBg;
    public GameObject _goPeopleLeft;
    public GameObject _goPeopleRight;
    public GameObject _goPeopleMiddle;
    public GameObject _Collider;
    public GameObject _goSkipBtn;
   
    public UISprite _spriteMask;
    public BoxCollider _colliderDialog;

    private Transform m_transUIRoot;

    private UILabel m_LabelContent;
    private UILabel m_LabelName;
    private Animation m_aniPeopele;
    public Animation _aniDialog;

    private string m_sTalkIndex;
    private string m_LabelText;
    private float m_fWordShowTime;
    private float m_fWordTimeCount;
    private float m_fWordStartTime;
    private float m_fShowTime;
    
    private float m_fBirthClipLen;
    private float m_fDieClipLen;

    /// <summary>
    /// Start of the current birth or die phase; both phases measure elapsed time from it, and
    /// DoBirth and DoDie each reset it.
    /// </summary>
    private float m_fStartTime;
    private float m_fBirtnDelayTime;
    private float m_fDieDelayTime;
    private float m_fDelayCount;
    private float m_fImageCount;
    private float m_fDialogCount;
    private float m_fAutoDieCount;
    private float m_fAutoDieStart;

    /// <summary>
    /// Characters revealed so far; once it equals m_uTextLength the text is complete and a release
    /// dismisses the dialog instead of finishing the typing.
    /// </summary>
    private int m_uLength;
    private int m_uTextLength;

    private bool m_bAutoDie;

    /// <summary>
    /// When set, that phase is serial: only the dialog animates and the portrait's matching clip is
    /// not started; otherwise the portrait animates too, offset from the dialog by a configured
    /// delay.
    /// </summary>
    private bool m_bBirthSerial;
    private bool m_bDieSerial;

    private bool m_bImageBrith;
    private bool m_bDialogBirth;
    private bool m_bImageDie;
    private bool m_bDialogDie;
    private bool m_bBirthDelay;
    private bool m_bDieDelay;
    private bool m_bShowLable;

    private bool m_bDie;
    private bool m_bShowWireFrame;
    private bool m_bPlayDieAni;

    void Awake()
    {
        m_fBirtnDelayTime = I_Unity2Dll.RetMainLineValueCfgFloatNum("指引出生动画间隔");
        m_fDieDelayTime = I_Unity2Dll.RetMainLineValueCfgFloatNum("指引死亡动画间隔");
        m_fWordShowTime = I_Unity2Dll.RetMainLineValueCfgFloatNum("对话框单个文字显示时长");

        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;

        SCR_Dll2Unity.SetCommunicationEvent += SetCommunication;

        UIEventListener.Get(_colliderDialog.gameObject).onPress = DoPressEvent;
    }

    void InitVariable()
    {
        m_bAutoDie = false;
        m_bImageBrith = false;
        m_bDialogBirth = false;
        m_bImageDie = false;
        m_bDialogDie = false;
        m_bBirthDelay = false;
        m_bDieDelay = false;
        m_bShowLable = false;

        m_bDie = false;
        m_uLength = 0;
    }

    /// <summary>
    /// uPicPos 0 places the conversation on the left, 1 on the right and any other value in the
    /// middle; an empty sDialogStyle skips the dialog box and an empty sPeopleImgStyle skips the
    /// portrait.
    /// </summary>
    public void SetCommunication(string sTalkIndex, string sPeopleImgStyle, string sPeopleImg, string sDialogStyle, 
        string sTalkDes, string sPeopleName, float fShowTime, int uPicPos, bool bShowSkipBtn, 
        bool bShowCard, bool bBirthSerial, bool bDieSerial, bool bShowWireFrame, bool bPlayDieAni)
    {
        // Moves this object's parent, not this object, under the PVP-tagged object for the pvp1
        // talk index or under the UI root otherwise, then resets that parent to the origin at unit
        // scale.
        if (sTalkIndex == "pvp1")
        {
            transform.parent.parent = GameObject.FindGameObjectWithTag("PVP").transform;
        }
        else
        {
            transform.parent.parent = m_transUIRoot;
        }
        
        transform.parent.localPosition = Vector3.zero;
        transform.parent.localScale = Vector3.one;

        m_sTalkIndex = sTalkIndex;

        // Clears the phase flags and the revealed count so state from a previous conversation does
        // not carry into this one; the serial flags and show time are assigned right after.
        InitVariable();

      
        m_bBirthSerial = bBirthSerial;
        m_bDieSerial = bDieSerial;

        m_fShowTime = fShowTime;
        
        m_bShowWireFrame = bShowWireFrame;
        m_bPlayDieAni = bPlayDieAni;

        _goSkipBtn.SetActive(bShowSkipBtn);

        if (sDialogStyle.Length != 0)
        {
            Transform ParentDialog = _goDialogMiddle.transform;

            if (uPicPos == 0)
            {
                ParentDialog = _goDialogLeft.transform;
            }
            else if (uPicPos == 1)
            {
                ParentDialog = _goDialogRight.transform;
            }

            GameObject goDialog = I_Unity2Dll.CreateGameObject("Dialog");

            if (m_sTalkIndex == "加速")
            {
                goDialog.GetComponent<UISprite>().flip = UISprite.Flip.Horizontally;
            }

            goDialog.transform.parent = ParentDialog;
            goDialog.transform.localPosition = Vector3.zero;
            goDialog.transform.localScale = Vector3.one;



            m_LabelContent = goDialog.transform.FindChild("Content").GetComponent<UILabel>();
            m_LabelName = goDialog.transform.FindChild("Name").GetComponent<UILabel>();
        
            m_LabelName.text = sPeopleName;

            m_LabelText = sTalkDes;

            // The total counts markup characters too; typing in Update steps over bracketed runs,
            // so they never appear half-written.
            m_uTextLength = m_LabelText.Length;

            _goDialog.SetActive(false);
        }

        if (sPeopleImgStyle.Length != 0)
        {
            Transform ParentPeople = _goPeopleMiddle.transform;

            if (uPicPos == 0)
            {
                ParentPeople = _goPeopleLeft.transform;
            }
            else if (uPicPos == 1)
            {
                ParentPeople = _goPeopleRight.transform;
            }

            GameObject goPeople = I_Unity2Dll.CreateGameObject("People");
            goPeople.transform.parent = ParentPeople;
            goPeople.transform.localPosition = Vector3.zero;
            goPeople.transform.localScale = Vector3.one;

            UITexture texPeople = goPeople.GetComponentInChildren<UITexture>();

            if (texPeople != null && sPeopleImg.Length != 0)
            {
                string sTexturePath = "Textures/NGUIBigIcon/GuideCharacter/" + sPeopleImg;
                Texture texture = Resources.Load(sTexturePath, typeof(Texture)) as Texture;
                texPeople.mainTexture = texture;
            }

            m_aniPeopele = goPeople.GetComponentInChildren<Animation>();

            // Birth starts only here, so a conversation without a portrait never animates its
            // dialog in or starts typing.
            DoBirth();
        }

        // Wire-frame mode removes the click background's sprite and hides this object until
        // SetDialogPos places the dialog beside the highlighted rect.
        if (m_bShowWireFrame)
        {
            Destroy(_goClickBg.GetComponent<UISprite>());

            gameObject.SetActive(false);
        }

        CSCommuicationPosMgr.SetCommunication(this);
    }

    public void SetDialogPos(Vector3 vecPos, float fWidth, float fHeight)
    {
        // Only wire-frame mode repositions the dialog; otherwise the layout stays as built.
        if (!m_bShowWireFrame)
        {
            return;
        }

        float y = 0.0f;
        float x = 0.0f;

        // A target above the centre puts the background below it, otherwise above it: with fHeight
        // 50, y 100 gives -150 and y -100 gives -50.
        if (vecPos.y > 0)
        {
            y = vecPos.y - fHeight - 200;
        }
        else
        {
            y = vecPos.y + fHeight;
        }

        x = _goClickBg.transform.position.x;

        _goClickBg.transform.localPosition = new Vector3(x, y, 0.0f);

        gameObject.SetActive(true);

        CSCommuicationPosMgr.SetNull();
    }

    void DoBirth()
    {
        
        // Serial birth starts the dialog at once without the portrait clip; otherwise the portrait
        // starts now and Update starts the dialog after m_fBirtnDelayTime.
        if (m_bBirthSerial)
        {
            m_bDialogBirth = true;

            _goDialog.SetActive(true);

            _aniDialog.Play("DialogBirth");
            _aniDialog["DialogBirth"].enabled = true;
        }
        else
        {
            m_bImageBrith = true;
            m_bBirthDelay = true;

            m_aniPeopele.Play("Birth");
            m_aniPeopele["Birth"].enabled = true;
        }

        // The dialog clip's length also serves as the portrait's end time in Update.
        m_fBirthClipLen = _aniDialog["DialogBirth"].clip.length;

        m_fStartTime = Time.realtimeSinceStartup;
    }

    public void DoDie()
    {
        // Guards against a second release or the auto-die timer restarting the die phase.
        if (m_bDie)
        {
            return;
        }

        if (!m_bPlayDieAni)
        {
            DoPressDestroy();
            return;
        }

        m_bDie = true;

        // Stops any birth sampling still running so it cannot overwrite the die clips.
        m_bImageBrith = false;
        m_bDialogBirth = false;
        m_bBirthDelay = false;

        // Serial die ends when the dialog clip finishes; otherwise the portrait's Die clip starts
        // after m_fDieDelayTime and the close waits for it.
        if (m_bDieSerial)
        {
            m_aniPeopele["Die"].time = 0.0f;
            m_bDieDelay = false;
            m_bDialogDie = true;
        }
        else
        {
            m_bDieDelay = true;
            m_bDialogDie = true;
        }

        _aniDialog.Play("DialogDie");
        _aniDialog["DialogDie"].enabled = true;

        m_fDieClipLen = _aniDialog["DialogDie"].clip.length;
        m_fStartTime = Time.realtimeSinceStartup;
    }

    
    void Update()
    {
        if (m_bShowLable)
        {
            // Reveals one more character every m_fWordShowTime seconds, measured from the previous
            // reveal.
            m_fWordTimeCount = Time.realtimeSinceStartup - m_fWordStartTime;
        
            if (m_fWordTimeCount >= m_fWordShowTime)
            {
                if (m_uLength < m_uTextLength)
                {
                    m_fWordStartTime = Time.realtimeSinceStartup;

                    // A '[' jumps to its closing ']' so a markup tag appears in one step: for
                    // 'ab[x]c' the label shows 'a', 'ab', 'ab[x]', then 'ab[x]c'.
                    if (m_LabelText[m_uLength] == '[')
                    {
                        do
                        {
                            m_uLength++;
                        }
                        while (m_LabelText[m_uLength] != ']');


                    }

                    m_LabelContent.text = m_LabelText.Substring(0, ++m_uLength);

                    if (m_uLength == m_uTextLength)
                    {
                        m_bShowLable = false;

                        DialogShowEnd();
                    }
                }
            }
        }
        
        if (m_bBirthDelay)
        {
            m_fDelayCount = Time.realtimeSinceStartup - m_fStartTime;

            if (m_fDelayCount >= m_fBirtnDelayTime)
            {
                m_bBirthDelay = false;
                m_bDialogBirth = true;

                _goDialog.SetActive(true);
                _aniDialog.Play("DialogBirth");
                _aniDialog["DialogBirth"].enabled = true;
            }
        }
        
        if (m_bImageBrith)
        {
            m_fImageCount = Time.realtimeSinceStartup - m_fStartTime;
            
            m_aniPeopele["Birth"].time = m_fImageCount; 
            m_aniPeopele.Sample();

            if (m_fImageCount > m_fBirthClipLen)
            {
                m_bImageBrith = false;
                
            }
        }

        if (m_bDialogBirth)
        {
            if (m_bBirthSerial)
            {
                m_fDialogCount = Time.realtimeSinceStartup - m_fStartTime;
            }
            else
            {
                // The delay is subtracted so the dialog clip starts from 0 when it was launched:
                // with a 0.3 s delay, 0.5 s after DoBirth the clip is at 0.2 s.
                m_fDialogCount = Time.realtimeSinceStartup - m_fStartTime - m_fBirtnDelayTime;
            }
            
            _aniDialog["DialogBirth"].time = m_fDialogCount;
            _aniDialog.Sample();
            
            if (m_fDialogCount > m_fBirthClipLen)
            {
                m_bShowLable = true;

                m_bDialogBirth = false;

                m_fWordStartTime = Time.realtimeSinceStartup;

            }
        }
        
        if (m_bDieDelay)
        {
            m_fDelayCount = Time.realtimeSinceStartup - m_fStartTime;

            if (m_fDelayCount >= m_fDieDelayTime)
            {
                m_bDieDelay = false;
                m_bImageDie = true;

                m_aniPeopele.Play("Die");
                m_aniPeopele["Die"].enabled = true;
            }
        }
        
        if (m_bDialogDie)
        {
            m_fDialogCount = Time.realtimeSinceStartup - m_fStartTime;

            _aniDialog["DialogDie"].time = m_fDialogCount;
            _aniDialog.Sample();

            if (m_fDialogCount > m_fDieClipLen)
            {
                m_bDialogDie = false;

                
                // In serial die the dialog clip is the last to finish, so it reports the close.
                if (m_bDieSerial)
                {
                    DoPressDestroy();
                }
            }
        }
        
        if (m_bImageDie)
        {
            // Offset by the die delay, so the portrait clip starts from 0 when Update launched it.
            m_fImageCount = Time.realtimeSinceStartup - m_fStartTime - m_fDieDelayTime;

            m_aniPeopele["Die"].time = m_fImageCount;
            m_aniPeopele.Sample();

            if (m_fImageCount > m_fDieClipLen)
            {
                m_bImageDie = false;

                
                // In non-serial die the portrait finishes last and reports the close.
                if (!m_bDieSerial)
                {
                    DoPressDestroy();
                }
            }
        }
        
        // Auto-die runs only after typing ended with a non-zero show time, and is skipped once a
        // die phase has started.
        if (m_bAutoDie)
        {
            if (!m_bDie)
            {
                m_fAutoDieCount = Time.realtimeSinceStartup - m_fAutoDieStart;

                if (m_fAutoDieCount > m_fShowTime)
                {
                    m_bAutoDie = false;
                    
                    DoDie();

                }
            }
        }
    }

    private void DoPressEvent(GameObject go, bool isPress)
    {
        // Acts on release: complete text plays a sound and dismisses, partial text is filled in at
        // once and the auto-die timer starts.
        if (!isPress)
        {
            if (m_uLength == m_uTextLength)
            {
                CSAudioMgr.PlaySound("点击界面正确响应");

                DoDie();
            }
            else if (m_uLength < m_uTextLength)
            {
                m_LabelContent.text = m_LabelText.Substring(0, m_uTextLength);
                m_uLength = m_uTextLength;
                m_bShowLable = false;

                DialogShowEnd();
            }
        }
    }

    void DialogShowEnd()
    {
        m_bShowLable = false;

        // A show time of 0 keeps the dialog up until it is released.
        if (m_fShowTime != 0.0f)
        {
            m_bAutoDie = true;
            m_fAutoDieStart = Time.realtimeSinceStartup;
        }
    }

    void DoPressDestroy()
    {
        // Both die routes and the no-animation route end here.
        I_Unity2Dll.ClickTalkDialogCallBack(false);
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.SetCommunicationEvent -= SetCommunication;

        CSCommuicationPosMgr.SetNull();
        CSCommuicationPosMgr.Reset();
    }
}
