/*
 * Copies the two inspector toggles into SCR_GuideMgr's static guide flags each time this component
 * is enabled.
 */
using UnityEngine;
using GameLogic.Framework;

namespace GameLogic.UI.Demo2Scene.Guide
{
    class SCR_GuideController : MonoBehaviour
    {
        public bool _isOpenGuide;

        public bool _isOpenGuideDebug;

        void OnEnable()
        {
            SCR_GuideMgr.m_bGuideState = _isOpenGuide;
            SCR_GuideMgr.ms_isOpenGuideDebug = _isOpenGuideDebug;
        }
    }
}
