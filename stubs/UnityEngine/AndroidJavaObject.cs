// Stands in for UnityEngine.AndroidJavaObject, Unity's Android Java bridge.
using System;

namespace UnityEngine
{
    // There is no Java side here: the stand-in activity answers the game's SDK calls through
    // UnitySendMessage (delivered on the next frame): the sign-in signs in a test account ("session|uid"),
    // billing answers unpaid; only a test that installs its own CallHandler may answer otherwise.
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_sClassName;

        // when set, it takes every Call (java object's class name, method, arguments) instead of the stand-in
        public static Action<string, string, object[]> CallHandler;

        public AndroidJavaObject(string className, params object[] args) { m_sClassName = className; }

        public void Call(string methodName, params object[] args)
        {
            if (CallHandler != null)
            {
                CallHandler(m_sClassName, methodName, args);
                return;
            }
            if (methodName == "Payment") UnitySendMessage("OnPaymentFailed", "-1");
            else if (methodName == "UnityLogin") UnitySendMessage("OnUnityLoginSuc", "testsession|tester");
        }

        // the Java side's UnityPlayer.UnitySendMessage: sends the message to every live script that has
        // the method, on the next frame
        public static void UnitySendMessage(string methodName, string message)
        {
            UnityHost.Post(() =>
            {
                foreach (GameObject go in UnityHost.AllObjects)
                {
                    if (go.activeInHierarchy) go.SendMessage(methodName, message);
                }
            });
        }

        public void Dispose() { }
    }
}
