/*
 * A progress bar that fills up, shows its label, flies in, waits, flies out, and then asks its
 * manager to destroy it. The manager sets the icon name, speed and itself before calling Init,
 * which starts the fill. Update then fills the bar from real elapsed time, so the fill keeps
 * moving even at a time scale of 0. When full, the bar plays FlyEnter_Ani, and Invoke chains
 * StartCountDown and DestroyBar.
 */
using UnityEngine;

public class SCR_ProgressBar : MonoBehaviour
{
    public UISprite _icon;
    public UISprite _progressSprite;
    public UILabel _label;

    private string m_sIconName;
    private float m_fSpeed;
    private bool m_bIsStart;
    private SCR_FortLevelTechMgr m_csFortLevelTechMgr;
    private float m_fStartTime;

    private string m_sAtlas;

    private string m_sLabelText;

    private Animation m_ani;

    void Start()
    {
        m_ani = GetComponent<Animation>();
        _label.gameObject.SetActive(false);
        _label.text = "";
    }

    void Update()
    {
        if (m_bIsStart)
        {
            float fIntervalTime = Time.realtimeSinceStartup - m_fStartTime;
            // Resetting the start time each frame makes the interval the real time since the last
            // frame, or since Init on the first frame. A speed of 0.5 fills the bar in about 2 s.
            m_fStartTime = Time.realtimeSinceStartup;

            if (_progressSprite.fillAmount < 1.0f)
            {
                _progressSprite.fillAmount += m_fSpeed * fIntervalTime;
            }
            else
            {
                m_bIsStart = false;

                _label.gameObject.SetActive(true);
                _label.text = m_sLabelText;

                if (m_ani != null)
                {
                    m_ani.Play("FlyEnter_Ani");
                }

                // Without an Animation component, 1 s replaces the clip length, so the label stays
                // for 3 s before the fly-out begins.
                float fTime = m_ani == null ? 1.0f : m_ani["FlyEnter_Ani"].length;

                Invoke("StartCountDown", fTime + 2.0f);
            }
        }
    }

    private void StartCountDown()
    {
        if (m_ani != null)
        {
            m_ani.Play("FlyOut_Ani");
        }

        // Without an Animation component, the bar waits 0.5 s before it is destroyed.
        float fTime = m_ani == null ? 0.5f : m_ani["FlyOut_Ani"].length;

        Invoke("DestroyBar", fTime);
    }

    private void DestroyBar()
    {
        // Requires f_csFortLevelTechMgr to have been set, because the manager destroys the bar and
        // lays out its grid again.
        m_csFortLevelTechMgr.DestoryBar(gameObject);
    }

    public void Init()
    {
        _icon.spriteName = m_sIconName;
        m_bIsStart = true;

        m_fStartTime = Time.realtimeSinceStartup;
    }



    public string f_sIconName
    {
        get { return m_sIconName; }
        set { m_sIconName = value; }
    }

    public float f_fSpeed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }

    public SCR_FortLevelTechMgr f_csFortLevelTechMgr
    {
        get { return m_csFortLevelTechMgr; }
        set { m_csFortLevelTechMgr = value; }
    }

    public string f_sAtlas
    {
        get { return m_sAtlas; }
        set { m_sAtlas = value; }
    }

    public string f_sLabelText
    {
        get { return m_sLabelText; }
        set { m_sLabelText = value; }
    }
}
