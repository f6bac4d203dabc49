/*
 * Sets up a scrolling 3D hero display. On Start it caches the scroll view and panel and records
 * the panel's starting clip offset. It then gathers every child of the summoned and unsummoned
 * lists into the SCR_3DChange list that sits on _SummonList, summoned children first. Finally it
 * initializes that list and runs the entrance animation.
 */
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Guide;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Common.Audio;


public class SCR_Hero3DTransform : MonoBehaviour 
{
    public Transform _SummonList;

    public Transform _UnSummonList;

    SCR_3DChange cs3Dchange;

    private bool m_bIsAlreadyOpen;

    private Vector2 m_oldClipOffset;

    private UIScrollView m_scrollView;

    private UIPanel m_UIPanel;

    public bool f_bIsAlreadyOpen
    {
        set { m_bIsAlreadyOpen = value; }
        get { return m_bIsAlreadyOpen; }
    }

    void Start()
    {
        m_bIsAlreadyOpen = true;

        cs3Dchange = _SummonList.GetComponent<SCR_3DChange>();

        m_scrollView = transform.GetComponent<UIScrollView>();
        m_UIPanel = transform.GetComponent<UIPanel>();
        // Recorded once, before any scrolling, so every later InitHero3DTransform call passes this
        // same starting offset to Init.
        m_oldClipOffset = m_UIPanel.clipOffset;

        for (int i = 0; i < _SummonList.childCount; ++i)
        {
            cs3Dchange._lstObj.Add(_SummonList.GetChild(i).gameObject);
        }

        for (int i = 0; i < _UnSummonList.childCount; ++i)
        {
            cs3Dchange._lstObj.Add(_UnSummonList.GetChild(i).gameObject);
        }

        InitHero3DTransform(true);
        
    }

    public void InitHero3DTransform(bool bIsEnterAnimation = false)
    {
        cs3Dchange.Init(m_oldClipOffset,bIsEnterAnimation,-600.0f);
        if (bIsEnterAnimation)
        {
            // The scroll nudge happens only on the entrance path, 0.15 s after Init has run.
            this.Invoke("ScrollAnimation", 0.15f);
        }
    }

    void ScrollAnimation()
    {
        m_scrollView.Scroll(6.8f);
        m_scrollView.UpdatePosition();
    }
}
