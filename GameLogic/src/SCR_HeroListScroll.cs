/*
 * Lays hero entries out 144 units apart downward, lets the first few fly into place through
 * SCR_HeroListFlyFlash, and bends every entry sideways along a curve as the panel scrolls.
 * m_uFlyCount counts flights still running; the shared UIScrollView stays disabled until it
 * reaches zero, except during certain guide steps. SetGuide shifts the start height and allows
 * more flights, and GuideFinish turns dragging back on.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Item;
using GameLogic.Config;

public class SCR_HeroListScroll : IScrollView
{
    [HideInInspector]
    public int m_uFlyCount;
    Transform m_transUIRootInHero;

    List<GameObject> m_lstObj = new List<GameObject>();

    SpringPanel m_springPanel;
    Vector3 m_vecPanelPos;
    Vector2 m_vec2OffSet;

    float m_fPosy = 0f;
    /// <summary>
    /// Extra distance below its resting height from which the next flying entry starts.
    /// </summary>
    float m_fFlashPos = 960f;

    int m_uMaxFlyCount = 5;

	private bool m_bGuide = false;

	private bool m_bCanDragInHero = false;

	private static UIScrollView ms_scrollView;

    void Start()
    {
        m_vecPanelPos = _UIPanel.transform.localPosition;
        m_vec2OffSet = _UIPanel.clipOffset;
        _UIPanel.onClipMove = onClipMove;
        m_springPanel = _UIPanel.GetComponent<SpringPanel>();

		// Static, so every instance shares one scroll view; it starts disabled until flights
		// finish.
		ms_scrollView = _UIPanel.GetComponent<UIScrollView>();
		ms_scrollView.considerInactive = false;
		ms_scrollView.enabled = false;

		m_bCanDragInHero = false;

		m_uMaxFlyCount = 5;
    }

    public void ClearHeroList()
    {
        m_uFlyCount = 0;

        for (int i = 0; i < m_lstObj.Count; i++)
        {
            SCR_HeroListFlyFlash heroFly = m_lstObj[i].GetComponent<SCR_HeroListFlyFlash>();

            if (heroFly != null)
            {
                DestroyImmediate(heroFly);
            }
        }

        m_fPosy = 0f;
        // A cleared list restarts at 840 rather than the initial 960.
        m_fFlashPos = 840f;
        m_lstObj.Clear();

        BeginShowList();
    }

	public void SetGuide(int index, bool bIsGuide)
	{
		m_bGuide = true;
		
		if (ms_scrollView != null)
		{
            if (bIsGuide == true)
            {
                ms_scrollView.enabled = false;
            }
        }

		if (index >= 3)
		{
			int scrolly = index - 3;
			// E.g. index 5 shifts the start up by 288 and allows max(8, 5) = 8 flights.
			m_fPosy += scrolly * 144;
		}

        m_uMaxFlyCount = Mathf.Max(index + 3, 5);
	}

    void Update()
    {
        // During these two guide steps dragging is forced off every frame.
        if (SCR_GuideMgr.m_sCurGuide == "穿装备" || SCR_GuideMgr.m_sCurGuide == "英雄技能升级")
        {
            ms_scrollView.enabled = false;
            return;
        }

		if (m_bGuide) 
		{
			onClipMove (_UIPanel);
		}

        // m_bCanDragInHero makes this enable happen once; during the 灵魂石解锁 guide it stays off.
        if (m_uFlyCount == 0 && m_bCanDragInHero == false && ms_scrollView != null)
        {
			m_bCanDragInHero = true;
			
			switch(SCR_GuideMgr.m_sCurGuide)
			{
			case "灵魂石解锁":			
				break;
				
			default:
				ms_scrollView.enabled = true;
				break;
			}
		}
    }

	public void GuideFinish()
	{
		if (m_bGuide) 
		{
			if(ms_scrollView != null)
			{
				ms_scrollView.enabled = true;
			}
			
			m_bGuide = false;
		}
	}

    public void AddHeroList(GameObject go)
    {
        if (m_transUIRootInHero == null)
        {
            m_transUIRootInHero = GameObject.FindGameObjectWithTag("UIRoot").transform;
        }

        // The list tracks go's parent, which is the object that moves.
        Transform trans = go.transform.parent;
        m_lstObj.Add(trans.gameObject);

        if (m_uFlyCount < m_uMaxFlyCount)
        {
            m_uFlyCount++;
            SCR_HeroListFlyFlash flyFlash = trans.gameObject.AddComponent<SCR_HeroListFlyFlash>();
            flyFlash.Init(m_transUIRootInHero, m_fPosy - m_fFlashPos, m_fPosy, this);
        }
        else
        {
            trans.localPosition = Vector3.up * m_fPosy;
        }

        // Starting from 0 and 960, the first entry flies from -960 to 0; then posy is -144 and the
        // offset 1104, so the second flies from -1248 to -144, each later one from further away.
        m_fPosy -= 144f;
        m_fFlashPos -= m_fPosy;

        AddItem(go.transform.parent);
    }

    public void EndAddHeroList(int uMinShowIndex, int uMaxShowIndex)
    {
        ShowList(uMinShowIndex, uMaxShowIndex);
    }

    void OnDisable()
    {
        // Restores the saved panel position and clip offset and removes running flights, so the
        // next showing starts from the top.
        _UIPanel.transform.localPosition = m_vecPanelPos;
        _UIPanel.clipOffset = m_vec2OffSet;

        for (int i = 0; i < m_lstObj.Count; i++)
        {
            SCR_HeroListFlyFlash heroFly = m_lstObj[i].GetComponent<SCR_HeroListFlyFlash>();

            if (heroFly != null)
            {
                DestroyImmediate(heroFly);
            }
        }
    }

    protected override void onClipMove(UIPanel panel)
    {
        base.onClipMove(panel);

        for (int i = 0; i < m_lstObj.Count; i++)
        {
            Vector3 vecPos = m_transUIRootInHero.InverseTransformPoint(m_lstObj[i].transform.position);

            // Entries within 500 of the UI root centre take x = 0.0014285714·y² + 0.5·y − 220 (y =
            // 100 gives about −156); others go back to x = 0.
            if (vecPos.y > -500f && vecPos.y < 500f)
            {
                float fPosY = vecPos.y;
                float fPosX = 0.0014285714f * fPosY * fPosY + 0.5f * fPosY - 220f;
                m_lstObj[i].transform.localPosition += Vector3.right * (fPosX - m_lstObj[i].transform.localPosition.x);
            }
            else
            {
                m_lstObj[i].transform.localPosition += Vector3.left * m_lstObj[i].transform.localPosition.x;
            }
        }
    }

    public override void SetItemInfo(int uItemIndex, GameObject go)
    {
        string sHeroName = CSHeroList.GetHeroNameByShowIndex(uItemIndex);
        // When CSHeroList returns an empty name for the index the slot is hidden; otherwise it is
        // shown and filled.
        if (sHeroName != "")
        {
            go.SetActive(true);
            CSHeroListItem.UpDateItem(sHeroName, go);
        }
        else
        {
            go.SetActive(false);
        }
    }
}
