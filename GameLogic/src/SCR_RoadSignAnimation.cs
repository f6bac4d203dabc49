using UnityEngine;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;

public class SCR_RoadSignAnimation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A left click is detected here but nothing is done with it.
        if(Input.GetMouseButtonDown(0))
        {
        }
	}
}
