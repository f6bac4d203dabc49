/*
 * Relays FindNext and FindNextHide calls to the shared SCR_MenuList instance.
 */
using UnityEngine;

public class SCR_MenuBounceAni : MonoBehaviour {

    private void FindNext()
    {
        SCR_MenuList.f_instance.FineNext();
    }

    private void FindNextHide()
    {
        SCR_MenuList.f_instance.FindNextHide();
    }
}
