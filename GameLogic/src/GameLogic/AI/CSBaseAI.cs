/*
 * Base for AI objects driven by the update manager: StartAI registers with CSUpdateMgr and StopAI
 * unregisters, a running flag makes repeated calls do nothing, and subclasses override OnUpdate.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.AI
{
    abstract class CSBaseAI : IUpdateObserver
    {
        private bool m_bAIRuning;

        public virtual void OnUpdate() { }

        public void StartAI()
        {
            if (m_bAIRuning)
                return;
            CSUpdateMgr.RegisterUpdate(this);
            m_bAIRuning = true;
        }

        public void StopAI()
        {
            if (!m_bAIRuning)
                return;
            CSUpdateMgr.UnRegisterUpdate(this);
            m_bAIRuning = false;
        }
    }
}
