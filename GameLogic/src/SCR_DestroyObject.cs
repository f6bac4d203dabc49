/*
 * Gives a public method that destroys the object this component sits on.
 */
using UnityEngine;
using GameLogic.Fight.PassiveSkillOp;

public class SCR_DestroyObject : MonoBehaviour 
{
	public void DestorySelf()
	{
		Destroy(gameObject);
	}
}
