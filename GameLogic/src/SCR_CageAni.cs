/*
 * Animates a cage. PlayAni starts the cage's position tween and shows the bubble once that tween's
 * duration has passed. The first click on the cage or the background hides the bubble and starts
 * the scale tween; later clicks are ignored. After the scale tween's duration, this object is
 * destroyed and SCR_Cage is asked to show the hero card.
 */
using UnityEngine;

public class SCR_CageAni : MonoBehaviour 
{
	public GameObject _goCage;
	public GameObject _goBubble;
	public GameObject _goBackground;
	
	private TweenPosition m_tweenPosition;
	private TweenScale m_tweenScale;
	
	private bool m_bIsClick = false;
	void Start () 
	{
		UIEventListener.Get(_goCage).onClick = OnClickCage;
		UIEventListener.Get(_goBackground).onClick = OnClickCage;
    }
	
	public void PlayAni()
	{
		m_tweenPosition = _goCage.GetComponent<TweenPosition>();
		m_tweenPosition.enabled = true;
		Invoke("RefreshState",m_tweenPosition.duration);
    }

    void RefreshState()
    {
        _goBubble.SetActive(true);
    }

	void OnClickCage(GameObject obj)
	{
        if (m_bIsClick == true)
            return;
        m_bIsClick = true;
		_goBubble.SetActive(false);
		m_tweenScale = _goCage.GetComponent<TweenScale>();
		m_tweenScale.enabled = true;
		Invoke("ShowHeroCard",m_tweenScale.duration);
	}	
	
	void ShowHeroCard()
	{
		Destroy(gameObject);
		SCR_Cage.f_instance.ShowHeroCard();
	}
}
