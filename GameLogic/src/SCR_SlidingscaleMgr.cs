/*
 * An empty MonoBehaviour: attaching it adds no fields or behavior.
 */
using GameLogic;
using UnityEngine;

public class SCR_SlidingscaleMgr : MonoBehaviour
{
}
