// Stands in for UnityEngine.MonoBehaviour: a script component (messages, Invoke, coroutines).
using System.Collections;

namespace UnityEngine
{
    // A script component; the frame loop (UnityHost) sends it its messages by name, runs its Invokes and
    // coroutines.
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Invoke, coroutine and cancel calls go to UnityHost with this behaviour as owner; a
        /// coroutine started by name is the method's IEnumerator result, sent through the same path
        /// with its name attached.
        /// </summary>
        internal bool m_bAwoken;
        internal bool m_bStarted;
        internal bool m_bOnEnabled;

        public void Invoke(string methodName, float time) { UnityHost.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            UnityHost.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { UnityHost.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { UnityHost.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return UnityHost.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return UnityHost.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator e = UnityHost.CallMessage(this, methodName, value) as IEnumerator;
            if (e == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return UnityHost.StartCoroutine(this, e, methodName);
        }

        public void StopAllCoroutines() { UnityHost.StopCoroutines(this, null, null); }
    }
}
