/*
 * Keeps the skill buttons under this panel and one cast count per button for the battle. Start
 * gathers the buttons, sizes the count list to match, caches the TweenPosition and then marks the
 * panel as started. Until then the lists are empty, so calls on the buttons change nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UI.Root;

/// <summary>
/// The player's fort skill panel: its buttons are the SCR_SkillBtn children, enabled by the
/// current magic; it slides in with its TweenPosition.
/// </summary>
public class SCR_SkillBtnMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared, so it keeps pointing at the last panel that woke.
    /// </summary>
    public static SCR_SkillBtnMgr ms_Instance;

    private List<SCR_SkillBtn> m_lstSkillBtn = new List<SCR_SkillBtn>();
    //每个技能按钮本场的释放次数
    private List<int> m_lstSkillCount = new List<int>();
    private TweenPosition m_tweenPos;
    private bool m_bIsStart;

    void Awake()
    {
        ms_Instance = this;
    }

    void Start()
    {
        // Hidden buttons are included, so ShowSkillBtns can reveal them later.
        m_lstSkillBtn.AddRange(GetComponentsInChildren<SCR_SkillBtn>(true));
        ResetSkillCountList();
        // This is null when the panel has no TweenPosition.
        m_tweenPos = GetComponent<TweenPosition>();
        // Lets other code tell whether the button list has been filled yet.
        m_bIsStart = true;
    }

    public void SetActiveTrue()
    {
        gameObject.SetActive(true);
    }

    public void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }

    public void ShowSkillBtns()
    {
        for (int i = 0; i < m_lstSkillBtn.Count; i++)
        {
            m_lstSkillBtn[i].gameObject.SetActive(true);
        }
    }

    public void SetButtonMagicState(int uCurMP)
    {
        for (int i = 0; i < m_lstSkillBtn.Count; i++)
        {
            m_lstSkillBtn[i].SetMagicState(uCurMP);
        }
    }

    public void ResetSkillCountList()
    {
        // Called before Start, this leaves an empty list, since there are no buttons yet.
        m_lstSkillCount.Clear();
        for (int i = 0; i < m_lstSkillBtn.Count; i++)
        {
            m_lstSkillCount.Add(0);
        }
    }

    public List<SCR_SkillBtn> f_lstSkillBtn
    {
        get { return m_lstSkillBtn; }
    }

    public bool f_bIsStart
    {
        get { return m_bIsStart; }
    }

    public TweenPosition f_SkillMgrTweenPos
    {
        get { return m_tweenPos; }
    }
}
