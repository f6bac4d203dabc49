/*
 * Calls CheckTime on the CSCommunication instance once per frame while this component is enabled;
 * Start stores the singleton and disables it, so other code must enable it.
 */
using UnityEngine;
using GameLogic.Guide;

namespace GameLogic.Scene
{
    class SCR_CommunicationCheckTime : MonoBehaviour
    {
        public static SCR_CommunicationCheckTime ms_Instance;

        void Start()
        {
            ms_Instance = this;
            enabled = false;
        }
        void Update()
        {
            if (CSCommunication.ms_instance != null)
            {
                CSCommunication.ms_instance.CheckTime();
            }
        }
    }
}
