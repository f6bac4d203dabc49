// Stands in for UnityEngine.Coroutine: a running coroutine (UnityHost steps it each frame).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds a routine's stepping state; its iterator stack starts with the routine it was given.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        internal readonly string m_sName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_bDone;
        internal object m_wait;
        internal int m_iWaitFrame;
        internal float m_fWaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            m_owner = owner;
            m_root = routine;
            m_sName = name;
            m_stack.Push(routine);
        }
    }
}
