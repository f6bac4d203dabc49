/*
 * Maps action name strings from data to EActionState values through one static dictionary. The
 * static constructor fills every entry once, before the class is first used. The read-only
 * property then hands out that same dictionary instance, so any change one caller makes is seen by
 * all others. Keys use the default case-sensitive string comparer, so "pushOver" matches but
 * "pushover" does not.
 */
using System.Collections.Generic;

namespace GameLogic.ConcretEntity.Character
{
    class CSActionState
    {
         /// <summary>
         /// Filled only in the static constructor. An indexer lookup of a name not listed throws
         /// KeyNotFoundException, so callers that want a fallback need TryGetValue.
         /// </summary>
         private static Dictionary<string, EActionState> m_DataActionState = new Dictionary<string,EActionState>();
         static CSActionState()
        {
            // Assignment through the indexer overwrites rather than throws, so a repeated key
            // would silently keep only its last value instead of failing at load.
            m_DataActionState["attack01"] = EActionState.eAS_Attack01;
            m_DataActionState["attack02"] = EActionState.eAS_Attack02;
            m_DataActionState["dead01"] = EActionState.eAS_Dead01;
            m_DataActionState["die01"] = EActionState.eAS_Die01;
            m_DataActionState["die02"] = EActionState.eAS_Die02;
            m_DataActionState["die03"] = EActionState.eAS_Die03;
            m_DataActionState["run01"] = EActionState.eAS_Run01;
            m_DataActionState["stand01"] = EActionState.eAS_Stand01;
            m_DataActionState["stand02"] = EActionState.eAS_Stand02;
            m_DataActionState["stand03"] = EActionState.eAS_Stand03;
            m_DataActionState["suffer01"] = EActionState.eAS_Suffer01;
            m_DataActionState["born"] = EActionState.eAS_Born;
			m_DataActionState["push"] = EActionState.eAS_Push;
			m_DataActionState["pushOver"] = EActionState.eAS_PushOver;
            m_DataActionState["close"] = EActionState.eAS_close;
            m_DataActionState["open"] = EActionState.eAS_open; 
            m_DataActionState["rush"] = EActionState.eAS_Rush;
            m_DataActionState["birth"] = EActionState.eAS_Birth;
            m_DataActionState["dig"] = EActionState.eAS_Dig;
            m_DataActionState["down"] = EActionState.eAS_Down;
            m_DataActionState["up"] = EActionState.eAS_Up;
            m_DataActionState["underground"] = EActionState.eAS_UnderGround;
            m_DataActionState["skill01"] = EActionState.eAS_Skill01;
            m_DataActionState["skill02"] = EActionState.eAS_Skill02;
            m_DataActionState["skill03"] = EActionState.eAS_Skill03;
            m_DataActionState["celebrate"] = EActionState.eAs_Celebrate;
            m_DataActionState["jump"] = EActionState.eAS_Jump;
            m_DataActionState["change01"] = EActionState.eAS_Change01;
            m_DataActionState["change02"] = EActionState.eAS_Change02;
            m_DataActionState["out"] = EActionState.eAS_Out;
            m_DataActionState["back"] = EActionState.eAS_Back;
             m_DataActionState["over"] = EActionState.eAS_Over;
             m_DataActionState["start"] = EActionState.eAS_Start; 
        }

         public static Dictionary<string, EActionState> f_DataActionState
         {
             get { return m_DataActionState; }
         }
    }
}
