/*
 * Forwards each Unity frame to CSUpdateMgr.OnUpdate, and clears its observers on destroy or before
 * a level loads.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.Update;

public class SCR_UpdateMgr : MonoBehaviour 
{
	void Update () 
    {
        CSUpdateMgr.OnUpdate();
	}

    void OnDestroy()
    {
        CSUpdateMgr.Reset();
    }

    public void OnPreLoadLevel()
    {
        this.enabled = false;

        CSUpdateMgr.Reset();
    }
}
