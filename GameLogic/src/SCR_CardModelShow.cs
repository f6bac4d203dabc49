/*
 * Clicking the model view calls Clear, hides the view, and reactivates the card display sprite.
 */
using UnityEngine;

public class SCR_CardModelShow : MonoBehaviour 
{
    public SCR_CardWndMgr _csCardMgr;
    public GameObject _cardShowSprite;

    public void ShowModel()
    {

    }

    void OnClick()
    {
        Clear();
        this.gameObject.SetActive(false);
        _cardShowSprite.SetActive(true);
    }

    void Clear()
    { 
        
    }
}
