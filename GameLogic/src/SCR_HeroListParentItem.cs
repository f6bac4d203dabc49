/*
 * Switches between a summoned and an unsummoned child, keeping one active; GetShowChildren returns
 * the child a given state would show.
 */
using UnityEngine;

public class SCR_HeroListParentItem : MonoBehaviour {

    public GameObject _goSummon;
    public GameObject _goUnSummon;

    public void SetShowChildren(bool bChildState)
    {
        _goSummon.SetActive(bChildState);
        _goUnSummon.SetActive(!bChildState);
    }

    public GameObject GetShowChildren(bool bChildState)
    {
        if (bChildState == false)
        {
            return _goUnSummon;
        }
        else
        {
            return _goSummon;
        }
    }
}
