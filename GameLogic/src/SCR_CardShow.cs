/*
 * After a click, Update accumulates frame time until m_aniTime is reached. CallBack then hides
 * this object, destroys the held card object, and resets the click flag and the timer.
 */
using UnityEngine;

public class SCR_CardShow : MonoBehaviour {

    public SCR_CardWndMgr _csCardMgr;
    public GameObject _cardmodelShow;
    public UILabel _name;
    public GameObject _cardShowWnd;
    GameObject m_card;
    bool m_bIsOnclick = false;
    float m_timeCount = 0;
    float m_aniTime = 0;

    public void Show()
    {
    }

    void OnClick()
    {
       m_bIsOnclick = true;
    }
    void Update()
    {
        if (m_bIsOnclick)
        {
            // Uses scaled deltaTime, so the wait changes with Time.timeScale.
            m_timeCount += Time.deltaTime;
            // With m_aniTime still at 0, the first Update after a click finishes immediately.
            if (m_timeCount >= m_aniTime)
            {
                CallBack();
            }
        }
    }
    private void CallBack()
    {
        this.gameObject.SetActive(false);
        Clear();
        m_bIsOnclick = false;
        m_timeCount = 0;
    }

    private void Clear()
    {
        Destroy(m_card);
    }
}
