/*
 * Publishes its GameObject in a static field on Start and hides it, leaving it reachable through
 * ms_goShowSpot.
 */
using UnityEngine;

public class SCR_ShowSpot : MonoBehaviour {
    public static GameObject ms_goShowSpot;

    // Use this for initialization
    void Start()
    {
        ms_goShowSpot = gameObject;
        gameObject.SetActive(false);
    }
}
