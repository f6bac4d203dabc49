/*
 * Stores the callback given to Init and calls it each time the component is disabled, so hiding or
 * closing the box triggers the caller's follow-up. If Init never ran, nothing is called.
 */
using GameLogic.Framework;
using UnityEngine;

namespace GameLogic.UI.LoginScene.MessgeBox
{
    class SCR_MessageBox : MonoBehaviour
    {
        private CSDll2Unity.SetMessageBoxCallback m_OnCallback;

        public void Init(CSDll2Unity.SetMessageBoxCallback OnCallback)
        {
            m_OnCallback = OnCallback;
        }

        private void OnDisable()
        {
            if (m_OnCallback != null)
            {
                m_OnCallback();
            }
        }
    }
}
