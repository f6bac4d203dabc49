/*
 * When its object is clicked, destroys that object and asks I_Unity2Dll to show the communication
 * window for a fixed key.
 */
using UnityEngine;
using GameLogic.Framework;

namespace GameLogic.UI.MainlineScene.Guide
{
    class SCR_ComeBack : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(gameObject).onClick = CloseComeBack;
        }

        void CloseComeBack(GameObject go)
        {
            Destroy(gameObject);

            I_Unity2Dll.ShowCommunicationWnd("指引Woodcutting1");
        }
    }
}
