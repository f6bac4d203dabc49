/*
 * Shows a boss introduction panel whose parts appear one at a time; once all parts are shown, a
 * background tap starts the tournament fight. RetBossDisplayInfo fills the labels and texture and
 * resets the parts through Init. It then starts a repeating ShowNext timer, which stops after the
 * last part and unlocks DoHide.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Common.Audio;

public class SCR_BossDiaplay : MonoBehaviour
{
    public GameObject _goBackground;
    public UITexture _HeroTexture;
    public UILabel _labelName;
    public UILabel _labelDesc;
    public UILabel _labelDesc2;
    public UILabel _labelDesc3;
    public GameObject[] _goShowOrder;
    float m_fTimeDelayIn;
    bool m_bEnable;
    int m_uOrder;
    int m_uOrderSum;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(_goBackground).onClick = DoHide;
    }

    void Init()
    {
        m_bEnable = false;
        m_fTimeDelayIn = I_Unity2Dll.RetMainLineValueCfgFloatNum("Boss展示飞入时间间隔");
        m_uOrderSum = _goShowOrder.Length;
        for (int i = 0; i < m_uOrderSum; i++)
        {
            _goShowOrder[i].SetActive(false);
        }
    }

    public void RetBossDisplayInfo(string sBossDisplayID, string sDisplayName, string sHeroSprite, string sDesc1, string sDesc2, string sDesc3)
    {
        SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(false);
        Init();
        _labelName.text = sDisplayName;
        _labelDesc.text = sDesc1;
        _labelDesc2.text = sDesc2;
        _labelDesc3.text = sDesc3;
        string sHeroSpString = "Textures/NGUIBigIcon/BossDisplay/" + sHeroSprite;
        // Resources.Load returns null when no texture exists at the path, which leaves the hero
        // texture empty.
        Texture hero = Resources.Load(sHeroSpString, typeof(Texture)) as Texture;
        _HeroTexture.mainTexture = hero;
        ShowDescInfo();
    }

    public void ShowDescInfo()
    {
        m_uOrder = -1;
        // Starting at -1 makes the first tick show index 0; with three parts and a 0.5 s delay,
        // they appear at 0.5, 1.0 and 1.5 s.
        InvokeRepeating("ShowNext", m_fTimeDelayIn, m_fTimeDelayIn);
    }

    void ShowNext()
    {
        m_uOrder++;
        _goShowOrder[m_uOrder].SetActive(true);
        if (m_uOrder >= m_uOrderSum - 1)
        {
            m_bEnable = true;
            CancelInvoke("ShowNext");
        }
    }

    void DoHide(GameObject go)
    {
        // Taps before every part has been shown are ignored.
        if (!m_bEnable)
        {
            return;
        }
        SCR_TournamentChapMgr.f_instance.Fight();
        Destroy(gameObject);
    }
}
