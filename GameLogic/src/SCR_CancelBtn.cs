/*
 * Clicking this object hides the assigned buy window.
 */
using UnityEngine;

public class SCR_CancelBtn : MonoBehaviour
{
    public GameObject _buyWnd;

    void OnClick()
    {
        _buyWnd.SetActive(false);
    }
}
