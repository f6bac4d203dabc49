/*
 * Keeps this loading panel hidden until the pre-load-level event fires, then shows it; it
 * unsubscribes on destroy.
 */
using UnityEngine;

public class SCR_SceneLoading : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
        SCR_Dll2Unity.OnPreLoadLevelEvent += ShowWnd;
    }

    void ShowWnd()
    {
        gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.OnPreLoadLevelEvent -= ShowWnd;
    }
}
