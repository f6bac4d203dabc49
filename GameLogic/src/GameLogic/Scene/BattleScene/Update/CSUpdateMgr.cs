/*
 * Static registry of per-frame observers: each object registers once, OnUpdate calls every
 * registered observer's OnUpdate, and Reset drops them all. SCR_UpdateMgr drives OnUpdate from
 * Unity's frame loop.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Collection;

namespace GameLogic.Scene.BattleScene.Update
{
    public class CSUpdateMgr
    {
        static CSLinkedList<IUpdateObserver> m_lstUpdateObserver = new CSLinkedList<IUpdateObserver>();

        public static void RegisterUpdate(IUpdateObserver observer)
        {
            // A second registration of the same observer is rejected with an error log, so no
            // observer runs twice per frame.
            if (m_lstUpdateObserver.Contains(observer))
            {
                Debug.LogError("多次注册Update" + observer.ToString());
                return;
            }
            m_lstUpdateObserver.Add(observer);
        }

        public static void UnRegisterUpdate(IUpdateObserver observer)
        {
            m_lstUpdateObserver.Remove(observer);
        }

        public static void OnUpdate()
        {
            foreach (IUpdateObserver observer in m_lstUpdateObserver)
            {
                observer.OnUpdate();
            }
        }

        public static void Reset()
        {
            m_lstUpdateObserver.Clear();
        }
    }
}
