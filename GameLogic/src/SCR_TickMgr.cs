/*
 * Drives CSTickMgr instances from Unity's fixed update. Awake creates a default manager that the
 * static RegisterTick and UnRegisterTick use, and it adds that manager to the shared list that
 * FixedUpdate ticks. Other managers join or leave through RegisterTickMgr and RemoveTickMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Tick;

public class SCR_TickMgr : MonoBehaviour
{
	//主要是方便管理游戏的各种任务或者对象
	static List<CSTickMgr> ms_lstTickMgr = new List<CSTickMgr>();
	/// <summary>
	/// Replaced on every Awake, so the most recently awakened component's manager serves
	/// RegisterTick. It is null until the first Awake.
	/// </summary>
	static CSTickMgr m_tickMgr;
	void Awake()
	{
		m_tickMgr = new CSTickMgr();
		ms_lstTickMgr.Add(m_tickMgr);
	}
	
	/// <summary>
	/// Each SCR_TickMgr component ticks the entire static list. With two components present, every
	/// manager ticks twice per fixed step.
	/// </summary>
	void FixedUpdate()
	{
		for (int i = 0; i < ms_lstTickMgr.Count; ++i)
		{
			ms_lstTickMgr[i].OnTick();
		}
	}

	void OnDestroy()
	{
		for (int i = 0; i < ms_lstTickMgr.Count; ++i)
		{
			// Managers are reset but stay in the list.
			ms_lstTickMgr[i].Reset();
		}
	}

	public static void RegisterTickMgr(CSTickMgr tickMgr)
        {
            // A manager already in the list is ignored with a warning, so it is not ticked twice
            // per component.
            if (ms_lstTickMgr.Contains(tickMgr))
            {
                Debug.LogWarning("多次注册CSTickMgr");
                return;
            }

            ms_lstTickMgr.Add(tickMgr);
        }

        public static void RemoveTickMgr(CSTickMgr tickMgr)
        {
            ms_lstTickMgr.Remove(tickMgr);
        }

	public static CSTick RegisterTick(TickDelegate func, int uTickInterval)
        {
            return m_tickMgr.RegisterTick(func, uTickInterval);
        }

        public static void UnRegisterTick(CSTick tick)
        {
            m_tickMgr.UnRegisterTick(tick);
        }

}
