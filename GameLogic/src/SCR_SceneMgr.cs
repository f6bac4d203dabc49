/*
 * Passes collider state, scroll state and current-chapter requests to the assigned SCR_3DChange,
 * and initialises it in Start.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Scene;
using GameLogic.UI.MainlineScene;

public class SCR_SceneMgr : MonoBehaviour
{
	public SCR_3DChange _scr3DChange;
	
	void Start()
	{
		_scr3DChange.Init(new Vector2(0f,0f),false,0f);
    }
	
	public void SetColliderState(bool bState)
	{
		_scr3DChange.SetColliderState(bState);
	}
	
	public void SetScrollState(bool bState)
	{
		_scr3DChange.SetScrollState(bState);
	}
	
	public void ShowCurChapter(string sCenterName)
	{
		_scr3DChange.ShowCurChapter(sCenterName);
	}
}
